/*
 * Converts points between geodetic latitude, longitude and height on a source ellipsoid and plane
 * grid coordinates on a local system. A QUADATIADatumPar holds the settings and a QUADATIATempPar
 * holds the ellipsoid table. BLHtoxyh runs the forward path: optional device and expiry checks,
 * then either latitude/longitude correction grids or a datum step with projection, a plane fit and
 * a height fit, and finally a second XY grid and a height grid. xyhtoBLH runs the matching steps
 * in reverse order, undoing the second XY grid first and the datum step last. Both read static
 * members such as processingmode, and grid files are looked for below the folder GetAppPath
 * returns. The two XYZ helpers chain these calls to reach local Cartesian coordinates.
 */
using System;
using CSharpAlgorithmLib;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security.Cryptography;

namespace QUADATIA.CoordLib
{
    public partial class Coord
    {
        /// <summary>
        /// 大地坐标系转为平面坐标系
        /// </summary>
        /// <param name="B">b</param>
        /// <param name="L">l</param>
        /// <param name="H">h</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        public static void BLHtoxyh(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double B, double L, double H, ref double x, ref double y, ref double h)
        {
            // The flag is kept in a static member, so the parameter set of the latest call decides
            // it for any code that reads IsEncrypted afterwards.
            IsEncrypted = datumPar.IsEncrypted;//存储加密标识  为了加密
            if (IsEncrypted == 1)
            {

                if (datumPar.IsLimitDevice)
                {
                    // LimitedDeviceID is a comma-separated list compared exactly against the
                    // static ReceiverID, with case and spaces counting. For example "A1,B2"
                    // matches only "A1" or "B2", not " B2".
                    string[] strdevicearr = datumPar.LimitedDeviceID.Split(',');
                    bool bEqual = false;
                    for (int i = 0; i < strdevicearr.Length; i++)
                    {
                        if (strdevicearr[i] == ReceiverID)
                        {
                            bEqual = true;
                            break;
                        }
                    }
                    if (!bEqual)
                    {
                        // -9999 in all three outputs marks a refused conversion. The method still
                        // returns normally, so callers must test for this value.
                        x = (-9999);
                        y = (-9999);
                        h = (-9999);
                        return;
                    }

                }

                // Whole dates are compared, so a file still works on its expiry day and fails from
                // the next day on. Today's date comes from the static Now_Year, Now_Month and
                // Now_Day, not from the clock, and an invalid year, month or day makes the
                // DateTime constructor throw ArgumentOutOfRangeException.
                DateTime expirationtime = new DateTime(datumPar.expirDateYear, datumPar.expirDateMonth, datumPar.expirDateDay);
                DateTime Nowtime = new DateTime(Now_Year, Now_Month, Now_Day);
                if (expirationtime < Nowtime)
                {
                    // The box appears at most once while IsMsgBoxShowed stays true, so a batch of
                    // points raises one dialog. Every expired call still returns -9999.
                    if (!IsMsgBoxShowed)
                    {
                        System.Windows.Forms.MessageBox.Show("参数文件已过期!");
                        IsMsgBoxShowed = true;
                    }
                    x = (-9999);
                    y = (-9999);
                    h = (-9999);
                    return;
                }
            }

            // zz keeps the untouched input height. The mode-0 height fits and the height grid
            // start from it, because H and h are overwritten by the datum steps below.
            double xx1 = 0, yy1 = 0, zz1 = 0, xx = 0, yy = 0, zz = H;

            double meridon2projB;//投影点
            double meridon2projL;//投影点
            double meridon2projH;//投影点
            // meridon2projB and meridon2projL keep the point where the height grid is sampled at
            // the end. They hold the grid-corrected values in the grid branch and the input values
            // otherwise, never the datum-converted ones.
            h = H;
            meridon2projB = B;
            meridon2projL = L;
            meridon2projH = H;//存储原始值
            // The grid branch needs both enable flags and both file names. It replaces the datum
            // step, the plane fits and the height fits, so h stays the input height unless the
            // height grid at the end applies.
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                string apppath = GetAppPath();
                datumPar.pBFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.CHORD;
                // The file is looked for first under GeoPath, then under data, below the
                // application folder. If neither holds it, FilePath keeps whatever it held before,
                // and GridFixHeight reads that.
                if (File.Exists(apppath + @"\GeoPath\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = apppath + @"\GeoPath\" + datumPar.BGridFile;
                }
                else
                {
                    if (File.Exists(apppath + @"\data\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = apppath + @"\data\" + datumPar.BGridFile;
                    }

                }
                double dB = GridFixHeight(datumPar.pBFixGrid, B, L);
                // Grid values are in units of 1/10000 arcsecond and are turned into radians. For
                // example 10000 becomes 1 arcsecond, which is about 4.848e-6 rad, so B must be in
                // radians.
                dB = dB / 10000 / 3600 / 180 * Math.PI;
                // The correction is subtracted here, and xyhtoBLH adds it back.
                meridon2projB = B - dB;
                datumPar.pLFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.CHORD;
                if (File.Exists(apppath + @"\GeoPath\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = apppath + @"\GeoPath\" + datumPar.LGridFile;
                }
                else
                {
                    if (File.Exists(apppath + @"\data\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = apppath + @"\data\" + datumPar.LGridFile;
                    }

                }
                // The longitude grid is sampled at the input B and L, not at the corrected
                // latitude.
                double dL = GridFixHeight(datumPar.pLFixGrid, B, L);
                dL = dL / 10000 / 3600 / 180 * Math.PI;
                meridon2projL = L - dL;

                // Projection uses the local ellipsoid. H is passed by reference, but h was already
                // set, so h stays the input height.
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, meridon2projB, meridon2projL, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

            }
            else
            {
                #region
                // xx and yy hold the input projected on the source ellipsoid. The mode-0
                // polynomial height fit (HeightModel 1) is evaluated at this point.
                Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, B, L, ref h, ref xx, ref yy, datumPar.PPs.North, datumPar.PPs.Eath);
                // ConvertModel 3 skips the geodetic datum step and applies its seven parameters to
                // the plane coordinates in the else branch below.
                if (datumPar.ConvertModel != 3)//不是七参数模型
                {
                    #region
                    //投影后的平面坐标系

                    double xVx = zz;
                    // xVy and xVz get a second projection of the input on the source ellipsoid.
                    // The mode-0 four-parameter fit, the TGO fits and the free plane fit start
                    // from these values rather than from the datum-converted x and y.
                    double xVy = 0;
                    double xVz = 0;
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, B, L, ref xVx, ref xVy, ref xVz, datumPar.PPs.North, datumPar.PPs.Eath);


                    // Models 1 and 2 go through Cartesian coordinates: source BLH to XYZ, XtoX
                    // with the model number cast to ConvertEnum, XYZ to BLH on the local
                    // ellipsoid, then projection. B, L and H are overwritten, so later steps that
                    // read B and L, such as the free height fit, see local values.
                    if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)
                    {
                        //平面坐标需要转成空间直角坐标
                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, B, L, H, ref xx1, ref yy1, ref zz1);

                        //转换
                        XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref xx1, ref yy1, ref zz1);
                        //空间直角坐标转为大地坐标
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, xx1, yy1, zz1, ref B, ref L, ref H);
                        // h takes the height on the local ellipsoid.
                        h = H;
                        //大地坐标再转为当地投影坐标
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);

                        #region
                        // h is zeroed for UserType 3 and above. The height fits below still run
                        // and may set it again.
                        if (datumPar.UserType >= 3) { h = 0; }
                        #endregion
                    }
                    else if (datumPar.ConvertModel == 4)//马来西亚多项式
                    {
                        // Model 4 replaces the Cartesian step with a polynomial regression on B, L
                        // and H. xyhtoBLH calls its backward form.
                        Malaysian.CalPolyRegForward(ref B, ref L, ref H, datumPar.PolyRegression);
                        //大地坐标再转为当地投影坐标
                        h = H;
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        #region
                        if (datumPar.UserType >= 3) { h = 0; }
                        #endregion
                    }
                    else if (processingmode == 1)//近代的七参数模式要求
                    {
                        // Mode 1 without a listed model still runs a Bursa step and the change
                        // from the source to the local ellipsoid. All seven parameters start at
                        // zero, and Encrypt with EncryptionPWD is applied only when the parameter
                        // set is encrypted.
                        QUADATIASevenPar tpevenpara = new QUADATIASevenPar();
                        tpevenpara.DX = 0;
                        tpevenpara.DY = 0;
                        tpevenpara.DZ = 0;
                        tpevenpara.WX = 0;
                        tpevenpara.WZ = 0;
                        tpevenpara.WY = 0;
                        tpevenpara.K = 0;
                        if (datumPar.IsEncrypted == 1)
                        {
                            tpevenpara.Encrypt(datumPar.EncryptionPWD);
                        }

                        BlhToXyz(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, B, L, H, ref xx1, ref yy1, ref zz1);
                        XtoX(ConvertEnum.Bursa, tpevenpara, ref xx1, ref yy1, ref zz1);
                        XyzToBlh(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, xx1, yy1, zz1, ref B, ref L, ref H);
                        // Unlike the other branches, which pass H, this Btox call gets h by
                        // reference.
                        h = H;
                        //大地坐标再转为当地投影坐标
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, B, L, ref h, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        #region
                        if (datumPar.UserType >= 3) { h = 0; }
                        #endregion
                    }
                    else
                    {
                        // Without a datum step the point is projected on the source ellipsoid, so
                        // x and y end up the same as xx and yy.
                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                        h = H;
                    }


                    // The plane models are tested one after another, but each test names a
                    // different PaneModel value, so at most one runs.
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == 1)
                        {
                            #region
                            // In mode 1 the four-parameter fit acts on the datum-converted grid.
                            // In mode 0 it acts on the source grid in xVy and xVz, and its result
                            // replaces x and y, discarding the plane result of the datum step.
                            if (processingmode == 1)
                            {
                                TransformFourParam(datumPar.FPs, ref x, ref y);
                            }
                            else
                            {
                                TransformFourParam(datumPar.FPs, ref xVy, ref xVz);
                                x = xVy;
                                y = xVz;
                            }


                            #endregion
                        }
                        if (datumPar.PaneModel == 5)
                        {
                            #region
                            // The polynomial fit works on the x and y produced by the datum step,
                            // in both modes.
                            Malaysian.CalPolyFitForward(ref x, ref y, datumPar.PolyFit);
                            #endregion
                        }
                        if (datumPar.PaneModel == 2)
                        {
                            #region
                            // The TGO and free fits always start from the source grid and replace
                            // x and y.
                            TGO_xtox(datumPar.TFPs, ref xVy, ref xVz);
                            x = xVy;
                            y = xVz;
                            #endregion
                        }
                        if (datumPar.PaneModel == 4)
                        {
                            #region
                            Free_xtox(datumPar.FFPs, ref xVy, ref xVz);
                            x = xVy;
                            y = xVz;
                            #endregion
                        }
                        if (datumPar.PaneModel == 3)
                        {
                            #region
                            // Only a null XYGridFile skips the grid. The lookup also needs
                            // pXYGrid.FilePath, which is not set in this method, to name an
                            // existing file.
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double dX = 0;
                                    double dY = 0;
                                    // GridFixXY returns dY before dX through its arguments. A
                                    // return value of -1 leaves x and y unchanged.
                                    double re = GridFixXY(datumPar.pXYGrid, x, y, ref dY, ref dX);
                                    if (re != -1)
                                    {
                                        x = x + dX;
                                        y = y + dY;
                                    }
                                }
                            }
                            #endregion
                        }
                    }


                    // In mode 0 the height fits rebuild h from the input height zz, dropping any
                    // height from the datum step. In mode 1 they correct the h that the datum step
                    // left.
                    if (datumPar.HeightModel == 1)
                    {
                        #region 自己转

                        if (datumPar.HFixModel != 0)
                        {
                            if (processingmode == 0)
                            {
                                // For example zz = 100 with a fit of 2.5 at the source grid gives
                                // h = 97.5.
                                h = zz;
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, xx, yy);
                            }
                            else
                            {
                                // Mode 1 evaluates the fit at the final grid x, y, after the plane
                                // fit.
                                h = h - HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                            }

                        }


                        #endregion
                    }


                    if (datumPar.HeightModel == 2)
                    {
                        if (processingmode == 0)
                        {
                            h = zz;
                            // In mode 0 the TGO fit is sampled at the source grid xVy, xVz.
                            h = h - TGOHFixCalus(datumPar.THPs, xVy, xVz);

                        }
                        else
                        {
                            h = h - TGOHFixCalus(datumPar.THPs, x, y);
                        }


                    }

                    if (datumPar.HeightModel == 4)
                    {
                        // The free fit uses B and L as they now stand. These are local values
                        // after models 1, 2 and 4 or after mode 1, and the input values otherwise.
                        h = h - FreeHFixCalus(datumPar.FHPs, B, L);
                    }
                    #endregion
                }
                else
                {
                    // Here the seven parameters work on the plane. The point is projected on the
                    // source ellipsoid, then XtoX with ConvertModel 3 transforms x, y and h
                    // together, and no height model applies.
                    Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, B, L, ref H, ref x, ref y, datumPar.PPs.North, datumPar.PPs.Eath);
                    h = H;
                    XtoX((ConvertEnum)datumPar.ConvertModel, datumPar.SPs, ref x, ref y, ref h);
                }//七参数模型
                #endregion
            }
            #region add for 2nd XYGrid
            // The second XY grid applies after every branch, the latitude/longitude grid branch
            // included. It uses the same add-the-correction rule and the same -1 test.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double dX = 0;
                        double dY = 0;
                        double re = GridFixXY(datumPar.pXYGrid2, x, y, ref dY, ref dX);
                        if (re != -1)
                        {
                            x = x + dX;
                            y = y + dY;
                        }
                    }
                }
            }

            #endregion
            // This height grid runs only for UserType 1 and below. It replaces any earlier height
            // with zz - dH.
            if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
            {
                #region
                // Length > 3 keeps Substring in range and leaves at least one character before the
                // three-letter extension.
                if (datumPar.HGridFile != "" && datumPar.HGridFile.Length > 3)
                {
                    string apppath = GetAppPath();
                    // The grid format follows the extension, without regard to case, so "a.grd"
                    // selects CHORD. Any other extension leaves Model as it was.
                    switch (datumPar.HGridFile.Substring(datumPar.HGridFile.Length - 3, 3).ToUpper())
                    {
                        case "ZGF":
                            datumPar.pHFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.QUADATIA;
                            break;
                        case "GGF":
                            datumPar.pHFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.GENE;
                            break;
                        case "BIN":
                            datumPar.pHFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.AnYu;
                            break;
                        case "GRD":
                            datumPar.pHFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.CHORD;
                            break;
                    }
                    if (File.Exists(apppath + @"\GeoPath\" + datumPar.HGridFile))
                    {
                        datumPar.pHFixGrid.FilePath = apppath + @"\GeoPath\" + datumPar.HGridFile;
                    }
                    else
                    {
                        if (File.Exists(apppath + @"\data\" + datumPar.HGridFile))
                        {
                            datumPar.pHFixGrid.FilePath = apppath + @"\data\" + datumPar.HGridFile;
                        }

                    }
                    // The grid is sampled at meridon2projB and meridon2projL, so zz = 50 with dH =
                    // 12.3 gives h = 37.7. This call also leaves pHFixGrid configured, and
                    // xyhtoBLH reads it that way.
                    double dH = GridFixHeight(datumPar.pHFixGrid, meridon2projB, meridon2projL);
                    h = zz - dH;
                }
                #endregion
            }
        }
        /// <summary>
        /// 获取应用程序的路径
        /// </summary>
        /// <returns>返回字符串路径</returns>
        public static string GetAppPath()
        {
            #region
            string returnStr = "";
            Match r = Regex.Match(Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("/", "\\"), @"(?<=file:\\\\\\|^)(?:[^\\]+)?(\\[^\\]+)+(?=\\[^\\]+)");
            if (!r.Success)
            {
                // No match means the path could not be split into a folder and a file name. In
                // that case the method throws instead of returning an empty path.
                throw new Exception("Get execute path error.Can not run on this system.");
            }
            // A trailing backslash is appended so that callers can concatenate folder names such
            // as "\GeoPath\" directly.
            returnStr = r.Value + @"\";
            // Mono: the match drops the root "/" of a Unix path.
            if (Path.DirectorySeparatorChar == '/') returnStr = "/" + returnStr;

            return returnStr;
            #endregion
        }
        /// <summary>
        /// 平面坐标系转换为大地坐标系
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="B">b</param>
        /// <param name="L">l</param>
        /// <param name="H">h</param>
        public static void xyhtoBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H)
        {
            // Only the flag is stored here. The device and expiry checks are made in BLHtoxyh.
            IsEncrypted = datumPar.IsEncrypted;//存储加密标识  为了加密

            double xxA = 0, yyA = 0, hhA = 0;
            // xx and yy keep the input grid before the corrections, for the processing-mode-1
            // height fit and the TGO height fit.
            double xx = x, yy = y;
            // H starts as the input height. Any branch that leaves H untouched returns that
            // height, or the height set by a height fit.
            H = h;

            #region add for 2nd XYGrid
            // The second XY grid is undone first, because the forward call applied it last.
            if (datumPar.IsEnable2ndXYGrid != 0)
            {
                if (datumPar.XYGridFile2 != "")
                {
                    if (File.Exists(datumPar.pXYGrid2.FilePath))
                    {
                        double tempx = x;
                        double tempy = y;
                        double retemp;
                        double dxtemp = 0;
                        double dytemp = 0;
                        double dXtemp = 0;
                        double dYtemp = 0;
                        // The forward call added the correction sampled at the source point, which
                        // is still unknown here. One fixed-point step estimates it: sample at the
                        // given point, step back, then sample again there. For example x = 1000.00
                        // with a first dX of 0.30 gives 999.70, and a dX of 0.29 there gives x =
                        // 999.71.
                        double re = GridFixXY(datumPar.pXYGrid2, x, y, ref dytemp, ref dxtemp);
                        if (re != -1)
                        {
                            tempx = tempx - dxtemp;
                            tempy = tempy - dytemp;
                        }
                        // If the first lookup fails, the second one samples at the given point. If
                        // the second lookup fails, x and y stay unchanged.
                        retemp = GridFixXY(datumPar.pXYGrid2, tempx, tempy, ref dYtemp, ref dXtemp);
                        if (retemp != -1)
                        {
                            x = x - dXtemp;
                            y = y - dYtemp;
                        }
                    }
                }
            }

            #endregion
            if (datumPar.IsEnableBGrid != 0 && datumPar.IsEnableLGrid != 0 && datumPar.BGridFile != "" && datumPar.LGridFile != "")
            {
                // In the grid branch the point is unprojected on the local ellipsoid. Then the
                // latitude and longitude corrections that the forward call subtracted are added
                // back, in the same 1/10000-arcsecond units.
                ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);

                string apppath = GetAppPath();
                datumPar.pBFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.CHORD;
                if (File.Exists(apppath + @"\GeoPath\" + datumPar.BGridFile))
                {
                    datumPar.pBFixGrid.FilePath = apppath + @"\GeoPath\" + datumPar.BGridFile;
                }
                else
                {
                    if (File.Exists(apppath + @"\data\" + datumPar.BGridFile))
                    {
                        datumPar.pBFixGrid.FilePath = apppath + @"\data\" + datumPar.BGridFile;
                    }

                }
                // The correction is sampled at the unprojected point, whereas the forward call
                // sampled before subtracting. A round trip therefore agrees only as closely as the
                // grid value changes over one correction.
                double dB = GridFixHeight(datumPar.pBFixGrid, B, L);
                dB = dB / 10000 / 3600 / 180 * Math.PI;
                B = B + dB;
                datumPar.pLFixGrid.Model = CSharpAlgorithmLib.eAlgorithm.GridFormatEnum.CHORD;
                if (File.Exists(apppath + @"\GeoPath\" + datumPar.LGridFile))
                {
                    datumPar.pLFixGrid.FilePath = apppath + @"\GeoPath\" + datumPar.LGridFile;
                }
                else
                {
                    if (File.Exists(apppath + @"\data\" + datumPar.LGridFile))
                    {
                        datumPar.pLFixGrid.FilePath = apppath + @"\data\" + datumPar.LGridFile;
                    }

                }
                // The longitude grid is sampled with B already corrected.
                double dL = GridFixHeight(datumPar.pLFixGrid, B, L);
                dL = dL / 10000 / 3600 / 180 * Math.PI;
                L = L + dL;
            }
            else
            {

                // The reverse order here is: plane fit first, then the height fits, then the datum
                // step. This mirrors the forward order of datum step, plane fit and height fit.
                if (datumPar.ConvertModel != 3)
                {
                    #region
                    if (datumPar.PaneModel != 0)
                    {
                        if (datumPar.PaneModel == 1)
                        {
                            #region
                            // Each plane model is undone by its own inverse routine. As in the
                            // forward call, the tests name distinct values, so at most one runs.
                            xtox_false(datumPar.FPs, ref x, ref y);
                            #endregion
                        }
                        if (datumPar.PaneModel == 5)
                        {
                            #region
                            Malaysian.CalPolyFitBackward(ref x, ref y, datumPar.PolyFit);
                            #endregion
                        }
                        if (datumPar.PaneModel == 2)
                        {
                            #region
                            TGO_xtox_false(datumPar.TFPs, ref x, ref y);
                            #endregion
                        }
                        if (datumPar.PaneModel == 4)
                        {
                            #region
                            Free_xtox_false(datumPar.FFPs, ref x, ref y);
                            #endregion
                        }
                        if (datumPar.PaneModel == 3)
                        {
                            #region
                            if (datumPar.XYGridFile != null)
                            {
                                if (File.Exists(datumPar.pXYGrid.FilePath))
                                {
                                    double dX = 0;
                                    double dY = 0;
                                    // The XY grid is undone with a single lookup at the corrected
                                    // point, unlike the two-lookup inversion used for the second
                                    // grid.
                                    double re = GridFixXY(datumPar.pXYGrid, x, y, ref dY, ref dX);
                                    if (re != -1)
                                    {
                                        x = x - dX;
                                        y = y - dY;
                                    }
                                }
                            }
                            #endregion
                        }
                    }

                    #endregion
                    if (datumPar.HeightModel == 1)
                    {
                        #region
                        if (datumPar.HFixModel != 0)
                        {
                            if (processingmode == 0)
                            {
                                // With ConvertModel 0 the height fit is evaluated at the grid
                                // after the plane correction. Otherwise it needs the source
                                // latitude and longitude, so it is evaluated after the datum step.
                                if (datumPar.ConvertModel == 0)
                                {
                                    // For example h = 97.5 with a fit of 2.5 gives H = 100.
                                    H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, x, y);
                                }
                            }
                            else
                            {
                                // Mode 1 samples at xx, yy, the input grid, which is where the
                                // forward fit was evaluated. h is updated so that the datum step
                                // below carries the corrected height.
                                H = h + HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, xx, yy);
                                h = H;
                            }
                        }


                        #endregion
                    }

                    // The height fits are evaluated where the forward call evaluated them: the TGO
                    // fit at the grid the forward produced, the free fit at the latitude and
                    // longitude the forward held, unprojected here on the same ellipsoid.
                    if (datumPar.HeightModel == 2)
                    {
                        H = h + TGOHFixCalus(datumPar.THPs, xx, yy);
                        // Mode 1 fitted the height after the datum step, which therefore takes
                        // the corrected height here.
                        if (processingmode == 1)
                            h = H;
                    }

                    if (datumPar.HeightModel == 4)
                    {
                        // The source ellipsoid is used only for ConvertModel 0 in mode 0, the
                        // local ellipsoid otherwise. The height from this unprojection goes to
                        // Htemp and is dropped, and the datum step below overwrites B and L.
                        int ellips = datumPar.ConvertModel == 0 && processingmode == 0 ? datumPar.SouceEllips : datumPar.LocalEllips;
                        double Htemp = 0;
                        ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[ellips].SemiMajorAxis, tempPar.pEllipser[ellips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref Htemp, datumPar.PPs.North, datumPar.PPs.Eath);
                        // h takes the corrected height so that the datum step below uses it.
                        h += FreeHFixCalus(datumPar.FHPs, B, L);
                        H = h;
                    }

                    if (datumPar.ConvertModel == 1 || datumPar.ConvertModel == 2)
                    {
                        ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        // The Cartesian step uses h, the input height adjusted by the height
                        // models, not the H returned by ConvertProjectedToGeodetic.
                        BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, B, L, h, ref xxA, ref yyA, ref hhA);
                        // The static helmertformula chooses the inverse Bursa routine. 0 selects
                        // XtoX_Bursa_Simple_False__, and any other value selects X2XBursa_Inverse.
                        if (helmertformula == 0)
                        {
                            XtoX_Bursa_Simple_False__(datumPar.SPs, ref xxA, ref yyA, ref hhA);
                        }
                        else
                        {
                            X2XBursa_Inverse(datumPar.SPs, ref xxA, ref yyA, ref hhA);
                        }

                        // B, L and H are returned on the source ellipsoid. This H replaces the
                        // heights set by the fits above, unless the mode-0 correction or the
                        // height grid below sets it again.
                        XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, xxA, yyA, hhA, ref B, ref L, ref H);

                    }
                    else if (datumPar.ConvertModel == 4)//马来西亚多项式
                    {
                        ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                        // This is the inverse of the forward polynomial regression, and the H from
                        // the unprojection passes through it.
                        Malaysian.CalPolyRegBackward(ref B, ref L, ref H, datumPar.PolyRegression);
                    }
                    else if (processingmode == 1)
                    {
                        //近代的七参数模式要求
                        ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);

                        // Only the change of ellipsoid is undone here, because the forward branch
                        // built its seven parameters from zeros.
                        BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, B, L, H, ref xxA, ref yyA, ref hhA);
                        XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, xxA, yyA, hhA, ref B, ref L, ref H);
                    }
                    else
                    {
                        double Htemp = 0;
                        // This is a plain unprojection on the source ellipsoid. Its height goes to
                        // Htemp and is dropped, so H keeps the value set above.
                        ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref Htemp, datumPar.PPs.North, datumPar.PPs.Eath);
                    }
                    // In mode 0 the forward call replaced the height by its input height less the
                    // fit at the source grid, so after a datum change the fit at the source
                    // latitude and longitude, projected on the source ellipsoid, replaces the
                    // datum step's height.
                    if (processingmode == 0 && datumPar.ConvertModel != 0 && ((datumPar.HeightModel == 1 && datumPar.HFixModel != 0) || datumPar.HeightModel == 2))
                    {
                        // Btemp and Ltemp receive projected grid coordinates, not latitude and
                        // longitude. The H passed to Btox by reference is overwritten on the next
                        // line.
                        double Btemp = 0;
                        double Ltemp = 0;

                        Btox((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, B, L, ref H, ref Btemp, ref Ltemp, datumPar.PPs.North, datumPar.PPs.Eath);
                        H = h + (datumPar.HeightModel == 1 ? HFixCalus((HFixEnum)datumPar.HFixModel, datumPar.HPs, Btemp, Ltemp) : TGOHFixCalus(datumPar.THPs, Btemp, Ltemp));
                    }
                }
                else
                {
                    // For ConvertModel 3 the plane seven-parameter step is undone on x, y and h
                    // with XtoX_Bursa before unprojecting on the source ellipsoid.
                    XtoX_Bursa(datumPar.SPs, ref x, ref y, ref h);
                    H = h;
                    ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, datumPar.PPs, x, y, h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
                }
            }
            //求格网高程
            if (datumPar.HeightModel == 3 && datumPar.UserType <= 1)
            {
                #region 
                // The height grid gives H = h + dH at the final B and L, so h = 37.7 with dH =
                // 12.3 gives H = 50. This method does not set pHFixGrid's Model or FilePath, so it
                // uses what an earlier BLHtoxyh call with this parameter set, or other code,
                // stored there.
                if (datumPar.HGridFile != "")
                {
                    double dH = GridFixHeight(datumPar.pHFixGrid, B, L);
                    H = dH + h;
                }
                #endregion
            }


        }
        /// <summary>
        /// xy2LocalXYZ
        /// </summary>
        public static void xyh2LocalXYZBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double x, double y, double h, ref double B, ref double L, ref double H, ref double X, ref double Y, ref double Z)
        {
            // Only the four-parameter plane fit is undone here. Other PaneModel values pass x and
            // y on as they are, and no datum step or height fit is undone, so B, L and H stay on
            // the local ellipsoid.
            if (datumPar.PaneModel == 1)
                xtox_false(datumPar.FPs, ref x, ref y);

            ConvertProjectedToGeodetic((ProjectionEnum)datumPar.ProjModel, tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, datumPar.PPs, x, y,h, ref B, ref L, ref H, datumPar.PPs.North, datumPar.PPs.Eath);
            // The given height replaces the unprojected one before the Cartesian conversion.
            H = h;
            BlhToXyz(tempPar.pEllipser[datumPar.LocalEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.LocalEllips].Flattening, B, L, H, ref X, ref Y, ref Z);
        }
        /// <summary>
        /// 84XYZ2LocalXYZ
        /// </summary>
        public static void XYZ2LocalXYZBLH(QUADATIADatumPar datumPar, QUADATIATempPar tempPar, double X84, double Y84, double Z84, ref double X, ref double Y, ref double Z, ref double B, ref double L, ref double H)
        {
            // Cartesian coordinates on the source ellipsoid are turned into B, L and H, run
            // through the full forward conversion to the local grid, then turned back into local
            // B, L, H and X, Y, Z.
            double B0 = 0, L0 = 0, H0 = 0, x1 = 0, y1 = 0, h1 = 0;
            XyzToBlh(tempPar.pEllipser[datumPar.SouceEllips].SemiMajorAxis, tempPar.pEllipser[datumPar.SouceEllips].Flattening, X84, Y84, Z84, ref B0, ref L0, ref H0);
            // If BLHtoxyh refuses the point because of the device list or the expiry date, its
            // -9999 outputs go into the next step unchanged as grid coordinates.
            BLHtoxyh(datumPar, tempPar, B0, L0, H0, ref x1, ref y1, ref h1);
            xyh2LocalXYZBLH(datumPar, tempPar, x1, y1, h1, ref B, ref L, ref H, ref X, ref Y, ref Z);
        }
    }
}
