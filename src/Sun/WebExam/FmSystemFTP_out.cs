/*
 * Lets a user choose a transfer channel, either an FTP server reached through uad.ftp or a local
 * folder held in LocalPath, and then move exam data between that channel and the local database.
 * Downloads import candidate, exam, paper and question-bank XML, while uploads export whole
 * tables, scores and a compressed answer-sheet archive. Each handler tests uad.ftp.Connected first
 * and uses LocalPath only when it is non-empty, so connecting clears LocalPath and choosing a
 * folder resets it. Connecting and browsing both require a readable licence file, and downloads
 * also pass a password dialog whose result is kept in IsPass. Before connecting, btnBegin_Click
 * regenerates per-candidate answer-sheet files from the ks_paper table.
 */
namespace Sun.WebExam
{
	using Sun.WebExam.Classes;
	using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

	/// <summary>
	/// FmSystemFTP 的摘要说明。
	/// </summary>
	public class FmSystemFTP_out : Form
	{
        /// <summary>
        /// Used by formMove_changeSize to end the current mouse capture and pass a drag on to
        /// Windows as a system command.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd,int wMsg,int wParm,int lParam);
        
		private LoadClass load=new LoadClass();
		private CryptoFile crypt=new CryptoFile();
		private LocalDb ldb=new LocalDb();
		/// <summary>
		/// Filled from the first XXDM row when answer sheets are uploaded, and used to name the
		/// archive that is compressed and copied.
		/// </summary>
		private String strExamPointCode = "";
		private DataSet ds=new DataSet();
		/// <summary>
		/// IsUpLoadOrDown reads table "xxdm" of this set and expects it to have at least one row.
		/// </summary>
		private DataSet ds_xxdm=new DataSet();
		private DataSet dsExamPointCode=new DataSet();
		QueryAnalsClass qac=new QueryAnalsClass();
		UpAndDown uad=new UpAndDown();
        /// <summary>
        /// Set only when SendStudentInfo or OutportStudentInfo finishes without error, and cleared
        /// when either fails, so later uploads resend candidates until one send succeeds.
        /// </summary>
        private bool IsSendStudentInfo = false;  //用来判断该学校是否上传过考生信息
        /// <summary>
        /// Becomes true when the password dialog returns OK or when the connect or browse import
        /// returns true; while it is true, the download handlers skip the dialog.
        /// </summary>
        private bool IsPass = false;  //用来判断该学校是否输入过秘密
        /// <summary>
        /// Set to empty by StateReset and by the FTP connect, and compared against string.Empty to
        /// decide whether the folder route is in use.
        /// </summary>
        private string LocalPath;  //定义本地文件夹名称
        /// <summary>
        /// Root folder for generated papers; WriteEpp writes each one to
        /// PaperFolder\ExamID\ExamneeID\Paper_ExamneeID.epp1.
        /// </summary>
        private string PaperFolder = Application.StartupPath + "\\ExamPage\\";
        /// <summary>
        /// Shared by every WriteEpp call and reloaded each time, so after a run it holds only the
        /// last paper written.
        /// </summary>
        private XmlDocument xDoc_Paper = new XmlDocument();  //存放整张试卷的数据
        private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnServerConnection;
		private System.Windows.Forms.Button btnDownKSXX;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnDisConnect;
		private System.Windows.Forms.Button btnDownSJXX;
		private System.Windows.Forms.Button btnSTK;
		private System.Windows.Forms.Button btnDownXSXX;
		private System.Windows.Forms.Button btnUpXSXX;
		private System.Windows.Forms.Button btnUpKSCJ;
		private System.Windows.Forms.ListView lvMsg;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem miSee;
		private System.Windows.Forms.MenuItem miDel;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Button btnMSG;
		private System.Windows.Forms.Button btnUpLoadExamPage;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ListView lvServer;
		private System.Windows.Forms.ImageList ilDirectory;
        private UcProgress ucProgress1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button btnDisCon;
		private System.Windows.Forms.Button btnBegin;
        /// <summary>
        /// Copied from FmMain.SchoolID when the form is constructed.
        /// </summary>
        private string theXXDM = FmMain.SchoolID;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Any exception from designer setup is shown in a message box instead of being thrown, so
		/// the form can open partly built.
		/// </summary>
		public FmSystemFTP_out()
		{
			try
			{
				//
				// Windows 窗体设计器支持所必需的
				//
				InitializeComponent();
			}
			catch(Exception er)
			{
				// Shows the full exception text, stack included.
				MessageBox.Show(er.ToString());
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
			// The main window is made visible again on every Dispose call, whatever the value of
			// disposing, so closing this form returns the user to it.
			FmMain.TheMain.Visible=true;
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmSystemFTP_out));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnServerConnection = new System.Windows.Forms.Button();
			this.btnDisConnect = new System.Windows.Forms.Button();
			this.btnMSG = new System.Windows.Forms.Button();
			this.btnDownKSXX = new System.Windows.Forms.Button();
			this.btnDownSJXX = new System.Windows.Forms.Button();
			this.btnSTK = new System.Windows.Forms.Button();
			this.btnDownXSXX = new System.Windows.Forms.Button();
			this.btnUpXSXX = new System.Windows.Forms.Button();
			this.btnUpKSCJ = new System.Windows.Forms.Button();
			this.lvMsg = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.miSee = new System.Windows.Forms.MenuItem();
			this.miDel = new System.Windows.Forms.MenuItem();
			this.lblTop = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnBegin = new System.Windows.Forms.Button();
			this.btnDisCon = new System.Windows.Forms.Button();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ucProgress1 = new UcProgress();
			this.btnUpLoadExamPage = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.lvServer = new System.Windows.Forms.ListView();
			this.ilDirectory = new System.Windows.Forms.ImageList(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(16, 312);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(216, 224);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "未连接.";
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(488, 96);
			this.label1.TabIndex = 1;
			this.label1.Text = "  1、导出考试文件方式";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(16, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(392, 160);
			this.label2.TabIndex = 2;
			this.label2.Text = "  2、导出考试文件";
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Location = new System.Drawing.Point(16, 296);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(488, 224);
			this.label3.TabIndex = 3;
			this.label3.Text = "消息管理";
			// 
			// btnServerConnection
			// 
            this.btnServerConnection.BackColor = Color.FromArgb(238, 238, 238);
			this.btnServerConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnServerConnection.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnServerConnection.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.btnServerConnection.Location = new System.Drawing.Point(80, 80);
			this.btnServerConnection.Name = "btnServerConnection";
			this.btnServerConnection.Size = new System.Drawing.Size(144, 30);
			this.btnServerConnection.TabIndex = 4;
			this.btnServerConnection.Text = "连接考试服务器";
			this.btnServerConnection.Click += new System.EventHandler(this.btnServerConnection_Click);
			// 
			// btnDisConnect
			// 
			this.btnDisConnect.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnDisConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDisConnect.Image = ((System.Drawing.Image)(resources.GetObject("btnDisConnect.Image")));
			this.btnDisConnect.Location = new System.Drawing.Point(416, 80);
			this.btnDisConnect.Name = "btnDisConnect";
			this.btnDisConnect.Size = new System.Drawing.Size(88, 30);
			this.btnDisConnect.TabIndex = 5;
			this.btnDisConnect.Click += new System.EventHandler(this.btnDisConnect_Click);
			// 
			// btnMSG
			// 
			this.btnMSG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMSG.Image = ((System.Drawing.Image)(resources.GetObject("btnMSG.Image")));
			this.btnMSG.Location = new System.Drawing.Point(416, 40);
			this.btnMSG.Name = "btnMSG";
			this.btnMSG.Size = new System.Drawing.Size(88, 23);
			this.btnMSG.TabIndex = 6;
            this.btnMSG.Visible = false;
			this.btnMSG.Click += new System.EventHandler(this.btnMSG_Click);
			// 
			// btnDownKSXX
			// 
			this.btnDownKSXX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownKSXX.Image = ((System.Drawing.Image)(resources.GetObject("btnDownKSXX.Image")));
			this.btnDownKSXX.Location = new System.Drawing.Point(128, 240);
			this.btnDownKSXX.Name = "btnDownKSXX";
			this.btnDownKSXX.Size = new System.Drawing.Size(88, 27);
			this.btnDownKSXX.TabIndex = 7;
			this.btnDownKSXX.Visible = false;
			this.btnDownKSXX.Click += new System.EventHandler(this.btnDownKSXX_Click);
			// 
			// btnDownSJXX
			// 
			this.btnDownSJXX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownSJXX.Image = ((System.Drawing.Image)(resources.GetObject("btnDownSJXX.Image")));
			this.btnDownSJXX.Location = new System.Drawing.Point(224, 240);
			this.btnDownSJXX.Name = "btnDownSJXX";
			this.btnDownSJXX.Size = new System.Drawing.Size(88, 27);
			this.btnDownSJXX.TabIndex = 8;
			this.btnDownSJXX.Visible = false;
			this.btnDownSJXX.Click += new System.EventHandler(this.btnDownSJXX_Click);
			// 
			// btnSTK
			// 
			this.btnSTK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSTK.Image = ((System.Drawing.Image)(resources.GetObject("btnSTK.Image")));
			this.btnSTK.Location = new System.Drawing.Point(320, 240);
			this.btnSTK.Name = "btnSTK";
			this.btnSTK.Size = new System.Drawing.Size(88, 27);
			this.btnSTK.TabIndex = 10;
			this.btnSTK.Visible = false;
			this.btnSTK.Click += new System.EventHandler(this.btnSTK_Click);
			// 
			// btnDownXSXX
			// 
			this.btnDownXSXX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDownXSXX.Image = ((System.Drawing.Image)(resources.GetObject("btnDownXSXX.Image")));
			this.btnDownXSXX.Location = new System.Drawing.Point(32, 240);
			this.btnDownXSXX.Name = "btnDownXSXX";
			this.btnDownXSXX.Size = new System.Drawing.Size(88, 27);
			this.btnDownXSXX.TabIndex = 11;
			this.btnDownXSXX.Visible = false;
			this.btnDownXSXX.Click += new System.EventHandler(this.btnDownXSXX_Click);
			// 
			// btnUpXSXX
			// 
            this.btnUpXSXX.BackColor = Color.FromArgb(238, 238, 238);
			this.btnUpXSXX.Location = new System.Drawing.Point(125, 156);
			this.btnUpXSXX.Name = "btnUpXSXX";
			this.btnUpXSXX.Size = new System.Drawing.Size(88, 40);
			this.btnUpXSXX.TabIndex = 12;
			this.btnUpXSXX.Text = "上传考生信息";
			this.btnUpXSXX.Click += new System.EventHandler(this.btnUpXSXX_Click);
			// 
			// btnUpKSCJ
			// 
            this.btnUpKSCJ.BackColor = Color.FromArgb(238, 238, 238);
			this.btnUpKSCJ.Location = new System.Drawing.Point(221, 156);
			this.btnUpKSCJ.Name = "btnUpKSCJ";
			this.btnUpKSCJ.Size = new System.Drawing.Size(88, 40);
			this.btnUpKSCJ.TabIndex = 13;
			this.btnUpKSCJ.Text = "上传成绩";
			this.btnUpKSCJ.Click += new System.EventHandler(this.btnUpKSCJ_Click);
			// 
			// lvMsg
			// 
			this.lvMsg.ContextMenu = this.contextMenu1;
			this.lvMsg.FullRowSelect = true;
			this.lvMsg.Location = new System.Drawing.Point(16, 312);
			this.lvMsg.Name = "lvMsg";
			this.lvMsg.Size = new System.Drawing.Size(488, 224);
			this.lvMsg.TabIndex = 18;
			this.lvMsg.View = System.Windows.Forms.View.Details;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.miSee,
																						  this.miDel});
			// 
			// miSee
			// 
			this.miSee.Index = 0;
			this.miSee.Text = "查看";
			this.miSee.Click += new System.EventHandler(this.miSee_Click);
			// 
			// miDel
			// 
			this.miDel.Index = 1;
			this.miDel.Text = "删除";
			this.miDel.Click += new System.EventHandler(this.miDel_Click);
			// 
			// lblTop
			// 
            this.lblTop.BackColor = SystemColors.Control;
			this.lblTop.Location = new System.Drawing.Point(456, 168);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(14, 94);
			this.lblTop.TabIndex = 20;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 216);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(368, 23);
			this.label4.TabIndex = 14;
			this.label4.Text = " 下载考生信息、考试信息、试卷信息、试题库";
			this.label4.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(80, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(328, 23);
			this.label5.TabIndex = 7;
			this.label5.Text = "连接考试中心的服务器，下载考点信息、查看管理考点消息";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnBegin);
			this.groupBox1.Controls.Add(this.btnServerConnection);
			this.groupBox1.Controls.Add(this.btnDisCon);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.ucProgress1);
			this.groupBox1.Controls.Add(this.btnUpLoadExamPage);
			this.groupBox1.Controls.Add(this.lblTop);
			this.groupBox1.Controls.Add(this.lvMsg);
			this.groupBox1.Controls.Add(this.btnDownXSXX);
			this.groupBox1.Controls.Add(this.btnDownKSXX);
			this.groupBox1.Controls.Add(this.btnDownSJXX);
			this.groupBox1.Controls.Add(this.btnSTK);
			this.groupBox1.Controls.Add(this.btnUpXSXX);
			this.groupBox1.Controls.Add(this.btnUpKSCJ);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.btnMSG);
			this.groupBox1.Controls.Add(this.btnDisConnect);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(264, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(520, 552);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			// 
			// btnBegin
			// 
            this.btnBegin.BackColor = Color.FromArgb(238, 238, 238);
			this.btnBegin.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnBegin.Location = new System.Drawing.Point(29, 156);
			this.btnBegin.Name = "btnBegin";
			this.btnBegin.Size = new System.Drawing.Size(88, 40);
			this.btnBegin.TabIndex = 32;
			this.btnBegin.Text = "生成答卷";
			this.btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
			// 
			// btnDisCon
			// 
			this.btnDisCon.Location = new System.Drawing.Point(80, 80);
			this.btnDisCon.Name = "btnDisCon";
			this.btnDisCon.Size = new System.Drawing.Size(128, 30);
			this.btnDisCon.TabIndex = 31;
			this.btnDisCon.Text = "断开网络连接";
			this.btnDisCon.Visible = false;
			this.btnDisCon.Click += new System.EventHandler(this.btnDisCon_Click);
			// 
			// btnBrowse
			// 
            this.btnBrowse.BackColor = Color.FromArgb(238, 238, 238);
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowse.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnBrowse.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.btnBrowse.Location = new System.Drawing.Point(240, 80);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(144, 30);
			this.btnBrowse.TabIndex = 30;
			this.btnBrowse.Text = "连接本地文件夹";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(40, 56);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 29;
			this.pictureBox1.TabStop = false;
			// 
			// ucProgress1
			// 
            this.ucProgress1.BackColor = SystemColors.Control;
			this.ucProgress1.Location = new System.Drawing.Point(420, 144);
			this.ucProgress1.Name = "ucProgress1";
			this.ucProgress1.Size = new System.Drawing.Size(76, 130);
			this.ucProgress1.TabIndex = 27;
			// 
			// btnUpLoadExamPage
			// 
            this.btnUpLoadExamPage.BackColor = Color.FromArgb(238, 238, 238);
			this.btnUpLoadExamPage.Location = new System.Drawing.Point(317, 156);
			this.btnUpLoadExamPage.Name = "btnUpLoadExamPage";
			this.btnUpLoadExamPage.Size = new System.Drawing.Size(88, 40);
			this.btnUpLoadExamPage.TabIndex = 26;
			this.btnUpLoadExamPage.Text = "上传答卷";
			this.btnUpLoadExamPage.Click += new System.EventHandler(this.btnUpLoadExamPage_Click);
			// 
			// label8
			// 
			this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label8.Location = new System.Drawing.Point(416, 128);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 160);
			this.label8.TabIndex = 28;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.richTextBox1);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.lvServer);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(8, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(248, 552);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			// 
			// label10
			// 
			this.label10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label10.Location = new System.Drawing.Point(16, 296);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(216, 240);
			this.label10.TabIndex = 2;
			this.label10.Text = "当前状态";
			// 
			// lvServer
			// 
			this.lvServer.LargeImageList = this.ilDirectory;
			this.lvServer.Location = new System.Drawing.Point(16, 40);
			this.lvServer.Name = "lvServer";
			this.lvServer.Size = new System.Drawing.Size(216, 248);
			this.lvServer.TabIndex = 0;
			// 
			// ilDirectory
			// 
			this.ilDirectory.ImageSize = new System.Drawing.Size(32, 32);
			this.ilDirectory.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDirectory.ImageStream")));
			this.ilDirectory.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// label6
			// 
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label6.Location = new System.Drawing.Point(16, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(216, 264);
			this.label6.TabIndex = 1;
			this.label6.Text = "服务器上可导入的信息";
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FmSystemFTP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = SystemColors.ControlLightLight;
			this.CancelButton = this.btnDisConnect;
			this.ClientSize = new System.Drawing.Size(786, 560);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FmSystemFTP_out";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 网络连接设置";
			this.Load += new System.EventHandler(this.FmSystemFTP_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// 重置连接状态
		/// </summary>
        private void StateReset()
        {
            // Clears the folder choice and disables all seven transfer buttons; callers then
            // enable only the buttons their route supports.
            LocalPath = "";
            this.btnDownKSXX.Enabled = this.btnDownSJXX.Enabled = this.btnDownXSXX.Enabled = this.btnSTK.Enabled = false;
            this.btnUpKSCJ.Enabled = this.btnUpLoadExamPage.Enabled = this.btnUpXSXX.Enabled = false;
        }

		/// <summary>
		/// 考生信息
		/// </summary>
		private void btnDownXSXX_Click(object sender, System.EventArgs e)
		{
            // falg stays true unless the server list contains an item whose text is "考生信息"; that
            // list is filled with four fixed items on FTP connect, or by ShowCouldDownFiles when a
            // folder is chosen.
            bool falg = true;
            //判断服务器上是否有考生信息数据包, 没有的话直接不执行下面的类容
            foreach (ListViewItem item in this.lvServer.Items)
            {
                if (item.Text.Trim() == "考生信息")
                {
                    falg = false;
                    break;
                }
            }

            if (falg)
            {
                MessageBox.Show("没有考生信息下载");
                return;
            }

            // All four download handlers repeat this gate: the dialog appears only while IsPass is
            // false, and any result other than OK leaves the handler doing nothing.
            DialogResult re = DialogResult.No;
            FmDownLoadPass fdp;
            try
            {
                if (IsPass == false)
                {
                    fdp = new FmDownLoadPass();
                    re = fdp.ShowDialog();
                    if (re == DialogResult.OK)
                    {
                        IsPass = true;
                    }
                }
                if (IsPass)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // The FTP route takes priority. When neither route applies nothing is
                    // imported, yet the progress display still starts.
                    if (uad.ftp.Connected)
                    {
                        uad.ImportXS_JBXXFromXml();
                        uad.ImportXS_KSXXFromXml();
                        uad.ImportXX_BJFromXml();
                    }
                    else
                    {
                        if (LocalPath != string.Empty)
                        {
                            uad.ImportXS_JBXXFromXml(LocalPath);
                            uad.ImportXS_KSXXFromXml(LocalPath);
                            uad.ImportXX_BJFromXml(LocalPath);
                        }
                    }
                    this.ucProgress1.StartDownThreading();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "下载失败");
            }
            finally
            {
                // Restores the cursor on success, on failure and when the password was refused.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            
		}

		/// <summary>
		/// 下载考试信息
		/// </summary>
		private void btnDownKSXX_Click(object sender, System.EventArgs e)
		{
            DialogResult re = DialogResult.No;
            FmDownLoadPass fdp;
            try
            {
                if (IsPass == false)
                {
                    fdp = new FmDownLoadPass();
                    re = fdp.ShowDialog();
                    if (re == DialogResult.OK)
                    {
                        IsPass = true;
                    }
                }
                if (IsPass)
                {
                MessageBox.Show("下载考试信息将同时下载相关的试卷信息及试题库", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // Staging folder for exam data. The FTP route deletes and recreates it so that
                    // files from an earlier download are not mixed into the new set.
                    string downPath = Application.StartupPath + "\\DownLoad\\UniExaminfo";   //定义新的文件路径，清空里面的文件将下载和拷贝来的数据放到该文件夹
                    if (uad.ftp.Connected)
                    {
                        if (Directory.Exists(downPath))
                            Directory.Delete(downPath, true);
                        Directory.CreateDirectory(downPath);

                        uad.ImportKS_KSXXFromXml();
                        uad.DownLoadFile("ks_sj.xml", "UniExaminfo");
                        uad.DownLoadFile("ks_sjxq.xml", "UniExaminfo");
                        uad.DownLoadFile("ks_sjcs.xml", "UniExaminfo");
                        uad.DownLoadFile("ks_sjmb.xml", "UniExaminfo");
                        uad.DownLoadFile("st_tkxx.xml", "UniExaminfo");
                        // ks_ksxx.xml is expected in the staging folder after ImportKS_KSXXFromXml
                        // runs; each row's tkh decides which bank files are requested. Example:
                        // tkh "1" requests st_tk_sys.xml and st_czt_sys.xml, "2" requests the
                        // _user pair, and "7" requests st_tk_7.xml and st_czt_7.xml. A tkh value
                        // repeated in several rows requests the same files again.
                        if (File.Exists(downPath + "\\ks_ksxx.xml"))
                        {
                            DataSet ds = new DataSet();
                            ds = crypt.ReadXml(downPath + "\\ks_ksxx.xml");  //根据下载好的考试信息确定下载哪些题库
                            foreach (DataRow myRow in ds.Tables[0].Rows)
                            {
                                if (myRow["tkh"].ToString().Trim() == "1")  //1:系统默认题库
                                {
                                    uad.DownLoadFile("st_tk_sys.xml", "UniExaminfo");
                                    uad.DownLoadFile("st_czt_sys.xml", "UniExaminfo");
                                }
                                else if (myRow["tkh"].ToString().Trim() == "2")  //2：用户自定义题库
                                {
                                    uad.DownLoadFile("st_tk_user.xml", "UniExaminfo");
                                    uad.DownLoadFile("st_czt_user.xml", "UniExaminfo");
                                }
                                else
                                {
                                    uad.DownLoadFile("st_tk_" + myRow["tkh"].ToString().Trim() + ".xml", "UniExaminfo");
                                    uad.DownLoadFile("st_czt_" + myRow["tkh"].ToString().Trim() + ".xml", "UniExaminfo");
                                }
                            }
                            // Called once, after every named file has been requested for this
                            // download.
                            uad.DownLoadFile();
                        }
                    }
                    else if (LocalPath != string.Empty)
                    {
                        uad.ImportKS_KSXXFromXml(LocalPath);
                        // When the chosen folder is the staging folder itself, copying is skipped
                        // because each source and target would be the same file.
                        if (LocalPath != downPath)
                        {
                            foreach (string file in Directory.GetFiles(LocalPath))
                            {
                                try
                                {
                                    // Clears the read-only flag on the source and on any existing
                                    // target so that the overwriting copy can replace it; the
                                    // exception thrown when the target does not exist yet is
                                    // ignored.
                                    File.SetAttributes(file, FileAttributes.Normal);
                                    File.SetAttributes(downPath + "\\" + Path.GetFileName(file), FileAttributes.Normal);
                                }
                                catch { }
                                File.Copy(file, downPath + "\\" + Path.GetFileName(file), true);
                            }
                        }
                    }
                    // Runs after either route, and also when neither route ran.
                    uad.DeCompression();
                    this.ucProgress1.StartDownThreading();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "下载失败");
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

		/// <summary>
		/// 下载试卷信息
		/// </summary>
		private void btnDownSJXX_Click(object sender, System.EventArgs e)
		{
            DialogResult re = DialogResult.No;
            FmDownLoadPass fdp;
            try
            {
                if (IsPass == false)
                {
                    fdp = new FmDownLoadPass();
                    re = fdp.ShowDialog();
                    if (re == DialogResult.OK)
                    {
                        IsPass = true;
                    }
                }
                if (IsPass)
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // Unlike the exam-info handler, this one checks neither the connection nor
                    // LocalPath; it requests the four paper files directly.
                    uad.DownLoadFile("ks_sj.xml", "UniExaminfo");
                    uad.DownLoadFile("ks_sjxq.xml", "UniExaminfo");
                    uad.DownLoadFile("ks_sjcs.xml", "UniExaminfo");
                    uad.DownLoadFile("ks_sjmb.xml", "UniExaminfo");

                    this.ucProgress1.StartDownThreading();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "下载失败");
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		}

		/// <summary>
		/// 下载题库
		/// </summary>
		private void btnSTK_Click(object sender, EventArgs e)
		{
            DialogResult re = DialogResult.No;
            FmDownLoadPass fdp;
            // This password gate sits outside the try block, so an exception from the dialog is
            // not caught here.
            if (IsPass == false)
            {
                fdp = new FmDownLoadPass();
                re = fdp.ShowDialog();
                if (re == DialogResult.OK)
                {
                    IsPass = true;
                }
            }
            if (IsPass)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    uad.DownLoadFile("st_tkxx.xml", "UniExaminfo");
                    // Depends on ks_ksxx.xml left by an earlier exam-info download. If it is
                    // missing, only st_tkxx.xml is requested and DeCompression does not run.
                    if (File.Exists(Application.StartupPath + "\\DownLoad\\UniExaminfo\\ks_ksxx.xml"))
                    {
                        DataSet ds = new DataSet();
                        // Clears the read-only flag before the file is read.
                        File.SetAttributes(Application.StartupPath + "\\DownLoad\\UniExaminfo\\ks_ksxx.xml", FileAttributes.Normal);
                        ds = crypt.ReadXml(Application.StartupPath + "\\DownLoad\\UniExaminfo\\ks_ksxx.xml");   //确定要下载那些题库
                        foreach (DataRow myRow in ds.Tables[0].Rows)
                        {
                            if (myRow["tkh"].ToString().Trim() == "1")  //1:系统默认题库
                            {
                                uad.DownLoadFile("st_tk_sys.xml", "UniExaminfo");
                                uad.DownLoadFile("st_czt_sys.xml", "UniExaminfo");
                            }
                            else if (myRow["tkh"].ToString().Trim() == "2")  //2：用户自定义题库
                            {
                                uad.DownLoadFile("st_tk_user.xml", "UniExaminfo");
                                uad.DownLoadFile("st_czt_user.xml", "UniExaminfo");
                            }
                            else
                            {
                                uad.DownLoadFile("st_tk_" + myRow["tkh"].ToString().Trim() + ".xml", "UniExaminfo");
                                uad.DownLoadFile("st_czt_" + myRow["tkh"].ToString().Trim() + ".xml", "UniExaminfo");
                            }
                        }
                        uad.DownLoadFile();
                        uad.DeCompression();
                    }
                    this.ucProgress1.StartDownThreading();
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.Message, "下载失败");
                }
                // The cursor is reset after the try/catch rather than in a finally block.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// 上传考生信息
        /// </summary>
        private void btnUpXSXX_Click(object sender, System.EventArgs e)
        {
            try
            {
                // If neither route applies, IsSendStudentInfo keeps its previous value, so the
                // progress display shows only if an earlier send succeeded.
                if (uad.ftp.Connected)
                    SendStudentInfo();
                else if (LocalPath != string.Empty)
                    OutportStudentInfo();
                if(IsSendStudentInfo)
                    this.ucProgress1.StartUpThreading(); //界面预览
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "上传失败");
            }
        }
        /// <summary>
        /// Sends the full contents of xs_jbxx, xs_ksxx and xx_bj, each as its own XML file, in that
        /// order. If a later upload fails, the earlier ones have already gone. The error is shown
        /// and the flag is cleared, so the next upload tries again.
        /// </summary>
        private void SendStudentInfo()
        {
            try
            {
                string ks_sql = "select * from xs_jbxx";
                string xs_ksxx = "select * from xs_ksxx";

                string bj = "select * from xx_bj";

                uad.UpLoadFile(ks_sql, "xs_jbxx.xml", "\\xs_jbxx");
                uad.UpLoadFile(xs_ksxx, "xs_ksxx.xml", "\\xs_ksxx");
                
                uad.UpLoadFile(bj, "xx_bj.xml", "\\xx_bj");
                IsSendStudentInfo = true;
            }
            catch (Exception er)
            {
                IsSendStudentInfo = false;
                MessageBox.Show(er.ToString());
            }
        }
        /// <summary>
        /// Same three tables and order as SendStudentInfo, but each file is written into a
        /// subfolder of LocalPath.
        /// </summary>
        private void OutportStudentInfo()
        {
            try
            {
                string ks_sql = "select * from xs_jbxx";
                string xs_ksxx = "select * from xs_ksxx";

                string bj = "select * from xx_bj";
                uad.OutportFile(ks_sql, "xs_jbxx.xml", LocalPath + "\\xs_jbxx");
                uad.OutportFile(xs_ksxx, "xs_ksxx.xml", LocalPath + "\\xs_ksxx");
                uad.OutportFile(bj, "xx_bj.xml", LocalPath + "\\xx_bj");
                IsSendStudentInfo = true;
            }
            catch (Exception er)
            {
                IsSendStudentInfo = false;
                MessageBox.Show(er.ToString());
            }
        }
		/// <summary>
		/// 上传考生成绩
		/// </summary>
		private void btnUpKSCJ_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Scores and answer sheets depend on candidate data on the receiving side, so
                // candidates are sent first once per session, to the server or into the folder.
                if (!IsSendStudentInfo)
                {
                    MessageBox.Show("上传成绩数据同时将上传考生信息.", "温馨提示");
                    if (uad.ftp.Connected)
                        SendStudentInfo();
                    else if (LocalPath != string.Empty)
                        OutportStudentInfo();
                }
                // xs_ksxx is sent again alongside the scores even when candidates were sent
                // earlier in this session.
                string cj_cjqd = "select * from cj_cjqd";
                string xs_ksxx = "select * from xs_ksxx";
                if (uad.ftp.Connected)
                {
                    uad.UpLoadFile(cj_cjqd, "cj_cjqd.xml", "cj_cjqd");
                    uad.UpLoadFile(xs_ksxx, "xs_ksxx.xml", "xs_ksxx");
                }
                else if (LocalPath != string.Empty)
                {
                    uad.OutportFile(cj_cjqd, "cj_cjqd.xml", LocalPath + "\\cj_cjqd");
                    uad.OutportFile(xs_ksxx, "xs_ksxx.xml", LocalPath + "\\xs_ksxx");
                }
                // Starts even when neither route applied and nothing was sent.
                this.ucProgress1.StartUpThreading();  //界面预览
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "上传失败");
            }
        }
        /// <summary>
        /// 上传答题答案数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpLoadExamPage_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsSendStudentInfo)
                {
                    MessageBox.Show("上传答卷数据同时将上传考生信息.", "温馨提示");
                    if (uad.ftp.Connected)
                        SendStudentInfo();
                    else if (LocalPath != string.Empty)
                        OutportStudentInfo();
                }
                // Only the first row's XXDM is used as the exam point code. When the query returns
                // no table or no rows, nothing is compressed or sent and no message appears.
                dsExamPointCode = qac.ExamPointCode();
                if (dsExamPointCode.Tables.Count != 0 && dsExamPointCode.Tables[0].Rows.Count != 0)
                {
                    strExamPointCode = dsExamPointCode.Tables[0].Rows[0]["XXDM"].ToString().Trim();
                    // The archive is sent or copied only when Compression returns true.
                    if (uad.Compression(strExamPointCode))
                    {
                        if (uad.ftp.Connected)
                            uad.UpLoadFile();
                        else if (LocalPath != string.Empty)
                        {
                            // Overwrites any archive with the same name already in the chosen
                            // folder.
                            File.Copy(Application.StartupPath + "\\ExamPage" + strExamPointCode + ".rar", LocalPath + "\\ExamPage" + strExamPointCode + ".rar", true);
                        }
                        this.ucProgress1.StartUpThreading(); //界面预览
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "上传失败");
            }
        }

		/// <summary>
		/// Sets button states from the first row of table xxdm: xzks equal to "0" disables the four
		/// download buttons and any other value enables them; scks does the same for the score and
		/// candidate upload buttons. btnUpLoadExamPage is not changed. The method throws if the
		/// table or its first row is absent.
		/// </summary>
		private void IsUpLoadOrDown()
		{
			if(ds_xxdm.Tables["xxdm"].Rows[0]["xzks"].ToString().Trim()=="0")
			{
                this.btnDownKSXX.Enabled = false;
                this.btnDownSJXX.Enabled = false;
                this.btnDownXSXX.Enabled = false;
                this.btnSTK.Enabled = false;
			}
			else
			{
                this.btnDownKSXX.Enabled = true;
                this.btnDownSJXX.Enabled = true;
                this.btnDownXSXX.Enabled = true;
                this.btnSTK.Enabled = true;
			}
			if(ds_xxdm.Tables["xxdm"].Rows[0]["scks"].ToString().Trim()=="0")
			{
                this.btnUpKSCJ.Enabled = false;
                this.btnUpXSXX.Enabled = false;

			}
			else
			{
                this.btnUpKSCJ.Enabled = true;
                this.btnUpXSXX.Enabled = true;

			}
		}

		//ftp连接
		private void btnServerConnection_Click(object sender, System.EventArgs e)
		{
            // Answer sheets are regenerated before the licence check, so this runs even when the
            // check fails.
            btnBegin_Click(null,e);
			// The licence in the application folder is preferred; when it is missing, the same
			// file name in the system directory is used instead.
			string registFile=Application.StartupPath+"\\SunWebExam.licence";
			System.IO.FileInfo fi=new System.IO.FileInfo(registFile);
			if(!fi.Exists)
			{
				registFile=Environment.SystemDirectory+"\\SunWebExam.licence";
			}
			Lorririx.API.Registry.Classes.RegistClass info=new Lorririx.API.Registry.Classes.RegistClass(registFile);
			// The connection dialog opens only when the registration info can be read.
			if(info.ReadRegistInfo()==true)
            {
                FmServerConnection fs = new FmServerConnection();
                DialogResult re = fs.ShowDialog();
                if (re == DialogResult.OK)
                {
                    pictureBox1.Visible = true;
                    this.richTextBox1.Text = "正在连接考试中心...\n";
                    uad.ftp.RemoteHost = fs.txtIP.Text.Trim();
                    // A port that is not a number fails as a connection that cannot be made.
                    int port;
                    if (!int.TryParse(fs.txtPort.Text.Trim(), out port))
                    {
                        this.richTextBox1.Text += "连接失败";
                        MessageBox.Show("与服务器连接失败");
                        return;
                    }
                    uad.ftp.RemotePort = port;
                    uad.ftp.RemotePath = fs.txtPath.Text.Trim();
                    // With neither radio button checked, whatever user and password uad.ftp held
                    // before are kept.
                    if (fs.radioButton1.Checked)  //匿名登录
                    {
                        uad.ftp.RemoteUser = "<FTP_USER>";
                        uad.ftp.RemotePass = "<FTP_PASSWORD>";
                    }
                    else if (fs.radioButton2.Checked)  //实名登录
                    {
                        uad.ftp.RemoteUser = fs.txtUser.Text.Trim();
                        uad.ftp.RemotePass = fs.txtPass.Text.Trim();
                    }

                    // Lets the status text and icon repaint before Connect blocks.
                    Application.DoEvents();
                    try
                    {
                        uad.ftp.Connect();
                    }
                    catch
                    {
                        this.richTextBox1.Text += "连接失败";
                        MessageBox.Show("与服务器连接失败");
                        return;
                    }
                    // If Connect returns without an exception but is not connected, only the
                    // pending status text remains and no buttons change.
                    if (uad.ftp.Connected)
                    {
                        this.richTextBox1.Text += "连接成功！";
                        pictureBox1.Image = imageList1.Images[1];

                        // Saves the IP, port and path exactly as typed (trimmed), not the parsed
                        // port.
                        uad.SaveConnParameter(fs.txtIP.Text.Trim(), fs.txtPort.Text.Trim(), fs.txtPath.Text.Trim());
                        this.btnBrowse.Enabled = false;
                        this.btnServerConnection.Visible = false;
                        this.btnDisCon.Visible = true;
                        // Clearing the folder and disabling Browse makes every handler take the
                        // FTP route while connected.
                        LocalPath = "";
                        try
                        {
                            // A true return counts as the download password already being given.
                            IsPass = uad.ImportXX_KDXXFromXml();
                            uad.ImportKD_MSGFromXml();
                            uad.MsgManage(this.richTextBox1, this.lvMsg);
                            lvServer.Items.Clear();
                            lvServer.Items.Add("考生信息", 0);
                            lvServer.Items.Add("考试信息", 0);
                            lvServer.Items.Add("试卷信息", 0);
                            lvServer.Items.Add("试题库", 0);
                            // All transfer buttons are enabled first; four of them are then passed
                            // to the LoadClass checks, which run after this.
                            this.btnMSG.Enabled = true;
                            this.btnDownXSXX.Enabled = true;
                            this.btnDownKSXX.Enabled = true;
                            this.btnDownSJXX.Enabled = true;
                            this.btnSTK.Enabled = true;
                            this.btnUpKSCJ.Enabled = true;
                            this.btnUpXSXX.Enabled = true;
                            this.btnUpLoadExamPage.Enabled = true;
                            load.IsDownExamPage(this.btnDownSJXX);
                            load.IsUpExamPage(this.btnUpLoadExamPage);
                            load.IsDownStudentInfor(this.btnDownXSXX);
                            load.IsUpStudentInfor(this.btnUpXSXX);
                        }
                        catch (Exception er)
                        {
                            MessageBox.Show(er.Message);
                        }
                    }
                }
            }
            else
            {
                // Shown when the licence cannot be read; no connection is attempted.
                MessageBox.Show("你还没注册不能进行数据的上传下载，请尽快与商家联系注册！");
                return;
            }
		}

		/// <summary>
		/// Every transfer button starts disabled until a server connection or a folder choice
		/// enables some of them.
		/// </summary>
		private void FmSystemFTP_Load(object sender, System.EventArgs e)
		{
            this.btnMSG.Enabled = false;
            this.btnDownXSXX.Enabled = false;
            this.btnDownKSXX.Enabled = false;
            this.btnDownSJXX.Enabled = false;
            this.btnSTK.Enabled = false;
            this.btnUpKSCJ.Enabled = false;
            this.btnUpXSXX.Enabled = false;
            this.btnUpLoadExamPage.Enabled = false;
		}

		//ftp断开连接
		private void btnDisConnect_Click(object sender, System.EventArgs e)
		{
            // When not connected, the form closes without asking; when connected, Cancel leaves it
            // open.
            if (uad.ftp.Connected)
            {
                if (MessageBox.Show("确定要断开连接，并返回到主界面吗?", "",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    try
                    {
                        uad.ftp.DisConnect();
                        this.Close();
                    }
                    finally
                    {
                        this.Close();
                    }
                }
            }
            else
                this.Close();
		}

		//查看消息
		private void miSee_Click(object sender, System.EventArgs e)
		{
            // As used here, the item text is the message id, SubItems[2] is the read flag and
            // SubItems[3] is the body shown in the status box.
            if (this.lvMsg.SelectedItems.Count == 0) return;
            this.richTextBox1.Text = this.lvMsg.SelectedItems[0].SubItems[3].Text.Trim();
            this.lvMsg.SelectedItems[0].SubItems[2].Text = "是";
            // Only the selected message is marked read.
            string strUpdate = "update kd_msg set rd='是' where id=?";
            // The id is passed as an OleDb parameter rather than joined into the SQL text.
            ldb.ExecCommand(strUpdate, new System.Data.OleDb.OleDbParameter[] { new System.Data.OleDb.OleDbParameter("@id", this.lvMsg.SelectedItems[0].Text.Trim()) });
		}

		//删除消息
		private void miDel_Click(object sender, System.EventArgs e)
		{
            if (this.lvMsg.SelectedItems.Count == 0) return;
            long msgId;
            // The item text must parse as a long; otherwise the handler returns without deleting
            // anything, so only a number is joined into the SQL.
            if (!long.TryParse(this.lvMsg.SelectedItems[0].Text.Trim(), out msgId)) return;
            string strDel = "delete from kd_msg where id=" + msgId;
            ldb.ExecCommand(strDel);
            // The row is removed from the list only after the database command has run.
            this.lvMsg.SelectedItems[0].Remove();
		}

		//刷新消息
		private void btnMSG_Click(object sender, EventArgs e)
		{
            // Refreshes the message list only while connected to the server.
            if (uad.ftp.Connected)
                uad.MsgManage(this.richTextBox1, this.lvMsg);
		}

		/// <summary>
		/// Applies the same licence check as the server connection before any folder can be chosen.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			string registFile=Application.StartupPath+"\\SunWebExam.licence";
			System.IO.FileInfo fi=new System.IO.FileInfo(registFile);
			if(!fi.Exists)
			{
				registFile=Environment.SystemDirectory+"\\SunWebExam.licence";
			}
			Lorririx.API.Registry.Classes.RegistClass info=new Lorririx.API.Registry.Classes.RegistClass(registFile);
			if(info.ReadRegistInfo()==true)
			{
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)  //选择保存的目录
                {
                    // Resets first, then enables the three upload buttons, and only then sets the
                    // new LocalPath, because StateReset clears it.
                    this.StateReset();
                    btnUpKSCJ.Enabled = btnUpLoadExamPage.Enabled = btnUpXSXX.Enabled = true;
                    LocalPath = folderBrowserDialog1.SelectedPath;
                    try
                    {
                        IsPass = uad.ImportXX_KDXXFromXml(LocalPath);
                        uad.ImportKD_MSGFromXml(LocalPath);
                        uad.MsgManage(this.richTextBox1, this.lvMsg);
                        // Fills the server list from the folder contents; btnDownXSXX looks for
                        // its item there.
                        uad.ShowCouldDownFiles(this.lvServer, LocalPath);
                        // btnDownSJXX and btnSTK stay disabled from StateReset on the folder
                        // route.
                        this.btnDownXSXX.Enabled = true;
                        this.btnDownKSXX.Enabled = true;
                        load.IsUpExamPage(this.btnUpLoadExamPage);
                        load.IsDownStudentInfor(this.btnDownXSXX);
                        load.IsUpStudentInfor(this.btnUpXSXX);
                        this.richTextBox1.Text = "就绪.";
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show("你还没注册不能进行数据的上传下载，请尽快与商家联系注册！");
                return;
            }
		}

		/// <summary>
		/// 断开网络连接。
		/// </summary>
		private void btnDisCon_Click(object sender, System.EventArgs e)
		{
            // Does nothing when not connected. The finally block restores the connect and browse
            // controls even if DisConnect throws, and the exception still propagates.
            if (uad.ftp.Connected)
            {
                try
                {
                    uad.ftp.DisConnect();
                    this.richTextBox1.Text = "连接已断开！";
                }
                finally
                {
                    this.StateReset();
                    this.btnDisCon.Visible = false;
                    this.btnServerConnection.Visible = true;
                    this.btnBrowse.Enabled = true;
                }
            }
		}

        /// <summary>
        /// 0x112 is WM_SYSCOMMAND; sysCom picks the system command, and the cursor is shown only
        /// while SendMessage runs the modal drag.
        /// </summary>
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            Cursor = currType;
            ReleaseCapture();
            SendMessage(this.Handle, 0x112, sysCom, 0);
            Cursor = Cursors.Default;
        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the move command with the SizeAll cursor, so dragging in this area moves the
            // form.
            formMove_changeSize(0xf012, Cursors.SizeAll);  //移动窗体
        }
        /// <summary>
        /// Also called directly by btnServerConnection_Click with a null sender.
        /// </summary>
        private void btnBegin_Click(object sender, System.EventArgs e)
        {
            AllXmltoEpp();
        }

        /// <summary>
        /// 所有考试的甩平台文件
        /// </summary>
        private void AllXmltoEpp()
        {
            // Picks each distinct ExamID in ks_paper that also appears as a KSH in XS_KSXX, then
            // writes papers exam by exam.
            DataSet ds = new DataSet();
            string sql = "select distinct ExamID from ks_paper where ExamID in (select distinct KSH from XS_KSXX)";
            ldb.Exec4DS(sql, "ks_paper", out ds);
            foreach (DataRow row in ds.Tables["ks_paper"].Rows)
            {
                XmltoEpp(row["ExamID"].ToString());
            }
        }
        /// <summary>
        /// 甩平台文件
        /// </summary>
        private bool XmltoEpp(string ExamID)
        {
            DataSet ds_paper = new DataSet();
            // Keeps only candidates whose ZXZT is not '0', orders rows oldest first by Updatetime,
            // and doubles quotes in ExamID before embedding it. The method returns true in every
            // case.
            string sql = "select * from ks_paper where ExamID='" + ExamID.Replace("'", "''") + "' and ExamneeID in (select distinct ZKZH from XS_KSXX where ZXZT <> '0') order by Updatetime asc ";
            ldb.Exec4DS(sql, "ks_paper", out ds_paper);
            //生成试卷
            foreach (DataRow row in ds_paper.Tables["ks_paper"].Rows)
            {
                // Two rows for the same candidate write to the same path, so the later and newest
                // Updatetime row is the one left on disk.
                WriteEpp(ExamID, row["ExamneeID"].ToString(), row["paper"].ToString(), row["updatetime"].ToString());
            }
            return true;
        }
        /// <summary>
        /// 生成试卷
        /// </summary>
        /// <param name="ExamID">考试编号</param>
        /// <param name="ExamneeID">考生编号</param>
        /// <param name="paper">甩卷内容</param>
        /// <param name="updatetime">操作时间</param>
        private string WriteEpp(string ExamID, string ExamneeID, string paper, string updatetime)
        {
            string savepath = "";
            // Example: ExamID "E1" and ExamneeID "1001" give PaperFolder\E1\1001\Paper_1001.epp1.
            savepath = PaperFolder + ExamID + "\\" + ExamneeID + "\\Paper_" + ExamneeID + ".epp1";
            File.Delete(savepath);
            // The stored paper text is decoded into XML and loaded into the shared document, which
            // crypt.Write then saves to savepath.
            xDoc_Paper.LoadXml(SecurityNs.Security.Decode(paper));
            //存放数据地方
            crypt.Write(ref xDoc_Paper, savepath);
            // Appends one status line per paper in the form exam\candidate|updatetime|生成成功.
            this.richTextBox1.Text += ExamID + "\\" + ExamneeID + "|" + updatetime + "|生成成功 !\n";
            // Returns the input paper text unchanged; XmltoEpp ignores it.
            return paper;
        }
	}
}
