/*
 * Formats angles given in radians as text in several degree, minute and second layouts, and
 * computes and fits height-anomaly corrections. Corrections come from three sources: polynomial
 * surfaces in plane coordinates (evaluated by HFixCalus, fitted by GetHFixPar), tilted planes
 * about a centroid or a rounded origin (the TGO and Free pairs), or a grid file described by a
 * ZHDBINHead. Grid lookups convert radians to degrees, check the grid bounds, then pick bilinear,
 * nine-point or spline interpolation by head.Model, reading nodes through head.GetValueAt. The
 * fitters solve through SolveLeastSquares, treat a nonzero flag as success and read the parameters
 * back from the observation array. Given parameters from its matching fitter, each of HFixCalus,
 * TGOHFixCalus and FreeHFixCalus yields an estimate of Z minus Height. The static IsEncrypted and
 * processingmode values are shared state that change how parameters are read and signed.
 */
using System;
using System.Text;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        #region 单位转换
        /// <summary>
        /// 弧度向度分秒转换
        /// </summary>
        /// <param name="DMStype"> 输出为度分秒时的类型，
        /// * 1.DDD.DDDDDDDD
        /// * 3.DDD:MM:SS.SSSSS
        /// * 4.DDD:MM.MMMMMMMM
        /// * 5.DD.MMSSSSSSSS
        /// * 7.DDD°MM′SS.SSSSSS″
        /// * 8.弧度值</param>
        /// <param name="Radian">弧度</param>
        /// <param name="IsbuildExtention">是否以方位字母代替正负号</param>
        /// <param name="IsLat">是否为纬度</param>
        /// <returns></returns>
        public static string Radian2DMS(int DMStype, double Radian, bool IsbuildExtention, bool IsLat)
        {
            // strWE holds a hemisphere letter placed after the number and strZF a minus sign
            // placed before it. Only one of the two is ever filled, so a negative angle shows
            // either a leading "-" or an S or W suffix, never both. Zero counts as non-negative
            // and gets N or E.
            string strWE = "";
            string strZF = "";
            if (IsbuildExtention)
            {
                if (IsLat)
                {
                    if (Radian < 0.0)
                    {
                        strWE = "S";
                    }
                    else
                    {
                        strWE = "N";
                    }
                }
                else
                {
                    if (Radian < 0.0)
                    {
                        strWE = "W";
                    }
                    else
                    {
                        strWE = "E";
                    }

                }
            }
            else
            {
                if (Radian < 0)
                {
                    strZF = "-";
                }
            
            }


            string backstr;
            StringBuilder sbDMS = new StringBuilder();
            // Types 2 and 6, and any other unlisted value, fall to the default and give an empty
            // string. Types 1, 3, 4, 5 and 7 drop the sign from the number first, because strZF or
            // strWE already carries it.
            switch (DMStype)
            {
                case 1://signDDD.DDDDDDDDDD
                    Radian = Math.Abs(Radian);
                    double dblenght2 = Radian * 180.0 / Math.PI;
                    // ToString uses the current culture's default format, so unlike the other
                    // layouts the decimal separator and the number of digits are not fixed.
                    backstr = strZF + dblenght2.ToString() + strWE;
                    break;
                case 3://signDDD:MM:SS.SSSSSSSS
                    if (Radian < 0)
                        Radian = -Radian;
                    double dbLength = Radian * 180.0 / Math.PI;
                    // Degrees, minutes and whole seconds are truncated, and only the fraction of a
                    // second is rounded, to five digits by adding 0.5. For 30.5 degrees this gives
                    // nD 30, nM 30, nS 0 and nSS 0, and the text "030:30:00.00000".
                    int nD = (int)dbLength;
                    int nM = (int)((dbLength - nD) * 60);
                    int nS = (int)(((dbLength - nD) * 60 - nM) * 60);
                    int nSS = (int)((((dbLength - nD) * 60 - nM) * 60 - nS) * Math.Pow(10, 5) + 0.5);
                    // Rounding can push the fraction up to 100000, so it is carried into seconds,
                    // minutes and degrees. For example, 10°59′59.999996″ gives nSS 100000; this
                    // becomes nS 60, then nM 60, then nD 11, printed as "011:00:00.00000".
                    if (nSS > Math.Pow(10, 5) - 1)
                    {
                        nSS = 0;
                        nS = nS + 1;
                        if (nS >= 60)
                        {
                            nS = nS - 60;
                            nM = nM + 1;
                        }
                        if (nM >= 60)
                        {
                            nM = nM - 60;
                            nD = nD + 1;
                        }
                    }
                    sbDMS.Append(String.Format("{0}{1:d3}:{2:d2}:{3:d2}.{4:d5}{5}", strZF, nD, nM, nS, nSS, strWE));
                    backstr = sbDMS.ToString();
                    break;
                case 4://signDDD:MM.abc
                    //ddd:mm.SSSSSSSS
                    if (Radian < 0)
                        Radian = -Radian;
                    dbLength = Radian * 180.0 / Math.PI;
                    nD = (int)dbLength;
                    // Minutes keep eight fraction digits by truncation only; no rounding or carry
                    // is applied in this layout.
                    double m_d = (dbLength - nD) * 60;
                    int min = (int)m_d;
                    int se = (int)((m_d - min) * 100000000);
                    sbDMS.Append(String.Format("{0}{1:d3}:{2:d2}.{3:d8}{4}", strZF, nD, min, se, strWE));
                    backstr = sbDMS.ToString();


                    break;
                case 5://signDD.MMSSSSSS
                    //dd.mmssssss
                    if (Radian < 0)
                        Radian = -Radian;
                    dbLength = Radian * 180.0 / Math.PI;
                    // Puts degrees, then minutes and seconds joined after the point, then six
                    // fraction-of-second digits, so 30.5 degrees prints "30.3000000000". d2 is
                    // only a minimum width, so degrees of 100 or more print three digits.
                    nD = (int)dbLength;
                    nM = (int)((dbLength - nD) * 60);
                    nS = (int)(((dbLength - nD) * 60 - nM) * 60);
                    nSS = (int)((((dbLength - nD) * 60 - nM) * 60 - nS) * Math.Pow(10, 6) + 0.5);
                    // Same carry as type 3, but the fraction has six digits, so the limit is
                    // 1000000.
                    if (nSS >= Math.Pow(10, 6))
                    {
                        nSS = 0;
                        nS = nS + 1;
                        if (nS >= 60)
                        {
                            nS = nS - 60;
                            nM = nM + 1;
                        }
                        if (nM >= 60)
                        {
                            nM = nM - 60;
                            nD = nD + 1;
                        }
                    }
                    sbDMS.Append(String.Format("{0}{1:d2}.{2:d2}{3:d2}{4:d6}{5}", strZF, nD, nM, nS, nSS, strWE));
                    backstr = sbDMS.ToString();
                    break;
                case 7: //signDDD°MM′SS.SSSSSS″
                    if (Radian < 0)
                        Radian = -Radian;
                    // Same split and carry as type 5, with degree, minute and second marks added:
                    // 30.5 degrees prints "030°30′00.000000″", plus N, S, E or W when letters are
                    // requested.
                    dbLength = Radian * 180.0 / Math.PI;
                    nD = (int)dbLength;
                    nM = (int)((dbLength - nD) * 60);
                    nS = (int)(((dbLength - nD) * 60 - nM) * 60);
                    nSS = (int)((((dbLength - nD) * 60 - nM) * 60 - nS) * Math.Pow(10, 6) + 0.5);
                    if (nSS >= Math.Pow(10, 6))
                    {
                        nSS = 0;
                        nS = nS + 1;
                        if (nS >= 60)
                        {
                            nS = nS - 60;
                            nM = nM + 1;
                        }
                        if (nM >= 60)
                        {
                            nM = nM - 60;
                            nD = nD + 1;
                        }
                    }

                    sbDMS.Append(String.Format("{0}{1:d3}°{2:d2}′{3:d2}.{4:d6}″{5}", strZF, nD, nM, nS, nSS, strWE));
                    backstr = sbDMS.ToString();
                    break;
                case 8:
                    // Returns the signed radian value as it is, with neither strZF nor strWE
                    // applied.
                    backstr = Radian.ToString();
                    break;
                default:
                    backstr = "";
                    break;
            }
            return backstr;
        }
        #region 文字显示
        public static double GetRadian(int nMode, string str, bool bLat)
        {
            // bLat is ignored; parsing with mode nMode is handed entirely to DMSParser.
            return DMSParser(nMode, str);
        }
        public static string RadianStrOut(int nMode, double hu, bool bLat)
        {
            // Always requests hemisphere letters instead of a minus sign.
            return Radian2DMS(nMode, hu, true, bLat);
        }
        #endregion
        #endregion
        #region 高程异常转换
        /// <summary>
        /// 计算高程异常值（内符合修正）
        /// </summary>
        /// <param name="Model">修正模型</param>
        /// <param name="par">修正模型参数</param>
        public static double HFixCalus(Coord.HFixEnum Model, ZHDHFixPar par, double x, double y)
        {
            double dblHchange;
            // When IsEncrypted is 1, par is decrypted with its own password before any coefficient
            // is read and encrypted again afterwards. All reads must stay between the two calls,
            // and returning between them would leave par decrypted.
            if (IsEncrypted == 1)
            {
                par.Decrypt(par.EncryptionPWD);
            }
            dblHchange=0.0;
            switch(Model)
            {
              
                case HFixEnum.None:
                    dblHchange = 0.0;
                    break;
                // The sign of Constant follows processingmode to match GetHFixPar, which fits Z −
                // Height when processingmode is 0 and Height − Z otherwise. Either way the result
                // estimates Z − Height. Pane and Curve ignore processingmode.
                case HFixEnum.Constant:
                    if (processingmode == 0)
                    {

                        dblHchange = par.A;
                    }
                    else
                    {
                        dblHchange = -par.A;
                    }
                    break;
                case HFixEnum.Pane:
                    // Plane in raw x and y. For example, A 0.1, B 0.001, C −0.002, x 10 and y 5
                    // give 0.1 + 0.01 − 0.01 = 0.1.
                    dblHchange = par.A + par.B * x + par.C * y ;
                    break;
                case HFixEnum.Curve:
                    // Second-order surface whose terms match the A to F column order used by
                    // GetHFixPar. None and unlisted models keep the initial 0.
                    dblHchange = par.A + par.B * x + par.C * y + par.D * Math.Pow(x, 2.0) + par.E * Math.Pow(y, 2.0) + par.F * x * y;
                    break;
           }

            if (IsEncrypted == 1)
            {
                par.Encrypt(par.EncryptionPWD);
            }
            return dblHchange;
        }
        /// <summary>
        /// 计算高程异常值TGO（内符合修正）
        /// </summary>
        public static double TGOHFixCalus(ZHDTGOHFixPar par, double x, double y)
        {
            //单位统一
            return -(par.H0 + par.Kb * 0.000001 * (x - par.N0) + par.Kl * 0.000001 * (y - par.E0));
        }
        /// <summary>
        /// 计算高程异常值FreeHPar（内符合修正）
        /// </summary>
        public static double FreeHFixCalus(QUADATIAFreeHFixPar par, double dB, double dL)
        {
            // Tilted plane in offsets from B0 and L0, with no sign flip; GetFreeHFixPar already
            // stores negated coefficients, so this estimates Z − Height. dB and dL must be in the
            // same units as B0 and L0, which that fitter sets in radians.
            return par.H0 + par.Kb * (dB - par.B0) + par.Kl * (dL - par.L0);

        }
        /// <summary>
        /// 格网文件计算高程异常值
        /// </summary>
        /// <param name="head">格网文件头</param>
        /// <param name="dB">纬度（弧度）</param>
        /// <param name="dL">经度（弧度）</param>
        /// <returns></returns>
        public static double GridFixHeight(ZHDBINHead head, double dB, double dL)
        {
            double dblHchange;
            // A NaN latitude or longitude yields a zero correction rather than NaN.
            if (double.IsNaN(dB))
            {
                dblHchange = 0;

            }
            else
                if (double.IsNaN(dL))
            {
                dblHchange = 0;

            }
                else
                {
                    dblHchange = 0;
                    // Model 4 passes degrees and the file path to Interpolation_1D and uses its
                    // value only when doInterpolation returns 0; otherwise the correction stays 0.
                    if (head.Model == 4)//多面模型
                    {
                        int inRet = 0;
                        Interpolation_1D po = new Interpolation_1D(dB / Math.PI * 180, dL / Math.PI * 180, head.FilePath);
                        // When head.buffer holds bytes, they are copied into a MemoryStream and
                        // handed to the interpolator as memfs.
                        if (head.buffer != null && head.buffer.Length > 0)
                        {//用缓冲加快插值的计算速度
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();
                            ms.Write(head.buffer, 0, head.buffer.Length);
                            po.memfs = new System.IO.BinaryReader(ms);
                        }
                        inRet = po.doInterpolation();
                        if (inRet == 0)
                        {
                            dblHchange = po.getShift_value1();
                        }
                    }
                    else
                    {
                        // Negative longitudes are shifted by 360, so −75 degrees is compared and
                        // looked up as 285 against the grid bounds.
                        double GLA = dB * 180 / Math.PI, GLO = dL * 180 / Math.PI;
                        if (GLO < 0)
                            GLO += 360;
                        // Points outside the grid bounds get a zero correction, not an error.
                        if ((GLA > head.MaxLatitude|| GLA < head.GLAMN) ||(GLO > head.MaxLongitude || GLO < head.GLOMN))                    
                            dblHchange = 0;
                        else
                        {
                            // valueType 1 and component 1 select the single height value. Model 3
                            // can return the 999 marker, which passes through unchanged; other
                            // model numbers leave 0.
                            switch (head.Model)
                            {
                                case 1:
                                    dblHchange = BilinearGridValue(head, GLA, GLO, 1, 1);
                                    break;
                                case 2:
                                    dblHchange = Interpolate3x3GridValue(head, GLA, GLO, 1, 1);
                                    break;
                                case 3:
                                    dblHchange = BicubicGridValue(head, GLA, GLO, 1, 1);
                                    break;
                                default:
                                    break;
                            }

                       }
                    }
                }
            return dblHchange;
        }
        /// <summary>
        /// 计算相对的东坐标和北坐标
        /// </summary>
        /// <param name="head">格网文件头</param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="dEast"></param>
        /// <param name="dNorth"></param>
        /// <returns>0 成功，-1 失败</returns>
        public static double GridFixXY(ZHDBINHead head, double X, double Y, ref double dEast, ref double dNorth)
        {

            // s is a status held in a double: 0 on success, −1 on failure. On NaN input the
            // outputs are left as passed in.
            double s;
            if (double.IsNaN(X))
            {
                s = -1;

            }
            else
                if (double.IsNaN(Y))
            {
                s = -1;

            }
                else
                {
                    // Interpolation_2D receives Y before X; both shifts are written only when
                    // doInterpolation returns 0.
                    if (head.Model == 4)//多面模型
                    {
                        int inRet = 0;
                        Interpolation_2D po = new Interpolation_2D(Y, X, head.FilePath);
                        inRet = po.doInterpolation();
                        if (inRet == 0)
                        {
                            dNorth = po.getShift_value_N();
                            dEast = po.getShift_value_E();
                            s = 0;
                        }
                        else
                        {
                            s = -1;
                        }
                    }
                    else
                    {
                        // X is checked against the latitude bounds and Y against the longitude
                        // bounds, in the units given. Unlike GridFixHeight, there is no radian
                        // conversion and no 360 shift.
                        if ((X > head.MaxLatitude|| X < head.GLAMN) || (Y > head.MaxLongitude || Y < head.GLOMN))

                            s = -1;
                        else
                        {
                            // valueType 2 with component 1 gives the north shift and component 2
                            // the east shift, and each call opens the file again. An unlisted
                            // model still sets s to 0 while dEast and dNorth keep their passed-in
                            // values.
                            switch (head.Model)
                            {
                                case 1:
                                    dNorth = BilinearGridValue(head, X, Y, 2, 1);
                                    dEast = BilinearGridValue(head, X, Y, 2, 2);
                                    break;
                                case 2:
                                    dNorth = Interpolate3x3GridValue(head, X, Y, 2, 1);
                                    dEast = Interpolate3x3GridValue(head, X, Y, 2, 2);
                                    break;
                                case 3:
                                    dNorth = BicubicGridValue(head, X, Y, 2, 1);
                                    dEast = BicubicGridValue(head, X, Y, 2, 2);
                                    break;
                                default:
                                    break;
                            }

                            s = 0;
                        }

                    }

                }
            return s;
        }
        /// <summary>
        /// 双线性插值
        /// </summary>
        /// <param name="head">格网文件头</param>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="valueType">数据类型</param>
        /// <param name="component">分量</param>
        /// <returns></returns>
        private static float BilinearGridValue(ZHDBINHead head, double lat, double lon, int valueType, int component)
        {
            // The index is first rounded to the nearest node and then stepped back when that node
            // lies above or east of the point, so row and col name the cell's lower-left node.
            // Example: GLAMN 20, step 0.5, lat 21.3 gives 2.6 + 0.5 → row 3 at 21.5, which is
            // above 21.3, so row becomes 2 at 21.0.
            int row = (int)((lat - head.GLAMN) / head.LatitudeStep + 0.5);
            int col = (int)((lon - head.GLOMN) / head.LongitudeStep + 0.5);
            double nodeLat = head.GLAMN + row * head.LatitudeStep;
            double nodeLon = head.GLOMN + col * head.LongitudeStep;
            if (lat - nodeLat < 0)
                row = row - 1;
            if (lon - nodeLon < 0)
                col = col - 1;
            // Pulls the last row or column back one so that row + 1 and col + 1 exist. A point on
            // the last node then lies in the last cell with a full-step offset.
            if (row == head.RowCount - 1)
                row = row - 1;
            if (col == head.ColumnCount - 1)
                col = col - 1;
            // The grid file is opened for each lookup and disposed in finally; the node layout
            // inside it is handled by head.GetValueAt.
            System.IO.FileStream stream = new System.IO.FileStream(head.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            float v00, v01, v10, v11;
            try
            {
                System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                v00 = head.GetValueAt(reader, row, col, valueType, component);
                v01 = head.GetValueAt(reader, row, col + 1, valueType, component);
                v10 = head.GetValueAt(reader, row + 1, col, valueType, component);
                v11 = head.GetValueAt(reader, row + 1, col + 1, valueType, component);
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
            // Offsets are measured from the lower-left node. The formula gives v00 at zero offsets
            // and v11 at full steps. Example: v00 1, v01 2, v10 3, v11 4 with half a longitude
            // step and 0.6 of a latitude step gives 1 + 0.5 + 1.2 + 0 = 2.7.
            double dLat = lat - (head.GLAMN + row * head.LatitudeStep);
            double dLon = lon - (head.GLOMN + col * head.LongitudeStep);
            return (float)(v00 + (v01 - v00) * dLon / head.LongitudeStep + (v10 - v00) * dLat / head.LatitudeStep + (v00 - v01 - v10 + v11) * dLat * dLon / (head.LatitudeStep * head.LongitudeStep));
        }
        ///<summary>
        /// 九点二次插值
        /// </summary>
        /// <param name="head">格网文件头</param>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="valueType">数据类型</param>
        /// <param name="component">分量</param>
        /// <returns></returns>
        private static float Interpolate3x3GridValue(ZHDBINHead head, double lat, double lon, int valueType, int component)
        {
            // The nearest node becomes the center of a 3×3 window.
            int row = (int)((lat - head.GLAMN) / head.LatitudeStep + 0.5);
            int col = (int)((lon - head.GLOMN) / head.LongitudeStep + 0.5);
            double nodeLat = head.GLAMN + row * head.LatitudeStep;
            double nodeLon = head.GLOMN + col * head.LongitudeStep;
            System.IO.FileStream stream = new System.IO.FileStream(head.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            float v00, v01, v02, v10, v11, v12, v20, v21, v22;

            // Moves the center off the grid edges so that all nine neighbours exist. A point near
            // an edge then lies outside the central cell, and its t values range from 0 to 2
            // instead of 0.5 to 1.5.
            if (row == 0)
                row = row + 1;
            if (row == head.RowCount - 1)
                row = row - 1;
            if (col == 0)
                col = col + 1;
            if (col == head.ColumnCount - 1)
                col = col - 1;
            try
            {
                System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

                v00 = head.GetValueAt(reader, row - 1, col - 1, valueType, component);
                v01 = head.GetValueAt(reader, row - 1, col, valueType, component);
                v02 = head.GetValueAt(reader, row - 1, col + 1, valueType, component);
                v10 = head.GetValueAt(reader, row, col - 1, valueType, component);
                v11 = head.GetValueAt(reader, row, col, valueType, component);
                v12 = head.GetValueAt(reader, row, col + 1, valueType, component);
                v20 = head.GetValueAt(reader, row + 1, col - 1, valueType, component);
                v21 = head.GetValueAt(reader, row + 1, col, valueType, component);
                v22 = head.GetValueAt(reader, row + 1, col + 1, valueType, component);
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
            // t counts grid steps from the window's first column and row, so the nodes sit at 0, 1
            // and 2. A point on the center node has tLon and tLat both equal to 1.
            double tLon = (lon - (head.GLOMN + (col - 1) * head.LongitudeStep)) / head.LongitudeStep;
            double tLat = (lat - (head.GLAMN + (row - 1) * head.LatitudeStep)) / head.LatitudeStep;
            // Each row is combined at tLon first, then the three row results at tLat.
            float row0 = InterpolateNewtonForward(tLon, v00, v01, v02);
            float row1 = InterpolateNewtonForward(tLon, v10, v11, v12);
            float row2 = InterpolateNewtonForward(tLon, v20, v21, v22);
            return InterpolateNewtonForward(tLat, row0, row1, row2);
        }
        /// <summary>
        /// 样条内插
        /// </summary>
        /// <param name="head">格网文件头</param>
        /// <param name="lat">纬度</param>
        /// <param name="lon">经度</param>
        /// <param name="valueType">数据类型</param>
        /// <param name="component">分量</param>
        /// <returns></returns>
        private static float BicubicGridValue(ZHDBINHead head, double lat, double lon, int valueType, int component)
        {
            float result = 0.0f;
            // The nearest node becomes the center; originalRow and originalCol keep it for the 3×3
            // fallback.
            int row = (int)((lat - head.GLAMN) / head.LatitudeStep + 0.5);
            int col = (int)((lon - head.GLOMN) / head.LongitudeStep + 0.5);
            double nodeLat = head.GLAMN + row * head.LatitudeStep;
            double nodeLon = head.GLOMN + col * head.LongitudeStep;
            bool fullWindow = true;
            int originalRow = row;
            int originalCol = col;
            System.IO.FileStream stream = new System.IO.FileStream(head.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            float value;
            float[] rowCoords;
            float[] colCoords;
            int rowCount;
            int colCount;
            float[,] values;
            float[,] coeffs;
            // These checks cascade so that the center ends at least two nodes from every edge and
            // the 5×5 window from row − 2 to row + 2 fits. Row 0 becomes 1 and then 2; RowCount −
            // 1 becomes RowCount − 2 and then RowCount − 3.
            if (row == 0)
                row = row + 1;
            if (row == 1)
                row = row + 1;
            if (row == (head.RowCount - 1))
                row = row - 1;

            if (row == (head.RowCount - 2))
                row = row - 1;

            if (col == 0)
                col = col + 1;
            if (col == 1)
                col = col + 1;
            if (col == (head.ColumnCount - 1))
                col = col - 1;
            if (col == (head.ColumnCount - 2))
                col = col - 1;
            try
            {
                System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

                value = 0;

                // The first pass looks for the no-data marker 999, within 0.001. The break leaves
                // only the inner loop, but fullWindow stays false.
                for (int i = 1; i < 6; i++)
                {
                    for (int j = 1; j < 6; j++)
                    {
                        value = head.GetValueAt(reader, row + i - 3, col + j - 3, valueType, component);
                        if (Math.Abs(value - 999) < 0.001)
                        {
                            fullWindow = false;
                            break;
                        }
                    }
                }
                if (fullWindow)
                {
                    // The arrays have six slots and are used from index 1, so slot 0 is never
                    // used. rowCoords holds node latitudes and colCoords node longitudes, both in
                    // degrees as floats, and the values are read from the file a second time.
                    rowCoords = new float[6];
                    colCoords = new float[6];
                    rowCount = 5;
                    colCount = 5;
                    values = new float[6, 6];
                    coeffs = new float[6, 6];
                    for (int i = 1; i < 6; i++)
                    {
                        rowCoords[i] = (float)(head.GLAMN + (row + i - 3) * head.LatitudeStep);
                        colCoords[i] = (float)(head.GLOMN + (col + i - 3) * head.LongitudeStep);
                    }
                    for (int i = 1; i < 6; i++)
                    {
                        for (int j = 1; j < 6; j++)
                        {
                            value = head.GetValueAt(reader, row + i - 3, col + j - 3, valueType, component);
                            values[i, j] = value;

                        }
                    }
                    // ComputeSplineRows fills coeffs from values, and InterpolateSplineGrid uses
                    // both with the point to write result. The two calls must stay in this order
                    // and share the same counts and array sizes.
                    ComputeSplineRows(rowCoords, colCoords, values, rowCount, colCount, coeffs);
                    InterpolateSplineGrid(rowCoords, colCoords, values, coeffs, rowCount, colCount, (float)lat, (float)lon, ref result);
                }
                else
                {
                    // Falls back to a 3×3 window around the original nearest node, kept one node
                    // away from the edges.
                    row = originalRow;
                    col = originalCol;
                    if (row == 0)
                        row = row + 1;

                    if (row == (head.RowCount - 1))
                        row = row - 1;

                    if (col == 0)
                        col = col + 1;
                    if (col == (head.ColumnCount - 1))
                        col = col - 1;
                    bool hasInvalid = false;
                    for (int i = 1; i < 4; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            value = head.GetValueAt(reader, row + i - 2, col + j - 2, valueType, component);

                            if (Math.Abs(value - 999) < 0.001)
                                hasInvalid = true;
                        }
                    }
                    // When the 3×3 window holds no-data, the center node is read, and a value
                    // within 0.001 of zero returns 999 with no interpolation.
                    if (hasInvalid)
                    {
                        hasInvalid = false;
                        value = head.GetValueAt(reader, row, col, valueType, component);
                        if (Math.Abs(value) < 0.001)
                        {
                            value = 999;
                            return value;

                        }
                        // Up to nine candidate centers are collected. A candidate is a neighbour
                        // of the center whose own 3×3 window lies inside the grid with no 999
                        // value, and whose node is within one grid step of the point in both
                        // latitude and longitude.
                        int[] candidateRows = new int[9];
                        int[] candidateCols = new int[9];
                        int candidateCount = 0;
                        for (int i = 1; i < 4; i++)
                        {
                            for (int j = 1; j < 4; j++)
                            {
                                int centerRow = row + i - 2;
                                int centerCol = col + j - 2;
                                hasInvalid = false;
                                for (int k = 1; k < 4; k++)
                                {
                                    for (int L = 1; L < 4; L++)
                                    {
                                        int checkRow = centerRow + k - 2;
                                        int checkCol = centerCol + L - 2;
                                        // Nodes outside the grid mark the candidate invalid and
                                        // are not read.
                                        if (checkRow < 0 || checkRow > head.RowCount - 1 || checkCol < 0 || checkCol > head.ColumnCount - 1)
                                        {
                                            hasInvalid = true;
                                            continue;
                                        }
                                        value = head.GetValueAt(reader, checkRow, checkCol, valueType, component);
                                        if (Math.Abs(value - 999) < 0.001)
                                            hasInvalid = true;
                                    }
                                }
                                if (!hasInvalid)
                                {
                                    double centerLat = head.GLAMN + centerRow * head.LatitudeStep;
                                    double centerLon = head.GLOMN + centerCol * head.LongitudeStep;
                                    if (Math.Abs(lat - centerLat) <= head.LatitudeStep && Math.Abs(lon - centerLon) <= head.LongitudeStep)
                                    {
                                        candidateRows[candidateCount] = centerRow;
                                        candidateCols[candidateCount] = centerCol;
                                        candidateCount = candidateCount + 1;
                                    }
                                }
                            }
                        }
                        if (candidateCount > 0)
                        {
                            // The minimum starts at the squared diagonal of one cell, and a
                            // candidate must be strictly closer to replace it. If none is,
                            // bestIndex stays 0 and the first candidate found is used.
                            double minDistance = Math.Pow(head.LatitudeStep, 2) + Math.Pow(head.LongitudeStep, 2);
                            int bestIndex = 0;
                            for (int i = 0; i < candidateCount; i++)
                            {
                                double dLat = head.GLAMN + candidateRows[i] * head.LatitudeStep - lat;
                                double dLon = head.GLOMN + candidateCols[i] * head.LongitudeStep - lon;
                                double distance = Math.Pow(dLat, 2) + Math.Pow(dLon, 2);
                                if (distance < minDistance)
                                {
                                    bestIndex = i;
                                    minDistance = distance;
                                }

                            }
                            row = candidateRows[bestIndex];
                            col = candidateCols[bestIndex];
                        }
                        else
                        {
                            // With no usable candidate, the no-data marker 999 is returned.
                            value = 999;
                            return value;

                        }
                    }

                    // 3×3 spline around the chosen center, using four-slot arrays with slot 0
                    // unused.
                    rowCoords = new float[4];
                    colCoords = new float[4];
                    rowCount = 3;
                    colCount = 3;
                    values = new float[4, 4];
                    coeffs = new float[4, 4];
                    for (int i = 1; i < 4; i++)
                    {
                        rowCoords[i] = (float)(head.GLAMN + (row + i - 2) * head.LatitudeStep);
                        colCoords[i] = (float)(head.GLOMN + (col + i - 2) * head.LongitudeStep);
                    }
                    for (int i = 1; i < 4; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            value = head.GetValueAt(reader, row + i - 2, col + j - 2, valueType, component);
                            values[i, j] = value;
                        }
                    }
                    ComputeSplineRows(rowCoords, colCoords, values, rowCount, colCount, coeffs);
                    InterpolateSplineGrid(rowCoords, colCoords, values, coeffs, rowCount, colCount, (float)lat, (float)lon, ref result);

                }
            }
            finally
            {
                // Also runs on the early returns of 999, so the file is closed on every exit path.
                if (stream != null)
                    stream.Dispose();
            }
            return result;
        }
        #endregion
       # region 高程异常拟合
        /// <summary>
        /// 高程异常拟合参数计算
        /// </summary>
        /// <param name="pXYZArray">参与拟合的点</param>
        /// <param name="nUsed">使用的点数</param>
        /// <param name="Model">拟合模型</param>
        /// <param name="par">拟合参数</param>
        /// <returns></returns>
        public static bool GetHFixPar(QUADATIACalusH[] pXYZArray, int nUsed, Coord.HFixEnum Model, ref ZHDHFixPar par)
        {
            // Only the first nUsed points take part, and nUsed must be between 1 and the array
            // length.
            if (nUsed > pXYZArray.Length || nUsed < 1)
                return false;					
            // nK is the number of fitted parameters. None and unlisted models leave it at 0, so no
            // solve runs and par reaches the NaN check unchanged.
            int			nK=0;			
            switch(Model)
            {
                case HFixEnum.Constant:
                    nK = 1;
                    break;
                case HFixEnum.Pane:
                    nK = 3;
                    break;
                case HFixEnum.Curve:
                    nK = 6;
                    break;
               
            }

            // A is the row-major design matrix, nUsed rows by nK columns. L holds the observations
            // going in, and its first nK entries are read back as the fitted parameters. Lh is an
            // nUsed × nUsed array handed to the solver.
            double[]  A			= new double[nUsed*nK];	// 系数个数=nUsed * nK
            double[] L			= new double[nUsed];
            double[] Lh			= new double[nUsed * nUsed];
            int n1				= nUsed;		// N原系数矩阵的行数,等于点数
            int n2				= nK;			// N原系数矩阵的列数,等于未知参数个数
            int IFLAG			= 0;
            double AverageX = 0;
            double AverageY = 0;
            for(int m = 0; m < nUsed; m++)
            {
                AverageX +=  pXYZArray[m].X;
                AverageY +=  pXYZArray[m].Y;
            }
            AverageX /= nUsed;
            AverageY /= nUsed;
            switch(Model)
            {
                case HFixEnum.Constant:
                 for(int m = 0; m < nUsed; m+=1)
					{							
						A[m*nK] = 1;						
                        // The sign of the observation follows processingmode, and HFixCalus
                        // negates A in the same case, so the evaluated value is Z − Height either
                        // way.
                        if (processingmode == 0)
                        {
                            L[m] = pXYZArray[m].Z - pXYZArray[m].Height;
                        }
                        else
                        {
                            L[m] = pXYZArray[m].Height - pXYZArray[m].Z;
                        
                        }
					}
                    IFLAG = QUADATIA.CoordLib.Coord.SolveLeastSquares(A, n1, n2, L, Lh);
                // A nonzero IFLAG is treated as success, and par is written only then.
                if (IFLAG != 0)
                {
                    par.A = L[0];
                }                       
                break;
             
                case HFixEnum.Pane:
                    for(int m = 0; m < nUsed; m+=1)
					{							
						A[m*nK] = 1;
                        // Pane and Curve use raw X and Y, not centered ones, because HFixCalus
                        // evaluates at raw x and y; their observations are always Z − Height.
                        A[m * nK + 1] = pXYZArray[m].X;
                        A[m * nK + 2] = pXYZArray[m].Y;
                        L[m] = pXYZArray[m].Z - pXYZArray[m].Height;						
					}
                    IFLAG = QUADATIA.CoordLib.Coord.SolveLeastSquares(A, n1, n2, L, Lh);
                if (IFLAG != 0)
                {
                    par.A = L[0];
                    par.B = L[1];
                    par.C = L[2];
                }
                break;
                case HFixEnum.Curve:
                 for(int m = 0; m < nUsed; m+=1)
					{							
						A[m*nK] = 1;						
						A[m*nK+1] = pXYZArray[m].X;
						A[m*nK+2] = pXYZArray[m].Y;	
                        // The column order 1, X, Y, X², Y², XY must match par.A to par.F and the
                        // terms in HFixCalus.
                        A[m * nK + 3] = Math.Pow(pXYZArray[m].X, 2);
                        A[m * nK + 4] = Math.Pow(pXYZArray[m].Y, 2);
                        A[m * nK + 5] = pXYZArray[m].X * pXYZArray[m].Y;
					    L[m]= pXYZArray[m].Z - pXYZArray[m].Height;
				     }
                IFLAG = QUADATIA.CoordLib.Coord.SolveLeastSquares(A, n1, n2, L, Lh);
                if (IFLAG != 0)
                {
                    par.A = L[0];
                    par.B = L[1];
                    par.C = L[2];
                    par.D = L[3];
                    par.E = L[4];
                    par.F = L[5];
                }
                break;
             
            }           
            // A model with coefficients fails when the solver does.
            if (nK > 0 && IFLAG == 0)
                return false;
            // All six fields are checked even for models that set fewer. A NaN left in an unused
            // field also fails the fit and resets par.
            if(double.IsNaN(par.A) || double.IsNaN(par.B) || double.IsNaN(par.C)
                || double.IsNaN(par.D) || double.IsNaN(par.E) || double.IsNaN(par.F))
            {
                par =new ZHDHFixPar();
                return false;
            }
            else
			    return true;																	
        }
        private static bool GetTGOHFixPar(QUADATIACalusH[] points, int count, ref ZHDTGOHFixPar par)
        {
			// The same count check as GetHFixPar; only the first count points are used.
			if( count > points.Length || count < 1 ) 
				return false;
			int paramCount = 3;				
			double[]  design			= new double[count*paramCount];	
			double[] observations			= new double[count];
			double[] normal			= new double[count*count];
			int n1				= count;		
			int n2				= paramCount;			
			int IFLAG			= 0;
			double AverageX = 0;
			double AverageY = 0;
			// The centroid of X and Y is the origin of the fit and is stored as N0 and E0, so
			// TGOHFixCalus subtracts the same values.
			for(int m2 = 0; m2 < count; m2++)
			{
				AverageX +=  points[m2].X;
				AverageY +=  points[m2].Y;
			}
			AverageX /= count;
			AverageY /= count;

			for(int m1 = 0; m1 < count; m1+=1)
			{							
						design[m1*paramCount] = 1;
						design[m1*paramCount+1] = points[m1].X - AverageX;
						design[m1*paramCount+2] = points[m1].Y - AverageY;
						// The observation is Height − Z, and TGOHFixCalus negates the whole plane,
						// so the evaluated value estimates Z − Height.
						observations[m1]= points[m1].Height - points[m1].Z;						
			}
            IFLAG = QUADATIA.CoordLib.Coord.SolveLeastSquares(design, n1, n2, observations, normal);
			if (IFLAG != 0)
			{
                    par.H0 = observations[0];
                    // Slopes are stored multiplied by 1000000, and TGOHFixCalus multiplies by
                    // 0.000001. A slope of 0.000002 per unit is stored as 2 and restored exactly.
                    par.Kb = observations[1] * 1000000;
                    par.Kl = observations[2] * 1000000;
                    par.N0 = AverageX;
                    par.E0 = AverageY;

			}   
			// par is left untouched when the solver reports failure.
			return IFLAG != 0;
        }
        private static bool GetFreeHFixPar(QUADATIACalusH[] points, int count, ref QUADATIAFreeHFixPar par)
        {
            double sumX = 0;
            double sumY = 0;
            // count is not checked against the array length here.
            for (int i = 0; i < count; i += 1)
            {
                sumX += points[i].X;
                sumY += points[i].Y;
            }

            // 3437.7467707849396 equals 10800/π, so the mean is treated as radians, converted to
            // arcminutes, rounded to a whole arcminute and converted back with π/10800. A mean of
            // 0.5 gives 1718.87 arcminutes, rounded to 1719, which is about 0.500037 radians.
            par.B0 = (int)(sumX * 3437.7467707849396 / count + 0.5) * Math.PI / 10800.0;
            par.L0 = (int)(sumY * 3437.7467707849396 / count + 0.5) * Math.PI / 10800.0;

            int paramCount = 3;
            double[] design = new double[count * paramCount];
            double[] observations = new double[count];
            double[] normal = new double[count * count];

            for (int i = 0; i < count; i += 1)
            {
                // The design is centered on the rounded origin, not on the exact mean.
                design[i * paramCount] = 1;
                design[i * paramCount + 1] = points[i].X - par.B0;
                design[i * paramCount + 2] = points[i].Y - par.L0;
                observations[i] = points[i].Height - points[i].Z;
            }

            int flag = QUADATIA.CoordLib.Coord.SolveLeastSquares(design, count, paramCount, observations, normal);

            if (flag != 0)
            {
                // Signs are flipped here because FreeHFixCalus adds the coefficients without
                // negation; the stored plane then estimates Z − Height.
                par.H0 = -observations[0];
                par.Kb = -observations[1];
                par.Kl = -observations[2];

                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
