namespace Position.DataAlgorithm
{
    using System;

    /// <summary>
    /// Least squares on plain arrays.
    /// </summary>
    public static class LeastSquare
    {
        /// <summary>
        /// Solves A x = l for x minimizing v'v. Q is the cofactor matrix (A'A)^-1 and sigma0 the
        /// unit-weight RMS (0 when no redundancy). Returns false when A'A is singular.
        /// </summary>
        public static bool Solve(double[,] A, double[] l, out double[] x, out double[,] Q, out double sigma0)
        {
            int n = A.GetLength(0), m = A.GetLength(1);
            Q = new double[m, m];
            double[] w = new double[m];
            x = new double[m];
            sigma0 = 0;
            for (int k = 0; k < n; k++)
                for (int i = 0; i < m; i++)
                {
                    w[i] += A[k, i] * l[k];
                    for (int j = 0; j < m; j++) Q[i, j] += A[k, i] * A[k, j];
                }
            if (!Inverse(Q)) return false;
            for (int i = 0; i < m; i++)
                for (int j = 0; j < m; j++) x[i] += Q[i, j] * w[j];
            for (int k = 0; k < n; k++)
            {
                double v = -l[k];
                for (int i = 0; i < m; i++) v += A[k, i] * x[i];
                sigma0 += v * v;
            }
            sigma0 = n > m ? Math.Sqrt(sigma0 / (n - m)) : 0;
            return true;
        }

        /// <summary>
        /// Inverts the square matrix a in place (Gauss-Jordan, partial pivoting); false when singular.
        /// </summary>
        public static bool Inverse(double[,] a)
        {
            int n = a.GetLength(0);
            int[] col = new int[n];
            for (int k = 0; k < n; k++)
            {
                int r = k;
                for (int i = k + 1; i < n; i++) if (Math.Abs(a[i, k]) > Math.Abs(a[r, k])) r = i;
                if (Math.Abs(a[r, k]) < 1e-15) return false;
                col[k] = r;
                for (int j = 0; j < n; j++) { double t = a[k, j]; a[k, j] = a[r, j]; a[r, j] = t; }
                double d = 1 / a[k, k];
                a[k, k] = 1;
                for (int j = 0; j < n; j++) a[k, j] *= d;
                for (int i = 0; i < n; i++)
                {
                    if (i == k) continue;
                    double f = a[i, k];
                    a[i, k] = 0;
                    for (int j = 0; j < n; j++) a[i, j] -= f * a[k, j];
                }
            }
            for (int k = n - 1; k >= 0; k--)
                if (col[k] != k)
                    for (int i = 0; i < n; i++) { double t = a[i, k]; a[i, k] = a[i, col[k]]; a[i, col[k]] = t; }
            return true;
        }
    }
}
