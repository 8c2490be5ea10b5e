/*
 * frmDB copies four connection settings between static fields of Document and its text boxes: Load
 * fills the boxes, OK writes them back and returns DialogResult.OK, and Cancel returns without
 * writing. frmReg shows the value from Checking.GetDogID. When its button is pressed, it accepts a
 * 54-character code only if two checks pass: the last 8 characters, decrypted with that ID as key,
 * must equal the ID padded to 8 digits, and the first 46 characters must pass Checking.VerifyCRC.
 * Those 46 characters are then written through CEncrypt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using CoordSetCE;
using Encryption;
namespace DeformationMonitor
{
	/// <summary>
	/// 数据库连接设置对话框。
	/// </summary>
	public class frmDB : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox tbIP;
		private System.Windows.Forms.Label lbcoord1;
		private System.Windows.Forms.Label lbcoord2;
		private System.Windows.Forms.Label lbcoord3;
		public System.Windows.Forms.TextBox tbName;
		public System.Windows.Forms.TextBox tbUser;
		public System.Windows.Forms.TextBox tbPwd;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
		private System.ComponentModel.IContainer components = null;
		public frmDB()
		{
			InitializeComponent();
		}

				/// <summary>
				/// Every box is written back, even an empty one, so code that reads Document after
				/// an OK result sees exactly what was typed.
				/// </summary>
				private void btOk_Click(object sender, System.EventArgs e)
		{
			Document .dbIP =tbIP.Text ;
			Document.dbName = tbName.Text;
			Document.dbUser = tbUser.Text;
			Document.dbPwd = tbPwd.Text;
			this.DialogResult=DialogResult.OK ;
		}
		/// <summary>
		/// Bound to the Load event, so the boxes show the current Document values each time the
		/// dialog opens.
		/// </summary>
		private void frmDB_Load(object sender, System.EventArgs e)
		{
		    tbIP.Text  =Document .dbIP ;
			tbName.Text =Document .dbName ;
			tbUser.Text =Document .dbUser ;
			tbPwd.Text =Document .dbPwd ;
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel ;
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDB));
			this.tbIP = new System.Windows.Forms.TextBox();
			this.lbcoord1 = new System.Windows.Forms.Label();
			this.lbcoord2 = new System.Windows.Forms.Label();
			this.lbcoord3 = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.tbUser = new System.Windows.Forms.TextBox();
			this.tbPwd = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbIP
			// 
			this.tbIP.AccessibleDescription = null;
			this.tbIP.AccessibleName = null;
			resources.ApplyResources(this.tbIP, "tbIP");
			this.tbIP.BackgroundImage = null;
			this.tbIP.Name = "tbIP";
			// 
			// lbcoord1
			// 
			this.lbcoord1.AccessibleDescription = null;
			this.lbcoord1.AccessibleName = null;
			resources.ApplyResources(this.lbcoord1, "lbcoord1");
			this.lbcoord1.Name = "lbcoord1";
			// 
			// lbcoord2
			// 
			this.lbcoord2.AccessibleDescription = null;
			this.lbcoord2.AccessibleName = null;
			resources.ApplyResources(this.lbcoord2, "lbcoord2");
			this.lbcoord2.Name = "lbcoord2";
			// 
			// lbcoord3
			// 
			this.lbcoord3.AccessibleDescription = null;
			this.lbcoord3.AccessibleName = null;
			resources.ApplyResources(this.lbcoord3, "lbcoord3");
			this.lbcoord3.Name = "lbcoord3";
			// 
			// tbName
			// 
			this.tbName.AccessibleDescription = null;
			this.tbName.AccessibleName = null;
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.BackgroundImage = null;
			this.tbName.Name = "tbName";
			// 
			// tbUser
			// 
			this.tbUser.AccessibleDescription = null;
			this.tbUser.AccessibleName = null;
			resources.ApplyResources(this.tbUser, "tbUser");
			this.tbUser.BackgroundImage = null;
			this.tbUser.Name = "tbUser";
			// 
			// tbPwd
			// 
			this.tbPwd.AccessibleDescription = null;
			this.tbPwd.AccessibleName = null;
			resources.ApplyResources(this.tbPwd, "tbPwd");
			this.tbPwd.BackgroundImage = null;
			this.tbPwd.Name = "tbPwd";
			// 
			// label37
			// 
			this.label37.AccessibleDescription = null;
			this.label37.AccessibleName = null;
			resources.ApplyResources(this.label37, "label37");
			this.label37.Name = "label37";
			// 
			// btCancel
			// 
			this.btCancel.AccessibleDescription = null;
			this.btCancel.AccessibleName = null;
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btCancel.BackgroundImage = null;
			this.btCancel.Font = null;
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = false;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.AccessibleDescription = null;
			this.btOk.AccessibleName = null;
			resources.ApplyResources(this.btOk, "btOk");
			this.btOk.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btOk.BackgroundImage = null;
			this.btOk.Font = null;
			this.btOk.Name = "btOk";
			this.btOk.UseVisualStyleBackColor = false;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// frmDB
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.tbIP);
			this.Controls.Add(this.lbcoord1);
			this.Controls.Add(this.lbcoord2);
			this.Controls.Add(this.lbcoord3);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.tbPwd);
			this.Controls.Add(this.label37);
			this.Font = null;
			this.Icon = null;
			this.Name = "frmDB";
			this.Load += new System.EventHandler(this.frmDB_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

	public class frmReg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbDogID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox tbMd5CRCed;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Label lbInfo;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public frmReg()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// A result of -1 is shown as "Invalid"; button5_Click treats that text, and "000000", as
		/// no ID found.
		/// </summary>
		private void frmReg_Load(object sender, System.EventArgs e)
		{
			Int32 dogID=Checking.GetDogID();
			if(dogID==-1)
				this.lbDogID.Text="Invalid";
			else
			{
				this.lbDogID.Text=dogID.ToString();
			}
			lbInfo.Text=Checking.GetStatus();
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// The checks run in order and stop at the first failure: ID present, length exactly
			// 54, ID match, then CRC.
			if(this.lbDogID.Text=="000000"||this.lbDogID.Text=="Invalid")
				MessageBox.Show("未检出硬件狗!");
			else if(this.tbMd5CRCed.Text.Length!=54)
				MessageBox.Show("注册码不正确!");
			else
			{
				string  enRegedSN=this.tbMd5CRCed.Text.Trim();

				// For a 54-character code this is Substring(46, 8), the tail that follows the 46
				// characters later given to VerifyCRC.
				string enDogID=enRegedSN.Substring(enRegedSN.Length-8, 8);

				string deDogID;
				// The key is the displayed ID parsed back to an int, which works because the label
				// holds dogID.ToString().
				deDogID=rand.Decrypt(enDogID,int.Parse(lbDogID.Text));

				// Example: an ID of 1234 must decrypt to "00001234"; any other result rejects the
				// code for this ID.
				if(deDogID!=int.Parse(lbDogID.Text).ToString("d8"))
					MessageBox.Show("注册码不能用于这个软件狗!");
				else
				{
					bool rvalue=	Checking.VerifyCRC(this.tbMd5CRCed.Text.Substring (0,46 ));
					if(rvalue==false)
					{
						MessageBox.Show("注册码不正确!");
						return;
					}
					else
					{
						// The three settings come from fixed strings decrypted with key 0, and
						// DogCheck must succeed before any write is attempted.
						CEncrypt   hd= new CEncrypt(); 
						hd.strDogName=rand.Decrypt(@"nQ||[Qh=" ,0);
						hd.m_strManagerPassword=rand.Decrypt(@"E6@B'r0b",0);
						hd.m_strUserPassWord=rand.Decrypt(@"ufprWC`3",0);
						bool Result;
						Result=hd.DogCheck();
						if (Result)
						{
							// Only the checked 46 characters are converted to bytes and written;
							// if DogCheck or the write fails, no message is shown.
							Result = hd.WriteSecretInfo(1,1,0
								,Checking.String2Bytes(this.tbMd5CRCed.Text.Substring (0,46 )));
							if(Result)
								MessageBox.Show("注册信息已写入!");
						}
					}
				}
			}
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReg));
			this.lbDogID = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.tbMd5CRCed = new System.Windows.Forms.TextBox();
			this.button5 = new System.Windows.Forms.Button();
			this.lbInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbDogID
			// 
			resources.ApplyResources(this.lbDogID, "lbDogID");
			this.lbDogID.Name = "lbDogID";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label19
			// 
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			// 
			// tbMd5CRCed
			// 
			resources.ApplyResources(this.tbMd5CRCed, "tbMd5CRCed");
			this.tbMd5CRCed.Name = "tbMd5CRCed";
			// 
			// button5
			// 
			resources.ApplyResources(this.button5, "button5");
			this.button5.Name = "button5";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// lbInfo
			// 
			resources.ApplyResources(this.lbInfo, "lbInfo");
			this.lbInfo.Name = "lbInfo";
			// 
			// frmReg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbDogID);
			this.Controls.Add(this.lbInfo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label19);
			this.Controls.Add(this.tbMd5CRCed);
			this.Controls.Add(this.button5);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmReg";
			this.Load += new System.EventHandler(this.frmReg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
