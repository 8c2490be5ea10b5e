/*
 * Converts coordinates between reference frames using parameter objects. It covers
 * three-dimensional seven-parameter Bursa models and several planar four-parameter models, each
 * with a forward form and an inverse form. Inverse forms either apply the algebraic inverse
 * directly, or build the forward model's linear system and pass it to SolveGaussJordan; when that
 * solver reports a singular system, the input coordinates are left unchanged. Methods that read
 * QUADATIASevenPar or QUADATIAFourPar check the shared IsEncrypted flag, decrypt the parameter
 * object with its own password before reading it, and encrypt it again before returning. Private
 * numerical helpers (latitude iteration and root search, Newton and spline interpolation,
 * Householder least squares) and two text parsers for numbers and angles complete the class.
 */
using System;
using System.Windows.Forms;

namespace QUADATIA.CoordLib
{
    /// <summary>
    /// 坐标转换类
    /// </summary>
    public partial class Coord
    {
        #region 三维空间坐标转换模型
        /// <summary>
        /// XtoX布尔莎简化模型
        /// </summary>
        public static void XtoX_Bursa_Simple_False__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // When the shared IsEncrypted flag is 1, the parameter object is decrypted with its
            // own password before its fields are read. The matching Encrypt at the end puts it
            // back, so both steps must stay paired around every read of the fields.
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            double m, dX, dY, dZ, rX, rY, rZ;
            // K is in parts per million, so K = 2 gives m = 0.000002. The rotations WX, WY and WZ
            // are used as radians without conversion.
            m = sPar.K * 0.000001;
            dX = sPar.DX;
            dY = sPar.DY;
            dZ = sPar.DZ;
            rX = sPar.WX;
            rY = sPar.WY;
            rZ = sPar.WZ;
            // Row-major 3x3 small-angle Bursa matrix, with 1+m on the diagonal and the rotations
            // off it. Solving it against the shifted point inverts the linearized forward model.
            double[] a ={
                              1+m,rZ,-rY,-rZ,1+m,rX,rY,-rX,1+m
                          };
            // The right side is the input minus the translation, and SolveGaussJordan overwrites
            // it with the solution. With every parameter zero except DX = 1, the matrix is the
            // identity and X = 5 becomes 4.
            double[] b ={
                              X-dX, Y-dY, Z-dZ
                          };
            int[] idx = new int[3];
            // On a singular matrix the solver returns false, and X, Y, Z keep their input values
            // with no signal to the caller.
            if (SolveGaussJordan(a, 3, b, idx))
            {
                X = b[0];
                Y = b[1];
                Z = b[2];
            }
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// xtox布尔莎模型
        /// </summary>
        public static void XtoX_Bursa(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            double dX, dY, dZ, K, WX, WY, WZ, X0, Y0, Z0;
            dX = sPar.DX;
            dY = sPar.DY;
            dZ = sPar.DZ;
            // Same parts-per-million scale as the simple model: K = 1 stretches every coordinate
            // by one millionth.
            K = sPar.K * 0.000001;
            WX = sPar.WX;
            WY = sPar.WY;
            WZ = sPar.WZ;
            // Sines and cosines are computed once. The full rotation matrix is used rather than
            // the small-angle form, so large angles are not approximated.
            double cosWX = Math.Cos(WX), cosWY = Math.Cos(WY), cosWZ = Math.Cos(WZ), sinWX = Math.Sin(WX), sinWY = Math.Sin(WY), sinWZ = Math.Sin(WZ);
            // Each output is the translation plus (1+K) times one row of the rotation matrix
            // applied to the input. With all rotations 0 and K 0, this reduces to X0 = dX + X.
            X0 = dX + (1 + K) * (cosWY * cosWZ * X + (cosWX * sinWZ + sinWX * sinWY * cosWZ) * Y + (sinWX * sinWZ - cosWX * sinWY * cosWZ) * Z);
            Y0 = dY + (1 + K) * ((-1) * cosWY * sinWZ * X + (cosWX * cosWZ - sinWX * sinWY * sinWZ) * Y + (sinWX * cosWZ + cosWX * sinWY * sinWZ) * Z);
            Z0 = dZ + (1 + K) * (sinWY * X + (-1) * sinWX * cosWY * Y + cosWX * cosWY * Z);
            X = X0;
            Y = Y0;
            Z = Z0;
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// xtox逆布尔莎模型
        /// </summary>
        public static void XtoX_Bursa_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            double dX, dY, dZ, K, WX, WY, WZ, X0, Y0, Z0;
            dX = sPar.DX;
            dY = sPar.DY;
            dZ = sPar.DZ;
            K = sPar.K * 0.000001;
            WX = sPar.WX;
            WY = sPar.WY;
            WZ = sPar.WZ;
            double cosWX = Math.Cos(WX), cosWY = Math.Cos(WY), cosWZ = Math.Cos(WZ), sinWX = Math.Sin(WX), sinWY = Math.Sin(WY), sinWZ = Math.Sin(WZ);

            // Inverts XtoX_Bursa step by step: remove the translation, divide by 1+K, then apply
            // the transposed rotation, which is its inverse because the matrix is orthogonal. With
            // zero rotations, K 0 and DX 100, X = 150 gives 50, which XtoX_Bursa maps back to 150.
            double scale = 1.0 / (1 + K);
            double x1 = scale * (X - dX);
            double y1 = scale * (Y - dY);
            double z1 = scale * (Z - dZ);

            // The coefficients in these three rows are the columns of the XtoX_Bursa matrix, that
            // is, its transpose.
            X0 = cosWY * cosWZ * x1 + (-1) * cosWY * sinWZ * y1 + sinWY * z1;
            Y0 = (cosWX * sinWZ + sinWX * sinWY * cosWZ) * x1 + (cosWX * cosWZ - sinWX * sinWY * sinWZ) * y1 + (-1) * sinWX * cosWY * z1;
            Z0 = (sinWX * sinWZ - cosWX * sinWY * cosWZ) * x1 + (sinWX * cosWZ + cosWX * sinWY * sinWZ) * y1 + cosWX * cosWY * z1;
            X = X0;
            Y = Y0;
            Z = Z0;
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
        #endregion

        #region 平面坐标转换模型
        /// <summary>
        /// 二维四参数坐标转换
        /// </summary>
        public static void TransformFourParam(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            //加密数据解密
            if (IsEncrypted == 1)
            {
                // The same decrypt-before-read and encrypt-after pairing as the seven-parameter
                // models, applied here to the four-parameter object.
                fPar.Decrypt(fPar.EncryptionPWD);
            }
            double dX, dY, T, K;
            double X0, Y0;

            dX = fPar.TranslationX;
            dY = fPar.TranslationY;
            T = fPar.Rotation;
            K = fPar.Scale;
            // Rotation is in radians and Scale is a plain factor, not parts per million as in the
            // Bursa models. The point is rotated, scaled, then shifted. With T = 0, K = 1 and
            // TranslationX = 10, x = 5 becomes 15.
            X0 = dX + (x * Math.Cos(T) - y * Math.Sin(T)) * K;
            Y0 = dY + (y * Math.Cos(T) + x * Math.Sin(T)) * K;
            x = X0;
            y = Y0;
            //数据重新加密
            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }
        /// <summary>
        /// 二维四参数坐标反转换
        /// </summary>
        public static void xtox_false(QUADATIAFourPar fPar, ref double x, ref double y)
        {
            //加密数据解密
            if (IsEncrypted == 1)
            {
                fPar.Decrypt(fPar.EncryptionPWD);
            }
            double x0, y0, Tf, Kf, x1, y1;
            x0 = fPar.TranslationX;
            y0 = fPar.TranslationY;
            Tf = fPar.Rotation;
            Kf = fPar.Scale;
            x1 = x;
            y1 = y;
            // Row-major 2x2 matrix of the forward rotation and scale. Solving it against the point
            // minus the translation yields the point that TransformFourParam would map onto the
            // input.
            double[] a ={
                          Kf*Math.Cos(Tf), -1*Kf*Math.Sin(Tf), Kf*Math.Sin(Tf), Kf*Math.Cos(Tf) 
                      };
            double[] b ={
                          x1-x0, y1-y0
                      };
            int[] idx = new int[2];

            // If Scale is 0 the matrix is singular, the solver returns false, and x, y stay
            // unchanged.
            if (SolveGaussJordan(a, 2, b, idx))
            {
                x = b[0];
                y = b[1];
            }
            //数据重新加密
            if (IsEncrypted == 1)
            {
                fPar.Encrypt(fPar.EncryptionPWD);
            }
        }
        #endregion


        #region 合肥坐标与2000坐标转换
        /// <summary>
        /// 合肥坐标—>2000国家坐标（大地系统采用椭球体是克拉索夫斯基椭球体）
        /// 本方法中的两组转换参数分别是反解北京54坐标至2000国家大地坐标系的平面转换参数，后面多组分区转换参数类似，也是反解操作
        /// </summary>
        public static void TGO_xtox(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double x0, y0;
            // Rotates and scales about the point (OriginX, OriginY), then adds the translation.
            // With Scale 1, Rotation 0 and TranslationX 2, x grows by 2 whatever the origin. This
            // model reads its fields directly, with no IsEncrypted handling.
            x0 = tfPar.Scale * (Math.Cos(tfPar.Rotation) * (x - tfPar.OriginX) - Math.Sin(tfPar.Rotation) * (y - tfPar.OriginY)) + tfPar.TranslationX + tfPar.OriginX;
            y0 = tfPar.Scale * (Math.Sin(tfPar.Rotation) * (x - tfPar.OriginX) + Math.Cos(tfPar.Rotation) * (y - tfPar.OriginY)) + tfPar.TranslationY + tfPar.OriginY;
            x = x0;
            y = y0;
        }
        /// <summary>
        /// 2000国家坐标—>合肥坐标系
        /// </summary>
        public static void TGO_xtox_false(ZHDTGOFourPar tfPar, ref double x, ref double y)
        {
            double K = tfPar.Scale, T = tfPar.Rotation, DX = tfPar.TranslationX, DY = tfPar.TranslationY;
            double X0 = tfPar.OriginX, Y0 = tfPar.OriginY;
            // The forward model is x' = K R (q - o) + D + o. Moving the known terms to the right
            // gives K R q = x' - D - o + K R o, which is exactly the vector b below.
            double[] a ={K* Math.Cos(T), -K*Math.Sin(T), K*Math.Sin(T), K*Math.Cos(T)};
            double[] b = { x + K * Math.Cos(T) * X0 - K * Math.Sin(T) * Y0 - DX - X0, y + K * Math.Sin(T) * X0 + K * Math.Cos(T) * Y0 - DY - Y0 };
            int[] idx = new int[2];
            // A zero Scale makes the system singular, and x, y are then returned unchanged.
            if (SolveGaussJordan(a, 2, b, idx))
            {
                x = b[0];
                y = b[1];
            }
        }
        #endregion

        #region A/B矩阵转换
        /// <summary>
        /// 正向转换（2000坐标转合肥旧坐标）
        /// </summary>
        public static void Free_xtox(QUADATIAFreeFourPar fPar, ref double x, ref double y)
        {
            double X, Y;
            // Adds X0, Y0 to the point before applying the transposed rotation and dividing by K,
            // then adds DX, DY. With K 1, T 0, X0 1 and DX 2, x = 5 becomes 8.
            X = 1 / fPar.K * (Math.Cos(fPar.T) * (x + fPar.X0) + Math.Sin(fPar.T) * (y + fPar.Y0)) + fPar.DX;
            Y = 1 / fPar.K * (-Math.Sin(fPar.T) * (x + fPar.X0) + Math.Cos(fPar.T) * (y + fPar.Y0)) + fPar.DY;
            x = X;
            y = Y;
        }
        /// <summary>
        /// 反向转换（合肥旧坐标反转换至2000坐标）
        /// </summary>
        public static void Free_xtox_false(QUADATIAFreeFourPar fpar, ref double x, ref double y)
        {
            // K here already holds the reciprocal of fpar.K, so a is the forward matrix. b removes
            // DX and the transformed offset, so solving returns the original point: continuing the
            // example, 8 gives b = 5 and x = 5.
            double K = 1 / fpar.K, cosT = Math.Cos(fpar.T), sinT = Math.Sin(fpar.T);
            double[] a ={K * cosT, K * sinT, -K * sinT, K * cosT};
            double[] b ={x - fpar.DX - K * cosT * fpar.X0 - K * sinT * fpar.Y0, y - fpar.DY + K * sinT * fpar.X0 - K * cosT * fpar.Y0};
            int[] idx = new int[2];
            if (SolveGaussJordan(a, 2, b, idx))
            {
                x = b[0];
                y = b[1];
            }
        }
        #endregion

        #region 静态方法

        /// <summary>
        /// 方程组求解（Gauss求列主元素）
        /// </summary>
        /// <param name="a">系数矩阵</param>
        /// <param name="n">矩阵的阶数</param>
        /// <param name="b">常数项</param>
        /// <param name="idx">辅助数组</param>
        /// <returns>求解是否成功</returns>
        private static bool SolveGaussJordan(double[] a, int n, double[] b, int[] idx)
        {
            // Gauss-Jordan elimination with full pivoting on the row-major n-by-n matrix a. Both a
            // and b are overwritten, and b receives the solution. idx needs n entries and records,
            // for each step k, the column swapped into position k.
            double t = 0.0;
            int m, ii = 0, jj, ll = 0;
            int k;
            for (k = 0; k < n; k++)
            {
                double amax = 0;
                int i;
                // The pivot is the largest absolute value in the whole remaining lower-right
                // block. ll keeps its row and idx[k] its column; a strict comparison keeps the
                // first maximum met in row-major order.
                for (i = k; i < n; i++)
                {
                    int j;
                    for (j = k; j < n; j++)
                    {
                        if (Math.Abs(a[i * n + j]) > amax)
                        {
                            amax = Math.Abs(a[i * n + j]);
                            idx[k] = j;
                            ll = i;
                        }
                    }
                }
                // Adding to 1.0 treats a pivot too small to change 1.0 in double precision as
                // zero. The method then returns false with a and b partly modified, which is why
                // every caller copies b out only on true.
                if (amax + 1.0 == 1.0)
                {
                    return false;
                }
                // A column swap reorders the unknowns, so it runs over all rows; the permutation
                // is undone on b after elimination.
                if (idx[k] != k)
                {
                    for (i = 0; i < n; i++)
                    {
                        t = a[i * n + k];
                        a[i * n + k] = a[i * n + idx[k]];
                        a[i * n + idx[k]] = t;
                    }
                }
                // Row swaps start at column k because columns left of k are never read again. b is
                // swapped together with the row so each equation keeps its constant.
                if (ll > k)
                {
                    for (jj = k; jj < n; jj++)
                    {
                        t = a[k * n + jj];
                        a[k * n + jj] = a[ll * n + jj];
                        a[ll * n + jj] = t;
                    }
                    t = b[k];
                    b[k] = b[ll];
                    b[ll] = t;
                }
                // Divides the pivot row right of the pivot, and its constant, by the pivot. The
                // pivot cell itself is left as it is, since later steps only read columns to its
                // right.
                for (jj = k + 1; jj < n; jj++)
                {
                    a[k * n + jj] = 1.0 * a[k * n + jj] / a[k * n + k];
                }
                b[k] = b[k] * 1.0 / a[k * n + k];
                // Eliminates column k from every other row, above as well as below, so no back
                // substitution is needed and b ends up holding the unknowns in permuted order.
                for (m = 0; m < n; m++)
                {
                    if (m != k)
                    {
                        for (jj = k + 1; jj < n; jj++)
                        {
                            a[m * n + jj] = a[m * n + jj] - a[m * n + k] * a[k * n + jj];
                        }
                        b[m] = b[m] - a[m * n + k] * b[k];
                    }
                }
            }
            // Undoes the column swaps in reverse order. Example: a = [0,1,1,0], b = [3,5]. The
            // first pivot is found at row 0, column 1, so idx[0] = 1, and elimination leaves b =
            // [3,5]. This loop swaps it to [5,3], which solves y = 3, x = 5.
            for (ii = n - 1; ii > -1; ii--)
            {
                if (idx[ii] != ii)
                {
                    t = b[ii];
                    b[ii] = b[idx[ii]];
                    b[idx[ii]] = t;
                }
            }
            return true;
        }

        /// <summary>
        /// 迭代法求大地纬度
        /// </summary>
        /// <returns>剩余的迭代次数</returns>
        private static int SolveLatitudeSecant(ref double latitude, double tolerance, int maxIterations, double v, double w)
        {
            // Fixed-point iteration on LatitudeIterationStep. Returns the iterations left; 0 means
            // the limit was reached, which also happens when convergence came on the last allowed
            // pass. With maxIterations 0 latitude comes back unchanged.
            int flag;//flag为1表示迭代条件满足
            int count = 0;//count表示迭代的次数
            double B0 = latitude; //B0 为迭代的初始值！
            double B = B0;
            // Each pass takes two steps of the map from B0. Unless those steps agree within
            // tolerance, B0 is replaced by Aitken's delta-squared extrapolation of B0, B and B1.
            for (flag = 0; flag == 0 && count != maxIterations; count++)
            {
                //第一步迭代求出近似值的下一个点
                 B = LatitudeIterationStep(v, w, B0);
                 //第二步迭代求出反函数的近似值下一个点
                double B1 = LatitudeIterationStep(v, w, B);
                if (Math.Abs(B - B1) < tolerance)//达到精度退出循环
                {
                    B0 = B1;
                    flag = 1;
                }
                else
                {
                    //允许误差 继续循环求下一个近似值
                   B0 = B1 - (B1 - B) * (B1 - B) / (B1 - 2 * B + B0);//增加收敛速度
                }
            }
            // On convergence latitude receives the second step B1; when the limit is hit, it
            // receives the last extrapolated value.
            latitude = B0;
            count = maxIterations - count;
            return count;
        }

        private static double LatitudeIterationStep(double v, double w, double B)
        {
            // The latitude sought is a fixed point of this map. With w = 0 it returns pi/2 -
            // 2*atan(v) whatever B is, so the iteration settles at once.
            return Math.PI / 2 - 2 * Math.Atan(v * Math.Pow((1 - w * Math.Sin(B)) / (1 + w * Math.Sin(B)), w / 2));
        }

        private static double IsometricLatitudeResidual(double e, double w, double B)
        {
            // Zero when tan(pi/4 + B/2) times the e-dependent factor equals w. With e = 0 and B =
            // 0 it gives 1 - w.
            return Math.Tan(Math.PI / 4 + B / 2) * Math.Pow((1 - e * Math.Sin(B)) / (1 + e * Math.Sin(B)), e / 2) - w;
        }


        /// <summary>
        /// 搜索投影方程等量纬度点
        /// </summary>
        /// <param name="start">起始纬度</param>
        /// <param name="end">终止纬度</param>
        /// <param name="step">搜索步长</param>
        /// <param name="tolerance">最小精度</param>
        /// <param name="roots">找到的纬度</param>
        /// <param name="maxRoots">最多找到的个数</param>
        /// <returns>找到的个数</returns>
        private static int FindLatitudeRoots(double e, double w, double start, double end, double step, double tolerance, double[] roots, int maxRoots)
        {
            // Scans from start to end by step and stores each zero of IsometricLatitudeResidual in
            // roots, up to maxRoots of them; roots needs at least maxRoots entries. Only residuals
            // below tolerance or sign changes between samples are caught, so two roots within one
            // step are passed over.
            int index = 0;
            int i;
            double tmp0 = start; //起始纬度
            double tmpK = IsometricLatitudeResidual(e, w, tmp0);//将初始纬度代入反解公式计算纬度，用得到的纬度作为循环的判据
            // The bound end + step/2 lets a sample that lands on end after rounding still be
            // checked. The loop also stops once maxRoots roots are stored.
            while (tmp0 <= end + step / 2 && index != maxRoots)
            {
                if (Math.Abs(tmpK) < tolerance)
                {
                    roots[index] = tmp0;
                    index++;
                    // After a root, the scan jumps half a step ahead so the same root is not
                    // stored twice.
                    tmp0 += step / 2;
                    tmpK = IsometricLatitudeResidual(e, w, tmp0);
                    continue;
                }
                double tmp1 = tmp0 + step;
                double tmpK1 = IsometricLatitudeResidual(e, w, tmp1);
                if (Math.Abs(tmpK1) < tolerance)
                {
                    roots[index] = tmp1;
                    index++;
                    tmp0 = tmp1 + step / 2;
                    tmpK = IsometricLatitudeResidual(e, w, tmp0);//如果这次一找到了等量纬度圈，可以直接到下一个区间去寻找，减少不必要的迭代循环
                    continue;
                }
                // Residuals of the same sign at both ends bracket no crossing, so the scan slides
                // one step forward.
                if (tmpK * tmpK1 > 0)
                {
                    tmpK = tmpK1;
                    tmp0 = tmp1;
                    continue;
                }
                // Bisection on [tmp0, tmp1]; tolerance serves as both the residual bound and the
                // smallest bracket width.
                for (i = 0; i == 0; )
                {
                    //二分法缩小搜寻的区间，当区间长度小于精度时，认为已经找到了足够好的纬度
                    if (Math.Abs(tmp1 - tmp0) < tolerance)
                    {
                        roots[index] = (tmp1 + tmp0) / 2;
                        index++;
                        tmp0 = tmp1 + step / 2;//此时如果已经寻找到了等量纬度圈，则直接对后续的区间进行计算，减少了不必要的迭代次数
                        tmpK = IsometricLatitudeResidual(e, w, tmp0);
                        i = 1;
                    }
                    else
                    {
                        //二分法缩小搜寻的区间--生成新的纬度值的反解函数值，如果正好是搜寻的值，直接存储之
                        double tmpA = (tmp1 + tmp0) / 2;
                        // The midpoint replaces whichever end has the same residual sign, so the
                        // bracket always keeps its sign change while it halves.
                        double tmpAK1 = IsometricLatitudeResidual(e, w, tmpA);

                        if (Math.Abs(tmpAK1) < tolerance)
                        {
                            roots[index] = tmpA;
                            index++;
                            i = 1;
                            tmp0 = tmpA + step / 2;
                            tmpK = IsometricLatitudeResidual(e, w, tmp0);
                        }
                        else if (tmpK * tmpAK1 < 0)//判断两次的反解纬度值处于零纬度的两侧
                        {
                            tmp1 = tmpA;
                            tmpK1 = tmpAK1;
                        }
                        else
                        {
                            tmp0 = tmpA;
                            tmpK = tmpAK1;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 二次牛顿前向插值
        /// </summary>
        private static float InterpolateNewtonForward(double r, float y0, float y1, float y2)
        {
            // Quadratic Newton forward interpolation through equally spaced values y0, y1, y2 at r
            // = 0, 1, 2. For 0, 1, 4 and r = 1.5: p = 1, s = 2, result 1.5 + 0.75 = 2.25.
            double p = y1 - y0;//h  //步长
            double q = y2 - y1;
            double s = q - p; //q - h
            //计算(0,1)区间的scale 并按照公式计算插值
            return (float)(y0 + r * p + 0.5 * r * (r - 1) * s); //(l - 1)插入点的高度
        }

        /// <summary>
        /// 计算节点处的二阶导数
        /// </summary>
        private static void ComputeSplineSecondDerivatives(float[] a, float[] f, int j, double slope1, double slopeN, float[] y2)
        {
            // Cubic spline second derivatives over 1-based nodes 1..j; index 0 is unused and a
            // must strictly increase. slope1 and slopeN are the end slopes; values above 0.99e30
            // give a natural end with zero second derivative. y2 needs j + 1 entries.
            float[] df = new float[j];
            int i;//ii 完成二阶导数计算
            if (slope1 > 0.99e+30)
            {
                y2[1] = df[1] = 0.0f;
            }
            else
            {
                y2[1] = -0.5f;
                // Clamped start: the first equation of the tridiagonal system forces the spline's
                // slope at a[1] to equal slope1.
                df[1] = (float)(3.0 / (a[2] - a[1]) * ((f[2] - f[1]) / (a[2] - a[1]) - slope1));//迭代计算过程中最重要的数字量
            }
            // Forward sweep of the tridiagonal solve: y2 holds the decomposition factors and df
            // the modified right side.
            for (i = 2; i <= j - 1; i++)
            {
                // sig is the relative position of node i between its neighbours, 0.5 for equally
                // spaced nodes.
                float sig = (a[i] - a[i - 1]) / (a[i + 1] - a[i - 1]);
                float p = (float)(sig * y2[i - 1] + 2.0);
                y2[i] = (float)((sig - 1.0) / p);
                df[i] = (f[i + 1] - f[i]) / (a[i + 1] - a[i]) - (f[i] - f[i - 1]) / (a[i] - a[i - 1]);
                df[i] = (float)((6.0 * df[i] / (a[i + 1] - a[i - 1]) - sig * df[i - 1]) / p);
            }
            float qp;
            float qn;
            if (slopeN > 0.99e+30)
            {
                // Natural end: qn and qp of zero make y2[j] exactly zero.
                qn = qp = 0.0f;
            }
            else
            {
                qp = 0.5f;
                qn = (float)(3.0 / (a[j] - a[j - 1]) * (slopeN - (f[j] - f[j - 1]) / (a[j] - a[j - 1])));
            }

            // The last equation gives y2[j] directly, which starts the back substitution.
            y2[j] = (float)((qn - qp * df[j - 1] )/ (qp * y2[j - 1] + 1.0));
            // Back substitution turns y2 into the second derivatives.
            for (int k = j - 1; k >= 1; k--)
            {
                y2[k] = y2[k] * y2[k + 1] + df[k];
            }
        }

        /// <summary>
        /// 一个自定义的插值函数
        /// </summary>
        private static void EvaluateSplineSegment(float[] a, float[] f, float[] h, int m, float r, ref float x)
        {
            // Binary search over 1-based nodes 1..m for s and e = s + 1 with a[s] <= r < a[e]. An
            // r outside the range uses the first or last interval, so it is extrapolated. a must
            // increase, and h must come from ComputeSplineSecondDerivatives on the same a and f.
            int s = 1, e = m;

            while (e - s > 1)
            {
                int mid = (s + e) / 2;
                if (a[mid] > r)
                    e = mid;
                else
                    s = mid;
            }
            float d = a[e] - a[s];

            float bn = (a[e] - r) / d;
            float an = (r - a[s]) / d;
            // Cubic spline value: a linear blend of the two end values plus a correction from the
            // second derivatives. With a = 0,1,2, f = 0,1,4, h all 0 and r = 1.5, the search gives
            // s = 2, e = 3, then bn = an = 0.5 and x = 2.5.
            x = (float)(bn * f[s] + an * f[e] + ((bn * bn * bn - bn) * h[s] + (an * an * an - an) * h[e]) * d * d / 6.0);
        }

        /// <summary>
        /// 二维图形插值算法
        /// </summary>
        private static void ComputeSplineRows(float[] X, float[] Y, float[,] dataM, int datahei, int datawid, float[,] Y2m)
        {
            // For each row 1..datahei of dataM, fits a spline along Y through columns 1..datawid
            // and stores its second derivatives in the same row of Y2m. Both grids need datahei +
            // 1 rows and datawid + 1 columns. This must run on the same data before
            // InterpolateSplineGrid.
            int count;
            float[] Y1 = new float[datawid + 1];
            float[] Y2d = new float[datawid + 1];
            for (count = 1; count <= datahei; ++count)
            {
                for (int i = 0; i < datawid + 1; i++)
                {
                    Y1[i] = dataM[count, i];
                    Y2d[i] = Y2m[count, i];
                }

                // 1.0e30 for both end slopes selects natural ends, with zero second derivative at
                // the first and last column.
                ComputeSplineSecondDerivatives(Y, Y1, datawid, 1.0e30, 1.0e30, Y2d);
                for (int i = 0; i < datawid + 1; i++)
                {
                    Y2m[count, i] = Y2d[i];
                }
            }
        }

        /// <summary>
        /// x可自己设定的插值计算
        /// </summary>
        private static void InterpolateSplineGrid(float[] X, float[] Y, float[,] dataM, float[,] Y2m, int datahei, int datawid, float xAt, float yAt, ref float value)
        {
            float row;
            float[] Y1 = new float[datahei + 1];
            float[] Y3d = new float[datahei + 1];
            float[] Y2d = new float[datawid + 1];
            float[] Y4d = new float[datawid + 1];
            // Each row is evaluated at yAt, then a natural spline through those values along X is
            // evaluated at xAt.
            for (row = 1; row <= datahei; ++row)
            {

                for (int i = 0; i < datawid + 1; i++)
                {
                    Y2d[i] = dataM[(int)row, i];
                    Y4d[i] = Y2m[(int)row, i];

                }
                EvaluateSplineSegment(Y, Y2d, Y4d, datawid, yAt, ref Y3d[(int)row]);
                // Copies back values that EvaluateSplineSegment only read, so dataM and Y2m come
                // out as they went in and can be reused for further points.
                for (int i = 0; i < datawid + 1; i++)
                {
                    dataM[(int)row, i] = Y2d[i];
                    Y2m[(int)row, i] = Y4d[i];

                }
            }
            // X needs datahei + 1 increasing entries, 1-based like Y. The second derivatives along
            // X are recomputed on every call because they depend on yAt.
            ComputeSplineSecondDerivatives(X, Y3d, datahei, 1.0e30, 1.0e30, Y1);
            EvaluateSplineSegment(X, Y3d, Y1, datahei, xAt, ref value);
        }

        /// <summary> 
        ///  求最小二乘解 Ax=b 
        /// </summary> 
        /// <param name="a">输入矩阵 </param> 
        /// <param name="n">矩阵的行数</param>
        /// <param name="m">参数个数</param>
        /// <param name="b">输入向量，返回时前m个元素为解向量</param> 
        /// <param name="x">辅助矩阵</param> 
        /// <returns>返回标识求解是否成功</returns> 
        private static int SolveLeastSquares(double[] a, int n, int m, double[] b, double[] x)
        {
            // Least squares by QR. a is n-by-m row-major with n >= m and full column rank, b has n
            // entries, and x needs n*n entries to hold Q. a is overwritten with R.
            int i, j;
            double temp;
            double[] r = new double[m];
            i = HouseholderDecompose(a, n, m, x);
            if (i == 0)
            {
                // Returns 0 before b is touched when the decomposition fails, although a may
                // already be partly reduced.
                return 0;
            }
            // r = Q transposed times b, reading Q column by column from x.
            for (i = 0; i <= m - 1; i++)
            {
                temp = 0.0;
                for (j = 0; j <= n - 1; j++)
                    temp += x[j * n + i] * b[j];
                r[i] = temp;
            }
            // Back substitution on the upper-triangular R. a[m*m - 1] is R's last diagonal cell,
            // at row m-1 and column m-1.
            b[m - 1] = r[m - 1] / a[m * m - 1];
            for (i = m - 2; i >= 0; i--)
            {
                temp = 0.0;
                for (j = i + 1; j <= m - 1; j++)
                {
                    temp += a[i * m + j] * b[j];
                }
                b[i] = (r[i] - temp) / a[i * m + i];
            }
            return 1;
        }

        /// <summary>
        /// 求最小二乘解的Householder方法 
        /// A是列满秩矩阵，n是矩阵的行数，m是矩阵的列数，u是结果矩阵（n行n列）
        /// </summary>
        private static int HouseholderDecompose(double[] a, int n, int m, double[] u)
        {
            // A Householder QR factorization of the n-by-m row-major
            // matrix a. On return a holds R in its upper triangle and u holds the n-by-n Q. It
            // returns 0 when n < m or when a column has no usable pivot.
            int k, j, l, ipr, i, mm;
            double h, s, temp;
            if (n >= m)
            {
                // u starts as the n-by-n identity and collects the reflections as they are
                // applied.
                for (k = 0; k <= n - 1; k++)
                {
                    for (j = 0; j <= n - 1; j++)
                    {
                        l = k * n + j;
                        u[l] = 0.0;
                        if (k == j)
                        {
                            u[l] = 1.0;
                        }
                    }
                }
                mm = m;
                // For a square matrix, the last column has nothing below its diagonal, so one
                // reflection fewer is needed.
                if (n == m)
                    mm = m - 1;
                for (k = 0; k <= mm - 1; k++)
                {
                    s = 0.0;
                    ipr = k * m + k;
                    // The column is scaled by its largest absolute value before squaring, so the
                    // sum of squares cannot overflow.
                    for (i = k; i <= n - 1; i++)
                    {
                        temp = Math.Abs(a[i * m + k]);
                        if (temp > s)
                        {
                            s = temp;
                        }
                    }
                    h = 0.0;
                    for (i = k; i <= n - 1; i++)
                    {
                        temp = a[i * m + k] / s;
                        h += temp * temp;
                    }
                    // h takes the sign opposite to the diagonal entry, which avoids cancellation
                    // in a[ipr] - h.
                    if (a[ipr] > 0.0) s = -s;
                    h = s * Math.Sqrt(h);
                    // A column whose norm below the diagonal is negligible has no usable pivot,
                    // and the method returns 0 with a partly reduced.
                    if (Math.Abs(h) + 1.0 == 1.0)
                        return 0;
                    // s = sqrt(2h(h - akk)) is the length of the column minus h times the unit
                    // vector, so the division stores a unit Householder vector v in column k. Each
                    // update below subtracts 2 v (v^T column), which applies I - 2 v v^T.
                    s = Math.Sqrt(2.0 * h * (h - a[ipr]));
                    if (s + 1.0 != 1.0)
                    {
                        a[ipr] = (a[ipr] - h) / s;
                        for (i = k + 1; i <= n - 1; i++)
                        {
                            ipr = i * m + k;
                            a[ipr] = a[ipr] / s;
                        }
                        // Applies the reflection to every column of u, accumulating the product of
                        // reflections.
                        for (j = 0; j <= n - 1; j++)
                        {
                            temp = 0.0;
                            for (l = k; l <= n - 1; l++)
                            {
                                temp += a[l * m + k] * u[l * n + j];
                            }
                            for (i = k; i <= n - 1; i++)
                            {
                                ipr = i * n + j;
                                u[ipr] = u[ipr] - 2.0 * temp * a[i * m + k];
                            }
                        }
                        // Applies the same reflection to the columns of a to the right of k;
                        // column k is handled next.
                        for (j = k + 1; j <= m - 1; j++)
                        {
                            temp = 0.0;
                            for (l = k; l <= n - 1; l++)
                                temp += a[l * m + k] * a[l * m + j];
                            for (i = k; i <= n - 1; i++)
                            {
                                ipr = i * m + j;
                                a[ipr] = a[ipr] - 2.0 * temp * a[i * m + k];
                            }
                        }
                        // Replaces the stored vector with the reduced column: h on the diagonal
                        // and zeros below it.
                        a[k * m + k] = h;
                        for (i = k + 1; i <= n - 1; i++)
                            a[i * m + k] = 0.0;
                    }
                }
                // In-place transpose of u, turning the accumulated product of reflections into Q.
                for (i = 0; i <= n - 2; i++)
                    for (j = i + 1; j <= n - 1; j++)
                    {
                        ipr = i * n + j;
                        l = j * n + i;
                        temp = u[ipr];
                        u[ipr] = u[l];
                        u[l] = temp;
                    }
            }
            else
            {
                return 0;
            }
            return 1;
        }

        #endregion

        #region 静态方法：字符串转换函数
        /// <summary>
        /// 默认解析函数，避免输入栏输入格式不合适
        /// </summary>
        public static double MyDoubleParser(string str)
        {
            double result;
            try
            {
                // Empty text, and any text double.Parse rejects (including null, whose
                // ArgumentNullException is caught), gives 0, so a real 0 and bad input look the
                // same. Parsing follows the current culture.
                if (str == "")
                {
                    result = 0;
                }
                else
                {
                    result = double.Parse(str);
                }
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 将特定格式的字串DMStype转化为弧度的值
        /// </summary>
        public static double DMSParser(int DMStype, string strDMS)
        {
            int flag = 1;
            double B;
            // A trailing S or W and a leading minus each flip the sign, so both together give a
            // positive value. Null or empty text, such as an empty box, returns 0 like malformed
            // text.
            if (string.IsNullOrEmpty(strDMS))
                return 0;
            if (strDMS.Substring(strDMS.Length - 1) == "S" || strDMS.Substring(strDMS.Length - 1) == "s" || strDMS.Substring(strDMS.Length - 1) == "W" || strDMS.Substring(strDMS.Length - 1) == "w")
            {
                flag = -flag;
            }
            if (strDMS.Substring(0, 1) == "-")
            {
                flag = -flag;
            }
            // The hemisphere letter is stripped, then a single leading sign, before parsing, so
            // "-30.5N" becomes "30.5".
            if (strDMS.Substring(strDMS.Length - 1) == "S" || strDMS.Substring(strDMS.Length - 1) == "N" || strDMS.Substring(strDMS.Length - 1) == "W" || strDMS.Substring(strDMS.Length - 1) == "E" || strDMS.Substring(strDMS.Length - 1) == "s" || strDMS.Substring(strDMS.Length - 1) == "n" || strDMS.Substring(strDMS.Length - 1) == "w" || strDMS.Substring(strDMS.Length - 1) == "e")
            {
                strDMS = strDMS.Substring(0, strDMS.Length - 1);
            }
            if (strDMS.Substring(0, 1) == "-" || strDMS.Substring(0, 1) == "+")
            {
                strDMS = strDMS.Substring(1, strDMS.Length - 1);
            }
            try
            {
                char[] charSeparators = new char[3];
                switch (DMStype)
                {

                    // Decimal degrees: "30.5" gives 30.5 / 180 * pi, about 0.5323 rad.
                    case 1://输入格式为x.xx，其实这种格式就是输入值就是sita值，
                        B = double.Parse(strDMS);
                        B = flag * B / 180 * Math.PI;
                        break;
                    // Accepts an ASCII or full-width colon: "30:15:30" gives 30.2583 degrees.
                    // Fields beyond three are ignored, and fewer than three raise an index error
                    // that is caught below and returns 0.
                    case 3://输入格式为ddd:mm:ss
                        charSeparators[0] = '：';
                        charSeparators[1] = ':';
                        string[] result = strDMS.Split(charSeparators);
                        double ddd = double.Parse(result[0]);
                        double mm = double.Parse(result[1]);
                        double ss = double.Parse(result[2]);
                        B = ddd + mm / 60.0 + ss / 3600;
                        B = flag * B / 180 * Math.PI;
                        break;
                    // Degrees and decimal minutes: "30:15.5" gives 30 + 15.5/60 = 30.2583 degrees.
                    // Any seconds field is ignored.
                    case 4:
                        charSeparators[0] = '：';
                        charSeparators[1] = ':';
                        string[] result1 = strDMS.Split(charSeparators);
                        double ddd1 = double.Parse(result1[0]);
                        double mm1 = double.Parse(result1[1]);

                        B = ddd1 + mm1 / 60.0;
                        B = flag * B / 180 * Math.PI;//得到radian值

                        break;

                    case 5:
                        // Packed ddd.mmss: 30.1530 gives 30 degrees, 15 minutes and about 30
                        // seconds. The product by 100 can fall just below the whole minutes (1.13
                        // gives 112.99999999999999), so 1e-9 is added before it is truncated.
                        int ddd7 = (int)double.Parse(strDMS);
                        int mm7 = (int)(double.Parse(strDMS) * 100 + 1e-9) - ddd7 * 100;
                        double ss7 = double.Parse(strDMS) * 100 - (int)(double.Parse(strDMS) * 100 + 1e-9);
                        ss7 = ss7 * 100;
                        B = ddd7 + mm7 / 60.0 + ss7 / 3600;
                        B = flag * B / 180 * Math.PI;
                        break;

                    // Degree, minute and second marks, each split taking the part before its mark
                    // and passing the remainder on. Text lacking a minute or second mark raises an
                    // index error, which returns 0.
                    case 7:
                        charSeparators[0] = '°';
                        charSeparators[1] = '°';
                        string[] aresult1 = strDMS.Split(charSeparators);

                        double trr = double.Parse(aresult1[0]);

                        charSeparators[0] = '\'';
                        charSeparators[1] = '′';
                        charSeparators[2] = '′';
                        string[] result2 = aresult1[1].Split(charSeparators);

                        double ttt = double.Parse(result2[0]);

                        charSeparators[0] = '"';
                        charSeparators[1] = '″';
                        charSeparators[2] = '″';
                        string[] result3 = result2[1].Split(charSeparators);

                        double ssd = double.Parse(result3[0]);

                        B = trr + ttt / 60.0 + ssd / 3600;
                        B = flag * B / 180 * Math.PI;
                        break;

                    // The value is already in radians, so only the sign is applied.
                    case 8:
                        B = flag * double.Parse(strDMS);//直接输入弧度值
                        break;
                    // Type codes without a case, such as 2 or 6, return 0, the same as malformed
                    // text.
                    default:
                        B = 0;
                        break;
                }
                return B;
            }
            catch
            {
                // Any parse failure or missing field from the cases above ends here with 0.
                return (0);
            }
        }
        #endregion
    }
}
