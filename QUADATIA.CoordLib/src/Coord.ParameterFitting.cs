/*
 * Fits coordinate transformation parameters between paired point sets. Plane fits take source and
 * destination X, Y pairs and get rotation and scale in closed form from centroid-reduced sums.
 * Spatial fits take points given as source latitude, longitude and height and as destination
 * projected X, Y, Z, turn both into Cartesian XYZ, build a linear design matrix and pass it to
 * SolveLeastSquares, reading the solution back from the observation vector. GetSevenPar picks the
 * spatial model from ConvertEnum. OneTouchSevenParameters chains GetFourPar, TransformFourParam
 * and SolveSixParameters.
 */
using System;
using Helmert;
namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        public enum HighEnum
        {
            None, HFix, TGO, Grid, FreeSurvey
        }
        public enum PaneEnum
        {
            None, Four, TGO, Grid, FreeSurvey, PolynomialFitting
        }
        public enum HFixEnum
        {
            None, Constant, Pane, Curve
        }
        /// <summary>
        /// GetSevenPar handles Bursa, Onetouch and Modensky; None, PolynomialRegression and any
        /// other value leave sevenPar unsolved and return false.
        /// </summary>
        public enum ConvertEnum
        {
            None, Bursa, Modensky, Onetouch, PolynomialRegression
        }

        public struct PointXY
        {
            public string Name;
            public double X, Y;
        }
        #region ########    
        /// <summary>
        /// Fits a plane similarity from source (SX, SY) to destination (DX, DY) over the first nNum
        /// entries. Rotation and scale come in closed form, then translation comes from a
        /// least-squares solve on what is left. It needs at least two points, and on success
        /// Rotation is in radians.
        /// </summary>
        public static bool GetFourPar(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFourPar fPar)
        {
            if (nNum < 2) return false;
            QUADATIACalusFour[] pCalus = new QUADATIACalusFour[nNum];

            // Removing the centroids first keeps translation out of the rotation and scale sums.
            double sx = 0.0, sy = 0.0, dx = 0.0, dy = 0.0;
            for (int i = 0; i < nNum; ++i)
            {
                sx += pFourArray[i].SX;
                sy += pFourArray[i].SY;
                dx += pFourArray[i].DX;
                dy += pFourArray[i].DY;
            }
            sx /= nNum;
            sy /= nNum;
            dx /= nNum;
            dy /= nNum;

            for (int i = 0; i < nNum; ++i)
            {
                pCalus[i].SX = pFourArray[i].SX - sx;
                pCalus[i].SY = pFourArray[i].SY - sy;
                pCalus[i].DX = pFourArray[i].DX - dx;
                pCalus[i].DY = pFourArray[i].DY - dy;
            }
            double SdY_SdX = 0.0, SdX_SdY = 0.0, SdX_SdX = 0.0, SdY_SdY = 0.0,
                SdY_SdX2 = 0, SdX_SdY2 = 0, FM = 0, FD = 0, S2 = 0;
            // FM is the summed cross product and FD the summed dot product of the reduced source
            // and destination vectors; S2 is the summed squared source length.
            for (int i = 0; i < nNum; ++i)
            {
                SdY_SdX += pCalus[i].DY * pCalus[i].SX;
                SdX_SdY += pCalus[i].SY * pCalus[i].DX;
                SdX_SdX += pCalus[i].SX * pCalus[i].DX;
                SdY_SdY += pCalus[i].SY * pCalus[i].DY;
                SdY_SdX2 += pCalus[i].SX * pCalus[i].SX;
                SdX_SdY2 += pCalus[i].SY * pCalus[i].SY;
            }
            FM = SdY_SdX - SdX_SdY;
            FD = SdX_SdX + SdY_SdY;
            S2 = SdY_SdX2 + SdX_SdY2;
            // Coincident source points (S2 is 0), or coincident destination points (FM and FD
            // both 0), end the fit here with false and fPar unchanged. FD alone is 0 for a
            // quarter turn, which atan2 handles.
            if ((FD == 0 && FM == 0) || S2 == 0)
            {
                return false;
            }
            // K·cos T = FD/S2 and K·sin T = FM/S2. Example: source (0,0),(1,0) and destination
            // (0,0),(0,1) reduce to source ±(0.5,0) and destination ±(0,0.5), giving FM 0.5, FD 0
            // and S2 0.5, so T = π/2 and K = 1.
            double T = Math.Atan2(FM, FD);
            double K = Math.Sqrt(FM * FM + FD * FD) / S2;

            double[] a = new double[nNum * 2 * 2], L = new double[nNum * 2],
                Q = new double[nNum * 2 * nNum * 2];
            // Each point adds rows [1,0] and [0,1], and L holds its destination minus the rotated,
            // scaled, unreduced source, so the solve yields translation. In the example, point
            // (1,0) gives L = (0, 1 − 1) = (0,0), so the translation is (0,0).
            for (int i = 0; i < nNum; ++i)
            {
                int k = 0;
                a[i * 4 + k * 2] = 1.0; a[i * 4 + 1 + k * 2] = 0.0; k++;
                a[i * 4 + k * 2] = 0.0; a[i * 4 + 1 + k * 2] = 1.0;
                L[i * 2] = pFourArray[i].DX - (pFourArray[i].SX * Math.Cos(T) * K) + (pFourArray[i].SY * Math.Sin(T) * K);
                L[i * 2 + 1] = pFourArray[i].DY - (pFourArray[i].SY * Math.Cos(T) * K) - (pFourArray[i].SX * Math.Sin(T) * K);
            }
            int nRows = nNum * 2, nCols = 2;
            // The translation is read back from the first two entries of L.
            int ret = SolveLeastSquares(a, nRows, nCols, L, Q);
            if (ret != 0)
            {
                fPar.TranslationX = L[0];
                fPar.TranslationY = L[1];
                fPar.Rotation = T;
                fPar.Scale = K;
            }
            // A NaN in any of the four fields resets fPar to a new QUADATIAFourPar and fails the
            // fit.
            if (double.IsNaN(fPar.TranslationX) || double.IsNaN(fPar.TranslationY) || double.IsNaN(fPar.Rotation) || double.IsNaN(fPar.Scale))
            {
                fPar = new QUADATIAFourPar();
                return false;
            }
            return true;
        }
        #endregion

        #region 地球椭球应用于三维转换中独立测量坐标平面扭曲差的问题
        public struct Para4
        {
            public double DeltaX, DeltaY, Rotation, Scale;
        }
        /// <summary>
        /// Same rotation and scale as GetFourPar. Here tPar keeps the source centroid as origin
        /// and the centroid difference as translation. tPar is written only when the solve
        /// returns nonzero.
        /// </summary>
        private static bool FitTgoFourParameters(QUADATIACalusFour[] pFourArray, int nNum, ref ZHDTGOFourPar tPar)
        {
            if (nNum < 2) return false;
            QUADATIACalusFour[] pCalus = new QUADATIACalusFour[nNum];

            double sx = 0.0, sy = 0.0, dx = 0, dy = 0;
            for (int i = 0; i < nNum; ++i)
            {
                sx += pFourArray[i].SX;
                sy += pFourArray[i].SY;
                dx += pFourArray[i].DX;
                dy += pFourArray[i].DY;
            }
            sx /= nNum;
            sy /= nNum;
            dx /= nNum;
            dy /= nNum;
            // Example: source centroid (0.5,0) and destination centroid (0,0.5) give origin
            // (0.5,0) and translation (−0.5,0.5).
            double X0 = sx, Y0 = sy, d_X = dx - sx, d_Y = dy - sy;
            for (int i = 0; i < nNum; ++i)
            {
                pCalus[i].SX = pFourArray[i].SX - sx;
                pCalus[i].SY = pFourArray[i].SY - sy;
                pCalus[i].DX = pFourArray[i].DX - dx;
                pCalus[i].DY = pFourArray[i].DY - dy;
            }
            double SdY_SdX = 0.0, SdX_SdY = 0.0, SdX_SdX = 0.0, SdY_SdY = 0.0,
                SdY_SdX2 = 0, SdX_SdY2 = 0, FM = 0, FD = 0, S2 = 0;
            for (int i = 0; i < nNum; ++i)
            {
                SdY_SdX += pCalus[i].DY * pCalus[i].SX;
                SdX_SdY += pCalus[i].SY * pCalus[i].DX;
                SdX_SdX += pCalus[i].SX * pCalus[i].DX;
                SdY_SdY += pCalus[i].SY * pCalus[i].DY;
                SdY_SdX2 += pCalus[i].SX * pCalus[i].SX;
                SdX_SdY2 += pCalus[i].SY * pCalus[i].SY;
            }
            FM = SdY_SdX - SdX_SdY;
            FD = SdX_SdX + SdY_SdY;
            S2 = SdY_SdX2 + SdX_SdY2;

            // A degenerate case returns false with tPar untouched.
            if ((FD == 0 && FM == 0) || S2 == 0)
            {
                return false;
            }
            double T = Math.Atan2(FM, FD);
            double K = Math.Sqrt(FM * FM + FD * FD) / S2;

            double[] a1 = new double[nNum * 2 * 2], L = new double[nNum * 2],
                Q = new double[nNum * 2 * nNum * 2];
            for (int i = 0; i < nNum; ++i)
            {
                int k = 0;
                a1[i * 4 + k * 2] = 1.0; a1[i * 4 + 1 + k * 2] = 0.0; k++;
                a1[i * 4 + k * 2] = 0.0; a1[i * 4 + 1 + k * 2] = 1.0;
                L[i * 2] = pFourArray[i].DX - (pFourArray[i].SX * Math.Cos(T) * K) + (pFourArray[i].SY * Math.Sin(T) * K);
                L[i * 2 + 1] = pFourArray[i].DY - (pFourArray[i].SY * Math.Cos(T) * K) - (pFourArray[i].SX * Math.Sin(T) * K);
            }
            int nRows = nNum * 2, nCols = 2;
            int ret = SolveLeastSquares(a1, nRows, nCols, L, Q);
            if (ret != 0)
            {
                tPar.TranslationX = d_X;
                tPar.TranslationY = d_Y;
                tPar.Rotation = T;
                tPar.Scale = K;
                tPar.OriginX = X0;
                tPar.OriginY = Y0;
            }

            return true;
        }
        /// <summary>
        /// Gets rotation and scale in closed form as GetFourPar does, with no least-squares step.
        /// Translation is carried by the two centroids instead.
        /// </summary>
        private static bool FitFreeFourParameters(QUADATIACalusFour[] pFourArray, int nNum, ref QUADATIAFreeFourPar fPar)
        {
            if (nNum < 2) return false;
            QUADATIACalusFour[] pCalus = new QUADATIACalusFour[nNum];

            double sx = 0.0, sy = 0.0, dx = 0, dy = 0;
            for (int i = 0; i < nNum; ++i)
            {
                sx += pFourArray[i].SX;
                sy += pFourArray[i].SY;
                dx += pFourArray[i].DX;
                dy += pFourArray[i].DY;
            }
            sx /= nNum;
            sy /= nNum;
            dx /= nNum;
            dy /= nNum;
            // These four fields are written before the degeneracy check, so a later false return
            // still leaves them changed. Example: source centroid (0.5,0) gives X0 = −0.5, Y0 = 0.
            fPar.DX = dx;
            fPar.DY = dy;
            fPar.X0 = -sx;
            fPar.Y0 = -sy;
            for (int i = 0; i < nNum; ++i)
            {
                pCalus[i].SX = pFourArray[i].SX - sx;
                pCalus[i].SY = pFourArray[i].SY - sy;
                pCalus[i].DX = pFourArray[i].DX - dx;
                pCalus[i].DY = pFourArray[i].DY - dy;
            }
            double SdY_SdX = 0.0, SdX_SdY = 0.0, SdX_SdX = 0.0, SdY_SdY = 0.0,
                SdY_SdX2 = 0, SdX_SdY2 = 0, FM = 0, FD = 0, S2 = 0;
            for (int i = 0; i < nNum; ++i)
            {
                SdY_SdX += pCalus[i].DY * pCalus[i].SX;
                SdX_SdY += pCalus[i].SY * pCalus[i].DX;
                SdX_SdX += pCalus[i].SX * pCalus[i].DX;
                SdY_SdY += pCalus[i].SY * pCalus[i].DY;
                SdY_SdX2 += pCalus[i].SX * pCalus[i].SX;
                SdX_SdY2 += pCalus[i].SY * pCalus[i].SY;
            }
            FM = SdY_SdX - SdX_SdY;
            FD = SdX_SdX + SdY_SdY;
            S2 = SdY_SdX2 + SdX_SdY2;

            if ((FD == 0 && FM == 0) || S2 == 0)
            {
                return false;
            }
            double T = Math.Atan2(FM, FD);
            double K = Math.Sqrt(FM * FM + FD * FD) / S2;
            fPar.T = T;
            fPar.K = K;
            return true;
        }
        /// <summary>
        /// Fits a spatial datum transform over every element of pSevenArray. The source side is
        /// Latitude, Longitude, Height on ellipsoid (sa, sf). The destination side is projected X,
        /// Y, Z on (da, df) under nModel and par. nConvert decides which sevenPar fields are
        /// solved.
        /// </summary>
        public static bool GetSevenPar(QUADATIACalusSeven[] pSevenArray, Coord.ConvertEnum nConvert, Coord.ProjectionEnum nModel, QUADATIAProjPars par, double sa, double sf, double da, double df, ref QUADATIASevenPar sevenPar)
        {

            int N = pSevenArray.GetLength(0);
            bool bSucess = false;
            switch (nConvert)
            {
                case ConvertEnum.None:

                    break;
                case ConvertEnum.Bursa:
                    {
                        // Source points go straight to XYZ. Destination X, Y are first inverted to
                        // latitude and longitude, reusing x1 and y1, then taken to XYZ on the
                        // destination ellipsoid with the input Z as height rather than h2.
                        Point3D[] pt1 = new Point3D[N];
                        Point3D[] pt2 = new Point3D[N];
                        for (int i = 0; i < N; i++)
                        {
                            double x1 = 0.0, y1 = 0.0, z1 = 0.0;
                            double x2 = 0.0, y2 = 0.0, z2 = 0.0;
                            BlhToXyz(sa, sf, pSevenArray[i].Latitude, pSevenArray[i].Longitude, pSevenArray[i].Height, ref x1, ref y1, ref z1);
                            pt1[i].X = x1; pt1[i].Y = y1; pt1[i].Z = z1;

                            double h2 = 0.0;
                            ConvertProjectedToGeodetic(nModel, da, df, par, pSevenArray[i].X, pSevenArray[i].Y, pSevenArray[i].Z, ref x1, ref y1, ref h2, true, true);
                            BlhToXyz(da, df, x1, y1, pSevenArray[i].Z, ref x2, ref y2, ref z2);
                            pt2[i].X = x2; pt2[i].Y = y2; pt2[i].Z = z2;
                        }
                        // helmertformula chooses between HelmertSolver, whose result counts as
                        // success, and the linearised seven-parameter solve.
                        if (helmertformula == 1)
                        {
                            HelmertSolver helmert = new HelmertSolver(pt1, pt2);
                            sevenPar = helmert.Solve();
                            bSucess = true;
                        }
                        else
                            bSucess = ModenskySevenParameters(N, pt1, pt2, ref sevenPar);
                        break;
                    }
                case ConvertEnum.Onetouch:
                    bSucess = OneTouchSevenParameters(pSevenArray, N, nModel, sa, sf, da, df, par, ref sevenPar);
                    break;
                case ConvertEnum.Modensky:
                    {
                        Point3D[] pt1 = new Point3D[N];
                        Point3D[] pt2 = new Point3D[N];
                        for (int i = 0; i < N; i++)
                        {
                            double x1 = 0.0, y1 = 0.0, z1 = 0.0;
                            BlhToXyz(sa, sf, pSevenArray[i].Latitude, pSevenArray[i].Longitude, pSevenArray[i].Height, ref x1, ref y1, ref z1);
                            pt1[i].X = x1; pt1[i].Y = y1; pt1[i].Z = z1;

                            double x2 = 0.0, y2 = 0.0, z2 = 0.0;
                            // Unlike the Bursa case, the inverse projection's height output is
                            // written into each input element's zValue, changing the caller's
                            // array.
                            ConvertProjectedToGeodetic(nModel, da, df, par, pSevenArray[i].X, pSevenArray[i].Y, pSevenArray[i].Z, ref x1, ref y1, ref pSevenArray[i].zValue, true, true);
                            BlhToXyz(da, df, x1, y1, pSevenArray[i].Z, ref x2, ref y2, ref z2);
                            pt2[i].X = x2; pt2[i].Y = y2; pt2[i].Z = z2;
                        }
                        // Only translations are solved here, and the rotations and K come back as
                        // 0.
                        bSucess = SolveThreeParameters(N, pt1, pt2, ref sevenPar);
                        break;
                    }
                default:
                    break;

            }
            // Any NaN component, from any model, resets sevenPar to a new QUADATIASevenPar and
            // forces false.
            if (double.IsNaN(sevenPar.DX) || double.IsNaN(sevenPar.DY) || double.IsNaN(sevenPar.DZ) || double.IsNaN(sevenPar.WX) || double.IsNaN(sevenPar.WY) || double.IsNaN(sevenPar.WZ) || double.IsNaN(sevenPar.K))
            {
                bSucess = false;
                sevenPar = new QUADATIASevenPar();
            }
            return bSucess;
        }
        /// <summary>
        /// Works in the projection plane and needs at least three points. Source latitude and
        /// longitude are projected, and GetFourPar finds the plane rotation between projected
        /// source and destination. The destination points are then rotated back by it, and
        /// SolveSixParameters fits the rest, with WZ set to that rotation.
        /// </summary>
        private static bool OneTouchSevenParameters(QUADATIACalusSeven[] pSevenArray, int N, Coord.ProjectionEnum nModel, double sa, double sf, double da, double df, QUADATIAProjPars par, ref QUADATIASevenPar sevenPar) //切线法
        {
            if (N < 3) return false;
            Point3D[] pt2 = new Point3D[N];
            Point3D[] pt1 = new Point3D[N];
            QUADATIACalusFour[] pCalus = new QUADATIACalusFour[N];
            double h2 = 0.0;
            for (int i = 0; i < N; i++)
            {
                double x1 = 0.0, y1 = 0.0;
                // Btox projects on the source ellipsoid but with the nModel and par used for the
                // destination; pt1 pairs the projected point with the source ellipsoidal height.
                Btox(nModel, sa, sf, par, pSevenArray[i].Latitude, pSevenArray[i].Longitude, ref h2, ref x1, ref y1, true, true);
                pCalus[i].SX = x1;
                pCalus[i].SY = y1;
                pCalus[i].DX = pSevenArray[i].X;
                pCalus[i].DY = pSevenArray[i].Y;
                pt1[i].X = x1; pt1[i].Y = y1; pt1[i].Z = pSevenArray[i].Height;
                pt2[i].X = pSevenArray[i].X; pt2[i].Y = pSevenArray[i].Y; pt2[i].Z = pSevenArray[i].Z;
            }
            QUADATIAFourPar fpar = new QUADATIAFourPar();
            // Only fpar.Rotation is taken from this fit.
            GetFourPar(pCalus, N, ref fpar);
            double newT = -fpar.Rotation;
            Point3D[] ptPT = new Point3D[N];
            // Each destination point is turned by −Rotation about the plane origin, with scale 1
            // and no shift, so that rotation about Z is taken out before the six-parameter fit.
            for (int i = 0; i < N; i++)
            {
                double sx = pCalus[i].DX;
                double sy = pCalus[i].DY;
                QUADATIAFourPar par1 = new QUADATIAFourPar();
                par1.TranslationX = 0.0;
                par1.TranslationY = 0.0;
                par1.Rotation = newT;
                par1.Scale = 1.0;
                TransformFourParam(par1, ref sx, ref sy);
                ptPT[i].X = sx;
                ptPT[i].Y = sy;
                ptPT[i].Z = pSevenArray[i].Z;
            }
            // Because l is pt1 minus ptPT, the parameters map the rotated destination points onto
            // pt1; WZ is then set to the plane rotation found above.
            if (!SolveSixParameters(N, ptPT, pt1, ref sevenPar))
                return false;
            sevenPar.WZ = -newT;

            // Each source point is sent through XtoX_Bursa_False and its Z compared with the
            // destination Z. If the mean of transformed minus destination heights exceeds 0.02 in
            // magnitude, it is added to DZ. For differences 0.03, 0.05 and 0.01 the mean is 0.03,
            // so DZ grows by 0.03.
            double dis = 0.0;
            for (int i = 0; i < N; ++i)
            {
                double X = pt1[i].X;
                double Y = pt1[i].Y;
                double Z = pt1[i].Z;
                XtoX_Bursa_False(sevenPar, ref X, ref Y, ref Z);
                double s = Math.Sqrt(Math.Pow(X - pt2[i].X, 2.0) + Math.Pow(Y - pt2[i].Y, 2.0));
                double h = Z - pt2[i].Z;
                dis += h;
            }
            if (Math.Abs(dis / N) > 0.02)
                sevenPar.DZ += dis / N;
            return true;
        }
        /// <summary>
        /// Linearised seven-parameter fit from pt1 to pt2. Each point adds three rows with columns
        /// DX, DY, DZ, WX, WY, WZ and scale, and l holds pt2 − pt1. The X row reads DX − Z·WY +
        /// Y·WZ + X·scale. Three points give nine equations for seven unknowns.
        /// </summary>
        private static bool ModenskySevenParameters(int N, Point3D[] pt1, Point3D[] pt2, ref QUADATIASevenPar sevenPar)// 布尔莎模型
        {
            if (N < 3) return false;
            // The matrix is row-major, so entry (row i·3 + k, column c) sits at index i·21 + k·7 +
            // c.
            double[] a = new double[N * 3 * 7], l = new double[N * 3];
            for (int i = 0; i < N; i++)
            {
                int k = 0;
                a[i * 3 * 7 + k * 7] = 1;
                a[i * 3 * 7 + 1 + k * 7] = 0;
                a[i * 3 * 7 + 2 + k * 7] = 0;
                a[i * 3 * 7 + 3 + k * 7] = 0;
                a[i * 3 * 7 + 4 + k * 7] = -pt1[i].Z;
                a[i * 3 * 7 + 5 + k * 7] = pt1[i].Y;
                a[i * 3 * 7 + 6 + k * 7] = pt1[i].X;
                k++;
                a[i * 3 * 7 + k * 7] = 0;
                a[i * 3 * 7 + 1 + k * 7] = 1;
                a[i * 3 * 7 + 2 + k * 7] = 0;
                a[i * 3 * 7 + 3 + k * 7] = pt1[i].Z;
                a[i * 3 * 7 + 4 + k * 7] = 0;
                a[i * 3 * 7 + 5 + k * 7] = -pt1[i].X;
                a[i * 3 * 7 + 6 + k * 7] = pt1[i].Y;
                k++;
                a[i * 3 * 7 + k * 7] = 0;
                a[i * 3 * 7 + 1 + k * 7] = 0;
                a[i * 3 * 7 + 2 + k * 7] = 1;
                a[i * 3 * 7 + 3 + k * 7] = -pt1[i].Y;
                a[i * 3 * 7 + 4 + k * 7] = pt1[i].X;
                a[i * 3 * 7 + 5 + k * 7] = 0;
                a[i * 3 * 7 + 6 + k * 7] = pt1[i].Z;

                l[i * 3] = pt2[i].X - pt1[i].X;
                l[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                l[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }
            double[] Q = new double[N * 3 * N * 3];

            int nRows = N * 3;
            int nCols = 7;
            // Parameters are written only when the solver returns nonzero, and the fit fails
            // otherwise.
            int ret = SolveLeastSquares(a, nRows, nCols, l, Q);//计算转换参数
            if (ret != 0)
            {
                sevenPar.DX = l[0];
                sevenPar.DY = l[1];
                sevenPar.DZ = l[2];
                sevenPar.WX = l[3];
                sevenPar.WY = l[4];
                sevenPar.WZ = l[5];
                // The solved scale term is multiplied by 10^6, so 2.5e-6 is stored as K = 2.5.
                sevenPar.K = l[6] * 1000000;
            }
            return ret != 0;
        }
        /// <summary>
        /// Translation-only fit. Each point adds an identity block, so an ordinary least-squares
        /// solution is the per-axis mean of pt2 − pt1. Example: differences (1,2,3) and (3,2,1)
        /// give DX, DY and DZ of 2.
        /// </summary>
        private static bool SolveThreeParameters(int N, Point3D[] pt1, Point3D[] pt2, ref QUADATIASevenPar sevenPar)
        {
            double[] a = new double[N * 3 * 3];
            double[] l = new double[N * 3];
            for (int i = 0; i < N; i++)
            {
                int k = 0;
                a[i * 3 * 3 + k * 3] = 1;
                a[i * 3 * 3 + 1 + k * 3] = 0;
                a[i * 3 * 3 + 2 + k * 3] = 0;
                k++;
                a[i * 3 * 3 + k * 3] = 0;
                a[i * 3 * 3 + 1 + k * 3] = 1;
                a[i * 3 * 3 + 2 + k * 3] = 0;
                k++;
                a[i * 3 * 3 + k * 3] = 0;
                a[i * 3 * 3 + 1 + k * 3] = 0;
                a[i * 3 * 3 + 2 + k * 3] = 1;


                l[i * 3] = pt2[i].X - pt1[i].X;
                l[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                l[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }

            double[] Q = new double[N * 3 * N * 3];

            int nRows = N * 3;
            int nCols = 3;
            int ret = SolveLeastSquares(a, nRows, nCols, l, Q);
            if (ret != 0)
            {
                sevenPar.DX = l[0];
                sevenPar.DY = l[1];
                sevenPar.DZ = l[2];
                sevenPar.WX = 0;
                sevenPar.WY = 0;
                sevenPar.WZ = 0;
                sevenPar.K = 0;
            }
            return ret != 0;
        }

        /// <summary>
        /// The linearised fit with the WZ column removed, so the columns are DX, DY, DZ, WX, WY and
        /// scale. OneTouchSevenParameters calls it after taking out the Z rotation, and WZ is left
        /// 0 for that caller to set.
        /// </summary>
        private static bool SolveSixParameters(int N, Point3D[] pt1, Point3D[] pt2, ref QUADATIASevenPar sevenPar)
        {
            if (N < 3) return false;
            double[] a = new double[N * 3 * 6], l = new double[N * 3];
            for (int i = 0; i < N; i++)
            {
                int k = 0;
                a[i * 3 * 6 + k * 6] = 1;
                a[i * 3 * 6 + 1 + k * 6] = 0;
                a[i * 3 * 6 + 2 + k * 6] = 0;
                a[i * 3 * 6 + 3 + k * 6] = 0;
                a[i * 3 * 6 + 4 + k * 6] = -pt1[i].Z;
                a[i * 3 * 6 + 5 + k * 6] = pt1[i].X;
                k++;
                a[i * 3 * 6 + k * 6] = 0;
                a[i * 3 * 6 + 1 + k * 6] = 1;
                a[i * 3 * 6 + 2 + k * 6] = 0;
                a[i * 3 * 6 + 3 + k * 6] = pt1[i].Z;
                a[i * 3 * 6 + 4 + k * 6] = 0;
                a[i * 3 * 6 + 5 + k * 6] = pt1[i].Y;
                k++;
                a[i * 3 * 6 + k * 6] = 0;
                a[i * 3 * 6 + 1 + k * 6] = 0;
                a[i * 3 * 6 + 2 + k * 6] = 1;
                a[i * 3 * 6 + 3 + k * 6] = -pt1[i].Y;
                a[i * 3 * 6 + 4 + k * 6] = pt1[i].X;
                a[i * 3 * 6 + 5 + k * 6] = pt1[i].Z;

                l[i * 3] = pt2[i].X - pt1[i].X;
                l[i * 3 + 1] = pt2[i].Y - pt1[i].Y;
                l[i * 3 + 2] = pt2[i].Z - pt1[i].Z;
            }
            double[] Q = new double[N * 3 * N * 3];

            int nRows = N * 3;
            int nCols = 6;
            int ret = SolveLeastSquares(a, nRows, nCols, l, Q);
            if (ret != 0)
            {
                sevenPar.DX = l[0];
                sevenPar.DY = l[1];
                sevenPar.DZ = l[2];
                sevenPar.WX = l[3];
                sevenPar.WY = l[4];
                sevenPar.WZ = 0;
                sevenPar.K = l[5] * 1000000;
            }
            return ret != 0;
        }
        #endregion

    }
}
