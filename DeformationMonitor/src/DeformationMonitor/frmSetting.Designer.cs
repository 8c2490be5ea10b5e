namespace DeformationMonitor
{
    partial class frmSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetting));
            this.rbEnglish = new System.Windows.Forms.RadioButton();
            this.rbChinese = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cbIsApplyFilter = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btReset = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cbElevationMask = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbFilterWindow = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbUsingObserType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbRobustFunction = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbRobustMaxIteration = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbPosChangeLimit = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbMoniInfoWindow = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbProcessMode = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cbIsAutoJust = new System.Windows.Forms.ComboBox();
            this.cbStaticGap = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbrunmode2 = new System.Windows.Forms.RadioButton();
            this.rbrunmode1 = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbWritedbinterval = new System.Windows.Forms.ComboBox();
            this.cbWritedatabase = new System.Windows.Forms.ComboBox();
            this.cbOutputProcessmsg = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.cbissavebindata = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.cbajustDeformLimit = new System.Windows.Forms.ComboBox();
            this.cbajustRatio = new System.Windows.Forms.ComboBox();
            this.cbajustRMS = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbRovDataInternal = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.cbMoniFilterMode = new System.Windows.Forms.ComboBox();
            this.cbRMSLimit = new System.Windows.Forms.ComboBox();
            this.cbObsStd = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbGapTwoStatic = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.cbDataBaseType = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cbDatabaseVerType = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cbUseRTKMethod = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.cbAmSearchNum = new System.Windows.Forms.ComboBox();
            this.cbInitialMinutes = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btSet_Static = new System.Windows.Forms.Button();
            this.btReset3 = new System.Windows.Forms.Button();
            this.btReset2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbEnglish
            // 
            resources.ApplyResources(this.rbEnglish, "rbEnglish");
            this.rbEnglish.Name = "rbEnglish";
            this.rbEnglish.TabStop = true;
            this.rbEnglish.UseVisualStyleBackColor = true;
            this.rbEnglish.CheckedChanged += new System.EventHandler(this.rbEnglish_CheckedChanged);
            // 
            // rbChinese
            // 
            resources.ApplyResources(this.rbChinese, "rbChinese");
            this.rbChinese.Name = "rbChinese";
            this.rbChinese.TabStop = true;
            this.rbChinese.UseVisualStyleBackColor = true;
            this.rbChinese.CheckedChanged += new System.EventHandler(this.rbChinese_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbIsApplyFilter
            // 
            this.cbIsApplyFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsApplyFilter.FormattingEnabled = true;
            this.cbIsApplyFilter.Items.AddRange(new object[] {
            resources.GetString("cbIsApplyFilter.Items"),
            resources.GetString("cbIsApplyFilter.Items1")});
            resources.ApplyResources(this.cbIsApplyFilter, "cbIsApplyFilter");
            this.cbIsApplyFilter.Name = "cbIsApplyFilter";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btReset
            // 
            resources.ApplyResources(this.btReset, "btReset");
            this.btReset.Name = "btReset";
            this.btReset.UseVisualStyleBackColor = true;
            this.btReset.Click += new System.EventHandler(this.btReset_Click);
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbElevationMask
            // 
            this.cbElevationMask.FormattingEnabled = true;
            this.cbElevationMask.Items.AddRange(new object[] {
            resources.GetString("cbElevationMask.Items"),
            resources.GetString("cbElevationMask.Items1"),
            resources.GetString("cbElevationMask.Items2"),
            resources.GetString("cbElevationMask.Items3"),
            resources.GetString("cbElevationMask.Items4"),
            resources.GetString("cbElevationMask.Items5"),
            resources.GetString("cbElevationMask.Items6"),
            resources.GetString("cbElevationMask.Items7"),
            resources.GetString("cbElevationMask.Items8"),
            resources.GetString("cbElevationMask.Items9"),
            resources.GetString("cbElevationMask.Items10"),
            resources.GetString("cbElevationMask.Items11"),
            resources.GetString("cbElevationMask.Items12"),
            resources.GetString("cbElevationMask.Items13"),
            resources.GetString("cbElevationMask.Items14"),
            resources.GetString("cbElevationMask.Items15"),
            resources.GetString("cbElevationMask.Items16"),
            resources.GetString("cbElevationMask.Items17"),
            resources.GetString("cbElevationMask.Items18"),
            resources.GetString("cbElevationMask.Items19"),
            resources.GetString("cbElevationMask.Items20")});
            resources.ApplyResources(this.cbElevationMask, "cbElevationMask");
            this.cbElevationMask.Name = "cbElevationMask";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cbFilterWindow
            // 
            this.cbFilterWindow.FormattingEnabled = true;
            this.cbFilterWindow.Items.AddRange(new object[] {
            resources.GetString("cbFilterWindow.Items"),
            resources.GetString("cbFilterWindow.Items1"),
            resources.GetString("cbFilterWindow.Items2"),
            resources.GetString("cbFilterWindow.Items3")});
            resources.ApplyResources(this.cbFilterWindow, "cbFilterWindow");
            this.cbFilterWindow.Name = "cbFilterWindow";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cbUsingObserType
            // 
            this.cbUsingObserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUsingObserType.FormattingEnabled = true;
            this.cbUsingObserType.Items.AddRange(new object[] {
            resources.GetString("cbUsingObserType.Items"),
            resources.GetString("cbUsingObserType.Items1"),
            resources.GetString("cbUsingObserType.Items2"),
            resources.GetString("cbUsingObserType.Items3"),
            resources.GetString("cbUsingObserType.Items4"),
            resources.GetString("cbUsingObserType.Items5")});
            resources.ApplyResources(this.cbUsingObserType, "cbUsingObserType");
            this.cbUsingObserType.Name = "cbUsingObserType";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cbRobustFunction
            // 
            this.cbRobustFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRobustFunction.FormattingEnabled = true;
            this.cbRobustFunction.Items.AddRange(new object[] {
            resources.GetString("cbRobustFunction.Items"),
            resources.GetString("cbRobustFunction.Items1")});
            resources.ApplyResources(this.cbRobustFunction, "cbRobustFunction");
            this.cbRobustFunction.Name = "cbRobustFunction";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cbRobustMaxIteration
            // 
            this.cbRobustMaxIteration.FormattingEnabled = true;
            this.cbRobustMaxIteration.Items.AddRange(new object[] {
            resources.GetString("cbRobustMaxIteration.Items"),
            resources.GetString("cbRobustMaxIteration.Items1"),
            resources.GetString("cbRobustMaxIteration.Items2")});
            resources.ApplyResources(this.cbRobustMaxIteration, "cbRobustMaxIteration");
            this.cbRobustMaxIteration.Name = "cbRobustMaxIteration";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbPosChangeLimit
            // 
            this.cbPosChangeLimit.FormattingEnabled = true;
            this.cbPosChangeLimit.Items.AddRange(new object[] {
            resources.GetString("cbPosChangeLimit.Items"),
            resources.GetString("cbPosChangeLimit.Items1")});
            resources.ApplyResources(this.cbPosChangeLimit, "cbPosChangeLimit");
            this.cbPosChangeLimit.Name = "cbPosChangeLimit";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cbMoniInfoWindow
            // 
            this.cbMoniInfoWindow.FormattingEnabled = true;
            this.cbMoniInfoWindow.Items.AddRange(new object[] {
            resources.GetString("cbMoniInfoWindow.Items"),
            resources.GetString("cbMoniInfoWindow.Items1"),
            resources.GetString("cbMoniInfoWindow.Items2"),
            resources.GetString("cbMoniInfoWindow.Items3"),
            resources.GetString("cbMoniInfoWindow.Items4")});
            resources.ApplyResources(this.cbMoniInfoWindow, "cbMoniInfoWindow");
            this.cbMoniInfoWindow.Name = "cbMoniInfoWindow";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // cbProcessMode
            // 
            this.cbProcessMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProcessMode.FormattingEnabled = true;
            this.cbProcessMode.Items.AddRange(new object[] {
            resources.GetString("cbProcessMode.Items"),
            resources.GetString("cbProcessMode.Items1")});
            resources.ApplyResources(this.cbProcessMode, "cbProcessMode");
            this.cbProcessMode.Name = "cbProcessMode";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cbIsAutoJust
            // 
            this.cbIsAutoJust.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIsAutoJust.FormattingEnabled = true;
            this.cbIsAutoJust.Items.AddRange(new object[] {
            resources.GetString("cbIsAutoJust.Items"),
            resources.GetString("cbIsAutoJust.Items1")});
            resources.ApplyResources(this.cbIsAutoJust, "cbIsAutoJust");
            this.cbIsAutoJust.Name = "cbIsAutoJust";
            // 
            // cbStaticGap
            // 
            this.cbStaticGap.FormattingEnabled = true;
            this.cbStaticGap.Items.AddRange(new object[] {
            resources.GetString("cbStaticGap.Items"),
            resources.GetString("cbStaticGap.Items1"),
            resources.GetString("cbStaticGap.Items2")});
            resources.ApplyResources(this.cbStaticGap, "cbStaticGap");
            this.cbStaticGap.Name = "cbStaticGap";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbEnglish);
            this.panel1.Controls.Add(this.rbChinese);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbrunmode2);
            this.panel2.Controls.Add(this.rbrunmode1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // rbrunmode2
            // 
            resources.ApplyResources(this.rbrunmode2, "rbrunmode2");
            this.rbrunmode2.Name = "rbrunmode2";
            this.rbrunmode2.TabStop = true;
            this.rbrunmode2.UseVisualStyleBackColor = true;
            this.rbrunmode2.CheckedChanged += new System.EventHandler(this.rbrunmode2_CheckedChanged);
            // 
            // rbrunmode1
            // 
            resources.ApplyResources(this.rbrunmode1, "rbrunmode1");
            this.rbrunmode1.Name = "rbrunmode1";
            this.rbrunmode1.TabStop = true;
            this.rbrunmode1.UseVisualStyleBackColor = true;
            this.rbrunmode1.CheckedChanged += new System.EventHandler(this.rbrunmode1_CheckedChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Name = "dateTimePicker1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // cbWritedbinterval
            // 
            this.cbWritedbinterval.FormattingEnabled = true;
            this.cbWritedbinterval.Items.AddRange(new object[] {
            resources.GetString("cbWritedbinterval.Items"),
            resources.GetString("cbWritedbinterval.Items1"),
            resources.GetString("cbWritedbinterval.Items2"),
            resources.GetString("cbWritedbinterval.Items3"),
            resources.GetString("cbWritedbinterval.Items4")});
            resources.ApplyResources(this.cbWritedbinterval, "cbWritedbinterval");
            this.cbWritedbinterval.Name = "cbWritedbinterval";
            // 
            // cbWritedatabase
            // 
            this.cbWritedatabase.FormattingEnabled = true;
            this.cbWritedatabase.Items.AddRange(new object[] {
            resources.GetString("cbWritedatabase.Items"),
            resources.GetString("cbWritedatabase.Items1")});
            resources.ApplyResources(this.cbWritedatabase, "cbWritedatabase");
            this.cbWritedatabase.Name = "cbWritedatabase";
            // 
            // cbOutputProcessmsg
            // 
            this.cbOutputProcessmsg.FormattingEnabled = true;
            this.cbOutputProcessmsg.Items.AddRange(new object[] {
            resources.GetString("cbOutputProcessmsg.Items"),
            resources.GetString("cbOutputProcessmsg.Items1")});
            resources.ApplyResources(this.cbOutputProcessmsg, "cbOutputProcessmsg");
            this.cbOutputProcessmsg.Name = "cbOutputProcessmsg";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // cbissavebindata
            // 
            this.cbissavebindata.FormattingEnabled = true;
            this.cbissavebindata.Items.AddRange(new object[] {
            resources.GetString("cbissavebindata.Items"),
            resources.GetString("cbissavebindata.Items1")});
            resources.ApplyResources(this.cbissavebindata, "cbissavebindata");
            this.cbissavebindata.Name = "cbissavebindata";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // cbajustDeformLimit
            // 
            this.cbajustDeformLimit.FormattingEnabled = true;
            this.cbajustDeformLimit.Items.AddRange(new object[] {
            resources.GetString("cbajustDeformLimit.Items"),
            resources.GetString("cbajustDeformLimit.Items1"),
            resources.GetString("cbajustDeformLimit.Items2"),
            resources.GetString("cbajustDeformLimit.Items3")});
            resources.ApplyResources(this.cbajustDeformLimit, "cbajustDeformLimit");
            this.cbajustDeformLimit.Name = "cbajustDeformLimit";
            // 
            // cbajustRatio
            // 
            this.cbajustRatio.FormattingEnabled = true;
            this.cbajustRatio.Items.AddRange(new object[] {
            resources.GetString("cbajustRatio.Items"),
            resources.GetString("cbajustRatio.Items1"),
            resources.GetString("cbajustRatio.Items2"),
            resources.GetString("cbajustRatio.Items3")});
            resources.ApplyResources(this.cbajustRatio, "cbajustRatio");
            this.cbajustRatio.Name = "cbajustRatio";
            // 
            // cbajustRMS
            // 
            this.cbajustRMS.FormattingEnabled = true;
            this.cbajustRMS.Items.AddRange(new object[] {
            resources.GetString("cbajustRMS.Items"),
            resources.GetString("cbajustRMS.Items1"),
            resources.GetString("cbajustRMS.Items2")});
            resources.ApplyResources(this.cbajustRMS, "cbajustRMS");
            this.cbajustRMS.Name = "cbajustRMS";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // cbRovDataInternal
            // 
            this.cbRovDataInternal.FormattingEnabled = true;
            this.cbRovDataInternal.Items.AddRange(new object[] {
            resources.GetString("cbRovDataInternal.Items"),
            resources.GetString("cbRovDataInternal.Items1"),
            resources.GetString("cbRovDataInternal.Items2"),
            resources.GetString("cbRovDataInternal.Items3"),
            resources.GetString("cbRovDataInternal.Items4"),
            resources.GetString("cbRovDataInternal.Items5"),
            resources.GetString("cbRovDataInternal.Items6")});
            resources.ApplyResources(this.cbRovDataInternal, "cbRovDataInternal");
            this.cbRovDataInternal.Name = "cbRovDataInternal";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // cbMoniFilterMode
            // 
            this.cbMoniFilterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMoniFilterMode.FormattingEnabled = true;
            this.cbMoniFilterMode.Items.AddRange(new object[] {
            resources.GetString("cbMoniFilterMode.Items"),
            resources.GetString("cbMoniFilterMode.Items1")});
            resources.ApplyResources(this.cbMoniFilterMode, "cbMoniFilterMode");
            this.cbMoniFilterMode.Name = "cbMoniFilterMode";
            // 
            // cbRMSLimit
            // 
            this.cbRMSLimit.FormattingEnabled = true;
            this.cbRMSLimit.Items.AddRange(new object[] {
            resources.GetString("cbRMSLimit.Items"),
            resources.GetString("cbRMSLimit.Items1")});
            resources.ApplyResources(this.cbRMSLimit, "cbRMSLimit");
            this.cbRMSLimit.Name = "cbRMSLimit";
            // 
            // cbObsStd
            // 
            this.cbObsStd.FormattingEnabled = true;
            this.cbObsStd.Items.AddRange(new object[] {
            resources.GetString("cbObsStd.Items"),
            resources.GetString("cbObsStd.Items1"),
            resources.GetString("cbObsStd.Items2")});
            resources.ApplyResources(this.cbObsStd, "cbObsStd");
            this.cbObsStd.Name = "cbObsStd";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // cbGapTwoStatic
            // 
            this.cbGapTwoStatic.FormattingEnabled = true;
            this.cbGapTwoStatic.Items.AddRange(new object[] {
            resources.GetString("cbGapTwoStatic.Items"),
            resources.GetString("cbGapTwoStatic.Items1"),
            resources.GetString("cbGapTwoStatic.Items2"),
            resources.GetString("cbGapTwoStatic.Items3"),
            resources.GetString("cbGapTwoStatic.Items4"),
            resources.GetString("cbGapTwoStatic.Items5"),
            resources.GetString("cbGapTwoStatic.Items6")});
            resources.ApplyResources(this.cbGapTwoStatic, "cbGapTwoStatic");
            this.cbGapTwoStatic.Name = "cbGapTwoStatic";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // cbDataBaseType
            // 
            this.cbDataBaseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataBaseType.FormattingEnabled = true;
            this.cbDataBaseType.Items.AddRange(new object[] {
            resources.GetString("cbDataBaseType.Items"),
            resources.GetString("cbDataBaseType.Items1"),
            resources.GetString("cbDataBaseType.Items2")});
            resources.ApplyResources(this.cbDataBaseType, "cbDataBaseType");
            this.cbDataBaseType.Name = "cbDataBaseType";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // cbDatabaseVerType
            // 
            this.cbDatabaseVerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDatabaseVerType.FormattingEnabled = true;
            this.cbDatabaseVerType.Items.AddRange(new object[] {
            resources.GetString("cbDatabaseVerType.Items"),
            resources.GetString("cbDatabaseVerType.Items1")});
            resources.ApplyResources(this.cbDatabaseVerType, "cbDatabaseVerType");
            this.cbDatabaseVerType.Name = "cbDatabaseVerType";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // cbUseRTKMethod
            // 
            this.cbUseRTKMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUseRTKMethod.FormattingEnabled = true;
            this.cbUseRTKMethod.Items.AddRange(new object[] {
            resources.GetString("cbUseRTKMethod.Items"),
            resources.GetString("cbUseRTKMethod.Items1"),
            resources.GetString("cbUseRTKMethod.Items2")});
            resources.ApplyResources(this.cbUseRTKMethod, "cbUseRTKMethod");
            this.cbUseRTKMethod.Name = "cbUseRTKMethod";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // cbAmSearchNum
            // 
            this.cbAmSearchNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAmSearchNum.FormattingEnabled = true;
            this.cbAmSearchNum.Items.AddRange(new object[] {
            resources.GetString("cbAmSearchNum.Items"),
            resources.GetString("cbAmSearchNum.Items1"),
            resources.GetString("cbAmSearchNum.Items2"),
            resources.GetString("cbAmSearchNum.Items3"),
            resources.GetString("cbAmSearchNum.Items4"),
            resources.GetString("cbAmSearchNum.Items5")});
            resources.ApplyResources(this.cbAmSearchNum, "cbAmSearchNum");
            this.cbAmSearchNum.Name = "cbAmSearchNum";
            // 
            // cbInitialMinutes
            // 
            this.cbInitialMinutes.FormattingEnabled = true;
            this.cbInitialMinutes.Items.AddRange(new object[] {
            resources.GetString("cbInitialMinutes.Items"),
            resources.GetString("cbInitialMinutes.Items1"),
            resources.GetString("cbInitialMinutes.Items2"),
            resources.GetString("cbInitialMinutes.Items3")});
            resources.ApplyResources(this.cbInitialMinutes, "cbInitialMinutes");
            this.cbInitialMinutes.Name = "cbInitialMinutes";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btSet_Static);
            this.groupBox1.Controls.Add(this.btReset3);
            this.groupBox1.Controls.Add(this.btReset2);
            this.groupBox1.Controls.Add(this.btReset);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btSet_Static
            // 
            resources.ApplyResources(this.btSet_Static, "btSet_Static");
            this.btSet_Static.Name = "btSet_Static";
            this.btSet_Static.UseVisualStyleBackColor = true;
            this.btSet_Static.Click += new System.EventHandler(this.btSet_Static_Click);
            // 
            // btReset3
            // 
            resources.ApplyResources(this.btReset3, "btReset3");
            this.btReset3.Name = "btReset3";
            this.btReset3.UseVisualStyleBackColor = true;
            this.btReset3.Click += new System.EventHandler(this.btReset3_Click);
            // 
            // btReset2
            // 
            resources.ApplyResources(this.btReset2, "btReset2");
            this.btReset2.Name = "btReset2";
            this.btReset2.UseVisualStyleBackColor = true;
            this.btReset2.Click += new System.EventHandler(this.btReset2_Click);
            // 
            // frmSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbInitialMinutes);
            this.Controls.Add(this.cbAmSearchNum);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbStaticGap);
            this.Controls.Add(this.cbIsAutoJust);
            this.Controls.Add(this.cbProcessMode);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbMoniInfoWindow);
            this.Controls.Add(this.cbPosChangeLimit);
            this.Controls.Add(this.cbUseRTKMethod);
            this.Controls.Add(this.cbDatabaseVerType);
            this.Controls.Add(this.cbDataBaseType);
            this.Controls.Add(this.cbGapTwoStatic);
            this.Controls.Add(this.cbRovDataInternal);
            this.Controls.Add(this.cbajustRMS);
            this.Controls.Add(this.cbajustRatio);
            this.Controls.Add(this.cbajustDeformLimit);
            this.Controls.Add(this.cbissavebindata);
            this.Controls.Add(this.cbOutputProcessmsg);
            this.Controls.Add(this.cbWritedatabase);
            this.Controls.Add(this.cbWritedbinterval);
            this.Controls.Add(this.cbRobustMaxIteration);
            this.Controls.Add(this.cbFilterWindow);
            this.Controls.Add(this.cbElevationMask);
            this.Controls.Add(this.cbRobustFunction);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbObsStd);
            this.Controls.Add(this.cbRMSLimit);
            this.Controls.Add(this.cbMoniFilterMode);
            this.Controls.Add(this.cbUsingObserType);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbIsApplyFilter);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "frmSetting";
            this.Load += new System.EventHandler(this.frmSetting_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbEnglish;
        private System.Windows.Forms.RadioButton rbChinese;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbIsApplyFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btReset;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbElevationMask;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbFilterWindow;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbUsingObserType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbRobustFunction;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbRobustMaxIteration;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbPosChangeLimit;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbMoniInfoWindow;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cbProcessMode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cbIsAutoJust;
        private System.Windows.Forms.ComboBox cbStaticGap;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbrunmode2;
        private System.Windows.Forms.RadioButton rbrunmode1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cbWritedbinterval;
        private System.Windows.Forms.ComboBox cbWritedatabase;
        private System.Windows.Forms.ComboBox cbOutputProcessmsg;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cbissavebindata;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cbajustDeformLimit;
        private System.Windows.Forms.ComboBox cbajustRatio;
        private System.Windows.Forms.ComboBox cbajustRMS;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cbRovDataInternal;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cbMoniFilterMode;
        private System.Windows.Forms.ComboBox cbRMSLimit;
        private System.Windows.Forms.ComboBox cbObsStd;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cbGapTwoStatic;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cbDataBaseType;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cbDatabaseVerType;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cbUseRTKMethod;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox cbAmSearchNum;
        private System.Windows.Forms.ComboBox cbInitialMinutes;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btReset3;
        private System.Windows.Forms.Button btReset2;
        private System.Windows.Forms.Button btSet_Static;
    }
}
