using System;
using System.IO;
using QUADATIA.CoordLib;

namespace QUADATIA.CoordSetCE
{
    /// <summary>
    /// Reads the ellipsoid list and the datum (.dam) file; the README describes both formats.
    /// </summary>
    public class DatumReader
    {
        /// <summary>
        /// One ellipsoid a line: name,semi-major axis (m),flattening denominator. The line order
        /// gives the indexes that SouceEllips and LocalEllips name.
        /// </summary>
        public static QUADATIAEllipser[] ReadEllipses(string file)
        {
            string[] lines = File.ReadAllLines(file);
            QUADATIAEllipser[] ellipses = new QUADATIAEllipser[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                string[] s = lines[i].Split(',');
                ellipses[i] = new QUADATIAEllipser();
                ellipses[i].Name = s[0];
                ellipses[i].SemiMajorAxis = double.Parse(s[1]);
                ellipses[i].Flattening = double.Parse(s[2]);
            }
            return ellipses;
        }

        /// <summary>
        /// A version line, one scalar field a line, then each parameter set's DataTextOut. Grid
        /// files are looked up in appPath's GeoPath, then data, and their heads read. ok is false
        /// when the file is missing or malformed.
        /// </summary>
        public static QUADATIADatumPar ReadDatumPar(string file, out bool ok, string appPath)
        {
            QUADATIADatumPar par = new QUADATIADatumPar();
            ok = false;
            try
            {
                using (StreamReader sr = new StreamReader(file))
                {
                    Func<int> next = () => int.Parse(sr.ReadLine());
                    int version = next();
                    par.ProjModel = next();
                    par.SouceEllips = next();
                    par.LocalEllips = next();
                    par.ConvertModel = next();
                    par.PaneModel = next();
                    par.HeightModel = next();
                    par.HFixModel = next();
                    par.UserType = next();
                    par.IsEnableBGrid = next();
                    par.IsEnableLGrid = next();
                    par.IsEnable2ndXYGrid = next();
                    par.BGridFile = sr.ReadLine();
                    par.LGridFile = sr.ReadLine();
                    par.HGridFile = sr.ReadLine();
                    par.XYGridFile = sr.ReadLine();
                    par.XYGridFile2 = sr.ReadLine();
                    par.IsEncrypted = next();
                    par.EncryptionPWD = double.Parse(sr.ReadLine());
                    par.expirDateYear = next();
                    par.expirDateMonth = next();
                    par.expirDateDay = next();
                    par.IsLimitDevice = next() != 0;
                    par.LimitedDeviceID = sr.ReadLine();
                    par.PPs.DataTextOut(null, sr, version, false);
                    par.SPs.DataTextOut(null, sr, version, false);
                    par.FPs.DataTextOut(null, sr, version, false);
                    par.TFPs.DataTextOut(null, sr, version, false);
                    par.FFPs.DataTextOut(null, sr, version, false);
                    par.HPs.DataTextOut(null, sr, version, false);
                    par.THPs.DataTextOut(null, sr, version, false);
                    par.FHPs.DataTextOut(null, sr, version, false);
                    par.PolyRegression.DataTextOut(null, sr, version, false);
                    par.PolyFit.DataTextOut(null, sr, version, false);
                }
                // An encrypted datum stores its sets encrypted; Coord decrypts each with the set's own key.
                par.PPs.EncryptionPWD = par.SPs.EncryptionPWD = par.FPs.EncryptionPWD = par.HPs.EncryptionPWD = par.EncryptionPWD;
                ReadGridHead(appPath, par.BGridFile, 4, par.pBFixGrid, false);
                ReadGridHead(appPath, par.LGridFile, 4, par.pLFixGrid, false);
                ReadGridHead(appPath, par.HGridFile, GridType(par.HGridFile), par.pHFixGrid, false);
                ReadGridHead(appPath, par.XYGridFile, GridType(par.XYGridFile), par.pXYGrid, true);
                ReadGridHead(appPath, par.XYGridFile2, GridType(par.XYGridFile2), par.pXYGrid2, true);
                ok = true;
            }
            catch (Exception)
            {
            }
            return par;
        }

        // The grid type from the extension, as Coord picks the height grid's model: ZGF 1, GGF 2, BIN 3, GRD 4.
        private static int GridType(string name)
        {
            return Array.IndexOf(new string[] { "ZGF", "GGF", "BIN", "GRD" }, Path.GetExtension(name).TrimStart('.').ToUpper()) + 1;
        }

        private static void ReadGridHead(string appPath, string name, int type, ZHDBINHead head, bool xy)
        {
            if (name == "")
            {
                return;
            }
            string path = Path.Combine(appPath, "GeoPath", name);
            if (!File.Exists(path))
            {
                path = Path.Combine(appPath, "data", name);
            }
            if (xy)
            {
                ZHDBINHead.ReadXYGridFileHead(path, type, ref head);
            }
            else
            {
                ZHDBINHead.ReadHGridFileHead(path, type, ref head);
                head.Model = type;
            }
        }
    }
}
