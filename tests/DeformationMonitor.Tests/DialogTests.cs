using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DeformationMonitor.Tests
{
    /// <summary>
    /// The dialogs built from their .resx files, in Chinese (lang 0) and English (lang 1).
    /// </summary>
    public class DialogTests
    {
        static Form Open(Type form, string culture)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            var f = (Form)Activator.CreateInstance(form);
            // Show runs the Load handler; Mono prints and drops a form whose Load throws, so it
            // stays hidden.
            f.Show();
            Application.DoEvents();
            Assert.True(f.Visible, form.Name + " did not load");
            return f;
        }

        static Control Find(Form f, string name)
        {
            return f.Controls.Find(name, true)[0];
        }

        // Runs a and closes the message box it shows, from a timer that ticks in the box's own
        // loop; gives the box's caption, or null when none was shown.
        static string Notice(Action a)
        {
            string caption = null;
            using (var t = new System.Windows.Forms.Timer { Interval = 50 })
            {
                t.Tick += delegate
                {
                    foreach (Form m in Application.OpenForms.Cast<Form>().Where(o => o.GetType().Name == "MessageBoxForm").ToList())
                    { caption = m.Text; m.Close(); }
                };
                t.Start();
                a();
            }
            return caption;
        }

        // Value fields of Document, the ones the dialogs read and write.
        static List<FieldInfo> DocumentFields()
        {
            return typeof(Document).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(fi => fi.FieldType.IsPrimitive || fi.FieldType == typeof(string) || fi.FieldType == typeof(DateTime)).ToList();
        }

        /// <summary>
        /// Every control lies inside its parent, overlaps no sibling, and its caption fits.
        /// </summary>
        static void CheckLayout(Control parent)
        {
            var cs = parent.Controls.Cast<Control>().ToList();
            foreach (var c in cs)
            {
                string where = parent.Name + "/" + c.Name;
                Assert.True(parent.ClientRectangle.Contains(c.Bounds), where + " lies outside its parent");
                Assert.False(cs.Any(o => o != c && o.Bounds.IntersectsWith(c.Bounds)), where + " overlaps a sibling");
                if (c is Label || c is ButtonBase)
                    Assert.True(TextRenderer.MeasureText(c.Text, c.Font).Width + (c is RadioButton ? 18 : 0) <= c.Width, where + " clips \"" + c.Text + "\"");
                if (c is GroupBox || c is Panel)
                    CheckLayout(c);
            }
        }

        [Theory]
        [InlineData(typeof(frmDB))]
        [InlineData(typeof(frmReg))]
        [InlineData(typeof(frmLineConfig))]
        [InlineData(typeof(frmSetting))]
        [InlineData(typeof(frmStationDetails))]
        public void DialogLoadsInBothLanguages(Type form)
        {
            var ui = Thread.CurrentThread.CurrentUICulture;
            var before = DocumentFields().Select(fi => fi.GetValue(null)).ToList();
            try
            {
                string zh, en;
                using (var f = Open(form, "zh-CN")) { CheckLayout(f); zh = f.Text; }
                using (var f = Open(form, "en")) { CheckLayout(f); en = f.Text; }
                Assert.NotEqual("", zh);
                Assert.NotEqual(zh, en);
                // Loading alone changes no setting.
                Assert.Equal(before, DocumentFields().Select(fi => fi.GetValue(null)).ToList());
            }
            finally { Thread.CurrentThread.CurrentUICulture = ui; }
        }

        [Fact]
        public void LoadFillsTheBoxesFromTheirSources()
        {
            using (var f = (frmDB)Open(typeof(frmDB), "zh-CN"))
                Assert.Equal(Document.dbIP, f.tbIP.Text);
            // The receiver list holds the default "RTCM3", so the DropDownList selects it.
            using (var f = Open(typeof(frmStationDetails), "zh-CN"))
                Assert.Equal("RTCM3", Find(f, "cbReceiverType").Text);
        }

        [Fact]
        public void SettingOkWritesValuesBackUnchanged()
        {
            var fields = DocumentFields();
            var before = fields.Select(fi => fi.GetValue(null)).ToList();
            using (var f = Open(typeof(frmSetting), "en"))
            {
                ((Button)Find(f, "btOk")).PerformClick();
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Equal(before, fields.Select(fi => fi.GetValue(null)).ToList());
        }

        /// <summary>
        /// OK with a value that does not parse is reported and keeps the dialog open: in the
        /// settings, with an earlier valid field before the bad one, no setting changes; in the
        /// station dialog an empty port.
        /// </summary>
        [Fact]
        public void OkWithBadNumberIsReportedAndChangesNothing()
        {
            var fields = DocumentFields();
            var before = fields.Select(fi => fi.GetValue(null)).ToList();
            using (var f = Open(typeof(frmSetting), "en"))
            {
                ((ComboBox)Find(f, "cbElevationMask")).Text = "12";
                ((ComboBox)Find(f, "cbObsStd")).Text = "abc";
                Assert.Equal("Notice", Notice(() => ((Button)Find(f, "btOk")).PerformClick()));
                Assert.Equal(DialogResult.None, f.DialogResult);
            }
            Assert.Equal(before, fields.Select(fi => fi.GetValue(null)).ToList());
            using (var f = (frmStationDetails)Open(typeof(frmStationDetails), "en"))
            {
                f.tbPort.Text = "";
                Assert.Equal("Notice", Notice(() => ((Button)Find(f, "btOK")).PerformClick()));
                Assert.Equal(DialogResult.None, f.DialogResult);
            }
        }

        /// <summary>
        /// Each preset selects only items its combos hold (AmSearchNum "1", the RTK method and
        /// observation type indexes) and OK stores them.
        /// </summary>
        [Theory]
        [InlineData("btReset", 0, 1, 0)]
        [InlineData("btReset2", 1, 1, 0)]
        [InlineData("btReset3", 2, 2, 0)]
        [InlineData("btSet_Static", 0, 1, 1)]
        public void PresetThenOkStoresItsChoices(string preset, int rtkMethod, int sloveMode, int processMode)
        {
            var fields = DocumentFields();
            var before = fields.Select(fi => fi.GetValue(null)).ToList();
            try
            {
                using (var f = Open(typeof(frmSetting), "zh-CN"))
                {
                    ((Button)Find(f, preset)).PerformClick();
                    ((Button)Find(f, "btOk")).PerformClick();
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                }
                Assert.Equal(1, Document.AmSearchNum);
                Assert.Equal(rtkMethod, Document.UsedRTKinforMethod);
                Assert.Equal(sloveMode, Document.SloveMode);
                Assert.Equal(processMode, Document.ProcessMode);
                Assert.True(Document.IsWritetoDb);
            }
            finally
            {
                for (int i = 0; i < fields.Count; i++) fields[i].SetValue(null, before[i]);
                Document.Apply2ProcessConfig();
            }
        }

        [Fact]
        public void NoticeStringsExistInBothLanguages()
        {
            var rm = new ResourceManager("DeformationMonitor.Properties.Resources", typeof(Document).Assembly);
            foreach (var n in new[] { "msgConfirmDelete", "msgNOselecteditem", "strNotice" })
            {
                string zh = rm.GetString(n, new CultureInfo("zh-CN")), en = rm.GetString(n, new CultureInfo("en"));
                Assert.False(string.IsNullOrEmpty(zh), n);
                Assert.NotEqual(zh, en);
            }
        }
    }
}
