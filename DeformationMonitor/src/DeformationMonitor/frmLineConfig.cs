/*
 * Lets the user define baselines that join reference stations to monitoring stations, and saves
 * them to the project's LineConfig.txt. On load it reads station.txt and sorts each station into
 * the reference list or the monitoring list by a true/false flag. It fills both list views and
 * both combo boxes, then shows any lines saved earlier. Lines can be built automatically (each
 * monitoring station to its nearest reference station, or to all of them) or added one pair at a
 * time, and single lines can be removed or all cleared. Each line exists only as list-view text, a
 * number and "baseID-monitorID", which btOK_Click splits again when writing.
 */
using System;
using System.Windows.Forms;
using Position;
using System.Collections.Generic;

namespace DeformationMonitor
{
    public partial class frmLineConfig : Form
    {

        /// <summary>
        /// One station read from station.txt; N and E are either the file's own two coordinates or
        /// the b and l of a GeoPosition converted from XYZ.
        /// </summary>
        public struct Station
        {
            public string ID;
            public string Name;
            public double N;
            public double E;
        }
        /// <summary>
        /// Reference stations (flag field true), in file order; findNearestStation returns indexes
        /// into this list.
        /// </summary>
        public List<Station> listBase = new List<Station>();
        /// <summary>
        /// Monitoring stations (flag field false), in file order; btMakeSingle_Click numbers its
        /// lines by position in this list.
        /// </summary>
        public List<Station> listMoni = new List<Station>();
        public frmLineConfig()
        {
            InitializeComponent();
        }

        private void frmStations_Load(object sender, EventArgs e)
        {

            // Skipped entirely when station.txt is absent, leaving the lists, combo boxes and
            // station views empty.
            if (System.IO.File.Exists(Document.WorkPath + Document.ProjectName + "/station.txt"))
            {
                listBase.Clear();
                listMoni.Clear();
                System.IO.FileStream open = new System.IO.FileStream((Document.WorkPath + Document.ProjectName + "/station.txt"), System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader sr = new System.IO.StreamReader(open);
                try
                {
                    while (!sr.EndOfStream)
                    {
                        // Lines of five characters or fewer after trimming are skipped. Every
                        // other line must have at least 18 comma fields, because field 17 holds
                        // the name.
                        string str = sr.ReadLine().Trim();
                        if (str.Length > 5)
                        {
                            string[] datas = str.Split(',');
                            // Field 1 must parse as a bool: "True" makes a reference station and
                            // "False" a monitoring station. Any other text throws and ends the
                            // read.
                            if (bool.Parse(datas[1]))
                            {
                                Station s = new Station();
                                s.ID = datas[0];
                                s.Name = datas[17];
                                // When field 5 is "XYZ", fields 6 to 8 are Cartesian x, y, h and
                                // are converted, keeping only b as N and l as E. Otherwise fields
                                // 6 and 7 are used as N and E directly.
                                if (datas[5] == "XYZ")
                                {
                                    double x = double.Parse(datas[6]);
                                    double y = double.Parse(datas[7]);
                                    double h = double.Parse(datas[8]);
                                    SpatialPosition spt = new SpatialPosition(x, y, h);
                                    GeoPosition g = spt.ConvertToGeoPosition();
                                    s.N = g.b;
                                    s.E = g.l;
                                   
                                }
                                else
                                {
                                    s.N = double.Parse(datas[6]);
                                    s.E = double.Parse(datas[7]);
                                }
                                listBase.Add(s);
                                cbBase.Items.Add(s.ID);
                            }
                            else
                            {
                                Station s = new Station();
                                s.ID = datas[0];
                                s.Name = datas[17];
                                if (datas[5] == "XYZ")
                                {
                                    double x = double.Parse(datas[6]);
                                    double y = double.Parse(datas[7]);
                                    double h = double.Parse(datas[8]);
                                    SpatialPosition spt = new SpatialPosition(x, y, h);
                                    GeoPosition g = spt.ConvertToGeoPosition();
                                    s.N = g.b;
                                    s.E = g.l;
                                    
                                }
                                else
                                {
                                    s.N = double.Parse(datas[6]);
                                    s.E = double.Parse(datas[7]);
                                }
                                listMoni.Add(s);
                                cbMoni.Items.Add(s.ID);
                            }

                        }
                    }
                }
                catch (Exception exp)
                {
                    // The loop sits inside the try, so one bad line stops the read there. Stations
                    // parsed before it stay in the lists and are still displayed below.
                    MessageBox.Show(exp.Message);
                }
                sr.Close();
                open.Close();


                lvBase.Items.Clear();
                lvMoni.Items.Clear();
                for (int i = 0; i < listBase.Count; i++)
                {
                    ListViewItem item = new ListViewItem(listBase[i].ID);
                    item.SubItems.Add(listBase[i].Name);
                    lvBase.Items.Add(item);

                }

                for (int i = 0; i < listMoni.Count; i++)
                {
                    ListViewItem item = new ListViewItem(listMoni[i].ID);
                    item.SubItems.Add(listMoni[i].Name);
                    lvMoni.Items.Add(item);

                }
            }

            if (System.IO.File.Exists(Document.WorkPath + Document.ProjectName + "/LineConfig.txt"))
            {
                System.IO.FileStream open = new System.IO.FileStream((Document.WorkPath + Document.ProjectName + "/LineConfig.txt"), System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader sr = new System.IO.StreamReader(open);
                try
                {
                    // Skips the first line, which is the "#linedefine" header that btOK_Click
                    // writes.
                    sr.ReadLine();
                    while (!sr.EndOfStream)
                    {
                        string str = sr.ReadLine().Trim();
                        if (str.Length > 5)//行长度大于5，避免空行
                        {
                            string[] datas = str.Split(',');
                            ListViewItem item = new ListViewItem(datas[0]); //新建一个listview
                            // Rebuilds the "base-monitor" text that btOK_Click splits on '-'.
                            // Field 0 is kept as the line number, which btAddone_Click later
                            // parses as an int.
                            item.SubItems.Add(datas[1] + "-" + datas[2]);
                            lvLines.Items.Add(item);//添加
                        }
                    }
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
                sr.Close();
                open.Close();
            }
        }

        //将每个监测点通过长度排布最近的基准点连接起来
        private void btMakeSingle_Click(object sender, EventArgs e)
        {
            // Replaces every existing line, including ones added by hand.
            lvLines.Items.Clear();

            for (int i = 0; i < listMoni.Count; i++)
            {
                int index = findNearestStation(listMoni[i]);
                // -1: there is no reference station to join, so no line is made.
                if (index < 0)
                {
                    continue;
                }
                ListViewItem item = new ListViewItem((i + 1).ToString()); //新建一个listview
                item.SubItems.Add(listBase[index].ID + "-" + listMoni[i].ID);
                lvLines.Items.Add(item);

            }

        }
        /// <summary>
        /// Linear scan using plain Euclidean distance on N and E. Because the test is a strict
        /// &lt;, a tie keeps the earlier station. Example: for st at (0,0), with bases at (3,4)
        /// giving a distance of 5 and at (6,8) giving 10, the result is 0.
        /// </summary>
        private int findNearestStation(Station st)
        {
            double minDis = double.MaxValue;
            int index = -1;
            // Starts at -1, so with no reference stations the loop never runs and -1 comes back;
            // btMakeSingle_Click then makes no line for that station.
            for (int i = 0; i < listBase.Count; i++)
            {
                double dis = Math.Sqrt((st.N - listBase[i].N) * (st.N - listBase[i].N) + (st.E - listBase[i].E) * (st.E - listBase[i].E));
                if (dis < minDis)
                {
                    index = i;
                    minDis = dis;
                }
            }
            return index;

        }

        //设置所有线路
        private void btMakeMulti_Click(object sender, EventArgs e)
        {
            lvLines.Items.Clear();
            int n = 1;
            for (int i = 0; i < listMoni.Count; i++)
            {
                for (int j = 0; j < listBase.Count; j++)
                {
                    ListViewItem item = new ListViewItem(n.ToString()); //新建一个listview
                    item.SubItems.Add(listBase[j].ID + "-" + listMoni[i].ID);
                    lvLines.Items.Add(item);
                    n++;
                }
            }

        }

        private void btDel_Click(object sender, EventArgs e)
        {
            // Removes only the first selected row, even when several are selected.
            if (lvLines.SelectedIndices.Count > 0)
            {
                if (MessageBox.Show(Properties.Resources.msgConfirmDelete, Properties.Resources.strNotice, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    var index = lvLines.SelectedIndices[0];
                    lvLines.Items.RemoveAt(index);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.msgNOselecteditem, Properties.Resources.strNotice);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Uses a "\\" separator between WorkPath and ProjectName, which the load paths above
            // do not add.
            if (!System.IO.Directory.Exists(Document.WorkPath + "\\" + Document.ProjectName))
            {
                System.IO.Directory.CreateDirectory(Document.WorkPath + "\\" + Document.ProjectName);
            }

            // Overwrites any previous LineConfig.txt.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(Document.WorkPath + "\\" + Document.ProjectName + "/LineConfig.txt");

            // The header is written only when there are lines, so an empty list saves an empty
            // file.
            if (lvLines.Items.Count > 0)
            {
                sw.WriteLine("#linedefine");
            }
            for (int i = 0; i < lvLines.Items.Count; i++)
            {
                ListViewItem item = lvLines.Items[i];
                string n = item.SubItems[0].Text;
                string strid = item.SubItems[1].Text;
                // Splits "base-monitor" back into its two IDs. The file line becomes
                // "number,base,monitor", the format frmStations_Load reads back.
                string[] stid = strid.Split('-');
                sw.WriteLine(n + "," + stid[0] + "," + stid[1]);
            }
            sw.Close();
            // Setting DialogResult closes the form when it was opened with ShowDialog, reporting
            // OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void lvBase_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btClear_Click(object sender, EventArgs e)
        {
            lvLines.Items.Clear();
        }

        private void btAddone_Click(object sender, EventArgs e)
        {
            string b = this.cbBase.Text;
            string m = this.cbMoni.Text;
            // Both combo boxes are drop-down lists, so their Text is empty until an item has been
            // chosen.
            if (b == "" || m == "")
            {
                return;
            }
            //加入
            int maxN = 0;
            // One pass both rejects a duplicate pair and finds the highest number in use, so a new
            // line never reuses a number. Example: with numbers 1, 2 and 5, the new line is 6.
            // Numbers left by deletions are not refilled.
            for (int i = 0; i < lvLines.Items.Count; i++)
            {
                if (lvLines.Items[i].SubItems[1].Text == (b + "-" + m)) //存在该线了
                {
                    MessageBox.Show("Error ! baseline already exsit");
                    return;

                }
                int n = int.Parse(lvLines.Items[i].SubItems[0].Text);
                maxN = Math.Max(n, maxN);
            }
            maxN++;
            ListViewItem item = new ListViewItem(maxN.ToString()); //新建一个listview
            item.SubItems.Add(b + "-" + m);
            lvLines.Items.Add(item);
        }
    }
}
