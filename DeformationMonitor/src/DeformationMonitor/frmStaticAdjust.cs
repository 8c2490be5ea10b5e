/*
 * Shows static-solve status in one shared window: a countdown to the next solve, the last solve
 * time, and one grid row per monitoring station. Refresh takes a StaticAdjustInfo, does nothing
 * while the window is hidden, and otherwise rebuilds the whole grid on the UI thread through
 * Invoke, restoring the selected row position afterwards. A user close only hides the window, so
 * Instance keeps returning the same object.
 */
using System;
using System.Windows.Forms;
using MointorProcessing;

namespace DeformationMonitor
{
    public partial class frmStaticAdjust : Form
    {
        /// <summary>
        /// One shared window, created on first access and reused afterwards; a user's close only
        /// hides it, so the instance stays valid.
        /// </summary>
        private static frmStaticAdjust s_Instance = null;
        /// <summary>
        /// The constructor does not show the form, so callers of Instance must show it themselves
        /// before Refresh has any effect.
        /// </summary>
        public static frmStaticAdjust Instance
        {
            get 
            {
                if( null == s_Instance )
                {
                    s_Instance = new frmStaticAdjust();
                }
                return s_Instance;
            }

        }
        public frmStaticAdjust()
        {
            InitializeComponent();
        }

        private void frmStaticAdjust_Load(object sender, EventArgs e)
        {

        }

        public void Refresh(StaticAdjustInfo Adinfo)
        {
            // Updates that arrive while the window is hidden are dropped; the window shows stale
            // values until the next Refresh after it becomes visible.
            if (!this.Visible)
                return;

            EventHandler myEvent = delegate(object a, EventArgs b)
            {
                // Status 1 shows the countdown and last time; any other value shows the
                // in-progress text and leaves tbLastAdjustTime as it was.
                if (Adinfo.AdjustStatus == 1)
                {
                    TimeSpan tsp = Adinfo.TimeToNextAdjust;
                    // Whole days count into the hours: 1 day 2 h 5 min shows as 26:05:00.
                    string ttna = ((int)tsp.TotalHours).ToString("00") + ":" + tsp.Minutes.ToString("00") + ":" + tsp.Seconds.ToString("00");
                    tbAdjustTimeSpan.Text = ttna;
                    tbLastAdjustTime.Text = Adinfo.LastAdjustTime.ToString();
                }
                else
                {
                    tbAdjustTimeSpan.Text = "正在解算...";
                }

                //找出当前选中行的索引号
                int curSelectedRowIndex = -1;
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    curSelectedRowIndex = dataGridView1.SelectedRows[0].Index;
                }
                dataGridView1.Rows.Clear();
                foreach (string MoniID in Adinfo.AjustInfoList.Keys)
                {
                    // The designer sets AllowUserToAddRows to false, so there is no blank row at
                    // the end and the row just added is at Count - 1.
                    dataGridView1.Rows.Add(1);
                    int count = dataGridView1.Rows.Count - 1;

                    dataGridView1.Rows[count].Cells[0].Value = MoniID;
                    dataGridView1.Rows[count].Cells[1].Value = Adinfo.AjustInfoList[MoniID].LastSucceedAdjustTime;
                    // A result of 0 shows the fail text; any other value shows the pass text.
                    if (Adinfo.AjustInfoList[MoniID].LastAdjustResult == 0)
                    {
                        dataGridView1.Rows[count].Cells[2].Value = "不合格";
                    }
                    else
                    {
                        dataGridView1.Rows[count].Cells[2].Value = "合格";
                    }
                    TimeSpan tsp = Adinfo.AjustInfoList[MoniID].AdjustFreeTimeSpan;
                    string ttna = ((int)tsp.TotalHours).ToString("00") + ":" + tsp.Minutes.ToString("00") + ":" + tsp.Seconds.ToString("00");
                    dataGridView1.Rows[count].Cells[3].Value = ttna;

                    // Offsets are held in metres and shown in millimetres to 0.1: 0.00234 m gives
                    // 2.3. Ratio is rounded to 1 decimal and RMS, still in metres, to 4 decimals.
                    dataGridView1.Rows[count].Cells[4].Value = Math.Round(Adinfo.AjustInfoList[MoniID].LastAdjustDX * 1000, 1);
                    dataGridView1.Rows[count].Cells[5].Value = Math.Round(Adinfo.AjustInfoList[MoniID].LastAdjustDY * 1000, 1);
                    dataGridView1.Rows[count].Cells[6].Value = Math.Round(Adinfo.AjustInfoList[MoniID].LastAdjustDZ * 1000, 1);
                    dataGridView1.Rows[count].Cells[7].Value = Math.Round(Adinfo.AjustInfoList[MoniID].LastAdjustRatio, 1);
                    dataGridView1.Rows[count].Cells[8].Value = Math.Round(Adinfo.AjustInfoList[MoniID].LastAdjustRMS, 4);
                }

                // Reselects only if that index still exists: index 3 needs at least 4 rows. With
                // FullRowSelect, setting the first cell selects the whole row.
                if (curSelectedRowIndex >= 0 && dataGridView1.Rows.Count >= curSelectedRowIndex + 1)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[curSelectedRowIndex].Cells[0];
                }
            };

            // Invoke runs the delegate on the UI thread and blocks the calling thread until the
            // grid is rebuilt.
            this.Invoke(myEvent);
        }

        private void frmStaticAdjust_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An application exit or system shutdown is let through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
