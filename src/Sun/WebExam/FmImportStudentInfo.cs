/*
 * Windows Forms dialog that imports student records from an Excel, FoxPro, Access or XML file.
 * Choosing a type sets the open-file filter, browsing stores the path in both fileName and the
 * read-only path box, and Import passes that path plus five checkbox/textbox pairs to the matching
 * ImportClass method. A separate thread starts the green progress label, and OnAfterImported fires
 * after every import attempt. The static IsSuspend flag is shared by all instances.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Sun.WebExam.DataAccess;
using System.Runtime.InteropServices;

namespace Sun.WebExam
{
	public class FmImportStudentInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbbType;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Each textbox holds the source column name for one field, with designer defaults. It
		/// pairs with the checkbox of the same suffix, and both are passed to the import methods in
		/// the order XJH, XM, XB, BH, ZKZH.
		/// </summary>
		private System.Windows.Forms.TextBox txtZKZH;
		private System.Windows.Forms.TextBox txtBH;
		private System.Windows.Forms.TextBox txtXB;
		private System.Windows.Forms.TextBox txtXM;
		private System.Windows.Forms.TextBox txtXJH;
		private System.Windows.Forms.TextBox txtFilePath;
		private System.Windows.Forms.Button btnBrowsing;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.OpenFileDialog ofdImport;
		private System.Windows.Forms.Label lblProgress;
		/// <summary>
		/// These checkboxes pick which fields are imported. The designer checks all of them except
		/// cbBH.
		/// </summary>
		private System.Windows.Forms.CheckBox cbZKZH;
		private System.Windows.Forms.CheckBox cbBH;
		private System.Windows.Forms.CheckBox cbXB;
		private System.Windows.Forms.CheckBox cbXM;
		private System.Windows.Forms.CheckBox cbXJH;
		private System.Windows.Forms.Label label13;
		/// <summary>
		/// Holds the table-name box. It is visible only while the Access type is selected.
		/// </summary>
		private System.Windows.Forms.Panel panTableName;
		private System.Windows.Forms.TextBox txtTableName;
		private System.Windows.Forms.Label label14;
		public delegate void AfterImported(string str); //定义委托
		/// <summary>
		/// Raised from btnImport_Click with an empty string, whether the import finished or failed.
		/// </summary>
		public event AfterImported OnAfterImported; //定义事件
		/// <summary>
		/// Set only by btnBrowsing_Click. It keeps its path after TheProgress clears the path box.
		/// </summary>
		string fileName=string.Empty;
		/// <summary>
		/// A single ImportClass instance serves every import made from this form.
		/// </summary>
		ImportClass import=new ImportClass();
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FmImportStudentInfo()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// ReleaseCapture and SendMessage are used only by formMove_changeSize to let Windows drag
		/// the form.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll")]
		public static extern bool SendMessage(System.IntPtr hwnd,int wMsg,int wParm,int lParam);

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmImportStudentInfo));
			this.label1 = new System.Windows.Forms.Label();
			this.cbbType = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtZKZH = new System.Windows.Forms.TextBox();
			this.txtBH = new System.Windows.Forms.TextBox();
			this.txtXB = new System.Windows.Forms.TextBox();
			this.txtXM = new System.Windows.Forms.TextBox();
			this.txtXJH = new System.Windows.Forms.TextBox();
			this.cbZKZH = new System.Windows.Forms.CheckBox();
			this.cbBH = new System.Windows.Forms.CheckBox();
			this.cbXB = new System.Windows.Forms.CheckBox();
			this.cbXM = new System.Windows.Forms.CheckBox();
			this.cbXJH = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtFilePath = new System.Windows.Forms.TextBox();
			this.btnBrowsing = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.btnExit = new System.Windows.Forms.Button();
			this.ofdImport = new System.Windows.Forms.OpenFileDialog();
			this.lblProgress = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.panTableName = new System.Windows.Forms.Panel();
			this.label14 = new System.Windows.Forms.Label();
			this.txtTableName = new System.Windows.Forms.TextBox();
			this.panTableName.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "请选择导入数据的类型";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbbType
			// 
			this.cbbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbType.Items.AddRange(new object[] {
														 "从Excel文件导入(*.xls)",
														 "从FoxPro文件导入(*.dbf)",
														 "从Access文件导入(*.mdb)",
														 "从 Xml文件导入(*.xml)"});
			this.cbbType.Location = new System.Drawing.Point(152, 16);
			this.cbbType.Name = "cbbType";
			this.cbbType.Size = new System.Drawing.Size(272, 20);
			this.cbbType.TabIndex = 1;
			this.cbbType.SelectedIndexChanged += new System.EventHandler(this.cbbType_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label5.Location = new System.Drawing.Point(100, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(1, 152);
			this.label5.TabIndex = 27;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label4.Location = new System.Drawing.Point(16, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(408, 1);
			this.label4.TabIndex = 26;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(112, 64);
			this.label3.Name = "label3";
			this.label3.TabIndex = 25;
			this.label3.Text = "字段名称";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(28, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 24;
			this.label2.Text = "选择字段";
			// 
			// txtZKZH
			// 
			this.txtZKZH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtZKZH.Location = new System.Drawing.Point(108, 184);
			this.txtZKZH.Name = "txtZKZH";
			this.txtZKZH.TabIndex = 23;
			this.txtZKZH.Text = "准考证号";
			// 
			// txtBH
			// 
			this.txtBH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBH.Location = new System.Drawing.Point(108, 160);
			this.txtBH.Name = "txtBH";
			this.txtBH.TabIndex = 22;
			this.txtBH.Text = "类别号";
			// 
			// txtXB
			// 
			this.txtXB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtXB.Location = new System.Drawing.Point(108, 136);
			this.txtXB.Name = "txtXB";
			this.txtXB.TabIndex = 21;
			this.txtXB.Text = "性别";
			// 
			// txtXM
			// 
			this.txtXM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtXM.Location = new System.Drawing.Point(108, 112);
			this.txtXM.Name = "txtXM";
			this.txtXM.TabIndex = 20;
			this.txtXM.Text = "姓名";
			// 
			// txtXJH
			// 
			this.txtXJH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtXJH.Location = new System.Drawing.Point(108, 88);
			this.txtXJH.Name = "txtXJH";
			this.txtXJH.TabIndex = 19;
			this.txtXJH.Text = "学籍号";
			// 
			// cbZKZH
			// 
			this.cbZKZH.Checked = true;
			this.cbZKZH.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbZKZH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbZKZH.Location = new System.Drawing.Point(28, 184);
			this.cbZKZH.Name = "cbZKZH";
			this.cbZKZH.Size = new System.Drawing.Size(75, 24);
			this.cbZKZH.TabIndex = 18;
			this.cbZKZH.Text = "准考证号";
			// 
			// cbBH
			// 
			this.cbBH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbBH.Location = new System.Drawing.Point(28, 160);
			this.cbBH.Name = "cbBH";
			this.cbBH.Size = new System.Drawing.Size(75, 24);
			this.cbBH.TabIndex = 17;
			this.cbBH.Text = "类别";
			// 
			// cbXB
			// 
			this.cbXB.Checked = true;
			this.cbXB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbXB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbXB.Location = new System.Drawing.Point(28, 136);
			this.cbXB.Name = "cbXB";
			this.cbXB.Size = new System.Drawing.Size(75, 24);
			this.cbXB.TabIndex = 16;
			this.cbXB.Text = "性别";
			// 
			// cbXM
			// 
			this.cbXM.Checked = true;
			this.cbXM.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbXM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbXM.Location = new System.Drawing.Point(28, 112);
			this.cbXM.Name = "cbXM";
			this.cbXM.Size = new System.Drawing.Size(75, 24);
			this.cbXM.TabIndex = 15;
			this.cbXM.Text = "姓名";
			// 
			// cbXJH
			// 
			this.cbXJH.Checked = true;
			this.cbXJH.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbXJH.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbXJH.Location = new System.Drawing.Point(28, 88);
			this.cbXJH.Name = "cbXJH";
			this.cbXJH.Size = new System.Drawing.Size(75, 24);
			this.cbXJH.TabIndex = 14;
			this.cbXJH.Text = "学籍号";
			this.cbXJH.CheckedChanged += new System.EventHandler(this.cbXJH_CheckedChanged);
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label6.Location = new System.Drawing.Point(16, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(408, 1);
			this.label6.TabIndex = 28;
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label7.Location = new System.Drawing.Point(16, 208);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(408, 1);
			this.label7.TabIndex = 29;
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label8.Location = new System.Drawing.Point(16, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(1, 152);
			this.label8.TabIndex = 30;
			// 
			// txtFilePath
			// 
			this.txtFilePath.BackColor = System.Drawing.Color.WhiteSmoke;
			this.txtFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFilePath.Location = new System.Drawing.Point(16, 224);
			this.txtFilePath.Name = "txtFilePath";
			this.txtFilePath.ReadOnly = true;
			this.txtFilePath.Size = new System.Drawing.Size(216, 21);
			this.txtFilePath.TabIndex = 31;
			this.txtFilePath.Text = "";
			// 
			// btnBrowsing
			// 
			this.btnBrowsing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowsing.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowsing.Image")));
			this.btnBrowsing.Location = new System.Drawing.Point(240, 224);
			this.btnBrowsing.Name = "btnBrowsing";
			this.btnBrowsing.Size = new System.Drawing.Size(56, 23);
			this.btnBrowsing.TabIndex = 32;
			this.btnBrowsing.Click += new System.EventHandler(this.btnBrowsing_Click);
			// 
			// btnImport
			// 
			this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
			this.btnImport.Location = new System.Drawing.Point(304, 224);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(56, 23);
			this.btnImport.TabIndex = 33;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label9.Location = new System.Drawing.Point(424, 56);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(1, 152);
			this.label9.TabIndex = 34;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.SystemColors.ControlDark;
			this.label10.Location = new System.Drawing.Point(216, 56);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(1, 152);
			this.label10.TabIndex = 35;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(232, 64);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(100, 24);
			this.label11.TabIndex = 36;
			this.label11.Text = "说明";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(224, 88);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(200, 48);
			this.label12.TabIndex = 37;
			this.label12.Text = "选择您要导入的字段,并设置相应的字段名称。注：学籍号必选(如果不设置系统将以默认的字段名称处理)";
			// 
			// btnExit
			// 
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
			this.btnExit.Location = new System.Drawing.Point(368, 224);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(56, 23);
			this.btnExit.TabIndex = 38;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// lblProgress
			// 
			this.lblProgress.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.lblProgress.Location = new System.Drawing.Point(17, 240);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(0, 19);
			this.lblProgress.TabIndex = 39;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(224, 136);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(200, 32);
			this.label13.TabIndex = 40;
			this.label13.Text = "如果以Excel导入,请将工作簿名称设为Sheet1";
			// 
			// panTableName
			// 
			this.panTableName.Controls.Add(this.label14);
			this.panTableName.Controls.Add(this.txtTableName);
			this.panTableName.Location = new System.Drawing.Point(224, 168);
			this.panTableName.Name = "panTableName";
			this.panTableName.Size = new System.Drawing.Size(192, 32);
			this.panTableName.TabIndex = 41;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(0, 8);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 23);
			this.label14.TabIndex = 1;
			this.label14.Text = "请输入表名:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtTableName
			// 
			this.txtTableName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtTableName.Location = new System.Drawing.Point(72, 8);
			this.txtTableName.Name = "txtTableName";
			this.txtTableName.Size = new System.Drawing.Size(112, 21);
			this.txtTableName.TabIndex = 0;
			this.txtTableName.Text = "";
			// 
			// FmImportStudentInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(448, 256);
			this.Controls.Add(this.panTableName);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnBrowsing);
			this.Controls.Add(this.txtFilePath);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtZKZH);
			this.Controls.Add(this.txtBH);
			this.Controls.Add(this.txtXB);
			this.Controls.Add(this.txtXM);
			this.Controls.Add(this.txtXJH);
			this.Controls.Add(this.cbZKZH);
			this.Controls.Add(this.cbBH);
			this.Controls.Add(this.cbXB);
			this.Controls.Add(this.cbXM);
			this.Controls.Add(this.cbXJH);
			this.Controls.Add(this.cbbType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label11);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FmImportStudentInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入学生基本信息";
			this.Load += new System.EventHandler(this.FmImportStudentInfo_Load);
			this.panTableName.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 导入学生信息
		/// <summary>
		/// Shared by every instance of this form. The progress loop stops early when this is true
		/// and sets it back to false as it exits.
		/// </summary>
		public static bool IsSuspend=false;
		private void FmImportStudentInfo_Load(object sender, System.EventArgs e)
		{
			// Setting the index raises SelectedIndexChanged, so the file filter and table-name
			// panel are set before the first browse.
			this.cbbType.SelectedIndex=0;
		}

		private void cbbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The indexes follow the order of the items in cbbType. Only Access (index 2) shows
			// the table-name panel, since only that import takes a table name.
			if(this.cbbType.SelectedIndex==0)
			{
				this.ofdImport.Filter="从Excel文件导入|*.xls";
				this.panTableName.Visible=false;
			}
			else if(this.cbbType.SelectedIndex==1)
			{
				this.ofdImport.Filter="从FoxPro文件导入|*.dbf";
				this.panTableName.Visible=false;
			}
			else if(this.cbbType.SelectedIndex==2)
			{
				this.ofdImport.Filter="从Access文件导入|*.mdb";
				this.panTableName.Visible=true;
			}
			else
			{
				this.ofdImport.Filter="从Xml文件导入|*.xml";
				this.panTableName.Visible=false;
			}
		}
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// The path box is read-only and filled only by browsing, so an empty box means no file
			// has been chosen since the last import.
			if(this.txtFilePath.Text==string.Empty)
			{
				MessageBox.Show("请选择文件!");return;
			}
			// The thread is made a background thread after it starts, so it does not keep the
			// process alive.
			System.Threading.Thread progressThread= new System.Threading.Thread(new System.Threading.ThreadStart(TheProgress));
			progressThread.Start();
			progressThread.IsBackground=true;
			try
			{
				// Only the Access import gets a table name, and that name is trimmed first. The
				// other three get the same path and field arguments.
				if(this.cbbType.SelectedIndex==0)
					import.ImportFromExcel(fileName,this.cbXJH,this.cbXM,this.cbXB,this.cbBH,this.cbZKZH,this.txtXJH,this.txtXM,this.txtXB,this.txtBH,this.txtZKZH);
				else if(this.cbbType.SelectedIndex==1)
					import.ImportFromDBF(fileName,this.cbXJH,this.cbXM,this.cbXB,this.cbBH,this.cbZKZH,this.txtXJH,this.txtXM,this.txtXB,this.txtBH,this.txtZKZH);
				else if(this.cbbType.SelectedIndex==2)
					import.ImportFromAccess(fileName,this.txtTableName.Text.Trim(),this.cbXJH,this.cbXM,this.cbXB,this.cbBH,this.cbZKZH,this.txtXJH,this.txtXM,this.txtXB,this.txtBH,this.txtZKZH);
				else
					import.ImportFromXml(fileName,this.cbXJH,this.cbXM,this.cbXB,this.cbBH,this.cbZKZH,this.txtXJH,this.txtXM,this.txtXB,this.txtBH,this.txtZKZH);
			}
			catch(Exception err)
			{
				// On any exception the progress thread is aborted, and the exception text is added
				// to the end of the message.
				progressThread.Abort();
				MessageBox.Show("导入已终止！\n\n文件格式不对，或遇到相同的学籍号!"+err.Message);
			}
			
			// Raised after both a finished and an aborted import. Owners must subscribe before the
			// import runs, because the event is invoked directly.
			OnAfterImported("");
			
		}
		#endregion

		#region 进度条方法
		private void TheProgress()
		{
			// The controls belong to the window's thread (Mono's X11 driver is not thread-safe), so
			// the steps run there, once the import has let go of it.
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new System.Threading.ThreadStart(TheProgress));
				return;
			}
			// Clearing the path box means the next Import click is refused until a file is browsed
			// again, even though fileName still holds the old path.
			this.txtFilePath.Text=string.Empty;
			// The bar grows one pixel per step, up to 214 pixels. At step 214 it snaps back to
			// zero width, so nothing is left showing when it finishes.
			for(int i=1;i<=214;i++)
			{
				// IsSuspend is checked before each step. If it becomes true at step 100, the loop
				// breaks there and the bar stays at the 99-pixel width set on the step before.
				if(IsSuspend==false)
				{
					this.lblProgress.Size=new Size(i,19);
					if(i==214)
						this.lblProgress.Size=new Size(0,19);
				}
				else
				{
					IsSuspend=false;
					break;
				}
			}
		}
		#endregion
		/// <summary>
		/// If the dialog is cancelled, neither the path box nor fileName changes.
		/// </summary>
		private void btnBrowsing_Click(object sender, System.EventArgs e)
		{
			if(this.ofdImport.ShowDialog()==DialogResult.OK)
			{
				this.txtFilePath.Text=this.ofdImport.FileName;
				fileName=this.ofdImport.FileName;
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cbXJH_CheckedChanged(object sender, System.EventArgs e)
		{
			// The registration number field is always imported: any attempt to uncheck it is
			// undone here, matching the note shown on the form.
			this.cbXJH.Checked=true;
		}

		/// <summary>
		/// SendMessage returns only after Windows finishes the move it starts, so the cursor passed
		/// in stays up for the whole drag and is set back to the default afterwards.
		/// </summary>
		private void formMove_changeSize(int sysCom,System.Windows.Forms.Cursor currType)
		{
			this.Cursor=currType;
			ReleaseCapture();
			// 0x112 is WM_SYSCOMMAND. Releasing the mouse capture first lets Windows take over the
			// drag and move the window.
			SendMessage(this.Handle,0x112,sysCom,0);
			this.Cursor=Cursors.Default;
		}
		/// <summary>
		/// 0xF012 is the system command for moving the window as if its caption were dragged, so a
		/// mouse-down here drags the whole form.
		/// </summary>
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			formMove_changeSize(0xf012,Cursors.SizeAll);
		}

	}
}
