/*
 * Keeps the project's station list and opens the settings dialogs. On load, ReadStations fills
 * listStation from station.txt and ShowStations draws it. Add, edit and delete change listStation,
 * rewrite the whole file with SaveStations and redraw. GetRow and SetRow map a row to
 * frmStationDetails by fixed field index. On closing, the ephemerides held by the GPS library are
 * written back through Document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GPSData;
using QUADATIA.CoordLib;

namespace DeformationMonitor
{
    /// <summary>
    /// 主界面：测站列表（station.txt）和各设置窗口的入口。
    /// </summary>
    public class frmMain : Form
    {
        private ToolStrip toolStrip1;
        private ListView lvStations;

        /// <summary>
        /// One row of station.txt per station, in frmStationDetails' field order: 0 stName,
        /// 1 IsBaseSation, 2 IP, 3 Port, 4 Port2, 5 CoordType, 6-11 c1..c6, 12 antHeight, 13 antDN,
        /// 14 antDE, 15 antType, 16 receiverType, 17 stName2, 18 stComment, 19 RMS.
        /// </summary>
        public List<string[]> listStation = new List<string[]>();

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window title takes Document.ProjectName once, here. The static adjustment button
        /// shows the single frmStaticAdjust.Instance without blocking and activates it, so a second
        /// click brings it forward; the other buttons open new modal dialogs. The ten column
        /// headers match the ten values per row that ShowStations adds.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.lvStations = new ListView();
            this.toolStrip1.Items.Add(T("添加测站", "Add station"), null, btAdd_Click);
            this.toolStrip1.Items.Add(T("编辑测站", "Edit station"), null, btEdit_Click);
            this.toolStrip1.Items.Add(T("删除测站", "Delete station"), null, btDel_Click);
            this.toolStrip1.Items.Add(new ToolStripSeparator());
            this.toolStrip1.Items.Add(T("基线设置", "Baselines"), null, delegate { new frmLineConfig().ShowDialog(); });
            this.toolStrip1.Items.Add(T("解算设置", "Processing settings"), null, delegate { new frmSetting().ShowDialog(); });
            this.toolStrip1.Items.Add(T("数据库设置", "Database"), null, delegate { new frmDB().ShowDialog(); });
            this.toolStrip1.Items.Add(T("注册", "Registration"), null, delegate { new frmReg().ShowDialog(); });
            this.toolStrip1.Items.Add(T("静态解算", "Static adjustment"), null, delegate { frmStaticAdjust.Instance.Show(); frmStaticAdjust.Instance.Activate(); });
            // 
            // lvStations
            // 
            this.lvStations.Name = "lvStations";
            this.lvStations.Dock = DockStyle.Fill;
            this.lvStations.View = View.Details;
            this.lvStations.FullRowSelect = true;
            this.lvStations.HideSelection = false;
            this.lvStations.MultiSelect = false;
            foreach (string col in T("测站名,类型,IP,端口,坐标类型,B/X/x,L/Y/y,H/Z/h,天线类型,名称", "Station,Type,IP,Port,Coordinates,B/X/x,L/Y/y,H/Z/h,Antenna,Name").Split(','))
                this.lvStations.Columns.Add(col, 110);
            this.lvStations.DoubleClick += btEdit_Click;
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(1110, 500);
            this.Controls.Add(this.lvStations);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmMain";
            this.Text = T("GNSS变形监测 - ", "GNSS deformation monitoring - ") + Document.ProjectName;
            this.Load += new EventHandler(this.frmMain_Load);
            this.FormClosing += new FormClosingEventHandler(this.frmMain_FormClosing);
        }

        /// <summary>
        /// The text in the language of Document.lang (0 Chinese, otherwise English), like the dialogs.
        /// </summary>
        private static string T(string zh, string en)
        {
            return Document.lang == 0 ? zh : en;
        }

        public static string StationFile
        {
            // WorkPath is joined to the project name with no separator, so it must end with its
            // own.
            get { return Document.WorkPath + Document.ProjectName + "/station.txt"; }
        }

        /// <summary>
        /// Rows of five characters or fewer are skipped as blank, as frmLineConfig does.
        /// </summary>
        public static List<string[]> ReadStations()
        {
            List<string[]> list = new List<string[]>();
            // A missing file gives an empty list, not an error.
            if (File.Exists(StationFile))
            {
                foreach (string line in File.ReadAllLines(StationFile))
                {
                    // Fields are split on commas only and are not trimmed one by one.
                    if (line.Trim().Length > 5)
                        list.Add(line.Trim().Split(','));
                }
            }
            return list;
        }

        public static void SaveStations(List<string[]> list)
        {
            // CreateDirectory does nothing if the folder exists; it lets the first save of a new
            // project succeed.
            Directory.CreateDirectory(Document.WorkPath + Document.ProjectName);
            List<string> lines = new List<string>();
            foreach (string[] row in list)
                lines.Add(string.Join(",", row));
            // The file is rewritten in list order, which is also the list view order.
            File.WriteAllLines(StationFile, lines.ToArray());
        }

        /// <summary>
        /// The dialog's fields as one station.txt row; numbers in round-trip form, so radians
        /// come back unchanged.
        /// </summary>
        public static string[] GetRow(frmStationDetails f)
        {
            return new string[] { f.stName, f.IsBaseSation.ToString(), f.IP, f.Port.ToString(), f.Port2.ToString(), f.CoordType,
                f.c1.ToString("R"), f.c2.ToString("R"), f.c3.ToString("R"), f.c4.ToString("R"), f.c5.ToString("R"), f.c6.ToString("R"),
                f.antHeight.ToString("R"), f.antDN.ToString("R"), f.antDE.ToString("R"), f.antType, f.receiverType, f.stName2, f.stComment, f.RMS.ToString("R") };
        }

        /// <summary>
        /// The reverse of GetRow. bool.Parse reads the "True"/"False" that bool.ToString writes. A
        /// bad number throws part way, leaving the dialog partly filled.
        /// </summary>
        public static void SetRow(frmStationDetails f, string[] d)
        {
            f.stName = d[0];
            f.IsBaseSation = bool.Parse(d[1]);
            f.IP = d[2];
            f.Port = int.Parse(d[3]);
            f.Port2 = int.Parse(d[4]);
            f.CoordType = d[5];
            f.c1 = double.Parse(d[6]);
            f.c2 = double.Parse(d[7]);
            f.c3 = double.Parse(d[8]);
            f.c4 = double.Parse(d[9]);
            f.c5 = double.Parse(d[10]);
            f.c6 = double.Parse(d[11]);
            f.antHeight = double.Parse(d[12]);
            f.antDN = double.Parse(d[13]);
            f.antDE = double.Parse(d[14]);
            f.antType = d[15];
            f.receiverType = d[16];
            f.stName2 = d[17];
            f.stComment = d[18];
            f.RMS = double.Parse(d[19]);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            listStation = ReadStations();
            ShowStations();
        }

        private void ShowStations()
        {
            lvStations.Items.Clear();
            foreach (string[] d in listStation)
            {
                ListViewItem item = new ListViewItem(d[0]);
                // Column 1 holds bool.ToString text, so "True" shows as base station and "False"
                // as monitor station.
                item.SubItems.Add(bool.Parse(d[1]) ? T("基准站", "Base") : T("监测站", "Monitor"));
                item.SubItems.Add(d[2]);
                item.SubItems.Add(d[3]);
                item.SubItems.Add(d[5]);
                // BLH rows hold radians; they are shown as DMS like frmStationDetails shows them.
                if (d[5] == "BLH")
                {
                    // The last argument is true for B (d[6]) and false for L (d[7]).
                    item.SubItems.Add(Coord.RadianStrOut(3, double.Parse(d[6]), true));
                    item.SubItems.Add(Coord.RadianStrOut(3, double.Parse(d[7]), false));
                }
                else
                {
                    item.SubItems.Add(d[6]);
                    item.SubItems.Add(d[7]);
                }
                // The third coordinate is shown as stored for every coordinate type; only B and L
                // become DMS.
                item.SubItems.Add(d[8]);
                item.SubItems.Add(d[15]);
                item.SubItems.Add(d[17]);
                lvStations.Items.Add(item);
            }
        }

        /// <summary>
        /// index -1 adds a new station. The list and station.txt change only on OK.
        /// </summary>
        private void EditStation(int index)
        {
            frmStationDetails dlg = new frmStationDetails();
            if (index >= 0)
                SetRow(dlg, listStation[index]);
            // On Cancel, listStation, the file and the view all stay as they were.
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            if (index >= 0)
                listStation[index] = GetRow(dlg);
            else
                listStation.Add(GetRow(dlg));
            // ShowStations rebuilds rows in list order, so view index i stays listStation[i];
            // btEdit_Click and btDel_Click depend on this.
            SaveStations(listStation);
            ShowStations();
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            EditStation(-1);
        }

        private void btEdit_Click(object sender, EventArgs e)
        {
            // With MultiSelect off, SelectedIndices[0] is the only selected row.
            if (lvStations.SelectedIndices.Count > 0)
                EditStation(lvStations.SelectedIndices[0]);
            else
                MessageBox.Show(Properties.Resources.msgNOselecteditem, Properties.Resources.strNotice);
        }

        private void btDel_Click(object sender, EventArgs e)
        {
            if (lvStations.SelectedIndices.Count > 0)
            {
                // The default button is Yes, so Enter confirms the delete.
                if (MessageBox.Show(Properties.Resources.msgConfirmDelete, Properties.Resources.strNotice, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    listStation.RemoveAt(lvStations.SelectedIndices[0]);
                    SaveStations(listStation);
                    ShowStations();
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.msgNOselecteditem, Properties.Resources.strNotice);
            }
        }

        /// <summary>
        /// The broadcast ephemerides held by the GPS library go back to the nav files.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // GPS, then BDS, then GLONASS, each from the library's static list, so whatever was
            // loaded at start-up is written back.
            Document.SaveNavFile(Satellite.broadcastEphemeris);
            Document.SaveCMPNavFile(CmpSatellite.broadcastEphemeris);
            Document.SaveGLONavFile(GloSatellite.EphemerisLists);
        }
    }
}
