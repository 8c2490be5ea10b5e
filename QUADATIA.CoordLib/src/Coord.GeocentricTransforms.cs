/*
 * Converts geodetic latitude, longitude and height in radians into projected x, y and a corrected
 * height, and supplies the geodetic helpers that conversion relies on. BLHtoxyh first checks the
 * device list and expiry date when the datum parameters are encrypted. It then either applies
 * latitude/longitude shift grids or picks a datum path by ConvertModel (a 3D similarity through
 * BlhToXyz, XtoX and XyzToBlh, a polynomial regression, or projection alone), and Btox projects
 * the result. Plane and height corrections chosen by PaneModel, HeightModel and the static
 * processingmode flag follow, then an optional second XY grid and a height grid. The static
 * IsEncrypted value set at the start is read by the seven-parameter helpers, which decrypt their
 * parameters, use them and encrypt them again.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CSharpAlgorithm.Algorithm;

namespace QUADATIA.CoordLib
{
	/// <summary>
	/// 数据类型转换
	/// </summary>
	public partial class Coord
	{
        /// <summary>
		/// 椭球面上大地坐标(为弧度制)转换到平面坐标,参数来自参数文件中
		/// </summary>
        /// <param name="datumPar">椭球和转换参数结构</param>
        /// <param name="tempPar">椭球和转换参数临时变量结构</param>
		/// <param name="B">WGS-84系下的纬度</param>
		/// <param name="L">WGS-84系下的经度</param>
		/// <param name="H">WGS-84系椭球面上的高程,用于高程异常内插</param>
		/// <param name="x">转换得到的项目坐标系中的x坐标</param>
		/// <param name="y">转换得到的项目坐标系中的y坐标</param>
        /// <param name="h">转换得到的项目坐标系中的大地高</param>
        /// <param name="Hellip">转换得到的项目坐标系中的正常高</param>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h, ref double Hellip)
        {
            // Stores the flag in shared static state: XtoX_Bursa_Simple__, X2XBursa and the other
            // seven-parameter helpers read IsEncrypted to decide whether to decrypt their
            // parameters, so this assignment must come before any of them run.
            IsEncrypted = datumPar.IsEncrypted;

            if(IsEncrypted == 1)
            {
                if (datumPar.IsLimitDevice)
                {
                    // The allowed IDs are compared whole and case-sensitively with no trimming, so
                    // a list of "A1, B2" does not match a ReceiverID of "B2", because the second
                    // entry is " B2".
                    string[] ss = datumPar.LimitedDeviceID.Split(',');
                    bool isin = false;
                    for (int ii = 0; ii < ss.Length; ii++)
                    {
                        if (ss[ii] == ReceiverID)
                        {
                            isin = true;
                            break;
                        }
                    }

                    // An unlisted device gets -9999 in x, y and h as a failure marker; Hellip is
                    // left as the caller passed it.
                    if (!isin)
                    {
                        x = -9999;
                        y = -9999;
                        h = -9999;
                        return;
                    }
                }

                // Both dates carry no time part, so the parameters still work on the expiry day
                // itself and fail only from the following day.
                DateTime expirDate  = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime now_Date = new DateTime(Now_Year, Now_Month, Now_Day);
                if(expirDate < now_Date)
                {
                    // IsMsgBoxShowed is static, so the warning appears once per process; later
                    // expired calls return the -9999 marker silently.
                    if(!IsMsgBoxShowed)
                    {
                        MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = -9999;
                    y = -9999;
                    h = -9999;
                    return;
                }
            }

			double m_X,m_Y;
			m_X=m_Y=0;
            double X_Q,Y_Q,Z_Q;
            X_Q = Y_Q = Z_Q = 0;
            // tmp_h keeps the input height because H, and then h, can be overwritten by the datum
            // change; the processingmode 0 height models and the height grid restart from it.
            double tmp_h = H;
            h = H;
            double H_WGS;
            H_WGS = H;
            // B and L are reassigned later by XyzToBlh or the regression, so the input position is
            // saved here for the shift grids and the height grid.
            double B_WGS, L_WGS;
            double b0, l0;
            B_WGS = B;
            L_WGS = L;
            b0 = l0 = 0;
            // Hellip starts as the input height and is replaced only in branches that compute a
            // new ellipsoidal height.
            Hellip = H_WGS;

            // The shift-grid path runs only when both grids are enabled and both file names are
            // non-empty; it takes the place of ConvertModel, PaneModel and HeightModels 1, 2 and 4
            // entirely.
            if (datumPar.IsEnableBGrid == 1 && datumPar.IsEnableLGrid == 1 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                string apppath = GetAppPath();

                datumPar.pBFixGrid.Model = 4;
                // Looks under GeoPath first and then under data; if the file is in neither,
                // FilePath keeps whatever value it held before.
                if (File.Exists(apppath + "\\GeoPath\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = apppath + "\\GeoPath\\" + datumPar.BGridFile;
                }
                else if (File.Exists(apppath + "\\data\\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = apppath + "\\data\\" + datumPar.BGridFile;
                }
                double Bh = GridFixHeight(datumPar.pBFixGrid, B_WGS, L_WGS);
                // The grid value is divided by 10000 and then converted from arc-seconds to
                // radians, so a value of 36000 is 3.6 arc-seconds, 3.6 / 3600 / 180 * pi, about
                // 1.745e-5 radians, which is then subtracted from the latitude.
                Bh = Bh / 10000 / 3600 / 180 * Math.PI;
                b0 = B_WGS - Bh;

                datumPar.pLFixGrid.Model = 4;
                if (File.Exists(apppath + "\\GeoPath\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = apppath + "\\GeoPath\\" + datumPar.LGridFile;
                }
                else if (File.Exists(apppath + "\\data\\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = apppath + "\\data\\" + datumPar.LGridFile;
                }
                double Lh = GridFixHeight(datumPar.pLFixGrid, B_WGS, L_WGS);
                Lh = Lh / 10000 / 3600 / 180 * Math.PI;
                l0 = L_WGS - Lh;

                // Projects on the local ellipsoid; H is passed here rather than h, so h and Hellip
                // keep the input height in this path.
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, 
                    datumPar.PPs, b0, l0, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

            }
            else
            {
                // This source-ellipsoid projection into m_X and m_Y is made for every non-grid
                // path; the HeightModel 1 fit in processingmode 0 reads these coordinates.
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening,
                    datumPar.PPs, B, L, ref h, ref m_X, ref m_Y, datumPar.PPs.North, datumPar.PPs.Eath);
                // ConvertModel 3 goes to the final branch, which projects first and then applies
                // XtoX to the plane x, y and h.
                if (datumPar.ConvertModel != 3)
                {
                    double m_h = H_WGS;
                    double m_u;
                    double m_v;
                    m_u = 0.0;
                    m_v = 0.0;
                    // A second source-ellipsoid projection into m_u and m_v, using a copy of the
                    // input height so h is untouched. PaneModels 2 and 4, PaneModel 1 in
                    // processingmode 0 and HeightModel 2 in processingmode 0 start from these
                    // values.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening,
                        datumPar.PPs, B, L, ref m_h, ref m_u, ref m_v, datumPar.PPs.North, datumPar.PPs.Eath);
                    // Datum change through Cartesian space: geodetic to XYZ on the source
                    // ellipsoid, the 3D transformation, then back to geodetic on the local
                    // ellipsoid, overwriting B, L and H.
                    if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)
                    {
                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, B, L, H_WGS, ref X_Q, ref Y_Q, ref Z_Q);
                        XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref X_Q, ref Y_Q, ref Z_Q);
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, X_Q, Y_Q, Z_Q, ref B, ref L, ref H);
                        h = H;
                        Hellip = H;


                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening,
                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        // For UserType 3 and above h is zeroed; a later height model can still set
                        // it again, for example HeightModel 1 in processingmode 0, which restarts
                        // from tmp_h.
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    else if (datumPar.ConvertModel == 4)
                    {
                        // The polynomial regression adjusts B, L and H in place before projecting
                        // on the local ellipsoid.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        h = H;
                        Hellip = H;

                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening,
                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    else if (processingmode == 1)
                    {
                        // For any other ConvertModel with processingmode 1, a seven-parameter set
                        // of all zeros is built: no shift, no rotation and K of 0 giving a scale
                        // of 1. The Bursa step then leaves XYZ unchanged, and only the change from
                        // the source to the local ellipsoid takes effect.
                        QUADATIASevenPar sPar = new QUADATIASevenPar();
                        sPar.DX = 0;
                        sPar.DY = 0;
                        sPar.DZ = 0;
                        sPar.WX = 0;
                        sPar.WZ = 0;
                        sPar.WY = 0;
                        sPar.K = 0;
                        // The zero set is encrypted when the datum is, because XtoX decrypts its
                        // parameters whenever IsEncrypted is 1.
                        if(datumPar.IsEncrypted == 1)
                        {
                            sPar.Encrypt(datumPar.EncryptionPWD);
                        }
                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, B, L, H, ref X_Q, ref Y_Q, ref Z_Q);
                        XtoX(ConvertEnum.Bursa, sPar, ref X_Q, ref Y_Q, ref Z_Q);
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, X_Q, Y_Q, Z_Q, ref B, ref L, ref H);
                        h = H;
                        Hellip = H;


                        // This path projects with ref h rather than ref H, so any height change
                        // made by Btox lands in h.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening,
                            datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        if (datumPar.UserType >= 3)
                        {
                            h = 0;
                        }
                    }
                    else
                    {
                        // Without a datum change, the input position is projected directly on the
                        // source ellipsoid.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening,
                            datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        h = H;
                        Hellip = H;
                    }
                    // Plane corrections. PaneModel 1 is tested with a plain if, so the chain that
                    // follows is still checked, but none of its cases matches 1.
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == 1)
                        {
                            // In processingmode 1 the four-parameter step refines the
                            // datum-changed x, y. Otherwise it starts from the source-ellipsoid
                            // projection m_u, m_v, so any datum change already in x, y is
                            // discarded.
                            if (processingmode == 1)
                            {
                                TransformFourParam(datumPar.FPs, ref x, ref y);
                            }
                            else
                            {
                                TransformFourParam(datumPar.FPs, ref m_u, ref m_v);
                                x = m_u;
                                y = m_v;
                            }
                        }
                        if (datumPar.PaneModel == 5)
                        {
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                        }
                        else if (datumPar.PaneModel == 2)
                        {
                            // PaneModels 2 and 4 always start from m_u, m_v, whatever the
                            // processing mode, and overwrite x, y.
                            TGO_xtox(datumPar.TFPs, ref m_u, ref m_v);
                            x = m_u;
                            y = m_v;
                        }
                        else if (datumPar.PaneModel == 4)
                        {
                            Free_xtox(datumPar.FFPs, ref m_u, ref m_v);
                            x = m_u;
                            y = m_v;
                        }
                        else if (datumPar.PaneModel == 3)
                        {
                            // The XY grid is applied only when a file name is set and
                            // pXYGrid.FilePath, which is not assigned here, points at an existing
                            // file.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath) == true)
                                {
                                    double dX, dY;
                                    dX = 0;
                                    dY = 0;
                                    // GridFixXY takes the y shift before the x shift; a return of
                                    // -1 means no correction was found, and x, y stay as they are.
                                    double ret = GridFixXY(datumPar.pXYGrid, x, y, ref dY, ref dX);
                                    if (ret != -1)
                                    {
                                        x = x + dX;
                                        y = y + dY;
                                    }

                                }
                            }
                        }
                    }

                    // Height corrections. In processingmode 0, HeightModel 1 restarts from the
                    // input height and fits on the source projection m_X, m_Y; in processingmode 1
                    // it subtracts from the current h using the final x, y.
                    if (datumPar.HeightModel == 1 && datumPar.HFixModel != 0)
                    {
                        if (processingmode == 0)
                        {
                            h = tmp_h;
                            h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, m_X, m_Y);
                        }
                        else
                        {
                            h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                        }


                    }
                    else if (datumPar.HeightModel == 2)
                    {
                        // HeightModel 2 follows the same pattern but uses m_u, m_v in
                        // processingmode 0.
                        if (processingmode == 0)
                        {
                            h = tmp_h;
                            h = h - TGOHFixCalus(datumPar.THPs, m_u, m_v);
                        }
                        else
                        {
                            h = h - TGOHFixCalus(datumPar.THPs, x, y);
                        }

                    }
                    else if (datumPar.HeightModel == 4)
                    {
                        // HeightModel 4 uses B and L as they stand now: the local-datum values
                        // when a datum change ran, and the input values otherwise.
                        h = h - FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                }
                else
                {
                    // For ConvertModel 3 the input is projected on the source ellipsoid, and XtoX
                    // then treats plane x, y and height h as its three coordinates.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening,
                        datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    h = H;
                    XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }
            }
            // The second XY grid runs after every path, including the shift-grid path, with the
            // same y-then-x argument order and -1 check.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYGrid2.FilePath) == true)
                    {
                        double dX, dY;
                        dX = 0;
                        dY = 0;
                        double ret = GridFixXY(datumPar.pXYGrid2, x, y, ref dY, ref dX);
                        if (ret != -1)
                        {
                            x = x + dX;
                            y = y + dY;
                        }

                    }
                }
            }

            // The height grid replaces any earlier height result, taking h as the input height
            // minus the grid value at the saved input position; it runs only for UserType 1 or
            // below.
            if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
            {

                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    string apppath = GetAppPath();
                    // The last three characters, upper-cased, choose the grid model number, so a
                    // name such as "geoid.ggf" gives GGF and model 2; an unrecognised extension
                    // leaves pHFixGrid.Model as it was.
                    string prefixGrid = datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper();
                    switch (prefixGrid)
                    {
                        case "ZGF":
                            datumPar.pHFixGrid.Model = 1;
                            break;
                        case "GGF":
                            datumPar.pHFixGrid.Model = 2;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = 3;
                            break;
                        case "GRD":
                            datumPar.pHFixGrid.Model = 4;
                            break;
                        default:
                            break;
                    }


                    if (File.Exists(apppath + "\\GeoPath\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = apppath + "\\GeoPath\\" + datumPar.HGridFile;
                    }
                    else if (File.Exists(apppath + "\\data\\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = apppath + "\\data\\" + datumPar.HGridFile;
                    }

                    double hh = GridFixHeight(datumPar.pHFixGrid, B_WGS, L_WGS);
                    h = tmp_h - hh;
                }
            }
        }


        /// <summary>
        /// Builds a run of a spaces; zero or a negative count gives an empty string.
        /// </summary>
        private static string MakeSpaces(int a)
		{
			int i;
			string ts= String.Empty;
			if(a>0)
			{
				for(i=0;i<a;i++)
				{
					ts=ts+" ";
				}
			}
			return ts;
		}

		/// <summary>
		/// 字段居中
		/// </summary>
		/// <param name="strTemp">文本</param>
		/// <param name="len">字段长度</param>
		/// <returns></returns>
		public static string myPadCenter(string strTemp, int len)
		{
			int leftLen =0 ,rightLen = 0;
			// Width is measured in bytes under Encoding.Default, not in characters, so a character
			// that encodes to two bytes takes two columns. For "ab" and len 7: 2 bytes, leftLen
			// (7-2)/2 = 2, rightLen 3, giving two spaces, ab, then three spaces.
			byte[] bsArray = System.Text.Encoding.Default.GetBytes(strTemp);
			// Text already wider than len is returned unpadded and is never truncated; the other
			// two padding methods behave the same way.
			len=Math.Max(len,bsArray.Length);
			leftLen = (len-bsArray.Length)/2;
			rightLen =len-bsArray.Length -leftLen;

			// The spaces are round-tripped through the encoding and leftLen bytes are decoded,
			// which yields leftLen spaces when a space encodes to one byte.
			byte[] bsTmp1 = System.Text.Encoding.Default.GetBytes(MakeSpaces(leftLen));
			string rstr1 = System.Text.Encoding.Default.GetString(bsTmp1,0,leftLen );

			byte[] bsTmp2 = System.Text.Encoding.Default.GetBytes(MakeSpaces(rightLen ));
			string rstr2 = System.Text.Encoding.Default.GetString(bsTmp2,0,rightLen );

			return rstr1 +strTemp + rstr2;
		}

		/// <summary>
		/// 字段左对齐
		/// </summary>
		/// <param name="strTemp">文本</param>
		/// <param name="len">字段长度</param>
		/// <returns></returns>
		public static string myPadLeft(string strTemp,int len)
		{
			int rightLen=0;
			// Pads on the right to len bytes, so the text ends up left-aligned; a 5-byte text with
			// len 8 gets three trailing spaces.
			byte[] bsArray = System.Text.Encoding.Default.GetBytes(strTemp);
			len=Math.Max(len,bsArray.Length);
			rightLen = len -bsArray.Length;

			byte[] bsTmp2 = System.Text.Encoding.Default.GetBytes(MakeSpaces(rightLen ));
			string rstr2 = System.Text.Encoding.Default.GetString(bsTmp2,0,rightLen);

			return strTemp + rstr2;
		}

		/// <summary>
		/// 字段右对齐
		/// </summary>
		/// <param name="strTemp">文本</param>
		/// <param name="len">字段长度</param>
		/// <returns></returns>
		public static string myPadRight(string strTemp,int len)
		{
			int leftLen=0;
			// Pads on the left, giving right-aligned text; leftLen is the byte shortfall, and zero
			// when the text already fills len.
			byte[] bsArray = System.Text.Encoding.Default.GetBytes(strTemp);
			len=Math.Max(len,bsArray.Length);
			leftLen = len -bsArray.Length;	
		
			byte[] bsTmp1 = System.Text.Encoding.Default.GetBytes(MakeSpaces(leftLen));
			string rstr1 = System.Text.Encoding.Default.GetString(bsTmp1,0,leftLen );

			return rstr1 +strTemp;
		}

		/// <summary>
		/// 椭球面上大地坐标(为弧度制)转换到空间直角坐标
		/// </summary>
		/// <param name="a">指定椭球的长轴</param>
		/// <param name="f">指定椭球的扁率倒数</param>
		/// <param name="B">纬度值，以弧度为单位</param>
		/// <param name="L">经度值，以弧度为单位</param>
		/// <param name="H">大地高</param>
		/// <param name="m_X">转换得到的X坐标</param>
		/// <param name="m_Y">转换得到的Y坐标</param>
		/// <param name="m_Z">转换得到的Z坐标</param>        
		public static void BlhToXyz(double a,double f,double B,double L,double H,ref double m_X,ref double m_Y,ref double m_Z)
		{
			// f is the inverse flattening, so e2 = 1 - (1 - 1/f)^2 = 2/f - 1/f^2; for f = 298.257
			// that is about 0.0066944.
			double N;
			/*第一偏心率*/
			double e2=1-Math.Pow((1-1/f),2);
            // When the static e2formula flag is 1, three exact (a, f) pairs get fixed e2 values,
            // and any other ellipsoid gets e2 from the semi-minor axis b = a(f-1)/f. The match
            // uses exact double equality, so parameters differing in any digit fall to the
            // computed case.
            if (e2formula == 1)
            {
                if (a == 6378137 && f == 298.2572236)
                {
                    e2 = 0.0066943799013;
                }
                else if (a == 6378245 && f == 298.3)
                {
                    e2 = 0.006693421622966;
                }
                else if (a == 6378140 && f == 298.257)
                {
                    e2 = 0.006694384999588;
                }
                else
                {
                    double b = a * ((f - 1) / f);
                    e2 = (a * a - b * b) / (a * a);
                } 
            }

            // N is the prime-vertical radius of curvature at latitude B. X and Y scale (N + H) cos
            // B by cos L and sin L, and Z uses N(1 - e2) + H.
            N = a / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(B), 2));

            double M;
            M = a * (1 - e2) / Math.Sqrt(Math.Pow((1 - e2 * Math.Pow(Math.Sin(B), 2)), 3));
            double R;
            R = Math.Sqrt(M * N);
            /*计算主曲率R*/

            m_X = (N + H) * Math.Cos(B) * Math.Cos(L);
            m_Y = (N + H) * Math.Cos(B) * Math.Sin(L);
            m_Z = (N * (1 - e2) + H) * Math.Sin(B);
		}

		/// <summary>
		/// 把空间直角坐标转换为椭球坐标（为弧度制）
		/// </summary>
		/// <param name="A">指定椭球的长轴</param>
		/// <param name="f">指定椭球的扁率倒数</param>		
		/// <param name="X">X坐标</param>
		/// <param name="Y">Y坐标</param>
		/// <param name="Z">Z坐标</param>
		/// <param name="B">转换得到的纬度值，以弧度为单位</param>
		/// <param name="L">转换得到的经度值，以弧度为单位</param>
		/// <param name="H">转换得到的大地高值</param>
		public static void XyzToBlh(double A,double f,double X,double Y,double Z,ref double B,ref double L,ref double H)
		{
			double r;
			// b is the semi-minor axis A(1 - 1/f), so e1 is the squared first eccentricity, the
			// same quantity as e2 in BlhToXyz, with the same e2formula overrides.
			double b = A - A / f;

			double e1 = (A * A - b * b) / (A * A);
            if (e2formula == 1)
            {
                if (A == 6378137 && f == 298.2572236)
                {
                    e1 = 0.0066943799013;
                }
                else if (A == 6378245 && f == 298.3)
                {
                    e1 = 0.006693421622966;
                }
                else if (A == 6378140 && f == 298.257)
                {
                    e1 = 0.006694384999588;
                }
                else
                {
                    double b1 = A * ((f - 1) / f);
                    e1 = (A * A - b1 * b1) / (A * A); 
                }
            }
			double K;
			double Bprev;
            // Longitude comes straight from Y and X, in the range -pi to pi.
            L = Atn180to180(Y, X);
            // Latitude is found by fixed-point iteration from 0. Each pass computes the radius r
            // at the previous latitude and sets B = atan((Z + r e1 sin B) / p), where p = sqrt(X^2
            // + Y^2). It stops once successive values differ by 1e-14 radians or less.
            B = 0;
            do{
                    Bprev = B;
                    r = A * Math.Pow(1 - e1 * Math.Pow(Math.Sin(B), 2), -0.5);
                    B = Atn90to90(Z + r * e1 * Math.Sin(Bprev), Math.Pow(Math.Pow(X, 2) + Math.Pow(Y, 2), 0.5));
                    K = Math.Abs(B - Bprev);
            } while (K > 0.00000000000001);
            r = A * Math.Pow(1 - e1 * Math.Pow(Math.Sin(B), 2), -0.5);
            // Height is the distance along the normal: p / cos B minus the prime-vertical radius
            // at the final latitude.
            H = Math.Pow(Math.Pow(X, 2) + Math.Pow(Y, 2), 0.5) / Math.Cos(B) - r;	
		}

		/// <summary>
		/// 根据反正切求角度：
		/// 返回0到360的角度：
		/// </summary>
		/// <param name="Y"></param>
		/// <param name="X"></param>
		/// <returns></returns>
		public static double Atn0to360(double Y,double X)
		{
			// Picks the quadrant from the signs of X and Y: the first quadrant uses atan directly,
			// the fourth adds 2 pi, and the second and third add pi. Axis cases are set explicitly
			// and the origin gives 0. For X = -1, Y = -1 the result is pi + pi/4 = 5pi/4.
			double s =0;
			if(X>0 &&Y>0)
				s = Math.Atan(Y/X);
			if(X>0 &&Y<0)
				s = 2*Math.PI+Math.Atan(Y/X);
			if(X<0 &&Y>0)
				s = Math.PI+Math.Atan(Y/X);
			if(X<0 &&Y<0)
				s = Math.PI+Math.Atan(Y/X);
			if(X==0&&Y>0)
				s = Math.PI/2;
			if(X==0&&Y<0)
				s = 3*Math.PI/2;
			if(X>0&&Y==0)
				s = 0;
			if(X<0&&Y==0)
				s = Math.PI;
			if(X==0&&Y==0)
				s=0;
			return s;
		}
		/// <summary>
		/// 根据反正切求角度
		/// 返回-180到180的角度：
		/// </summary>
		/// <param name="Y"></param>
		/// <param name="X"></param>
		/// <returns></returns>
		public static double Atn180to180(double Y,double X)
		{
			// Computes the same 0 to 2pi angle and then maps anything above pi to a negative
			// angle. X = 1, Y = -1 gives 2pi - pi/4 = 7pi/4, which becomes -pi/4; X = 0, Y < 0
			// gives -pi/2.
			double s=0;
			if(X>0 &&Y>0)
				s = Math.Atan(Y/X);
			if(X>0 &&Y<0)
				s = 2*Math.PI+Math.Atan(Y/X);
			if(X<0 &&Y>0)
				s = Math.PI+Math.Atan(Y/X);
			if(X<0 &&Y<0)
				s = Math.PI+Math.Atan(Y/X);
			if(X==0&&Y>0)
				s = Math.PI/2;
			if(X==0&&Y<0)
				s = 3*Math.PI/2;
			if(X>0&&Y==0)
				s = 0;
			if(X<0&&Y==0)
				s = Math.PI;
			if(X==0&&Y==0)
				s=0;
			if(s>Math.PI)
				s=-(2*Math.PI-s);
			return s;
		}
		/// <summary>
		/// 根据反正切求角度
		///返回-90到90的角度：
		/// </summary>
		/// <param name="Y"></param>
		/// <param name="X"></param>
		/// <returns></returns>
		public static double Atn90to90(double Y,double X)
		{
			// With X nonzero, the plain atan(Y/X) already lies in -pi/2 to pi/2, so a negative X
			// gives the mirrored angle rather than its own quadrant. X = 0 maps to plus or minus
			// pi/2 by the sign of Y, and to 0 when Y is 0 too.
			double s=0;
			if(X==0)
			{
				if(Y>0)
					s =  Math.PI/2;
				if(Y<0)
					s =  -Math.PI/2;
			}
			else
				s = Math.Atan(Y/X);
			return s;
		}

		/// <summary> 空间直角坐标系三维转换
		/// 
		/// </summary>
		/// <param name="sPar">转换参数结构</param>
		/// <param name="X">转换得到的X坐标</param>
		/// <param name="Y">转换得到的Y坐标</param>
		/// <param name="Z">转换得到的Z坐标</param>
        public static void XtoX(ConvertEnum nModel, QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
		{
            // Bursa and Modensky go through identical code. The static helmertformula flag chooses
            // the linearised small-angle form when it is 0 and the full rotation matrix otherwise;
            // Onetouch uses XtoX_Bursa_False, and None leaves the coordinates unchanged.
            switch (nModel)
            {
                case ConvertEnum.None:
                    break;
                case ConvertEnum.Bursa:
                    if (helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;
                case ConvertEnum.Modensky:
                    if (helmertformula == 0)
                    {
                        XtoX_Bursa_Simple__(sPar, ref X, ref Y, ref Z);
                    }
                    else
                    {
                        X2XBursa(sPar, ref X, ref Y, ref Z);
                    }
                    break;
                case ConvertEnum.Onetouch:
                    XtoX_Bursa_False(sPar, ref X, ref Y, ref Z);
                    break;
            }
        }

        public static void XtoX_Bursa_Simple__(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            // Whenever IsEncrypted is 1, the parameters are decrypted before use and encrypted
            // again at the end, matching the decrypt at the start.
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
            // Linearised seven-parameter form: K is in parts per million, so K = 2 scales by
            // 1.000002, and the rotations are used directly as small angles in radians. The scale
            // multiplies only the original coordinate, not the rotation terms.
            double m_X = sPar.DX + (1 + sPar.K * 0.000001) * X + sPar.WZ * Y - sPar.WY * Z;
            double m_Y = sPar.DY + (1 + sPar.K * 0.000001) * Y - sPar.WZ * X + sPar.WX * Z;
            double m_Z = sPar.DZ + (1 + sPar.K * 0.000001) * Z + sPar.WY * X - sPar.WX * Y;

            X = m_X;
            Y = m_Y;
            Z = m_Z;
            
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        public static void XtoX_Bursa_Simple111(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // Differs from XtoX_Bursa_Simple__ only in applying the scale to the rotated
            // coordinate as a whole, rotation terms included.
            double m_X = sPar.DX + (1 + sPar.K * 0.000001) * (X + sPar.WZ * Y - sPar.WY * Z);
            double m_Y = sPar.DY + (1 + sPar.K * 0.000001) * (Y - sPar.WZ * X + sPar.WX * Z);
            double m_Z = sPar.DZ + (1 + sPar.K * 0.000001) * (Z + sPar.WY * X - sPar.WX * Y);

            X = m_X;
            Y = m_Y;
            Z = m_Z;
            
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        public static void X2XBursa (QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
	        double m_X;
	        double m_Y;
	        double m_Z;
	        double R11;
	        double R12;
	        double R13;
	        double R21;
	        double R22;
	        double R23;
	        double R31;
	        double R32;
	        double R33;
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

	        // Builds the full rotation matrix from the three angles in radians; the result is
	        // rotated first, then scaled by the ppm factor, then translated.
	        R11 = Math.Cos(sPar.WY)* Math.Cos(sPar.WZ);
	        R12 = Math.Cos(sPar.WY)* Math.Sin(sPar.WZ);
	        R13 = -Math.Sin(sPar.WY);
	        R21 = Math.Sin(sPar.WX)* Math.Sin(sPar.WY)* Math.Cos(sPar.WZ) - Math.Cos(sPar.WX)* Math.Sin(sPar.WZ);
	        R22 = Math.Sin(sPar.WX)* Math.Sin(sPar.WY)* Math.Sin(sPar.WZ) + Math.Cos(sPar.WX)* Math.Cos(sPar.WZ);
	        R23 = Math.Sin(sPar.WX)* Math.Cos(sPar.WY);
	        R31 = Math.Cos(sPar.WX)* Math.Sin(sPar.WY)* Math.Cos(sPar.WZ) + Math.Sin(sPar.WX)* Math.Sin(sPar.WZ);
	        R32 = Math.Cos(sPar.WX)* Math.Sin(sPar.WY)* Math.Sin(sPar.WZ) - Math.Sin(sPar.WX)* Math.Cos(sPar.WZ);
	        R33 = Math.Cos(sPar.WX)* Math.Cos(sPar.WY);
            m_X = R11 * X + R12 * Y + R13 * Z;
            m_Y = R21 * X + R22 * Y + R23 * Z;
            m_Z = R31 * X + R32 * Y + R33 * Z;

            m_X = m_X * (1.0 + sPar.K * 0.000001);
            m_Y = m_Y * (1.0 + sPar.K * 0.000001);
            m_Z = m_Z * (1.0 + sPar.K * 0.000001);

            m_X = m_X + sPar.DX;
            m_Y = m_Y + sPar.DY;
            m_Z = m_Z + sPar.DZ;
            X = m_X;
            Y = m_Y;
            Z = m_Z;
            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        public static void X2XBursa_Inverse(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            Point3D xyz = new Point3D();
	        double R11;
	        double R12;
	        double R13;
	        double R21;
	        double R22;
	        double R23;
	        double R31;
	        double R32;
	        double R33;
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }
	        R11 = Math.Cos(sPar.WY)* Math.Cos(sPar.WZ);
	        R12 = Math.Cos(sPar.WY)* Math.Sin(sPar.WZ);
	        R13 = -Math.Sin(sPar.WY);
	        R21 = Math.Sin(sPar.WX)* Math.Sin(sPar.WY)* Math.Cos(sPar.WZ) - Math.Cos(sPar.WX)* Math.Sin(sPar.WZ);
	        R22 = Math.Sin(sPar.WX)* Math.Sin(sPar.WY)* Math.Sin(sPar.WZ) + Math.Cos(sPar.WX)* Math.Cos(sPar.WZ);
	        R23 = Math.Sin(sPar.WX)* Math.Cos(sPar.WY);
	        R31 = Math.Cos(sPar.WX)* Math.Sin(sPar.WY)* Math.Cos(sPar.WZ) + Math.Sin(sPar.WX)* Math.Sin(sPar.WZ);
	        R32 = Math.Cos(sPar.WX)* Math.Sin(sPar.WY)* Math.Sin(sPar.WZ) - Math.Sin(sPar.WX)* Math.Cos(sPar.WZ);
	        R33 = Math.Cos(sPar.WX)* Math.Cos(sPar.WY);
	
	        // Undoes the forward steps in reverse order: subtract the translation, divide by the
	        // scale, then solve R v = w for v rather than inverting R.
	        xyz.X = X - sPar.DX;
	        xyz.Y = Y - sPar.DY;
	        xyz.Z = Z - sPar.DZ;

	        xyz.X = xyz.X / (sPar.K * 0.000001 + 1.0);
	        xyz.Y = xyz.Y / (sPar.K * 0.000001 + 1.0);
	        xyz.Z = xyz.Z / (sPar.K * 0.000001 + 1.0);

            double[,] A = new double[3,3];
            double[] aa = new double[3];
            double[] aa_guli;
            A[0, 0] = R11;
            A[0, 1] = R12;
            A[0, 2] = R13;

            A[1, 0] = R21;
            A[1, 1] = R22;
            A[1, 2] = R23;

            A[2, 0] = R31;
            A[2, 1] = R32;
            A[2, 2] = R33;

            aa[0] = xyz.X;
            aa[1] = xyz.Y;
            aa[2] = xyz.Z;

            Matrix m1 = new Matrix();
            Matrix m2 = new Matrix();
            Matrix m3 = new Matrix();
            Matrix m4 = new Matrix();
            Matrix m5 = new Matrix();
            Matrix m6 = new Matrix();

            m1 = new Matrix(A);
            m2 = new Matrix(3, 1, aa);
            LEquations a1 = new LEquations(m1,m2);

            // GetRootsetGinv solves the system with a generalised inverse at tolerance 1e-10, and
            // the solution vector is read back from m3.
            a1.GetRootsetGinv(m3, m4, m5, m6, 0.0000000001);
            aa_guli = new double[3];
            aa_guli = m3.GetData();
            X = aa_guli[0];
            Y = aa_guli[1];
            Z = aa_guli[2];

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }

        public static void XtoX_Bursa_Simple_False(QUADATIASevenPar sPar, ref double X, ref double Y, ref double Z)
        {
            if (IsEncrypted == 1)
            {
                sPar.Decrypt(sPar.EncryptionPWD);
            }

            // Inverts the linearised form: the translation and scale are removed first, then a 3x3
            // system is solved for the original coordinates.
            X = X - sPar.DX;
            Y = Y - sPar.DY;
            Z = Z - sPar.DZ;

            X = X / (1 + sPar.K * 0.000001);
            Y = Y / (1 + sPar.K * 0.000001);
            Z = Z / (1 + sPar.K * 0.000001);

            double[] a = new double[3];
            a[0] = X;
            a[1] = Y;
            a[2] = Z;

            // A is stored row by row as (1, WZ, -WY), (-WZ, 1, WX), (WY, -WX, 1), the same
            // coefficients as the linearised forward equations without the scale.
            double[] A = new double[9];
            A[0] = 1;
            A[1] = sPar.WZ;
            A[2] = -sPar.WY;

            A[3] = -sPar.WZ;
            A[4] = 1;
            A[5] = sPar.WX;

            A[6] = sPar.WY;
            A[7] = -sPar.WX;
            A[8] = 1;


            double[] B = new double[9];
            int M = 3;
            int N = 3;
            // The values in a are copied back only when SolveLeastSquares returns nonzero;
            // otherwise X, Y and Z keep the translated and scaled values.
            int ret = SolveLeastSquares(A, M, N, a, B);

            if(ret != 0)
            {
                X = a[0];
                Y = a[1];
                Z = a[2];
            }

            if (IsEncrypted == 1)
            {
                sPar.Encrypt(sPar.EncryptionPWD);
            }
        }
    }


}
