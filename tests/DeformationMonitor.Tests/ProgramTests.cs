/*
 * Exercises program startup and the Windows Forms dialogs through public members and simulated
 * button clicks. Program.Start must load the shipped setting files into Document and
 * ProcessConfig. The station list must be saved to and read from the project folder and shown in
 * the main window. The database, station-detail, line-configuration, settings and
 * static-adjustment dialogs must write their results. Document and ProcessConfig keep state in
 * static fields, so each test restores what it changes. NewProject points the work path at a fresh
 * temporary folder that the test deletes afterwards. Station fills a detail dialog and turns it,
 * through frmMain.GetRow, into the string row that SaveStations and SetRow use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DeformationMonitor;
using GPSData;
using MointorProcessing;
using QUADATIA.CoordLib;
using Xunit;

namespace DeformationMonitor.Tests
{
    /// <summary>
    /// The program's start, the station list and the dialogs it opens. One class, so the tests
    /// that set Document's static paths run one after another.
    /// </summary>
    [Collection("NavFiles")]
    public class ProgramTests
    {
        /// <summary>
        /// Searches all nested child controls and takes the first match; if nothing matches,
        /// indexing the empty array throws.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }
        /// <summary>
        /// PerformClick runs the button's click handler just as a user click would.
        /// </summary>
        static void Click(Form f, string name) { Find<Button>(f, name).PerformClick(); }
        static double Rad(double deg) { return deg * Math.PI / 180.0; }

        /// <summary>
        /// A GUID-named folder keeps tests from sharing a project. Project files end up under
        /// WorkPath + ProjectName, for example dir/Proj/station.txt.
        /// </summary>
        static string NewProject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pt" + Guid.NewGuid().ToString("N"));
            Document.WorkPath = dir + "/";
            Document.ProjectName = "Proj";
            return dir;
        }

        /// <summary>
        /// c1 to c3 are radians and height for BLH stations, metres for XYZ; antenna height 1.25
        /// and port 8002 are the same for every station built here.
        /// </summary>
        static string[] Station(string name, bool isBase, string coordType, double c1, double c2, double c3)
        {
            frmStationDetails f = new frmStationDetails();
            f.stName = name; f.stName2 = name + "n"; f.IsBaseSation = isBase; f.CoordType = coordType;
            f.c1 = c1; f.c2 = c2; f.c3 = c3; f.antHeight = 1.25; f.Port = 8002;
            return frmMain.GetRow(f);
        }

        [Fact]
        public void Start_LoadsShippedFilesIntoDocumentAndProcessConfig()
        {
            // Document reads its files beside the running executable, so the shipped ones are put there.
            string binDir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
            string[] names = { "Settings.txt", "AntType.txt", "Ellipsoid.txt", "unamed.dam" };
            foreach (string name in names)
                Assert.True(File.Exists(Path.Combine(binDir, name)), name + " shipped");
            // Only files this test copied are deleted in finally, so files already beside the exe
            // survive.
            List<string> copied = new List<string>();
            // Start is expected to switch the UI culture to zh-CN, so the old culture is saved for
            // restoring.
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            try
            {
                foreach (string name in names)
                {
                    if (!File.Exists(Path.Combine(exeDir, name)))
                    {
                        File.Copy(Path.Combine(binDir, name), Path.Combine(exeDir, name));
                        copied.Add(Path.Combine(exeDir, name));
                    }
                }
                // A nav file beside the exe goes into the GPS library at start.
                NavData nav = new NavData();
                // PRN 31 with toe 4321 serves as a marker to find in the GPS list after startup.
                nav.ulPRN = 31; nav.lToe = 4321; nav.referenceTime = new GPStime(2449, 4321);
                Document.SaveNavFile(new List<NavData> { nav });
                // A new process starts with empty ephemeris lists; other tests leave records in them.
                Satellite.broadcastEphemeris.Clear(); CmpSatellite.broadcastEphemeris.Clear(); GloSatellite.EphemerisLists.Clear();
                // myDatumPar is nulled so the later Assert.Same proves Start assigned it.
                ProcessConfig.myDatumPar = null;
                Document.elevationmask = 15;
                // With a 15° mask and a 1.0 gap, Start must give cutAngleMin = Rad(15) and
                // StaticGap_Max = 1.2.
                Document.StaticGap = 1.0;
                Program.Start();
                Assert.Equal("/tmp/", Document.WorkPath);
                Assert.Equal("unamed", Document.DatumName);
                Assert.Equal("zh-CN", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(DateTime.Now.Day, Coord.Now_Day);
                Assert.Contains("ZYAGB-S035", Document.listAntType);
                Assert.NotEmpty(Document.myTempPar.pEllipser);
                Assert.Same(Document.myDatumPar, ProcessConfig.myDatumPar);
                Assert.Same(Document.myTempPar, ProcessConfig.myTempPar);
                Assert.Equal(Rad(117), ProcessConfig.myDatumPar.PPs.Lo, 12);
                Assert.Equal(Rad(15), ProcessConfig.cutAngleMin, 12);
                Assert.Equal(1.2, ProcessConfig.StaticGap_Max, 12);
                Assert.Equal(Document.QUADATIAHeaderTime, ProcessConfig.QUADATIAHeaderTime);
                Assert.Equal(Document.AutoAdjustPos, ProcessConfig.AutoAdjustMoniPos);
                Assert.Contains(Satellite.broadcastEphemeris, n => n.ulPRN == 31 && n.lToe == 4321);

                // Closing the main window writes the library's ephemerides back.
                File.Delete(Path.Combine(exeDir, "GPSNav.txt"));
                frmMain f = new frmMain();
                f.Show();
                f.Close();
                Assert.Contains(Document.ReadNavfile(), n => n.ulPRN == 31 && n.lToe == 4321);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = ui;
                // Other tests expect the 10° mask; the nav lists and the three nav files are
                // cleared so later tests start from a known state.
                Document.elevationmask = 10;
                Satellite.broadcastEphemeris.Clear();
                foreach (string n in new[] { "GPSNav.txt", "CMPNav.txt", "GloNav.txt" }) File.Delete(Path.Combine(exeDir, n));
                foreach (string f in copied) File.Delete(f);
            }
        }

        [Fact]
        public void StationList_SavesAndReadsBackTwoStations()
        {
            string dir = NewProject();
            try
            {
                // A fresh project folder has no station file, and reading must give an empty list
                // rather than fail.
                Assert.Empty(frmMain.ReadStations());
                List<string[]> list = new List<string[]>();
                list.Add(Station("B1", true, "BLH", Rad(30.123456789), Rad(114.5), 20.5));
                list.Add(Station("M1", false, "XYZ", -2313205.5879, 4958425.7867, 3266869.5637));
                frmMain.SaveStations(list);
                string[] lines = File.ReadAllLines(dir + "/Proj/station.txt");
                Assert.Equal(2, lines.Length);
                // Each saved station line has 20 comma-separated fields, starting with name, base
                // flag, address, port, a second number and coordinate type.
                Assert.Equal(20, lines[0].Split(',').Length);
                Assert.StartsWith("B1,True,127.0.0.1,8002,9001,BLH,", lines[0]);

                List<string[]> back = frmMain.ReadStations();
                Assert.Equal(2, back.Count);
                frmStationDetails f = new frmStationDetails();
                frmMain.SetRow(f, back[0]);
                Assert.True(f.IsBaseSation);
                // The check uses exact equality, so the saved text must keep the radians at full
                // double precision.
                Assert.Equal(Rad(30.123456789), f.c1);
                Assert.Equal(1.25, f.antHeight);
                Assert.Equal("B1n", f.stName2);
                frmMain.SetRow(f, back[1]);
                Assert.False(f.IsBaseSation);
                Assert.Equal("XYZ", f.CoordType);
                Assert.Equal(-2313205.5879, f.c1);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void MainWindow_ShowsStationsBlhAsDms()
        {
            string dir = NewProject();
            try
            {
                List<string[]> list = new List<string[]>();
                list.Add(Station("B1", true, "BLH", Rad(30.5), Rad(114.25), 20));
                list.Add(Station("M1", false, "XYZ", -2313205.5879, 4958425.7867, 3266869.5637));
                frmMain.SaveStations(list);
                // Disposed, not closed: closing saves the shared nav lists, which other tests fill.
                using (frmMain f = new frmMain())
                {
                    f.Show();
                    ListView lv = Find<ListView>(f, "lvStations");
                    Assert.Equal(2, lv.Items.Count);
                    // Column 5 shows BLH latitude as the DMS text from Coord.RadianStrOut, and XYZ
                    // as plain metres with four decimals.
                    Assert.Equal(Coord.RadianStrOut(3, Rad(30.5), true), lv.Items[0].SubItems[5].Text);
                    Assert.Equal("-2313205.5879", lv.Items[1].SubItems[5].Text);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DB_OkWritesDocumentAndCancelKeepsIt()
        {
            // The database settings are static and are restored at the end of the test.
            string ip = Document.dbIP, name = Document.dbName;
            frmDB f = new frmDB();
            f.Show();
            f.tbIP.Text = "127.0.0.1";
            f.tbName.Text = "monitor_test";
            // Cancel must leave Document unchanged even though the text boxes were edited; OK on
            // the same form then writes them.
            Click(f, "btCancel");
            Assert.Equal(ip, Document.dbIP);
            Click(f, "btOk");
            Assert.Equal("127.0.0.1", Document.dbIP);
            Assert.Equal("monitor_test", Document.dbName);
            f.Close();
            Document.dbIP = ip;
            Document.dbName = name;
        }

        [Fact]
        public void StationDetails_BlhStationThroughDmsGivesSameRadians()
        {
            frmStationDetails f = new frmStationDetails();
            // Latitude 30°30'30.5" and longitude 114°05'06.25" go in as radians; c4 and c5 are set
            // separately after SetRow.
            frmMain.SetRow(f, Station("M2", false, "BLH", Rad(30 + 30 / 60.0 + 30.5 / 3600), Rad(114 + 5 / 60.0 + 6.25 / 3600), 35.5));
            f.c4 = Rad(31.25); f.c5 = Rad(115.75);
            f.Show();
            try
            {
                // OK reads back the values the dialog shows; they must match the input radians to
                // 10 decimals.
                Click(f, "btOK");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal("BLH", f.CoordType);
                Assert.Equal(Rad(30 + 30 / 60.0 + 30.5 / 3600), f.c1, 10);
                Assert.Equal(Rad(114 + 5 / 60.0 + 6.25 / 3600), f.c2, 10);
                Assert.Equal(35.5, f.c3, 10);
                Assert.Equal(Rad(31.25), f.c4, 10);
                Assert.Equal(Rad(115.75), f.c5, 10);
                Assert.Equal(8002, f.Port);
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void LineConfig_NearestAndAllPairLinesSavedAndReadBack()
        {
            string dir = NewProject();
            try
            {
                List<string[]> list = new List<string[]>();
                // Two base stations and three monitors: M1 lies beside B1, M2 is nearer B2, and M3
                // is given in XYZ.
                list.Add(Station("B1", true, "BLH", Rad(30), Rad(114), 10));
                list.Add(Station("B2", true, "BLH", Rad(31), Rad(115), 10));
                list.Add(Station("M1", false, "BLH", Rad(30.01), Rad(114.01), 10));
                list.Add(Station("M2", false, "BLH", Rad(30.9), Rad(114.9), 10));
                // 31.01, 115.01, 50 m on WGS84: nearest to B2
                list.Add(Station("M3", false, "XYZ", -2313205.588, 4958425.787, 3266869.564));
                frmMain.SaveStations(list);

                frmLineConfig f = new frmLineConfig();
                f.Show();
                // M3's XYZ must be converted, giving latitude Rad(31.01) to 7 decimals.
                Assert.Equal(2, f.listBase.Count);
                Assert.Equal(3, f.listMoni.Count);
                Assert.Equal(Rad(31.01), f.listMoni[2].N, 7);
                ListView lines = Find<ListView>(f, "lvLines");
                // The single mode pairs each monitor with its nearest base, so three lines result.
                Click(f, "btMakeSingle");
                Assert.Equal(3, lines.Items.Count);
                Assert.Equal("B1-M1", lines.Items[0].SubItems[1].Text);
                Assert.Equal("B2-M2", lines.Items[1].SubItems[1].Text);
                Assert.Equal("B2-M3", lines.Items[2].SubItems[1].Text);
                // The multi mode pairs every base with every monitor: 2 × 3 = 6 lines, numbered 1
                // to 6.
                Click(f, "btMakeMulti");
                Assert.Equal(6, lines.Items.Count);
                Assert.Equal("6", lines.Items[5].Text);
                Click(f, "btOK");
                f.Close();

                string[] saved = File.ReadAllLines(dir + "/Proj/LineConfig.txt");
                // The file holds a header line plus one "number,base,monitor" line per pair, 7
                // lines in all.
                Assert.Equal(7, saved.Length);
                Assert.Equal("#linedefine", saved[0]);
                Assert.Equal("1,B1,M1", saved[1]);

                // A new dialog must load the six saved lines.
                f = new frmLineConfig();
                f.Show();
                lines = Find<ListView>(f, "lvLines");
                Assert.Equal(6, lines.Items.Count);
                Assert.Equal("B2-M3", lines.Items[5].SubItems[1].Text);
                f.Close();

                // No reference station: the nearest-station line is skipped, not a crash.
                frmMain.SaveStations(list.GetRange(2, 1));
                f = new frmLineConfig();
                f.Show();
                Click(f, "btMakeSingle");
                Assert.Equal(0, Find<ListView>(f, "lvLines").Items.Count);
                f.Close();
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Setting_OkWritesProcessConfig()
        {
            frmSetting f = new frmSetting();
            f.Show();
            try
            {
                // The combo boxes are typed into as text; OK must parse them.
                Find<ComboBox>(f, "cbElevationMask").Text = "12.5";
                Find<ComboBox>(f, "cbStaticGap").Text = "0.25";
                Click(f, "btOk");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(Rad(12.5), ProcessConfig.cutAngleMin, 12);
                Assert.Equal(0.25, ProcessConfig.StaticGap);
                // A 0.25 gap is expected to give a maximum of 0.5, where startup gave 1.2 for a
                // 1.0 gap.
                Assert.Equal(0.5, ProcessConfig.StaticGap_Max);
            }
            finally
            {
                f.Close();
                Document.elevationmask = 10;
                Document.StaticGap = 1.0;
                // The dialog changed ProcessConfig, so Document's defaults are restored and pushed
                // back with Apply2ProcessConfig.
                Document.Apply2ProcessConfig();
            }
        }

        [Fact]
        public void StaticAdjust_RendersInfoAndHidesOnClose()
        {
            StaticAdjustInfo info = new StaticAdjustInfo();
            info.AdjustStatus = 1;
            // 1 day, 2 h and 5 min must display as total hours: "26:05:00".
            info.TimeToNextAdjust = new TimeSpan(1, 2, 5, 0);
            info.LastAdjustTime = new DateTime(2026, 1, 2, 3, 4, 5);
            StationAdjustInfo ok = new StationAdjustInfo();
            // DX 0.00347 must display as 3.5 (times 1000, one decimal); RMS 0.001234 as 0.0012.
            ok.LastAdjustResult = 1; ok.LastAdjustDX = 0.00347; ok.LastAdjustRMS = 0.001234; ok.AdjustFreeTimeSpan = new TimeSpan(0, 30, 0);
            info.AjustInfoList["M1"] = ok;
            // A default StationAdjustInfo must display the other result text in column 2.
            info.AjustInfoList["M2"] = new StationAdjustInfo();

            // Instance returns one shared form, checked again after Close.
            frmStaticAdjust f = frmStaticAdjust.Instance;
            f.Show();
            f.Refresh(info);
            DataGridView grid = Find<DataGridView>(f, "dataGridView1");
            Assert.Equal("26:05:00", Find<TextBox>(f, "tbAdjustTimeSpan").Text);
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("M1", grid.Rows[0].Cells[0].Value);
            Assert.Equal("合格", grid.Rows[0].Cells[2].Value);
            Assert.Equal("00:30:00", grid.Rows[0].Cells[3].Value);
            Assert.Equal(3.5, grid.Rows[0].Cells[4].Value);
            Assert.Equal(0.0012, grid.Rows[0].Cells[8].Value);
            Assert.Equal("不合格", grid.Rows[1].Cells[2].Value);

            // Status 2 must replace the countdown with a status text.
            info.AdjustStatus = 2;
            f.Refresh(info);
            Assert.Equal("正在解算...", Find<TextBox>(f, "tbAdjustTimeSpan").Text);

            f.Close();
            // Close must hide the form rather than dispose it, so Instance still returns the same
            // object.
            Assert.False(f.Visible);
            Assert.Same(f, frmStaticAdjust.Instance);
        }
    }
}
