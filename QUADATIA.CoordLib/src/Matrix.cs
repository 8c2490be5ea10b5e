/*
 * Row-major dense matrix plus two solvers. Matrix keeps rows×columns doubles in one array, indexed
 * row·columns + col. GetRootsetGinv forms AᵀA and eigen-decomposes it with SymmetricEigen to get V
 * and the squared singular values. From the singular values above the threshold it builds U and
 * the generalized inverse, then multiplies by the constants to get the minimum-norm least-squares
 * solution. SymmetricEigen is a cyclic Jacobi method, which HelmertSolver also calls directly.
 */
using System;

namespace CSharpAlgorithm.Algorithm
{
    /// <summary>
    /// 矩阵：元素按行存放
    /// </summary>
    public class Matrix
    {
        private int numRows;
        private int numColumns;
        private double[] elements;

        /// <summary>
        /// This gives a 1×1 zero matrix.
        /// </summary>
        public Matrix()
        {
            Init(1, 1);
        }

        public Matrix(double[,] value)
        {
            Init(value.GetLength(0), value.GetLength(1));
            for (int i = 0; i < numRows; i++)
                for (int j = 0; j < numColumns; j++)
                    elements[i * numColumns + j] = value[i, j];
        }

        /// <summary>
        /// value holds nRows*nCols elements row by row.
        /// </summary>
        public Matrix(int nRows, int nCols, double[] value)
        {
            Init(nRows, nCols);
            // Only nRows·nCols values are copied; Array.Copy throws if value is shorter.
            Array.Copy(value, elements, nRows * nCols);
        }

        /// <summary>
        /// Init discards old contents and zero-fills the array; GetRootsetGinv relies on this
        /// because it accumulates with +=.
        /// </summary>
        internal void Init(int nRows, int nCols)
        {
            numRows = nRows;
            numColumns = nCols;
            elements = new double[nRows * nCols];
        }

        internal int Rows { get { return numRows; } }
        internal int Columns { get { return numColumns; } }

        internal double this[int row, int col]
        {
            get { return elements[row * numColumns + col]; }
            set { elements[row * numColumns + col] = value; }
        }

        /// <summary>
        /// 元素数组（按行，不复制）
        /// </summary>
        public double[] GetData()
        {
            // This is the live array, so writes into it change the matrix.
            return elements;
        }
    }

    /// <summary>
    /// 线性方程组 A·x = b
    /// </summary>
    public class LEquations
    {
        private Matrix mtxLECoef;
        private Matrix mtxLEConst;

        public LEquations(Matrix mtxCoef, Matrix mtxConst)
        {
            mtxLECoef = mtxCoef;
            mtxLEConst = mtxConst;
        }

        /// <summary>
        /// 广义逆法求最小二乘解（最小范数）：A = U·S·Vᵀ，singular values at or below eps times
        /// the largest count as zero. mtxResult gets x (n×k), mtxAP the generalized inverse
        /// (n×m), mtxU (m×n) and mtxV (n×n) the decomposition. False when A is all zero.
        /// </summary>
        public bool GetRootsetGinv(Matrix mtxResult, Matrix mtxAP, Matrix mtxU, Matrix mtxV, double eps)
        {
            Matrix a = mtxLECoef;
            // A has m equations, n unknowns and k right-hand-side columns.
            int m = a.Rows, n = a.Columns, k = mtxLEConst.Columns;
            // AᵀA = V·S²·Vᵀ, then U = A·V·S⁻¹.
            double[,] ata = new double[n, n], v = new double[n, n];
            double[] s2 = new double[n];
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    for (int r = 0; r < m; r++)
                        ata[i, j] += a[r, i] * a[r, j];
            SymmetricEigen(ata, s2, v);
            double smax = 0;
            for (int i = 0; i < n; i++)
                smax = Math.Max(smax, Math.Sqrt(Math.Max(s2[i], 0)));
            // The outputs are sized and zeroed before the early return, so on false they hold
            // zeros of the right shapes.
            mtxU.Init(m, n);
            mtxV.Init(n, n);
            mtxAP.Init(n, m);
            mtxResult.Init(n, k);
            if (smax == 0)
                return false;
            for (int c = 0; c < n; c++)
            {
                double s = Math.Sqrt(Math.Max(s2[c], 0));
                for (int i = 0; i < n; i++)
                    mtxV[i, c] = v[i, c];
                // Worked case: with eps = 1e-10 and smax = 5, singular values ≤ 5e-10 are dropped.
                // Their U column stays zero and they add nothing to AP, though V still records the
                // column.
                if (s <= eps * smax)
                    continue;
                for (int r = 0; r < m; r++)
                {
                    double u = 0;
                    for (int i = 0; i < n; i++)
                        u += a[r, i] * v[i, c];
                    // Dividing A·v_c by s gives the unit left singular vector.
                    mtxU[r, c] = u / s;
                    // AP += v_c·u_cᵀ / s
                    for (int i = 0; i < n; i++)
                        mtxAP[i, r] += v[i, c] * mtxU[r, c] / s;
                }
            }
            // The solution is AP times the constants: x = AP·b.
            for (int i = 0; i < n; i++)
                for (int j = 0; j < k; j++)
                    for (int r = 0; r < m; r++)
                        mtxResult[i, j] += mtxAP[i, r] * mtxLEConst[r, j];
            return true;
        }

        /// <summary>
        /// Cyclic Jacobi eigen-decomposition of the symmetric a (destroyed): eigenvalues to d,
        /// eigenvectors to the columns of v.
        /// </summary>
        internal static void SymmetricEigen(double[,] a, double[] d, double[,] v)
        {
            // n comes from d, so a and v must be at least n×n.
            int n = d.Length;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    v[i, j] = i == j ? 1 : 0;
            // There are at most 100 sweeps; if they run out, the current diagonal is returned
            // without any signal.
            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0, diag = 0;
                for (int p = 0; p < n; p++)
                {
                    diag += a[p, p] * a[p, p];
                    for (int q = p + 1; q < n; q++)
                        off += a[p, q] * a[p, q];
                }
                // The loop stops when the off-diagonal squares fall to 1e-30 of the diagonal
                // squares. An all-zero a gives 0 ≤ 0 and stops at once.
                if (off <= 1e-30 * diag)
                    break;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0)
                            continue;
                        // Rotation by θ with t = tan θ zeroes a[p,q].
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        // t is the smaller-magnitude root of t² + 2θt − 1 = 0, which keeps the
                        // rotation angle within 45°.
                        double t = Math.Sign(theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        // Math.Sign(0) is 0, which would give t = 0. Worked case: equal diagonal
                        // entries give θ = 0, so t = 1 and c = s = 1/√2, a 45° rotation.
                        if (theta == 0)
                            t = 1;
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        // Columns are rotated first, then rows, which applies Jᵀ·A·J; v gathers
                        // the J's, so its columns become the eigenvectors.
                        for (int r = 0; r < n; r++)
                        {
                            double x = a[r, p], y = a[r, q];
                            a[r, p] = c * x - s * y;
                            a[r, q] = s * x + c * y;
                        }
                        for (int r = 0; r < n; r++)
                        {
                            double x = a[p, r], y = a[q, r];
                            a[p, r] = c * x - s * y;
                            a[q, r] = s * x + c * y;
                            x = v[r, p];
                            y = v[r, q];
                            v[r, p] = c * x - s * y;
                            v[r, q] = s * x + c * y;
                        }
                    }
            }
            // The eigenvalues are left unsorted; callers search d themselves, as HelmertSolver
            // does for the largest.
            for (int i = 0; i < n; i++)
                d[i] = a[i, i];
        }
    }
}
