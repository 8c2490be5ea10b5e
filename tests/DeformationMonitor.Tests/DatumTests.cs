using System;
using System.IO;
using QUADATIA.CoordLib;
using QUADATIA.CoordSetCE;
using Xunit;

namespace DeformationMonitor.Tests
{
    // Coord keeps its settings in statics, so these run in one collection with the other Coord tests.
    [Collection("Coord")]
    public class DatumTests : IDisposable
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly double Deg = Math.PI / 180;
        /// <summary>
        /// A fresh folder per test instance, so tests never read each other's t.dam; Dispose
        /// deletes it with its contents.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "datumtests" + Guid.NewGuid().ToString("N"));
        readonly QUADATIATempPar temp = new QUADATIATempPar();

        public DatumTests()
        {
            // The height grid test puts its grid in the data subfolder of dir, the folder Read
            // hands to ReadDatumPar.
            Directory.CreateDirectory(Path.Combine(dir, "data"));
            temp.pEllipser = DatumReader.ReadEllipses(Path.Combine(Bin, "Ellipsoid.txt"));
        }

        public void Dispose()
        {
            // Coord keeps these in statics; resetting them lets the next Coord test start in mode
            // 0 and unencrypted.
            Coord.processingmode = 0;
            Coord.IsEncrypted = 0;
            Directory.Delete(dir, true);
        }

        // Writes a datum file: the version, the scalar fields (space separated, "-" for empty), then p's sets.
        string WriteDam(QUADATIADatumPar p, string scalars)
        {
            string file = Path.Combine(dir, "t.dam");
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.WriteLine("1");
                // One token per line, "-" giving an empty line; two spaces in a row would also
                // give an empty line, so tokens take single spaces.
                foreach (string s in scalars.Split(' '))
                    sw.WriteLine(s == "-" ? "" : s);
                // The sets follow the scalars in this fixed order, which has to match the order
                // ReadDatumPar reads them back.
                p.PPs.DataTextOut(sw, null, 1, true);
                p.SPs.DataTextOut(sw, null, 1, true);
                p.FPs.DataTextOut(sw, null, 1, true);
                p.TFPs.DataTextOut(sw, null, 1, true);
                p.FFPs.DataTextOut(sw, null, 1, true);
                p.HPs.DataTextOut(sw, null, 1, true);
                p.THPs.DataTextOut(sw, null, 1, true);
                p.FHPs.DataTextOut(sw, null, 1, true);
                p.PolyRegression.DataTextOut(sw, null, 1, true);
                p.PolyFit.DataTextOut(sw, null, 1, true);
            }
            return file;
        }

        /// <summary>
        /// Central meridian 117° in radians and a 500000 m false easting; a point at 117.3° lands
        /// near y = 528500.
        /// </summary>
        static QUADATIADatumPar Gauss117()
        {
            QUADATIADatumPar p = new QUADATIADatumPar();
            p.PPs.Lo = 117 * Deg;
            p.PPs.EF = 500000;
            return p;
        }

        QUADATIADatumPar Read(string file)
        {
            bool ok;
            // Asserting ok here makes an unreadable file fail at the read, not later in a
            // conversion.
            QUADATIADatumPar d = DatumReader.ReadDatumPar(file, out ok, dir);
            Assert.True(ok);
            return d;
        }

        // BLH -> xyh -> BLH; returns xyh.
        double[] RoundTrip(QUADATIADatumPar d, double B, double L, double H, double tol)
        {
            double x = 0, y = 0, h = 0, B2 = 0, L2 = 0, H2 = 0;
            Coord.BLHtoxyh(d, temp, B, L, H, ref x, ref y, ref h);
            Coord.xyhtoBLH(d, temp, x, y, h, ref B2, ref L2, ref H2);
            // B and L are radians; agreeing to 10 decimals is about 0.6 mm on the ground.
            Assert.Equal(B, B2, 10);
            Assert.Equal(L, L2, 10);
            Assert.Equal(H, H2, tol);
            return new double[] { x, y, h };
        }

        [Fact]
        public void SampleFilesConvertWgs84ToGauss3AndBack()
        {
            // The sample file keeps this order; the index checks below depend on it.
            Assert.Equal(new[] { "WGS84", "Beijing54", "Xian80", "CGCS2000" }, Array.ConvertAll(temp.pEllipser, e => e.Name));
            Assert.Equal(6378245, temp.pEllipser[1].SemiMajorAxis);
            // Flattening holds the inverse flattening, about 298, not f itself.
            Assert.Equal(298.257222101, temp.pEllipser[3].Flattening);

            bool ok;
            QUADATIADatumPar d = DatumReader.ReadDatumPar(Path.Combine(Bin, "unamed.dam"), out ok, Bin);
            Assert.True(ok);
            Assert.Equal(0, d.ProjModel);
            Assert.Equal(0, d.ConvertModel + d.PaneModel + d.HeightModel + d.IsEncrypted);
            Assert.Equal(117 * Deg, d.PPs.Lo, 12);
            double[] xyh = RoundTrip(d, 31.5 * Deg, 117.3 * Deg, 50, 6);
            // Expected grid values for 31.5°N 117.3°E; the height grid test feeds them back in.
            Assert.Equal(3486450.197, xyh[0], 0.002);
            Assert.Equal(528500.756, xyh[1], 0.002);
            // The sample has no height model, so h passes through unchanged.
            Assert.Equal(50, xyh[2]);
        }

        [Fact]
        public void MissingOrMalformedDatumFileIsNotOk()
        {
            bool ok;
            DatumReader.ReadDatumPar(Path.Combine(dir, "none.dam"), out ok, dir);
            Assert.False(ok);
            string good = File.ReadAllText(Path.Combine(Bin, "unamed.dam"));
            // Half the file cut off, and a lone "0" line turned into "x" so a number fails to
            // parse; the replace only matches "\n" line endings.
            foreach (string bad in new[] { good.Substring(0, good.Length / 2), good.Replace("\n0\n", "\nx\n") })
            {
                File.WriteAllText(Path.Combine(dir, "bad.dam"), bad);
                DatumReader.ReadDatumPar(Path.Combine(dir, "bad.dam"), out ok, dir);
                Assert.False(ok);
            }
        }

        // WGS84 to Beijing54 by Bursa, four parameters, plane height fit; "- R1,R2" fills the
        // encryption fields (IsEncrypted, key, expiry, device limit, devices).
        const string SevenFourH = "0 0 1 1 1 1 2 0 0 0 0 - - - - - ";

        static QUADATIADatumPar SevenFourHPar()
        {
            QUADATIADatumPar p = Gauss117();
            p.SPs.DX = -120; p.SPs.DY = 45; p.SPs.DZ = 80;
            p.SPs.WxSeconds = 1.2; p.SPs.WySeconds = -2; p.SPs.WzSeconds = 0.5; p.SPs.K = 3;
            p.FPs.TranslationX = 10; p.FPs.TranslationY = -20; p.FPs.Rotation = 1e-5; p.FPs.Scale = 1.00001;
            p.HPs.A = 1.5; p.HPs.B = 1e-6; p.HPs.C = -2e-6;
            return p;
        }

        [Fact]
        public void SevenFourAndHeightFitFromFileRoundTrip()
        {
            // 9, 12 and 15 decimals check that the values survive the text write and read.
            QUADATIADatumPar d = Read(WriteDam(SevenFourHPar(), SevenFourH + "0 0 2000 1 1 0 -"));
            Assert.Equal(-120, d.SPs.DX, 9);
            Assert.Equal(1.00001, d.FPs.Scale, 12);
            Assert.Equal(-2e-6, d.HPs.C, 15);
            Coord.processingmode = 1;
            RoundTrip(d, 31.5 * Deg, 117.3 * Deg, 50, 4);
        }

        // Seven parameters with the plane height fit (1) or the TGO height fit (2): in mode 0 the
        // fit replaces the height at the source grid, in mode 1 it corrects the local height.
        [Theory]
        [InlineData(1, 0)]
        [InlineData(2, 0)]
        [InlineData(2, 1)]
        public void SevenWithHeightFitRoundTrip(int heightModel, int mode)
        {
            QUADATIADatumPar p = SevenFourHPar();
            // The fit origin is within about 500 m of the test point's grid coordinates.
            p.THPs.H0 = 1.5; p.THPs.Kb = 20; p.THPs.Kl = -30; p.THPs.N0 = 3486000; p.THPs.E0 = 528000;
            // As SevenFourH, but the fifth token 0 drops the four-parameter plane step and the
            // sixth chooses the height model.
            QUADATIADatumPar d = Read(WriteDam(p, "0 0 1 1 0 " + heightModel + " 2 0 0 0 0 - - - - - 0 0 2000 1 1 0 -"));
            Coord.processingmode = mode;
            double x = 0, y = 0, h = 0, B = 0, L = 0, H = 0;
            Coord.BLHtoxyh(d, temp, 31.5 * Deg, 117.3 * Deg, 50, ref x, ref y, ref h);
            Coord.xyhtoBLH(d, temp, x, y, h, ref B, ref L, ref H);
            // Mode 0 hands the datum step the fitted height, not the local one, which moves the
            // point by about 1e-10 rad.
            Assert.Equal(31.5 * Deg, B, mode == 0 ? 2e-10 : 5e-11);
            Assert.Equal(117.3 * Deg, L, mode == 0 ? 2e-10 : 5e-11);
            Assert.Equal(50, H, 1e-4);
        }

        // TGO plane fit with the TGO height fit (2) or the free height fit (4): xyhtoBLH evaluates
        // the fit where BLHtoxyh did, though it is handed no latitude or longitude.
        [Theory]
        [InlineData(2)]
        [InlineData(4)]
        public void TgoPlaneWithHeightFitRoundTrip(int heightModel)
        {
            QUADATIADatumPar p = Gauss117();
            p.TFPs.TranslationX = 100; p.TFPs.TranslationY = -200; p.TFPs.Rotation = 1e-4; p.TFPs.Scale = 1.00002;
            p.TFPs.OriginX = 3486000; p.TFPs.OriginY = 528000;
            p.THPs.H0 = 1.5; p.THPs.Kb = 20; p.THPs.Kl = -30; p.THPs.N0 = 3486000; p.THPs.E0 = 528000;
            // Origin 0.1° south and 0.1° west of the test point.
            p.FHPs.H0 = 1.5; p.FHPs.Kb = 100; p.FHPs.Kl = -50; p.FHPs.B0 = 31.4 * Deg; p.FHPs.L0 = 117.2 * Deg;
            QUADATIADatumPar d = Read(WriteDam(p, "0 0 0 0 2 " + heightModel + " 0 0 0 0 0 - - - - - 0 0 2000 1 1 0 -"));
            double[] xyh = RoundTrip(d, 31.5 * Deg, 117.3 * Deg, 50, 1e-4);
            // Precision 1 means the height differs from 50 at one decimal, so the height fit took
            // effect.
            Assert.NotEqual(50, xyh[2], 1);
        }

        [Fact]
        public void EncryptedDatumDecryptsWithItsKey()
        {
            QUADATIADatumPar q = SevenFourHPar();
            // Key 5 matches the "1 5" fields below; only the sets this datum uses are encrypted.
            q.PPs.Encrypt(5); q.SPs.Encrypt(5); q.FPs.Encrypt(5); q.HPs.Encrypt(5);
            QUADATIADatumPar enc = Read(WriteDam(q, SevenFourH + "1 5 2000 1 1 1 R1,R2"));
            Coord.processingmode = 1;

            // The inverse has no checks: the encrypted sets give the plain datum's result.
            double B = 0, L = 0, H = 0, B2 = 0, L2 = 0, H2 = 0;
            // The same datum written unencrypted gives the reference result.
            Coord.xyhtoBLH(Read(WriteDam(SevenFourHPar(), SevenFourH + "0 0 2000 1 1 0 -")), temp, 3486000, 528000, 40, ref B, ref L, ref H);
            Coord.xyhtoBLH(enc, temp, 3486000, 528000, 40, ref B2, ref L2, ref H2);
            Assert.Equal(B, B2, 10);
            Assert.Equal(L, L2, 10);
            Assert.Equal(H, H2, 4);
        }

        [Fact]
        public void HeightGridFromDataFolderApplies()
        {
            // A BIN grid (type 3): min lat, min lon, steps in degrees, rows, cols, kind, then floats.
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "data", "h.bin"))))
            {
                // Grid from 30° to 35° latitude and 116° to 121° longitude: 10 steps of 0.5° span
                // 5°, and 11 × 11 = 121 values follow. The test point 31.5°, 117.3° lies inside.
                foreach (double v in new double[] { 30, 116, 0.5, 0.5 })
                    bw.Write(v);
                // Written as uint, four bytes each.
                foreach (uint v in new uint[] { 11, 11, 1 })
                    bw.Write(v);
                // Every node is 2.5, so any interpolation at the test point gives 2.5.
                for (int i = 0; i < 121; i++)
                    bw.Write(2.5f);
            }
            // Sixth token 3 selects the grid; h.bin is a bare name, found in the data folder.
            QUADATIADatumPar d = Read(WriteDam(Gauss117(), "0 0 0 0 0 3 0 0 0 0 0 - - h.bin - - 0 0 2000 1 1 0 -"));
            double B = 0, L = 0, H = 0, x = 0, y = 0, h = 0;
            // The grid value is added going to ellipsoidal height, 47.5 + 2.5 = 50, and subtracted
            // on the way back.
            Coord.xyhtoBLH(d, temp, 3486450.197, 528500.756, 47.5, ref B, ref L, ref H);
            Assert.Equal(50, H, 4);
            Coord.BLHtoxyh(d, temp, B, L, 50, ref x, ref y, ref h);
            Assert.Equal(47.5, h, 4);
        }
    }
}
