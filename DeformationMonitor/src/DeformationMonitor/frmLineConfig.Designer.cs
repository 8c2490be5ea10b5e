namespace DeformationMonitor
{
    partial class frmLineConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLineConfig));
            this.btMakeMulti = new System.Windows.Forms.Button();
            this.lvBase = new System.Windows.Forms.ListView();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.lvMoni = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lvLines = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.btDel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btMakeSingle = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.cbMoni = new System.Windows.Forms.ComboBox();
            this.btAddone = new System.Windows.Forms.Button();
            this.cbBase = new System.Windows.Forms.ComboBox();
            this.btClear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btMakeMulti
            // 
            this.btMakeMulti.AccessibleDescription = null;
            this.btMakeMulti.AccessibleName = null;
            resources.ApplyResources(this.btMakeMulti, "btMakeMulti");
            this.btMakeMulti.BackgroundImage = null;
            this.btMakeMulti.Font = null;
            this.btMakeMulti.Name = "btMakeMulti";
            this.btMakeMulti.UseVisualStyleBackColor = true;
            this.btMakeMulti.Click += new System.EventHandler(this.btMakeMulti_Click);
            // 
            // lvBase
            // 
            this.lvBase.AccessibleDescription = null;
            this.lvBase.AccessibleName = null;
            resources.ApplyResources(this.lvBase, "lvBase");
            this.lvBase.BackgroundImage = null;
            this.lvBase.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader16,
            this.columnHeader17});
            this.lvBase.FullRowSelect = true;
            this.lvBase.GridLines = true;
            this.lvBase.Name = "lvBase";
            this.lvBase.UseCompatibleStateImageBehavior = false;
            this.lvBase.View = System.Windows.Forms.View.Details;
            this.lvBase.SelectedIndexChanged += new System.EventHandler(this.lvBase_SelectedIndexChanged);
            // 
            // columnHeader16
            // 
            resources.ApplyResources(this.columnHeader16, "columnHeader16");
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // lvMoni
            // 
            this.lvMoni.AccessibleDescription = null;
            this.lvMoni.AccessibleName = null;
            resources.ApplyResources(this.lvMoni, "lvMoni");
            this.lvMoni.BackgroundImage = null;
            this.lvMoni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvMoni.FullRowSelect = true;
            this.lvMoni.GridLines = true;
            this.lvMoni.Name = "lvMoni";
            this.lvMoni.UseCompatibleStateImageBehavior = false;
            this.lvMoni.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // lvLines
            // 
            this.lvLines.AccessibleDescription = null;
            this.lvLines.AccessibleName = null;
            resources.ApplyResources(this.lvLines, "lvLines");
            this.lvLines.BackgroundImage = null;
            this.lvLines.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader3});
            this.lvLines.FullRowSelect = true;
            this.lvLines.GridLines = true;
            this.lvLines.Name = "lvLines";
            this.lvLines.UseCompatibleStateImageBehavior = false;
            this.lvLines.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // btDel
            // 
            this.btDel.AccessibleDescription = null;
            this.btDel.AccessibleName = null;
            resources.ApplyResources(this.btDel, "btDel");
            this.btDel.BackgroundImage = null;
            this.btDel.Font = null;
            this.btDel.Name = "btDel";
            this.btDel.UseVisualStyleBackColor = true;
            this.btDel.Click += new System.EventHandler(this.btDel_Click);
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
            // btMakeSingle
            // 
            this.btMakeSingle.AccessibleDescription = null;
            this.btMakeSingle.AccessibleName = null;
            resources.ApplyResources(this.btMakeSingle, "btMakeSingle");
            this.btMakeSingle.BackgroundImage = null;
            this.btMakeSingle.Font = null;
            this.btMakeSingle.Name = "btMakeSingle";
            this.btMakeSingle.UseVisualStyleBackColor = true;
            this.btMakeSingle.Click += new System.EventHandler(this.btMakeSingle_Click);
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
            // cbMoni
            // 
            this.cbMoni.AccessibleDescription = null;
            this.cbMoni.AccessibleName = null;
            resources.ApplyResources(this.cbMoni, "cbMoni");
            this.cbMoni.BackgroundImage = null;
            this.cbMoni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMoni.Font = null;
            this.cbMoni.FormattingEnabled = true;
            this.cbMoni.Name = "cbMoni";
            // 
            // btAddone
            // 
            this.btAddone.AccessibleDescription = null;
            this.btAddone.AccessibleName = null;
            resources.ApplyResources(this.btAddone, "btAddone");
            this.btAddone.BackgroundImage = null;
            this.btAddone.Font = null;
            this.btAddone.Name = "btAddone";
            this.btAddone.UseVisualStyleBackColor = true;
            this.btAddone.Click += new System.EventHandler(this.btAddone_Click);
            // 
            // cbBase
            // 
            this.cbBase.AccessibleDescription = null;
            this.cbBase.AccessibleName = null;
            resources.ApplyResources(this.cbBase, "cbBase");
            this.cbBase.BackgroundImage = null;
            this.cbBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBase.Font = null;
            this.cbBase.FormattingEnabled = true;
            this.cbBase.Name = "cbBase";
            // 
            // btClear
            // 
            this.btClear.AccessibleDescription = null;
            this.btClear.AccessibleName = null;
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.BackgroundImage = null;
            this.btClear.Font = null;
            this.btClear.Name = "btClear";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // frmLineConfig
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.btAddone);
            this.Controls.Add(this.cbBase);
            this.Controls.Add(this.cbMoni);
            this.Controls.Add(this.lvLines);
            this.Controls.Add(this.lvMoni);
            this.Controls.Add(this.lvBase);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btDel);
            this.Controls.Add(this.btMakeSingle);
            this.Controls.Add(this.btMakeMulti);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.Name = "frmLineConfig";
            this.Load += new System.EventHandler(this.frmStations_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btMakeMulti;
        private System.Windows.Forms.ListView lvBase;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ListView lvMoni;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListView lvLines;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button btDel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btMakeSingle;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.ComboBox cbMoni;
        private System.Windows.Forms.Button btAddone;
        private System.Windows.Forms.ComboBox cbBase;
        private System.Windows.Forms.Button btClear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
