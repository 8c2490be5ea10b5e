/*
 * Checks that navigation ephemerides survive being saved and read back, and that the RINEX decoder
 * reads hand-written text correctly. The round-trip test builds GPS (NavData), CMPNav and GLONASS
 * records with Make and compares them field by field with Same. Other tests feed literal header
 * and record text to RinexDecoder through Temp, which writes it to a temporary file that the
 * decoder loads by path. The Document test writes files beside the executable and then deletes
 * them, so its order of save, read, delete and read matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GeodesyApp;
using GPSData;
using Xunit;

namespace DeformationMonitor.Tests
{
    // ProgramTests' start reads the same nav files: the two belong in one collection.
    [Collection("NavFiles")]
    public class RinexTests
    {
        /// <summary>
        /// A RINEX 2.10 navigation header whose numbers use Fortran D exponents;
        /// ReadsHandWrittenGpsRecordAndHeader checks its version, ionosphere terms, UTC terms and
        /// leap seconds.
        /// </summary>
        const string Hdr = "     2.10           N: GPS NAV DATA                         RINEX VERSION / TYPE\n"
            + "XXRINEXN V2.10      AIUB                3-SEP-99 15:22      PGM / RUN BY / DATE\n"
            + "     .1676D-07   .2235D-07  -.1192D-06  -.1192D-06          ION ALPHA\n"
            + "     .1208D+06   .1310D+06  -.1310D+06  -.1966D+06          ION BETA\n"
            + "     .133179128170D-06  .107469588780D-12   552960     1025 DELTA-UTC: A0,A1,T,W\n"
            + "    13                                                      LEAP SECONDS\n"
            + "                                                            END OF HEADER\n";
        // The GPS record of the RINEX 2.11 specification's example file.
        const string Rec = " 6 99  9  2 17 51 44.0-0.839701388031D-03-0.165982783074D-10 0.000000000000D+00\n"
            + "    0.910000000000D+02 0.934062500000D+02 0.116040547840D-08 0.162092304801D+00\n"
            + "    0.484101474285D-05 0.626740418375D-02 0.652112066746D-05 0.515365489006D+04\n"
            + "    0.409904000000D+06-0.242143869400D-07 0.329237003460D+00-0.596046447754D-07\n"
            + "    0.111541663136D+01 0.326593750000D+03 0.206958726335D+01-0.638312302555D-08\n"
            + "    0.307155651409D-09 0.000000000000D+00 0.102500000000D+04 0.000000000000D+00\n"
            + "    0.000000000000D+00 0.000000000000D+00 0.000000000000D+00 0.910000000000D+02\n"
            + "    0.406800000000D+06 0.000000000000D+00\n";

        static string Temp(string text)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, text);
            return f;
        }

        // Every public field set to a distinct value of 12 significant digits.
        static T Make<T>(int seed, GPStime t) where T : new()
        {
            T r = new T();
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                // The seed is raised before use, so each field gets its own value and the first
                // field uses seed+1.
                seed++;
                // Doubles alternate sign with the seed's parity, and the exponent seed%11-6 ranges
                // from -6 to 4: seed 1 gives 9.87654321098e-5 and seed 2 gives -2.46913578024e-4.
                // Printing with "E11" and parsing again rounds to 12 significant digits, the
                // precision of a RINEX D19.12 field, so a value can come back exactly. Other
                // fields get seed%30+1, which is 1 to 30 and fits any integer type.
                if (f.FieldType == typeof(GPStime)) f.SetValue(r, t);
                else if (f.FieldType == typeof(double))
                    f.SetValue(r, double.Parse(((seed % 2 == 0 ? -1.23456789012 : 9.87654321098) * seed * Math.Pow(10, seed % 11 - 6)).ToString("E11")));
                else f.SetValue(r, Convert.ChangeType(seed % 30 + 1, f.FieldType));
            }
            return r;
        }

        static void Same<T>(List<T> a, List<T> b)
        {
            Assert.Equal(a.Count, b.Count);
            for (int i = 0; i < a.Count; i++)
                foreach (FieldInfo f in typeof(T).GetFields())
                {
                    object x = f.GetValue(a[i]), y = f.GetValue(b[i]);
                    // GPStime values are compared through their string form.
                    if (x is GPStime) { x = x.ToString(); y = y.ToString(); }
                    // The tolerance is relative to x; Make never produces a zero double, so no
                    // field needs exact equality.
                    bool eq = x is double ? Math.Abs((double)x - (double)y) <= 1e-12 * Math.Abs((double)x) : x.Equals(y);
                    Assert.True(eq, typeof(T).Name + "." + f.Name + ": " + x + " != " + y);
                }
        }

        [Fact]
        public void DocumentSavesAndReadsTwoRecordsPerSystem()
        {
            List<NavData> gps = new List<NavData>();
            List<CMPNav> bds = new List<CMPNav>();
            List<GLONav> glo = new List<GLONav>();
            for (int i = 0; i < 2; i++)
            {
                // Week 2449 with 7200 s and then 14400 s of week; lToc and ulRefWeek, which Make
                // filled with unrelated values, are set to agree with that time and with lWeek.
                NavData n = Make<NavData>(i * 40, new GPStime(2449, 7200 * (i + 1)));
                n.lToc = 7200 * (i + 1); n.ulRefWeek = (ulong)n.lWeek;
                gps.Add(n);
                CMPNav c = Make<CMPNav>(i * 40 + 3, new GPStime(2449, 3600 * (i + 1)));
                c.lToc = 3600 * (i + 1); c.ulRefWeek = (ulong)c.lWeek;
                bds.Add(c);
                // read from a file with 17 leap seconds: GPST 00:15:17 is 00:15:00 UTC, 03:15:00 Moscow time
                GLONav g = Make<GLONav>(i * 40 + 5, new GPStime(2449, 86400 * i + 917));
                // Tb is 11700 s, which is 03:15:00, the Moscow time of the record's 00:15:00 UTC.
                g.leapseconds = 17; g.Tb = 11700;
                glo.Add(g);
            }
            DeformationMonitor.Document.SaveNavFile(gps);
            DeformationMonitor.Document.SaveCMPNavFile(bds);
            DeformationMonitor.Document.SaveGLONavFile(glo);
            Same(gps, DeformationMonitor.Document.ReadNavfile());
            Same(bds, DeformationMonitor.Document.ReadCMPNavfile());
            Same(glo, DeformationMonitor.Document.ReadGLoNavFile());
            string gloText = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "GloNav.txt"));
            // The LEAP SECONDS label starts in column 61, so 60 characters before it is the line's
            // start, where the count sits right-justified in six columns.
            Assert.Equal("    17", gloText.Substring(gloText.IndexOf("LEAP SECONDS") - 60, 6));
            // The epoch is written in UTC: 917 s less 17 leap seconds is 900 s, which is 00:15:00.
            Assert.Contains(" 0 15  0.0", gloText);
            // absent files read as empty lists
            foreach (string n in new[] { "GPSNav.txt", "CMPNav.txt", "GloNav.txt" })
                File.Delete(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), n));
            // Once the files are deleted, each read returns an empty list and does not throw.
            Assert.Empty(DeformationMonitor.Document.ReadNavfile());
            Assert.Empty(DeformationMonitor.Document.ReadCMPNavfile());
            Assert.Empty(DeformationMonitor.Document.ReadGLoNavFile());
        }

        [Fact]
        public void ReadsHandWrittenGpsRecordAndHeader()
        {
            List<NavData> list = new List<NavData>();
            Code.NFileHeader h = new Code.NFileHeader();
            // The decoder appends records to the list and fills the header, both passed by ref.
            Code.RinexDecoder.Load_NFile(Temp(Hdr + Rec), ref list, ref h);
            NavData n = Assert.Single(list);
            Assert.Equal(6UL, n.ulPRN);
            // The 1999-09-02 epoch falls on the fourth day of the week: 4·86400 + 17·3600 + 51·60
            // + 44 = 409904 seconds, in week 1025 from the record's week field.
            Assert.Equal("1025,409904", n.referenceTime.ToString());
            Assert.Equal(409904, n.lToc);
            Assert.Equal(-0.839701388031e-3, n.dAf0);
            Assert.Equal(91, n.iIODE);
            Assert.Equal(0.626740418375e-2, n.dE);
            Assert.Equal(409904, n.lToe);
            Assert.Equal(0.206958726335e+01, n.dW);
            Assert.Equal(1025, n.lWeek);
            Assert.Equal(91, n.dIODC);
            // The transmission time comes from the record's last line, 0.4068D+06.
            Assert.Equal(406800, n.tom);
            Assert.Equal(2.10, h.Version);
            Assert.Equal(-0.1192e-6, h.IonAlpha[3]);
            Assert.Equal(0.1310e6, h.IonBeta[1]);
            Assert.Equal(0.107469588780e-12, h.A1);
            Assert.Equal(552960, h.T);
            Assert.Equal(13, h.LeapSeconds);
        }

        [Fact]
        public void HeaderFieldsSurviveGpsAndBdsFiles()
        {
            Code.NFileHeader h = new Code.NFileHeader { IonAlpha = new[] { 1.5e-8, 2e-8, -1e-7, -1.25e-7 }, IonBeta = new[] { 1e5, 1.5e5, -6e4, -2e5 },
                A0 = -1.8626451492e-9, A1 = 2.66453526e-15, T = 405504, W = 2449, LeapSeconds = 18 };
            // Only the header is saved, with no records, first through the GPS builder and then
            // through the CMPNav builder.
            foreach (bool bds in new[] { false, true })
            {
                string f = Path.GetTempFileName();
                Code.NFileHeader r = new Code.NFileHeader();
                if (bds) { Code.RinexBuilder.SaveRinexCfile(f, new CMPNav[0], h); List<CMPNav> l = new List<CMPNav>(); Code.RinexDecoder.Load_CMPNFile(f, ref l, ref r); }
                else { Code.RinexBuilder.SaveRinexNfile(f, new NavData[0], h); List<NavData> l = new List<NavData>(); Code.RinexDecoder.Load_NFile(f, ref l, ref r); }
                // The CMPNav file reads back as version 3.04 and the GPS file as 2.11, whatever h
                // held.
                Assert.Equal(bds ? 3.04 : 2.11, r.Version);
                Assert.Equal(h.IonAlpha, r.IonAlpha);
                Assert.Equal(h.IonBeta, r.IonBeta);
                // T, W and LeapSeconds are widened to double, so one assertion covers all five
                // values.
                Assert.Equal(new double[] { h.A0, h.A1, h.T, h.W, h.LeapSeconds }, new double[] { r.A0, r.A1, r.T, r.W, r.LeapSeconds });
            }
        }

        [Fact]
        public void GlonassRecordIsUtcInKmWithNegatedTauN()
        {
            // One GLONASS record at 00:15:00 UTC with 13 leap seconds; the file stores distances
            // in km and TauN with the opposite sign to what the decoder returns.
            string text = "     2.11           G: GLONASS NAV DATA                     RINEX VERSION / TYPE\n"
                + "DeformationMonitor                      20010810 001700 UTC PGM / RUN BY / DATE\n"
                + "    13                                                      LEAP SECONDS\n"
                + "                                                            END OF HEADER\n"
                + " 3 01  8 10  0 15  0.0 0.163525342941D-03 0.363797880709D-11 0.108000000000D+05\n"
                + "    0.106275903320D+05-0.348924636841D+00 0.931322574615D-09 0.000000000000D+00\n"
                + "   -0.944422070313D+04 0.288163375854D+01 0.931322574615D-09 0.100000000000D+01\n"
                + "    0.212257280273D+05 0.144599342346D+01-0.186264514923D-08 0.300000000000D+01\n";
            List<GLONav> list = new List<GLONav>();
            double saveTime = 0;
            Code.RinexDecoder.Load_GFile(Temp(text), ref list, ref saveTime);
            GLONav g = Assert.Single(list);
            // saveTime is read from the PGM / RUN BY / DATE line (20010810 001700) and returned as
            // an OLE Automation date.
            Assert.Equal(new DateTime(2001, 8, 10, 0, 17, 0), DateTime.FromOADate(saveTime));
            // 00:15:00 UTC plus 13 leap seconds gives GPS time 00:15:13.
            Assert.Equal(new GPStime(2001, 8, 10, 0, 15, 13).ToString(), g.referenceTime.ToString());
            Assert.Equal(13, g.leapseconds);
            Assert.Equal(11700, g.Tb);
            Assert.Equal(-0.163525342941e-3, g.TauN);
            Assert.Equal(0.363797880709e-11, g.GammaN);
            Assert.Equal(10800, g.Tk);
            // -0.944422070313D+04 km becomes -9444220.70313 m; the comparison is to 5 decimal
            // places.
            Assert.Equal(-9444220.70313, g.y, 5);
            // -0.186264514923D-08 in km/s² is scaled by 1000 to m/s².
            Assert.Equal(-1.86264514923e-6, g.zls, 15);
            // channel comes from the last field of the second line and rundays from the last field
            // of the third.
            Assert.Equal(1, g.channel);
            Assert.Equal(3, g.rundays);
        }

        [Fact]
        public void MalformedRecordStopsReadingAndKeepsEarlierRecords()
        {
            List<NavData> list = new List<NavData>();
            Code.NFileHeader h = new Code.NFileHeader();
            // a bad number in the second record: the third, good one is not read
            Code.RinexDecoder.Load_NFile(Temp(Hdr + Rec + Rec.Replace("0.652112066746D-05", "0.65211206x746D-05") + Rec), ref list, ref h);
            // Reading stops at the bad field; only the first record is kept, not the good third
            // one.
            Assert.Equal(-0.839701388031e-3, Assert.Single(list).dAf0);
            // no end of header: nothing
            list.Clear();
            // Without END OF HEADER, the record text is never reached as data.
            Code.RinexDecoder.Load_NFile(Temp(Rec), ref list, ref h);
            Assert.Empty(list);
        }
    }
}
