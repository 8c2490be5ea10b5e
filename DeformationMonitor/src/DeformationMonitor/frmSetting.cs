/*
 * A settings dialog over the static Document fields. frmSetting_Load copies each field into a
 * combo box or radio button. The user can then edit the controls or press one of four preset
 * buttons, and the presets change only the controls. btOk_Click checks that all typed text parses,
 * writes every value back to Document and calls Document.Apply2ProcessConfig. The language and
 * run-mode radio buttons are the exception: their CheckedChanged handlers write Document.lang and
 * Document.RunMode as soon as they change, so those two fields change whether or not the dialog
 * ends with OK.
 */
using System;
using System.Windows.Forms;

namespace DeformationMonitor
{
    public partial class frmSetting : Form
    {
        /// <summary>
        /// The controls and their drop-down items come from the form's resources here; no Document
        /// value is shown until frmSetting_Load runs.
        /// </summary>
        public frmSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each SelectedIndex assignment expects the stored value to fall within that combo's item
        /// range. For example, cbIsApplyFilter has two items, so FilterMode must be 0 or 1, or
        /// setting SelectedIndex throws ArgumentOutOfRangeException. Text assignments on the
        /// editable combos show any number, even one not in the list.
        /// </summary>
        private void frmSetting_Load(object sender, EventArgs e)
        {
            // lang 0 checks Chinese and any other value checks English. Checking a button raises
            // CheckedChanged, which writes lang back as 0 or 1.
            if (global::DeformationMonitor.Document.lang == 0)
            {
                rbChinese.Checked = true;
            }
            else
            {
                rbEnglish.Checked = true;
            }
            cbIsApplyFilter.SelectedIndex = Document.FilterMode;
            cbFilterWindow.Text = Document.MoniFilerWindow.ToString();
            cbElevationMask.Text = Document.elevationmask.ToString();
            // SloveMode is stored 1-based and the combo is 0-based, so SloveMode 1 shows item 0.
            // btOk_Click adds the 1 back.
            cbUsingObserType.SelectedIndex = Document.SloveMode - 1;
            // Only this value is clamped, and only from above. cbRobustFunction has two items, so
            // a WeightModel of 5 shows item 1, while a negative value is not clamped.
            cbRobustFunction.SelectedIndex = Math.Min(Document.WeightModel, cbRobustFunction.Items.Count - 1);
            cbRobustMaxIteration.Text = Document.MaxIteration.ToString();
            cbPosChangeLimit.Text = Document.PosChangeLimit.ToString();
            cbMoniInfoWindow.Text = Document.MoniinfoShowWindow.ToString(); //监测信息显示窗口
            cbProcessMode.SelectedIndex = Document.ProcessMode;
            cbIsAutoJust.SelectedIndex = Document.AutoAdjustPos;
            cbStaticGap.Text = Document.StaticGap.ToString();
            // RunMode 1 checks rbrunmode1 and any other value checks rbrunmode2. The handler then
            // rewrites RunMode, so a stored 3 becomes 2 as soon as the form loads.
            if (Document.RunMode == 1)
            {
                rbrunmode1.Checked = true;
            }
            else
            {
                rbrunmode2.Checked = true;
            }
            // Refresh repaints the picker after its value is set from code.
            dateTimePicker1.Value = Document.QUADATIAHeaderTime;
            dateTimePicker1.Refresh();

            cbWritedbinterval.Text = Document.WriteDBInterval.ToString();
            // bool.ToString gives "True" or "False", which is the form bool.Parse reads back in
            // btOk_Click.
            cbWritedatabase.Text = Document.IsWritetoDb.ToString();
            cbOutputProcessmsg.Text = Document.isOutPutLogFile.ToString();
            cbissavebindata.Text = Document.Issavebindata.ToString();
            cbajustDeformLimit.Text = Document.AjustDeformLimit.ToString();
            cbajustRatio.Text = Document.AjustHD2003Ratio.ToString();
            cbajustRMS.Text = Document.AjustHD2003RMS.ToString();
            cbRovDataInternal.Text = Document.DataInternal.ToString();
            cbMoniFilterMode.SelectedIndex = Document.MoniProcessFilterMode;
            cbRMSLimit.Text = Document.RmsLimit.ToString();
            cbObsStd.Text = Document.obssigma.ToString();
            cbGapTwoStatic.Text = Document.GapBetweenTwoStaticSlove.ToString();

            cbDataBaseType.SelectedIndex = Document.DatabaseType;
            cbDatabaseVerType.SelectedIndex = Document.DatabaseVerType;
            cbUseRTKMethod.SelectedIndex = Document.UsedRTKinforMethod;

            cbAmSearchNum.Text = Document.AmSearchNum.ToString();
            cbInitialMinutes.Text = Document.InitialMinutes.ToString();
        }

        /// <summary>
        /// Both language handlers read only rbChinese, so whichever button raises the event, lang
        /// ends up matching the checked button. The write happens immediately and does not wait for
        /// OK.
        /// </summary>
        private void rbChinese_CheckedChanged(object sender, EventArgs e)
        {
            if (rbChinese.Checked)
            {
                global::DeformationMonitor.Document.lang = 0;
            }
            else
            {
                global::DeformationMonitor.Document.lang = 1;
            }
        }

        private void rbEnglish_CheckedChanged(object sender, EventArgs e)
        {
            if (rbChinese.Checked)
            {
                global::DeformationMonitor.Document.lang = 0;
            }
            else
            {
                global::DeformationMonitor.Document.lang = 1;
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Every typed value is parsed before any field is written, so a value that does not
            // parse (FormatException or OverflowException) is reported, no setting changes and the
            // dialog stays open.
            try
            {
                // These three lists must hold every combo that btOk_Click later parses, with the
                // same parse type. A combo parsed below but missing here would throw after some
                // Document fields had already been written.
                foreach (ComboBox cb in new ComboBox[] { cbElevationMask, cbPosChangeLimit, cbMoniInfoWindow, cbStaticGap, cbWritedbinterval, cbajustDeformLimit, cbajustRatio, cbajustRMS, cbRovDataInternal, cbRMSLimit, cbObsStd, cbGapTwoStatic })
                    double.Parse(cb.Text);
                foreach (ComboBox cb in new ComboBox[] { cbFilterWindow, cbRobustMaxIteration, cbAmSearchNum, cbInitialMinutes })
                    int.Parse(cb.Text);
                foreach (ComboBox cb in new ComboBox[] { cbWritedatabase, cbOutputProcessmsg, cbissavebindata })
                    bool.Parse(cb.Text);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Properties.Resources.strNotice);
                return;
            }
            // Fields are written one at a time. double.Parse uses the current culture's decimal
            // separator.
            Document.elevationmask = double.Parse(cbElevationMask.Text);
            Document.MoniFilerWindow = int.Parse(cbFilterWindow.Text);
            // The DropDownList combos cannot take typed text, so their SelectedIndex is stored
            // directly as an integer code.
            Document.FilterMode = cbIsApplyFilter.SelectedIndex;
            Document.MaxIteration = int.Parse(cbRobustMaxIteration.Text) ;
            Document.WeightModel = cbRobustFunction.SelectedIndex;
            Document.SloveMode = cbUsingObserType.SelectedIndex + 1;
            Document.PosChangeLimit = double.Parse(cbPosChangeLimit.Text);
            Document.MoniinfoShowWindow = double.Parse(cbMoniInfoWindow.Text); //监测信息显示窗口
            Document.AutoAdjustPos = cbIsAutoJust.SelectedIndex;
            Document.ProcessMode = cbProcessMode.SelectedIndex;
            Document.StaticGap = double.Parse(cbStaticGap.Text);
            // Only the date part is kept, so the time of day from the picker is dropped.
            Document.QUADATIAHeaderTime = dateTimePicker1.Value.Date;
            Document.WriteDBInterval = double.Parse(cbWritedbinterval.Text);
            Document.IsWritetoDb = bool.Parse(cbWritedatabase.Text);
            Document.isOutPutLogFile = bool.Parse(cbOutputProcessmsg.Text);
            Document.Issavebindata = bool.Parse(cbissavebindata.Text);
            Document.AjustDeformLimit = double.Parse(cbajustDeformLimit.Text);
            Document.AjustHD2003Ratio = double.Parse(cbajustRatio.Text);
            Document.AjustHD2003RMS = double.Parse(cbajustRMS.Text);
            Document.DataInternal = double.Parse(cbRovDataInternal.Text);
            Document.MoniProcessFilterMode = cbMoniFilterMode.SelectedIndex;
            Document.RmsLimit = double.Parse(cbRMSLimit.Text);
            Document.obssigma = double.Parse(cbObsStd.Text);
            Document.GapBetweenTwoStaticSlove = double.Parse(cbGapTwoStatic.Text);

            //数据库方面的
            Document.DatabaseType = cbDataBaseType.SelectedIndex;
            Document.DatabaseVerType = cbDatabaseVerType.SelectedIndex;

            Document.UsedRTKinforMethod = cbUseRTKMethod.SelectedIndex;
  
            Document.AmSearchNum = int.Parse(cbAmSearchNum.Text);
            Document.InitialMinutes = int.Parse(cbInitialMinutes.Text);
            // This runs after every field is assigned, so it sees the complete new set of values.
            Document.Apply2ProcessConfig();
            // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Document fields stay as they were, except lang and RunMode, which the radio handlers
            // may already have written.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Fills the controls with one preset, and nothing is saved until OK. This preset is the
        /// only one with cbIsAutoJust at 0 and cbProcessMode 0 combined with cbIsApplyFilter 1, and
        /// it has cbGapTwoStatic "0", cbUseRTKMethod 0 and cbInitialMinutes "5".
        /// </summary>
        private void btReset_Click(object sender, EventArgs e)
        {
            // Checking rbChinese here, and rbrunmode1 below, fires their handlers, so each preset
            // sets lang to 0 and RunMode to 1 at once, even if the dialog is then cancelled.
            rbChinese.Checked = true;
            cbProcessMode.SelectedIndex = 0;
            cbIsAutoJust.SelectedIndex = 0;
            cbStaticGap.Text = "0.5";
            cbIsApplyFilter.SelectedIndex = 1;
            cbFilterWindow.Text = "60";
            cbElevationMask.Text = "10";
            cbUsingObserType.SelectedIndex = 0;
            cbMoniFilterMode.SelectedIndex = 1;
            cbRMSLimit.Text = "0.05";
            cbObsStd.Text = "0.002";
            cbRobustFunction.SelectedIndex = 0;
            cbRobustMaxIteration.Text = "2";
            // This value lies just under double.MaxValue, so it parses without an
            // OverflowException when the current culture uses '.' as its decimal separator.
            cbPosChangeLimit.Text = "1.7E+308";
            cbMoniInfoWindow.Text = "6";
            rbrunmode1.Checked = true;
            // Only the date survives on OK (see btOk_Click).
            dateTimePicker1.Value = DateTime.UtcNow;
            cbWritedbinterval.Text = "30";
            cbWritedatabase.Text = "True";
            cbOutputProcessmsg.Text = "False";
            cbissavebindata.Text = "False";
            cbajustDeformLimit.Text = "0.03";
            cbajustRatio.Text = "8";
            cbajustRMS.Text = "0.015";
            cbRovDataInternal.Text = "5";
            cbGapTwoStatic.Text = "0";

            cbDataBaseType.SelectedIndex = 0;
            cbDatabaseVerType.SelectedIndex = 0;
            cbUseRTKMethod.SelectedIndex = 0;
            cbAmSearchNum.Text="1";
            cbInitialMinutes.Text = "5";
        }

        /// <summary>
        /// Both run-mode handlers read only rbrunmode1, so either event leaves RunMode at 1 when
        /// that button is checked and at 2 otherwise.
        /// </summary>
        private void rbrunmode1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbrunmode1.Checked)
            {
                Document.RunMode = 1;
            }
            else
            {
                Document.RunMode = 2;
            }
        }

        private void rbrunmode2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbrunmode1.Checked)
            {
                Document.RunMode = 1;
            }
            else
            {
                Document.RunMode = 2;
            }
        }

        /// <summary>
        /// Same fields as btReset_Click except: cbIsAutoJust 1, cbIsApplyFilter 0, cbMoniFilterMode
        /// 0, cbGapTwoStatic "1", cbUseRTKMethod 1 and cbInitialMinutes "0". This is the only
        /// preset with zero initial minutes.
        /// </summary>
        private void btReset2_Click(object sender, EventArgs e)
        {
            rbChinese.Checked = true;
            cbProcessMode.SelectedIndex = 0;
            cbIsAutoJust.SelectedIndex = 1;
            cbStaticGap.Text = "0.5";
            cbIsApplyFilter.SelectedIndex = 0;
            cbFilterWindow.Text = "60";
            cbElevationMask.Text = "10";
            cbUsingObserType.SelectedIndex = 0;
            cbMoniFilterMode.SelectedIndex = 0;
            cbRMSLimit.Text = "0.05";
            cbObsStd.Text = "0.002";
            cbRobustFunction.SelectedIndex = 0;
            cbRobustMaxIteration.Text = "2";
            cbPosChangeLimit.Text = "1.7E+308";
            cbMoniInfoWindow.Text = "6";
            rbrunmode1.Checked = true;
            dateTimePicker1.Value = DateTime.UtcNow;
            cbWritedbinterval.Text = "30";
            cbWritedatabase.Text = "True";
            cbOutputProcessmsg.Text = "False";
            cbissavebindata.Text = "False";
            cbajustDeformLimit.Text = "0.03";
            cbajustRatio.Text = "8";
            cbajustRMS.Text = "0.015";
            cbRovDataInternal.Text = "5";
            cbGapTwoStatic.Text = "1";

            cbDataBaseType.SelectedIndex = 0;
            cbDatabaseVerType.SelectedIndex = 0;
            cbUseRTKMethod.SelectedIndex = 1;
            cbAmSearchNum.Text = "1";
            cbInitialMinutes.Text = "0";
        }

        /// <summary>
        /// Compared with btReset2_Click, this preset sets cbUsingObserType to item 1 (stored as
        /// SloveMode 2 on OK), cbMoniFilterMode to 1, cbUseRTKMethod to 2 and cbInitialMinutes to
        /// "5".
        /// </summary>
        private void btReset3_Click(object sender, EventArgs e)
        {
            rbChinese.Checked = true;
            cbProcessMode.SelectedIndex = 0;
            cbIsAutoJust.SelectedIndex = 1;
            cbStaticGap.Text = "0.5";
            cbIsApplyFilter.SelectedIndex = 0;
            cbFilterWindow.Text = "60";
            cbElevationMask.Text = "10";
            cbUsingObserType.SelectedIndex = 1;
            cbMoniFilterMode.SelectedIndex = 1;
            cbRMSLimit.Text = "0.05";
            cbObsStd.Text = "0.002";
            cbRobustFunction.SelectedIndex = 0;
            cbRobustMaxIteration.Text = "2";
            cbPosChangeLimit.Text = "1.7E+308";
            cbMoniInfoWindow.Text = "6";
            rbrunmode1.Checked = true;
            dateTimePicker1.Value = DateTime.UtcNow;
            cbWritedbinterval.Text = "30";
            cbWritedatabase.Text = "True";
            cbOutputProcessmsg.Text = "False";
            cbissavebindata.Text = "False";
            cbajustDeformLimit.Text = "0.03";
            cbajustRatio.Text = "8";
            cbajustRMS.Text = "0.015";
            cbRovDataInternal.Text = "5";
            cbGapTwoStatic.Text = "1";

            cbDataBaseType.SelectedIndex = 0;
            cbDatabaseVerType.SelectedIndex = 0;
            cbUseRTKMethod.SelectedIndex = 2;
            cbAmSearchNum.Text = "1";
            cbInitialMinutes.Text = "5";
        }

        /// <summary>
        /// This is the only preset that sets cbProcessMode to 1. Otherwise it matches btReset_Click
        /// except that cbIsAutoJust is 1.
        /// </summary>
        private void btSet_Static_Click(object sender, EventArgs e)
        {
            rbChinese.Checked = true;
            cbProcessMode.SelectedIndex = 1;
            cbIsAutoJust.SelectedIndex = 1;
            cbStaticGap.Text = "0.5";
            cbIsApplyFilter.SelectedIndex = 1;
            cbFilterWindow.Text = "60";
            cbElevationMask.Text = "10";
            cbUsingObserType.SelectedIndex = 0;
            cbMoniFilterMode.SelectedIndex = 1;
            cbRMSLimit.Text = "0.05";
            cbObsStd.Text = "0.002";
            cbRobustFunction.SelectedIndex = 0;
            cbRobustMaxIteration.Text = "2";
            cbPosChangeLimit.Text = "1.7E+308";
            cbMoniInfoWindow.Text = "6";
            rbrunmode1.Checked = true;
            dateTimePicker1.Value = DateTime.UtcNow;
            cbWritedbinterval.Text = "30";
            cbWritedatabase.Text = "True";
            cbOutputProcessmsg.Text = "False";
            cbissavebindata.Text = "False";
            cbajustDeformLimit.Text = "0.03";
            cbajustRatio.Text = "8";
            cbajustRMS.Text = "0.015";
            cbRovDataInternal.Text = "5";
            cbGapTwoStatic.Text = "0";

            cbDataBaseType.SelectedIndex = 0;
            cbDatabaseVerType.SelectedIndex = 0;
            cbUseRTKMethod.SelectedIndex = 0;
            cbAmSearchNum.Text = "1";
            cbInitialMinutes.Text = "5";
        }
    }
}
