/*
 * A dialog for editing one station's settings: its two names, comment, IP address and two ports,
 * base or monitor role, coordinate system, two coordinate triples, antenna type and offsets,
 * receiver type and RMS. The caller sets the public fields before showing the form. On load the
 * fields are copied into the controls, and on OK the controls are parsed back into the same fields
 * before DialogResult is set, so the fields hold edited values only after an OK result. Switching
 * the coordinate system relabels and blanks all six coordinate boxes, and choosing base station
 * disables the second triple.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;

using QUADATIA.CoordLib;

namespace DeformationMonitor
{
	public class frmStationDetails : System.Windows.Forms.Form
	{
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Loaded into rbBaseSt or rbMonitorSt, and written back on OK from rbBaseSt.Checked.
    /// </summary>
    public bool IsBaseSation = false;

    public string stName="M1";
    public string stName2 = "M1";
    public string stComment = "none";
    public string IP = "127.0.0.1";
    public int Port = 8001;
    public int Port2 = 9001;
    /// <summary>
    /// On load, "BLH" and "XYZ" select their radio buttons and any other string falls through to
    /// xyh. On OK it becomes exactly "BLH", "XYZ" or "xyh".
    /// </summary>
    public string CoordType = "BLH";            

    public double antHeight = 0.0;
    public double antDN = 0.0;
    public double antDE = 0.0;
    public string antType = "ZYAGB-S035";
    public string receiverType = "RTCM3";
    public double RMS = 0.008;
                
    public System.Windows.Forms.TextBox tbPort;
    public System.Windows.Forms.TextBox tbIP;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label16;
    public System.Windows.Forms.TextBox tbstName;
    private System.Windows.Forms.Label label20;

    public System.Windows.Forms.TextBox tbcoord3;
    public System.Windows.Forms.TextBox tbcoord2;
    public System.Windows.Forms.TextBox tbcoord1;
    private System.Windows.Forms.Label lbcoord3;
    private System.Windows.Forms.Label lbcoord2;
    private System.Windows.Forms.Label lbcoord1;
    public System.Windows.Forms.TextBox tbantHeight;
    private System.Windows.Forms.Label label37;
    private System.Windows.Forms.RadioButton rbBLH;
    private System.Windows.Forms.RadioButton rbXYZ;

    private System.Windows.Forms.RadioButton rbMonitorSt;
    private System.Windows.Forms.RadioButton rbBaseSt;

    private System.Windows.Forms.Button btOK;
    private System.Windows.Forms.Button btCancel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbAntType;
    public System.Windows.Forms.TextBox tbantDE;
    private System.Windows.Forms.Label label3;
    public System.Windows.Forms.TextBox tbantDN;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox cbReceiverType;
    private System.Windows.Forms.Label label4;
    public System.Windows.Forms.TextBox tbstName2;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.RadioButton rbxyh;
    public System.Windows.Forms.TextBox tbRMS;
    private System.Windows.Forms.Label label6;

    public System.Windows.Forms.TextBox tbcoord4;
    private System.Windows.Forms.Label lbcoord4;
    private System.Windows.Forms.Label lbcoord5;
    private System.Windows.Forms.Label lbcoord6;
    public System.Windows.Forms.TextBox tbcoord5;
    public System.Windows.Forms.TextBox tbcoord6;
    private System.Windows.Forms.GroupBox gbCoord456;
    public System.Windows.Forms.TextBox tbComment;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox tbPort2;
    private System.Windows.Forms.Label label8;

    /// <summary>
    /// c1 to c3 fill tbcoord1 to tbcoord3, and c4 to c6 fill the boxes inside gbCoord456. Under
    /// BLH, c1, c2, c4 and c5 pass through Coord.RadianStrOut on load and Coord.GetRadian on OK,
    /// while c3 and c6 are plain numbers.
    /// </summary>
    public double c1, c2, c3, c4, c5, c6;
    
		protected override void Dispose(bool disposing )
		{
      if (disposing && (components != null) )
        components.Dispose();
		  base.Dispose(disposing);
		}

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStationDetails));
      this.tbPort = new System.Windows.Forms.TextBox();
      this.tbIP = new System.Windows.Forms.TextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.tbstName = new System.Windows.Forms.TextBox();
      this.label20 = new System.Windows.Forms.Label();
      this.tbcoord3 = new System.Windows.Forms.TextBox();
      this.tbcoord2 = new System.Windows.Forms.TextBox();
      this.tbcoord1 = new System.Windows.Forms.TextBox();
      this.lbcoord3 = new System.Windows.Forms.Label();
      this.lbcoord2 = new System.Windows.Forms.Label();
      this.lbcoord1 = new System.Windows.Forms.Label();
      this.tbantHeight = new System.Windows.Forms.TextBox();
      this.label37 = new System.Windows.Forms.Label();
      this.rbBLH = new System.Windows.Forms.RadioButton();
      this.rbXYZ = new System.Windows.Forms.RadioButton();
      this.rbMonitorSt = new System.Windows.Forms.RadioButton();
      this.rbBaseSt = new System.Windows.Forms.RadioButton();
      this.btOK = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbPort2 = new System.Windows.Forms.TextBox();
      this.cbReceiverType = new System.Windows.Forms.ComboBox();
      this.cbAntType = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.tbComment = new System.Windows.Forms.TextBox();
      this.tbstName2 = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.rbxyh = new System.Windows.Forms.RadioButton();
      this.tbRMS = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.tbantDE = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.tbantDN = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.tbcoord6 = new System.Windows.Forms.TextBox();
      this.tbcoord5 = new System.Windows.Forms.TextBox();
      this.lbcoord6 = new System.Windows.Forms.Label();
      this.lbcoord5 = new System.Windows.Forms.Label();
      this.lbcoord4 = new System.Windows.Forms.Label();
      this.tbcoord4 = new System.Windows.Forms.TextBox();
      this.gbCoord456 = new System.Windows.Forms.GroupBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.gbCoord456.SuspendLayout();
      this.SuspendLayout();
      // 
      // tbPort
      // 
      this.tbPort.AccessibleDescription = null;
      this.tbPort.AccessibleName = null;
      resources.ApplyResources(this.tbPort, "tbPort");
      this.tbPort.BackgroundImage = null;
      this.tbPort.Name = "tbPort";
      // 
      // tbIP
      // 
      this.tbIP.AccessibleDescription = null;
      this.tbIP.AccessibleName = null;
      resources.ApplyResources(this.tbIP, "tbIP");
      this.tbIP.BackgroundImage = null;
      this.tbIP.Name = "tbIP";
      // 
      // label17
      // 
      this.label17.AccessibleDescription = null;
      this.label17.AccessibleName = null;
      resources.ApplyResources(this.label17, "label17");
      this.label17.Name = "label17";
      // 
      // label16
      // 
      this.label16.AccessibleDescription = null;
      this.label16.AccessibleName = null;
      resources.ApplyResources(this.label16, "label16");
      this.label16.Name = "label16";
      // 
      // tbstName
      // 
      this.tbstName.AccessibleDescription = null;
      this.tbstName.AccessibleName = null;
      resources.ApplyResources(this.tbstName, "tbstName");
      this.tbstName.BackgroundImage = null;
      this.tbstName.Font = null;
      this.tbstName.Name = "tbstName";
      // 
      // label20
      // 
      this.label20.AccessibleDescription = null;
      this.label20.AccessibleName = null;
      resources.ApplyResources(this.label20, "label20");
      this.label20.Name = "label20";
      // 
      // tbcoord3
      // 
      this.tbcoord3.AccessibleDescription = null;
      this.tbcoord3.AccessibleName = null;
      resources.ApplyResources(this.tbcoord3, "tbcoord3");
      this.tbcoord3.BackgroundImage = null;
      this.tbcoord3.Name = "tbcoord3";
      // 
      // tbcoord2
      // 
      this.tbcoord2.AccessibleDescription = null;
      this.tbcoord2.AccessibleName = null;
      resources.ApplyResources(this.tbcoord2, "tbcoord2");
      this.tbcoord2.BackgroundImage = null;
      this.tbcoord2.Name = "tbcoord2";
      // 
      // tbcoord1
      // 
      this.tbcoord1.AccessibleDescription = null;
      this.tbcoord1.AccessibleName = null;
      resources.ApplyResources(this.tbcoord1, "tbcoord1");
      this.tbcoord1.BackgroundImage = null;
      this.tbcoord1.Name = "tbcoord1";
      // 
      // lbcoord3
      // 
      this.lbcoord3.AccessibleDescription = null;
      this.lbcoord3.AccessibleName = null;
      resources.ApplyResources(this.lbcoord3, "lbcoord3");
      this.lbcoord3.Name = "lbcoord3";
      // 
      // lbcoord2
      // 
      this.lbcoord2.AccessibleDescription = null;
      this.lbcoord2.AccessibleName = null;
      resources.ApplyResources(this.lbcoord2, "lbcoord2");
      this.lbcoord2.Name = "lbcoord2";
      // 
      // lbcoord1
      // 
      this.lbcoord1.AccessibleDescription = null;
      this.lbcoord1.AccessibleName = null;
      resources.ApplyResources(this.lbcoord1, "lbcoord1");
      this.lbcoord1.Name = "lbcoord1";
      // 
      // tbantHeight
      // 
      this.tbantHeight.AccessibleDescription = null;
      this.tbantHeight.AccessibleName = null;
      resources.ApplyResources(this.tbantHeight, "tbantHeight");
      this.tbantHeight.BackgroundImage = null;
      this.tbantHeight.Name = "tbantHeight";
      // 
      // label37
      // 
      this.label37.AccessibleDescription = null;
      this.label37.AccessibleName = null;
      resources.ApplyResources(this.label37, "label37");
      this.label37.Name = "label37";
      // 
      // rbBLH
      // 
      this.rbBLH.AccessibleDescription = null;
      this.rbBLH.AccessibleName = null;
      resources.ApplyResources(this.rbBLH, "rbBLH");
      this.rbBLH.BackgroundImage = null;
      this.rbBLH.Checked = true;
      this.rbBLH.Font = null;
      this.rbBLH.Name = "rbBLH";
      this.rbBLH.TabStop = true;
      this.rbBLH.UseVisualStyleBackColor = true;
      this.rbBLH.CheckedChanged += new System.EventHandler(this.rbBLH_CheckedChanged);
      // 
      // rbXYZ
      // 
      this.rbXYZ.AccessibleDescription = null;
      this.rbXYZ.AccessibleName = null;
      resources.ApplyResources(this.rbXYZ, "rbXYZ");
      this.rbXYZ.BackgroundImage = null;
      this.rbXYZ.Font = null;
      this.rbXYZ.Name = "rbXYZ";
      this.rbXYZ.UseVisualStyleBackColor = true;
      this.rbXYZ.CheckedChanged += new System.EventHandler(this.rbBLH_CheckedChanged);
      // 
      // rbMonitorSt
      // 
      this.rbMonitorSt.AccessibleDescription = null;
      this.rbMonitorSt.AccessibleName = null;
      resources.ApplyResources(this.rbMonitorSt, "rbMonitorSt");
      this.rbMonitorSt.BackgroundImage = null;
      this.rbMonitorSt.Checked = true;
      this.rbMonitorSt.Font = null;
      this.rbMonitorSt.Name = "rbMonitorSt";
      this.rbMonitorSt.TabStop = true;
      this.rbMonitorSt.UseVisualStyleBackColor = true;
      this.rbMonitorSt.CheckedChanged += new System.EventHandler(this.rbMonitorSt_CheckedChanged);
      // 
      // rbBaseSt
      // 
      this.rbBaseSt.AccessibleDescription = null;
      this.rbBaseSt.AccessibleName = null;
      resources.ApplyResources(this.rbBaseSt, "rbBaseSt");
      this.rbBaseSt.BackgroundImage = null;
      this.rbBaseSt.Font = null;
      this.rbBaseSt.Name = "rbBaseSt";
      this.rbBaseSt.UseVisualStyleBackColor = true;
      this.rbBaseSt.CheckedChanged += new System.EventHandler(this.rbBaseSt_CheckedChanged);
      // 
      // btOK
      // 
      this.btOK.AccessibleDescription = null;
      this.btOK.AccessibleName = null;
      resources.ApplyResources(this.btOK, "btOK");
      this.btOK.BackgroundImage = null;
      this.btOK.Font = null;
      this.btOK.Name = "btOK";
      this.btOK.UseVisualStyleBackColor = true;
      this.btOK.Click += new System.EventHandler(this.btOK_Click);
      // 
      // btCancel
      // 
      this.btCancel.AccessibleDescription = null;
      this.btCancel.AccessibleName = null;
      resources.ApplyResources(this.btCancel, "btCancel");
      this.btCancel.BackgroundImage = null;
      this.btCancel.Font = null;
      this.btCancel.Name = "btCancel";
      this.btCancel.UseVisualStyleBackColor = true;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.AccessibleDescription = null;
      this.groupBox1.AccessibleName = null;
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.BackgroundImage = null;
      this.groupBox1.Controls.Add(this.tbPort2);
      this.groupBox1.Controls.Add(this.cbReceiverType);
      this.groupBox1.Controls.Add(this.cbAntType);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.tbComment);
      this.groupBox1.Controls.Add(this.tbstName2);
      this.groupBox1.Controls.Add(this.tbstName);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.label16);
      this.groupBox1.Controls.Add(this.label17);
      this.groupBox1.Controls.Add(this.rbMonitorSt);
      this.groupBox1.Controls.Add(this.tbIP);
      this.groupBox1.Controls.Add(this.rbBaseSt);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.label5);
      this.groupBox1.Controls.Add(this.tbPort);
      this.groupBox1.Controls.Add(this.label20);
      this.groupBox1.Font = null;
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
      // 
      // tbPort2
      // 
      this.tbPort2.AcceptsReturn = true;
      this.tbPort2.AccessibleDescription = null;
      this.tbPort2.AccessibleName = null;
      resources.ApplyResources(this.tbPort2, "tbPort2");
      this.tbPort2.BackgroundImage = null;
      this.tbPort2.Font = null;
      this.tbPort2.Name = "tbPort2";
      // 
      // cbReceiverType
      // 
      this.cbReceiverType.AccessibleDescription = null;
      this.cbReceiverType.AccessibleName = null;
      resources.ApplyResources(this.cbReceiverType, "cbReceiverType");
      this.cbReceiverType.BackgroundImage = null;
      this.cbReceiverType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbReceiverType.Font = null;
      this.cbReceiverType.FormattingEnabled = true;
      this.cbReceiverType.Items.AddRange(new object[] {
            resources.GetString("cbReceiverType.Items"),
            resources.GetString("cbReceiverType.Items1"),
            resources.GetString("cbReceiverType.Items2"),
            resources.GetString("cbReceiverType.Items3"),
            resources.GetString("cbReceiverType.Items4")});
      this.cbReceiverType.Name = "cbReceiverType";
      // 
      // cbAntType
      // 
      this.cbAntType.AccessibleDescription = null;
      this.cbAntType.AccessibleName = null;
      resources.ApplyResources(this.cbAntType, "cbAntType");
      this.cbAntType.BackgroundImage = null;
      this.cbAntType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbAntType.Font = null;
      this.cbAntType.FormattingEnabled = true;
      this.cbAntType.Name = "cbAntType";
      // 
      // label4
      // 
      this.label4.AccessibleDescription = null;
      this.label4.AccessibleName = null;
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // tbComment
      // 
      this.tbComment.AccessibleDescription = null;
      this.tbComment.AccessibleName = null;
      resources.ApplyResources(this.tbComment, "tbComment");
      this.tbComment.BackgroundImage = null;
      this.tbComment.Font = null;
      this.tbComment.Name = "tbComment";
      // 
      // tbstName2
      // 
      this.tbstName2.AccessibleDescription = null;
      this.tbstName2.AccessibleName = null;
      resources.ApplyResources(this.tbstName2, "tbstName2");
      this.tbstName2.BackgroundImage = null;
      this.tbstName2.Font = null;
      this.tbstName2.Name = "tbstName2";
      // 
      // label1
      // 
      this.label1.AccessibleDescription = null;
      this.label1.AccessibleName = null;
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label8
      // 
      this.label8.AccessibleDescription = null;
      this.label8.AccessibleName = null;
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // label7
      // 
      this.label7.AccessibleDescription = null;
      this.label7.AccessibleName = null;
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // label5
      // 
      this.label5.AccessibleDescription = null;
      this.label5.AccessibleName = null;
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // groupBox2
      // 
      this.groupBox2.AccessibleDescription = null;
      this.groupBox2.AccessibleName = null;
      resources.ApplyResources(this.groupBox2, "groupBox2");
      this.groupBox2.BackgroundImage = null;
      this.groupBox2.Controls.Add(this.tbcoord1);
      this.groupBox2.Controls.Add(this.lbcoord1);
      this.groupBox2.Controls.Add(this.lbcoord2);
      this.groupBox2.Controls.Add(this.lbcoord3);
      this.groupBox2.Controls.Add(this.rbxyh);
      this.groupBox2.Controls.Add(this.rbXYZ);
      this.groupBox2.Controls.Add(this.tbcoord2);
      this.groupBox2.Controls.Add(this.rbBLH);
      this.groupBox2.Controls.Add(this.tbcoord3);
      this.groupBox2.Controls.Add(this.tbRMS);
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.tbantDE);
      this.groupBox2.Controls.Add(this.label3);
      this.groupBox2.Controls.Add(this.tbantDN);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.tbantHeight);
      this.groupBox2.Controls.Add(this.label37);
      this.groupBox2.Font = null;
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.TabStop = false;
      // 
      // rbxyh
      // 
      this.rbxyh.AccessibleDescription = null;
      this.rbxyh.AccessibleName = null;
      resources.ApplyResources(this.rbxyh, "rbxyh");
      this.rbxyh.BackgroundImage = null;
      this.rbxyh.Font = null;
      this.rbxyh.Name = "rbxyh";
      this.rbxyh.UseVisualStyleBackColor = true;
      this.rbxyh.CheckedChanged += new System.EventHandler(this.rbBLH_CheckedChanged);
      // 
      // tbRMS
      // 
      this.tbRMS.AccessibleDescription = null;
      this.tbRMS.AccessibleName = null;
      resources.ApplyResources(this.tbRMS, "tbRMS");
      this.tbRMS.BackgroundImage = null;
      this.tbRMS.Name = "tbRMS";
      // 
      // label6
      // 
      this.label6.AccessibleDescription = null;
      this.label6.AccessibleName = null;
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // tbantDE
      // 
      this.tbantDE.AccessibleDescription = null;
      this.tbantDE.AccessibleName = null;
      resources.ApplyResources(this.tbantDE, "tbantDE");
      this.tbantDE.BackgroundImage = null;
      this.tbantDE.Name = "tbantDE";
      // 
      // label3
      // 
      this.label3.AccessibleDescription = null;
      this.label3.AccessibleName = null;
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // tbantDN
      // 
      this.tbantDN.AccessibleDescription = null;
      this.tbantDN.AccessibleName = null;
      resources.ApplyResources(this.tbantDN, "tbantDN");
      this.tbantDN.BackgroundImage = null;
      this.tbantDN.Name = "tbantDN";
      // 
      // label2
      // 
      this.label2.AccessibleDescription = null;
      this.label2.AccessibleName = null;
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // tbcoord6
      // 
      this.tbcoord6.AccessibleDescription = null;
      this.tbcoord6.AccessibleName = null;
      resources.ApplyResources(this.tbcoord6, "tbcoord6");
      this.tbcoord6.BackgroundImage = null;
      this.tbcoord6.Name = "tbcoord6";
      // 
      // tbcoord5
      // 
      this.tbcoord5.AccessibleDescription = null;
      this.tbcoord5.AccessibleName = null;
      resources.ApplyResources(this.tbcoord5, "tbcoord5");
      this.tbcoord5.BackgroundImage = null;
      this.tbcoord5.Name = "tbcoord5";
      // 
      // lbcoord6
      // 
      this.lbcoord6.AccessibleDescription = null;
      this.lbcoord6.AccessibleName = null;
      resources.ApplyResources(this.lbcoord6, "lbcoord6");
      this.lbcoord6.Name = "lbcoord6";
      this.lbcoord6.Click += new System.EventHandler(this.label7_Click);
      // 
      // lbcoord5
      // 
      this.lbcoord5.AccessibleDescription = null;
      this.lbcoord5.AccessibleName = null;
      resources.ApplyResources(this.lbcoord5, "lbcoord5");
      this.lbcoord5.Name = "lbcoord5";
      // 
      // lbcoord4
      // 
      this.lbcoord4.AccessibleDescription = null;
      this.lbcoord4.AccessibleName = null;
      resources.ApplyResources(this.lbcoord4, "lbcoord4");
      this.lbcoord4.Name = "lbcoord4";
      // 
      // tbcoord4
      // 
      this.tbcoord4.AccessibleDescription = null;
      this.tbcoord4.AccessibleName = null;
      resources.ApplyResources(this.tbcoord4, "tbcoord4");
      this.tbcoord4.BackgroundImage = null;
      this.tbcoord4.Name = "tbcoord4";
      // 
      // gbCoord456
      // 
      this.gbCoord456.AccessibleDescription = null;
      this.gbCoord456.AccessibleName = null;
      resources.ApplyResources(this.gbCoord456, "gbCoord456");
      this.gbCoord456.BackgroundImage = null;
      this.gbCoord456.Controls.Add(this.tbcoord4);
      this.gbCoord456.Controls.Add(this.lbcoord4);
      this.gbCoord456.Controls.Add(this.tbcoord5);
      this.gbCoord456.Controls.Add(this.tbcoord6);
      this.gbCoord456.Controls.Add(this.lbcoord6);
      this.gbCoord456.Controls.Add(this.lbcoord5);
      this.gbCoord456.Font = null;
      this.gbCoord456.Name = "gbCoord456";
      this.gbCoord456.TabStop = false;
      this.gbCoord456.Enter += new System.EventHandler(this.gbCoord456_Enter);
      // 
      // frmStationDetails
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.gbCoord456);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btOK);
      this.Font = null;
      this.Icon = null;
      this.MaximizeBox = false;
      this.Name = "frmStationDetails";
      this.Load += new System.EventHandler(this.frmStations_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.gbCoord456.ResumeLayout(false);
      this.gbCoord456.PerformLayout();
      this.ResumeLayout(false);

    }
    public frmStationDetails()
    {
      InitializeComponent();   
    }

    /// <summary>
    /// Runs after the caller has set the public fields, so it shows the values passed in rather
    /// than the field defaults. Checking a role button here raises its CheckedChanged handler,
    /// which enables or disables gbCoord456 to match.
    /// </summary>
    private void frmStations_Load(object sender, System.EventArgs e)
    {
      // The list is filled before cbAntType.Text is set because a DropDownList combo box can only
      // show text that matches one of its items.
      for (int i = 0; i < Document.listAntType.Count; i++)
      {
        this.cbAntType.Items.Add(Document.listAntType[i]);
      }

      if (IsBaseSation)
        this.rbBaseSt.Checked = true;
      else
        this.rbMonitorSt.Checked = true;

      this.tbstName.Text = stName;
      this.tbstName2.Text = stName2;
      this.tbComment.Text = stComment;
      this.tbIP.Text = IP;
      this.tbPort.Text = Port.ToString();
      this.tbPort2.Text = Port2.ToString();

      this.cbAntType.Text = antType;
      this.cbReceiverType.Text = receiverType;

      // The radio button is checked before the boxes are filled because rbBLH_CheckedChanged
      // blanks all six boxes when the selection changes. Filling them first would lose the loaded
      // values.
      if (CoordType == "BLH")
      {
        this.rbBLH.Checked = true;

        lbcoord1.Text = "B:";
        lbcoord2.Text = "L:";
        lbcoord3.Text = "H:";

        // The arguments 3 and true or false match those that btOK_Click passes to Coord.GetRadian
        // for the same box, so a value read from that box uses the same settings it was shown
        // with.
        tbcoord1.Text = Coord.RadianStrOut(3, c1, true);
        tbcoord2.Text = Coord.RadianStrOut(3, c2, false);
        tbcoord3.Text = c3.ToString();

        lbcoord4.Text = "B:";
        lbcoord5.Text = "L:";
        lbcoord6.Text = "H:";

        tbcoord4.Text = Coord.RadianStrOut(3, c4, true);
        tbcoord5.Text = Coord.RadianStrOut(3, c5, false);
        tbcoord6.Text = c6.ToString();

      }
      else if (CoordType == "XYZ")
      {
        this.rbXYZ.Checked = true;

        lbcoord1.Text = "X:";
        lbcoord2.Text = "Y:";
        lbcoord3.Text = "Z:";
        tbcoord1.Text = c1.ToString();
        tbcoord2.Text = c2.ToString();
        tbcoord3.Text = c3.ToString();

        lbcoord4.Text = "X:";
        lbcoord5.Text = "Y:";
        lbcoord6.Text = "Z:";
        tbcoord4.Text = c4.ToString();
        tbcoord5.Text = c5.ToString();
        tbcoord6.Text = c6.ToString();
      
      }
      else
      {
        this.rbxyh.Checked = true;

        lbcoord1.Text = "x:";
        lbcoord2.Text = "y:";
        lbcoord3.Text = "h:";
        tbcoord1.Text = c1.ToString();
        tbcoord2.Text = c2.ToString();
        tbcoord3.Text = c3.ToString();

        lbcoord4.Text = "x:";
        lbcoord5.Text = "y:";
        lbcoord6.Text = "h:";
        tbcoord4.Text = c4.ToString();
        tbcoord5.Text = c5.ToString();
        tbcoord6.Text = c6.ToString();
      
      }

      // Written with the current culture's ToString and read back by MydoubleParse with
      // double.Parse in the same culture.
      this.tbantHeight.Text = antHeight.ToString();
      this.tbantDN.Text = antDN.ToString();
      this.tbantDE.Text = antDE.ToString();
      this.tbRMS.Text = RMS.ToString();

    }
         
		/// <summary>
		/// If a port fails to parse, the handler returns before any later field or DialogResult is
		/// touched. The names, comment and IP have already been overwritten by then.
		/// </summary>
		private void btOK_Click(object sender, System.EventArgs e)
		{
      
      if (rbBaseSt.Checked)
        IsBaseSation = true;
      else
        IsBaseSation = false;

      stName = tbstName.Text;
      stName2 = tbstName2.Text;
      stComment = tbComment.Text;
      IP = tbIP.Text;
      // A port that does not parse is reported and the dialog stays open; the caller reads the
      // fields only after OK.
      try
      {
        Port = int.Parse(tbPort.Text);
        Port2 = int.Parse(tbPort2.Text);
      }
      catch (Exception exp)
      {
        MessageBox.Show(exp.Message, Properties.Resources.strNotice);
        return;
      }
      
      // One of the three buttons is checked from the start because rbBLH starts checked, so one
      // branch assigns all six values.
      if (rbBLH.Checked)
      {
        CoordType = "BLH";

        c1 = Coord.GetRadian(3, tbcoord1.Text.Trim(), true);
        c2 = Coord.GetRadian(3, tbcoord2.Text.Trim(), false);
        c3 = MydoubleParse(tbcoord3.Text);

        c4 = Coord.GetRadian(3, tbcoord4.Text.Trim(), true);
        c5 = Coord.GetRadian(3, tbcoord5.Text.Trim(), false);
        c6 = MydoubleParse(tbcoord6.Text);
      }
      else if (rbXYZ.Checked)
      {
        CoordType = "XYZ";

        c1 = MydoubleParse(tbcoord1.Text);
        c2 = MydoubleParse(tbcoord2.Text);
        c3 = MydoubleParse(tbcoord3.Text);

        c4 = MydoubleParse(tbcoord4.Text);
        c5 = MydoubleParse(tbcoord5.Text);
        c6 = MydoubleParse(tbcoord6.Text);
      }
      else if (rbxyh.Checked)
      {
        CoordType = "xyh";

        c1 = MydoubleParse(tbcoord1.Text);
        c2 = MydoubleParse(tbcoord2.Text);
        c3 = MydoubleParse(tbcoord3.Text);

        c4 = MydoubleParse(tbcoord4.Text);
        c5 = MydoubleParse(tbcoord5.Text);
        c6 = MydoubleParse(tbcoord6.Text);
      }

      // Empty or unparsable text becomes 0 without any message. For example, an antenna height
      // typed as "1.2m" is stored as 0.
      antHeight = MydoubleParse(tbantHeight.Text);
      antDE = MydoubleParse(tbantDE.Text);
      antDN = MydoubleParse(tbantDN.Text);
      RMS = MydoubleParse(tbRMS.Text);

      receiverType = cbReceiverType.Text;
      antType = cbAntType.Text;

			// Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
			// caller.
			DialogResult = DialogResult.OK;
		
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
   
    /// <summary>
    /// Returns 0 for an empty string without parsing. Returns 0 for null or any text double.Parse
    /// rejects, because the exception is caught. For example, "12.5" gives 12.5 and "x" gives 0.
    /// </summary>
    public double MydoubleParse(string txt)
    {
      try
      {
        if (txt != "")
          return double.Parse(txt);
      }
      catch (Exception)
      {
      }
      return 0;
    }
      
    /// <summary>
    /// Shared by all three coordinate buttons, so one switch raises it for both the button being
    /// unchecked and the one being checked. Each run reads whichever button is checked now. The
    /// boxes are cleared because the entered numbers are not converted between systems.
    /// </summary>
    private void rbBLH_CheckedChanged(object sender, System.EventArgs e)
    {
      if (rbBLH.Checked)
      {
        lbcoord1.Text = "B:";
        lbcoord2.Text = "L:";
        lbcoord3.Text = "H:";

        lbcoord4.Text = "B:";
        lbcoord5.Text = "L:";
        lbcoord6.Text = "H:";

      }
      else if (rbXYZ.Checked)
      {
        lbcoord1.Text = "X:";
        lbcoord2.Text = "Y:";
        lbcoord3.Text = "Z:";

        lbcoord4.Text = "X:";
        lbcoord5.Text = "Y:";
        lbcoord6.Text = "Z:";
      }
      else
      {
        lbcoord1.Text = "x:";
        lbcoord2.Text = "y:";
        lbcoord3.Text = "h:";

        lbcoord4.Text = "x:";
        lbcoord5.Text = "y:";
        lbcoord6.Text = "h:";
      }

      tbcoord1.Text = "";
      tbcoord2.Text = "";
      tbcoord3.Text = "";

      tbcoord4.Text = "";
      tbcoord5.Text = "";
      tbcoord6.Text = "";
    }

    private void groupBox1_Enter(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Keyed on rbMonitorSt rather than rbBaseSt, so this handler and rbMonitorSt_CheckedChanged
    /// give the same result. The second coordinate group is enabled only while monitor station is
    /// selected.
    /// </summary>
    private void rbBaseSt_CheckedChanged(object sender, System.EventArgs e)
    {
      if (!rbMonitorSt.Checked)
      {
        this.gbCoord456.Enabled = false;

      }
      else
      {
        this.gbCoord456.Enabled = true;
      }
    }

    /// <summary>
    /// Same rule as rbBaseSt_CheckedChanged, so whichever role button raises its event first,
    /// gbCoord456 ends up matching the final selection.
    /// </summary>
    private void rbMonitorSt_CheckedChanged(object sender, System.EventArgs e)
    {
      if (!rbMonitorSt.Checked)
      {
        this.gbCoord456.Enabled = false;

      }
      else
      {
        this.gbCoord456.Enabled = true;
      }
    }

    private void label7_Click(object sender, System.EventArgs e)
    {

    }

    private void gbCoord456_Enter(object sender, System.EventArgs e)
    {

    }
								       
  }
}
