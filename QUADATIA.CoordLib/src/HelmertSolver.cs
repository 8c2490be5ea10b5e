/*
 * Fits seven Bursa-Wolf parameters between two point sets matched by index. Solve centres both
 * sets on their means and accumulates their cross products. From these it builds Horn's symmetric
 * 4×4 matrix and takes the eigenvector of the largest eigenvalue as the rotation quaternion. Scale
 * and translation then follow in closed form. ptTo needs at least as many points as ptFrom. With
 * no points, scale is 0/0, which gives NaN.
 */
using System;
using CSharpAlgorithm.Algorithm;
using QUADATIA.CoordLib;

namespace Helmert
{
    /// <summary>
    /// 布尔沙七参数的严密解（Horn 四元数法）：to ≈ (1 + K·1e-6)·R·from + D, with R the full
    /// rotation of Coord.X2XBursa, angles in radians and K in ppm.
    /// </summary>
    public class HelmertSolver
    {
        private Point3D[] ptFrom;
        private Point3D[] ptTo;

        /// <summary>
        /// The arrays are kept by reference; later changes to them affect Solve.
        /// </summary>
        public HelmertSolver(Point3D[] from, Point3D[] to)
        {
            ptFrom = from;
            ptTo = to;
        }

        public QUADATIASevenPar Solve()
        {
            int n = ptFrom.Length;
            double[] c1 = new double[3], c2 = new double[3];
            for (int i = 0; i < n; i++)
            {
                c1[0] += ptFrom[i].X / n; c1[1] += ptFrom[i].Y / n; c1[2] += ptFrom[i].Z / n;
                c2[0] += ptTo[i].X / n; c2[1] += ptTo[i].Y / n; c2[2] += ptTo[i].Z / n;
            }
            // S[j,k] = Σ a_j·b_k over the centred points; sa = Σ|a|².
            double[,] S = new double[3, 3];
            double[][] a = new double[n][], b = new double[n][];
            double sa = 0;
            for (int i = 0; i < n; i++)
            {
                a[i] = new double[] { ptFrom[i].X - c1[0], ptFrom[i].Y - c1[1], ptFrom[i].Z - c1[2] };
                b[i] = new double[] { ptTo[i].X - c2[0], ptTo[i].Y - c2[1], ptTo[i].Z - c2[2] };
                for (int j = 0; j < 3; j++)
                {
                    sa += a[i][j] * a[i][j];
                    for (int k = 0; k < 3; k++)
                        S[j, k] += a[i][j] * b[i][k];
                }
            }
            double[,] N = {
                { S[0,0] + S[1,1] + S[2,2], S[1,2] - S[2,1], S[2,0] - S[0,2], S[0,1] - S[1,0] },
                { S[1,2] - S[2,1], S[0,0] - S[1,1] - S[2,2], S[0,1] + S[1,0], S[2,0] + S[0,2] },
                { S[2,0] - S[0,2], S[0,1] + S[1,0], -S[0,0] + S[1,1] - S[2,2], S[1,2] + S[2,1] },
                { S[0,1] - S[1,0], S[2,0] + S[0,2], S[1,2] + S[2,1], -S[0,0] - S[1,1] + S[2,2] } };
            double[] d = new double[4];
            double[,] v = new double[4, 4];
            // The Jacobi rotations keep each eigenvector column at unit length, so the chosen
            // quaternion needs no normalising; SymmetricEigen overwrites N.
            LEquations.SymmetricEigen(N, d, v);
            int m = 0;
            // On equal eigenvalues, the lower index is kept.
            for (int i = 1; i < 4; i++)
                if (d[i] > d[m]) m = i;
            // The unit quaternion of the largest eigenvalue gives the rotation b = R·a.
            double q0 = v[0, m], qx = v[1, m], qy = v[2, m], qz = v[3, m];
            // q and −q give the same R, so the eigenvector's sign does not matter.
            double[,] R = {
                { q0*q0 + qx*qx - qy*qy - qz*qz, 2*(qx*qy - q0*qz), 2*(qx*qz + q0*qy) },
                { 2*(qy*qx + q0*qz), q0*q0 - qx*qx + qy*qy - qz*qz, 2*(qy*qz - q0*qx) },
                { 2*(qz*qx - q0*qy), 2*(qz*qy + q0*qx), q0*q0 - qx*qx - qy*qy + qz*qz } };
            // Least-squares scale: Σ b·(R·a) / Σ|a|².
            double sb = 0;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < 3; j++)
                    sb += b[i][j] * (R[j, 0] * a[i][0] + R[j, 1] * a[i][1] + R[j, 2] * a[i][2]);
            // Worked case: if every ptTo point is exactly twice its ptFrom point, then R is the
            // identity, sb = 2·sa, scale = 2 and K = 1,000,000 ppm.
            double scale = sb / sa;
            QUADATIASevenPar par = new QUADATIASevenPar();
            // The translation maps the scaled, rotated from-centroid onto the to-centroid.
            par.DX = c2[0] - scale * (R[0, 0] * c1[0] + R[0, 1] * c1[1] + R[0, 2] * c1[2]);
            par.DY = c2[1] - scale * (R[1, 0] * c1[0] + R[1, 1] * c1[1] + R[1, 2] * c1[2]);
            par.DZ = c2[2] - scale * (R[2, 0] * c1[0] + R[2, 1] * c1[1] + R[2, 2] * c1[2]);
            // X2XBursa: R13 = -sin WY, R12/R11 = tan WZ, R23/R33 = tan WX.
            par.WY = Math.Asin(-R[0, 2]);
            par.WZ = Math.Atan2(R[0, 1], R[0, 0]);
            par.WX = Math.Atan2(R[1, 2], R[2, 2]);
            par.K = (scale - 1) * 1000000;
            return par;
        }
    }
}
