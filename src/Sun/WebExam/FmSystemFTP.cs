/*
 * A Windows form that moves exam data between a local database and either an FTP exam server or a
 * folder the user picks, handing every transfer to the shared UpAndDown instance uad. Connecting
 * to the server or choosing a folder first checks a licence file. It then imports site data and
 * messages, lists what can be fetched and enables the transfer buttons. The two sources exclude
 * each other, because connecting clears LocalPath and disables folder browsing. Each transfer
 * handler takes the server branch when uad.ftp.Connected is true and otherwise uses LocalPath when
 * it is non-empty, then starts the matching progress animation. IsPass and IsSendStudentInfo
 * persist across clicks, and a separate path rebuilds per-examinee paper files from the ks_paper
 * table.
 */
namespace Sun.WebExam
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Data;
	using System.IO;
	using Sun.WebExam;
	using Sun.WebExam.Classes;

	public class FmSystemFTP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Folder chosen in the browse dialog, non-empty only while working from a local folder.
		/// Handlers append a backslash and a file name to it.
		/// </summary>
		private string LocalPath;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnServerConnection;
		private System.Windows.Forms.Button btnDownKSXX;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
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
		private System.ComponentModel.IContainer components;


		/// <summary>
		/// Exam list used by the download handlers is a local DataSet of the same name, which hides
		/// this field inside those methods.
		/// </summary>
		private System.Data.DataSet ds=new DataSet();
		/// <summary>
		/// Read by IsUpLoadOrDown, which expects an xxdm table whose first row carries the xzks and
		/// scks flags.
		/// </summary>
		private System.Data.DataSet ds_xxdm=new DataSet();
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ListView lvServer;
		/// <summary>
		/// Given single buttons after the blanket enable in the connect and browse handlers, so it
		/// can narrow which buttons stay usable.
		/// </summary>
		private LoadClass load=new LoadClass();
		/// <summary>
		/// Reads the downloaded XML files into DataSets and writes each rebuilt paper document to
		/// its .epp path.
		/// </summary>
		private CryptoFile crypt=new CryptoFile();
		/// <summary>
		/// Runs the local database commands: message updates and deletes, and the ks_paper queries
		/// for rebuilding papers.
		/// </summary>
		private LocalDb ldb=new LocalDb();
		private System.Windows.Forms.ImageList ilDirectory;
		private UcProgress ucProgress1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Filled from the XXDM column of the first exam point row, then used in the compressed
		/// archive name.
		/// </summary>
		private string strExamPointCode="";
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Data.DataSet dsExamPointCode=new DataSet();
		/// <summary>
		/// Source of dsExamPointCode in the answer-sheet upload.
		/// </summary>
		private Sun.WebExam.Classes.QueryAnalsClass qac=new QueryAnalsClass();
		#region DLL导出
		
		/// <summary>
		/// Used together with SendMessage in formMove_changeSize to hand a mouse drag to the
		/// system.
		/// </summary>
		[DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
		[DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam); 

		#endregion
		

        /// <summary>
        /// 控制文件上传下载的类
        /// </summary>
		UpAndDown uad = new UpAndDown();
		/// <summary>
		/// Shares its location with btnServerConnection, and only one of the two is visible at a
		/// time.
		/// </summary>
		private System.Windows.Forms.Button btnDisCon;
		private System.Windows.Forms.Button btnBegin;
		/// <summary>
		/// Set true after a successful send or export of student info and false after a failed one.
		/// The score and answer-sheet uploads send student info first only while it is false.
		/// </summary>
		private bool IsSendStudentInfo=false;
		/// <summary>
		/// Becomes true when the password dialog returns OK, or takes the value returned by
		/// ImportXX_KDXXFromXml on connect or browse.
		/// </summary>
		bool IsPass=false;
		/// <summary>
		/// The path ends with a backslash, so WriteEpp can append ExamID directly.
		/// </summary>
		private string PaperFolder=System.Windows.Forms.Application.StartupPath + "\\ExamPage\\";
		/// <summary>
		/// One document reused by WriteEpp for every paper it writes.
		/// </summary>
		private System.Xml.XmlDocument xDoc_Paper=new System.Xml.XmlDocument();

		public FmSystemFTP()
		{
			//
			// Required for Windows Form Designer support
			//
			try
			{
				// Any exception is shown instead of rethrown, so the form can still be created
				// with controls only partly set up.
				InitializeComponent();

			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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
			// Disposing this form always shows the main window again, so every way of closing it
			// returns to FmMain.
			FmMain.TheMain.Visible=true;
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmSystemFTP));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnBegin = new System.Windows.Forms.Button();
			this.btnServerConnection = new System.Windows.Forms.Button();
			this.btnDisCon = new System.Windows.Forms.Button();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ucProgress1 = new UcProgress();
			this.btnUpLoadExamPage = new System.Windows.Forms.Button();
			this.lblTop = new System.Windows.Forms.Label();
			this.lvMsg = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.miSee = new System.Windows.Forms.MenuItem();
			this.miDel = new System.Windows.Forms.MenuItem();
			this.label7 = new System.Windows.Forms.Label();
			this.btnDownXSXX = new System.Windows.Forms.Button();
			this.btnDownKSXX = new System.Windows.Forms.Button();
			this.btnDownSJXX = new System.Windows.Forms.Button();
			this.btnSTK = new System.Windows.Forms.Button();
			this.btnUpXSXX = new System.Windows.Forms.Button();
			this.btnUpKSCJ = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.btnMSG = new System.Windows.Forms.Button();
			this.btnDisConnect = new System.Windows.Forms.Button();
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
			this.label1.Text = "  1、导入考试文件方式";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(16, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(392, 160);
			this.label2.TabIndex = 2;
			this.label2.Text = "  2、导入考试文件(导入文件大约需要2-5分钟，请耐心等待！)";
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
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.btnDownXSXX);
			this.groupBox1.Controls.Add(this.btnDownKSXX);
			this.groupBox1.Controls.Add(this.btnDownSJXX);
			this.groupBox1.Controls.Add(this.btnSTK);
			this.groupBox1.Controls.Add(this.btnUpXSXX);
			this.groupBox1.Controls.Add(this.btnUpKSCJ);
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
			this.btnBegin.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnBegin.Location = new System.Drawing.Point(30, 240);
			this.btnBegin.Name = "btnBegin";
			this.btnBegin.Size = new System.Drawing.Size(88, 27);
			this.btnBegin.TabIndex = 32;
			this.btnBegin.Text = "生成考生答卷";
			this.btnBegin.Visible = false;
			this.btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
			// 
			// btnServerConnection
			// 
			this.btnServerConnection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(238)), ((System.Byte)(238)), ((System.Byte)(238)));
			this.btnServerConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnServerConnection.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnServerConnection.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.btnServerConnection.Location = new System.Drawing.Point(80, 80);
			this.btnServerConnection.Name = "btnServerConnection";
			this.btnServerConnection.Size = new System.Drawing.Size(144, 30);
			this.btnServerConnection.TabIndex = 4;
			this.btnServerConnection.Text = "连接考试服务器";
			this.btnServerConnection.Click += new System.EventHandler(this.btnServerConnection_Click);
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
			this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(238)), ((System.Byte)(238)), ((System.Byte)(238)));
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowse.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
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
			this.ucProgress1.BackColor = System.Drawing.SystemColors.Control;
			this.ucProgress1.Location = new System.Drawing.Point(420, 144);
			this.ucProgress1.Name = "ucProgress1";
			this.ucProgress1.Size = new System.Drawing.Size(76, 130);
			this.ucProgress1.TabIndex = 27;
			// 
			// btnUpLoadExamPage
			// 
			this.btnUpLoadExamPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpLoadExamPage.Image = ((System.Drawing.Image)(resources.GetObject("btnUpLoadExamPage.Image")));
			this.btnUpLoadExamPage.Location = new System.Drawing.Point(318, 240);
			this.btnUpLoadExamPage.Name = "btnUpLoadExamPage";
			this.btnUpLoadExamPage.Size = new System.Drawing.Size(88, 27);
			this.btnUpLoadExamPage.TabIndex = 26;
			this.btnUpLoadExamPage.Visible = false;
			this.btnUpLoadExamPage.Click += new System.EventHandler(this.btnUpLoadExamPage_Click);
			// 
			// lblTop
			// 
			this.lblTop.BackColor = System.Drawing.SystemColors.Control;
			this.lblTop.Location = new System.Drawing.Point(456, 168);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(14, 94);
			this.lblTop.TabIndex = 20;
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
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(31, 216);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(264, 23);
			this.label7.TabIndex = 15;
			this.label7.Text = "导入考生信息、考试成绩、试卷";
			this.label7.Visible = false;
			this.label7.Click += new System.EventHandler(this.label7_Click);
			// 
			// btnDownXSXX
			// 
			this.btnDownXSXX.Location = new System.Drawing.Point(29, 156);
			this.btnDownXSXX.Name = "btnDownXSXX";
			this.btnDownXSXX.Size = new System.Drawing.Size(88, 40);
			this.btnDownXSXX.TabIndex = 11;
			this.btnDownXSXX.Text = "下载考生信息";
			this.btnDownXSXX.Click += new System.EventHandler(this.btnDownXSXX_Click);
			// 
			// btnDownKSXX
			// 
			this.btnDownKSXX.Location = new System.Drawing.Point(125, 156);
			this.btnDownKSXX.Name = "btnDownKSXX";
			this.btnDownKSXX.Size = new System.Drawing.Size(88, 40);
			this.btnDownKSXX.TabIndex = 7;
			this.btnDownKSXX.Text = "下载考试信息";
			this.btnDownKSXX.Click += new System.EventHandler(this.btnDownKSXX_Click);
			// 
			// btnDownSJXX
			// 
			this.btnDownSJXX.Location = new System.Drawing.Point(221, 156);
			this.btnDownSJXX.Name = "btnDownSJXX";
			this.btnDownSJXX.Size = new System.Drawing.Size(88, 40);
			this.btnDownSJXX.TabIndex = 8;
			this.btnDownSJXX.Text = "下载试卷";
			this.btnDownSJXX.Click += new System.EventHandler(this.btnDownSJXX_Click);
			// 
			// btnSTK
			// 
			this.btnSTK.Location = new System.Drawing.Point(317, 156);
			this.btnSTK.Name = "btnSTK";
			this.btnSTK.Size = new System.Drawing.Size(88, 40);
			this.btnSTK.TabIndex = 10;
			this.btnSTK.Text = "下载题库";
			this.btnSTK.Click += new System.EventHandler(this.btnSTK_Click);
			// 
			// btnUpXSXX
			// 
			this.btnUpXSXX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpXSXX.Image = ((System.Drawing.Image)(resources.GetObject("btnUpXSXX.Image")));
			this.btnUpXSXX.Location = new System.Drawing.Point(126, 240);
			this.btnUpXSXX.Name = "btnUpXSXX";
			this.btnUpXSXX.Size = new System.Drawing.Size(88, 27);
			this.btnUpXSXX.TabIndex = 12;
			this.btnUpXSXX.Visible = false;
			this.btnUpXSXX.Click += new System.EventHandler(this.btnUpXSXX_Click);
			// 
			// btnUpKSCJ
			// 
			this.btnUpKSCJ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpKSCJ.Image = ((System.Drawing.Image)(resources.GetObject("btnUpKSCJ.Image")));
			this.btnUpKSCJ.Location = new System.Drawing.Point(222, 240);
			this.btnUpKSCJ.Name = "btnUpKSCJ";
			this.btnUpKSCJ.Size = new System.Drawing.Size(88, 27);
			this.btnUpKSCJ.TabIndex = 13;
			this.btnUpKSCJ.Visible = false;
			this.btnUpKSCJ.Click += new System.EventHandler(this.btnUpKSCJ_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(80, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(328, 23);
			this.label5.TabIndex = 7;
			this.label5.Text = "连接考试中心的服务器，下载考点信息、查看管理考点消息";
			// 
			// btnMSG
			// 
			this.btnMSG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMSG.Image = ((System.Drawing.Image)(resources.GetObject("btnMSG.Image")));
			this.btnMSG.Location = new System.Drawing.Point(416, 39);
			this.btnMSG.Name = "btnMSG";
			this.btnMSG.Size = new System.Drawing.Size(88, 25);
			this.btnMSG.TabIndex = 6;
			this.btnMSG.Visible = false;
			this.btnMSG.Click += new System.EventHandler(this.btnMSG_Click);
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
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btnDisConnect;
			this.ClientSize = new System.Drawing.Size(786, 560);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FmSystemFTP";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 网络连接设置";
			this.Load += new System.EventHandler(this.FmSystemFTP_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// 各按钮初始化状态
        /// </summary>
		private void StateReset()
		{
			// An empty LocalPath means no local folder source; the handlers compare against
			// string.Empty.
			LocalPath="";
			// btnMSG is not touched here, so it keeps whatever state it had.
			this.btnDownKSXX.Enabled = this.btnDownSJXX.Enabled =this.btnDownXSXX.Enabled = this.btnSTK.Enabled = false;
			this.btnUpKSCJ.Enabled = this.btnUpLoadExamPage.Enabled = this.btnUpXSXX.Enabled = false;
		}

        /// <summary>
        /// 下载考生信息的单击事件
        /// </summary>
		private void btnDownXSXX_Click(object sender, System.EventArgs e)
		{
			// Stays true unless some lvServer item, trimmed, reads the student-info label that
			// ShowCouldDownFiles puts there.
			bool boo=true;
			foreach(ListViewItem eachlv in lvServer.Items)
				if(eachlv.Text.Trim()=="考生信息")
				{
					boo=false;
					break;
				}
			if(boo)
			{
				System.Windows.Forms.MessageBox.Show("没有考生信息下载");
				return;
			}
			
			try
			{
				// The download password is asked at most once per form instance. IsPass can also
				// be set by ImportXX_KDXXFromXml when connecting.
				if(!this.IsPass)
				{
					FmDownLoadPass fr=new FmDownLoadPass();
					if(fr.ShowDialog()==DialogResult.OK)
						this.IsPass=true;
				}
				if(this.IsPass)
				{
					//将考试信息写入本地数据库
					this.Cursor=Cursors.WaitCursor;
					// A live server connection wins over a local folder. With neither one, nothing
					// is imported, but the progress display still starts.
					if (uad.ftp.Connected)
					{
						// Student records, their exam entries and the class table are imported in
						// that order. A throw in one skips the rest and goes to the catch below.
						uad.ImportXS_JBXXFromXml();
						uad.ImportXS_KSXXFromXml();
						uad.ImportXX_BJFromXml();
					}
					else if(LocalPath!=string.Empty)
					{
						uad.ImportXS_JBXXFromXml(LocalPath);
						uad.ImportXS_KSXXFromXml(LocalPath);
						uad.ImportXX_BJFromXml(LocalPath);
					}

					// The progress display starts only after the imports return, so it does not
					// track them while they run.
					this.ucProgress1.StartDownThreading();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"下载失败");
				

			}
			finally
			{
				this.Cursor=Cursors.Default;
			}

			
		}

        /// <summary>
        /// 下载考试信息的单击事件
        /// </summary>
		private void btnDownKSXX_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.IsPass)
				{
					FmDownLoadPass fr=new FmDownLoadPass();
					if(fr.ShowDialog()==DialogResult.OK)
						this.IsPass=true;
				}
				if(this.IsPass)
				{

					//将考试信息写入本地数据库
				
					MessageBox.Show("下载考试信息将同时下载相关的试卷信息及试题库","信息提示",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					this.Cursor=Cursors.WaitCursor;
					//生成本地文件夹
					string myPath=System.Windows.Forms.Application.StartupPath+"\\DownLoad\\UniExaminfo";
					if (uad.ftp.Connected)
					{
						//先在本地生成一个文件夹
						if(Directory.Exists(myPath))
							Directory.Delete(myPath,true);
						// Deleting and recreating the folder means no files from an earlier
						// download remain beside the new ones.
						Directory.CreateDirectory(myPath);

						//从本地文件夹下载相关数据
						uad.ImportKS_KSXXFromXml();
						uad.DownLoadXmlFile();

						// Without ks_ksxx.xml, no bank files are requested and only the earlier
						// downloads are kept.
						if(File.Exists(myPath+"\\ks_ksxx.xml"))
						{
							DataSet ds=new DataSet();
							ds=crypt.ReadXml(myPath+"\\ks_ksxx.xml");
							foreach(DataRow dr in ds.Tables[0].Rows)
							{
								// A tkh of "1" maps to the sys bank files, "2" to the user bank
								// files, and any other value to files named after the number. Each
								// exam row asks for both its st_tk and its st_czt file, so rows
								// that share a tkh request the same files again.
								if(dr["tkh"].ToString().Trim()=="1")
								{
									uad.DownLoadFile("st_tk_sys.xml","UniExaminfo");
									uad.DownLoadFile("st_czt_sys.xml","UniExaminfo");
								}
								else if(dr["tkh"].ToString().Trim()=="2")
								{
									uad.DownLoadFile("st_tk_user.xml","UniExaminfo");
									uad.DownLoadFile("st_czt_user.xml","UniExaminfo");
								}
								else
								{
									uad.DownLoadFile("st_tk_"+dr["tkh"].ToString().Trim()+".xml","UniExaminfo");
									uad.DownLoadFile("st_czt_"+dr["tkh"].ToString().Trim()+".xml","UniExaminfo");
								}
					

							}
							// The call without arguments comes only after every exam row has
							// requested its bank files.
							uad.DownLoadFile();
					

						
						}

						
					}

					else if(LocalPath!=string.Empty)
					{
						// The exam list is imported from the folder before its files are copied
						// into the download folder.
						uad.ImportKS_KSXXFromXml(LocalPath);
						// Copying is skipped when the chosen folder is the download folder itself,
						// because File.Copy onto the same path would fail.
						if (LocalPath!=myPath)
						{
							foreach(string path in Directory.GetFiles(LocalPath))
							{
								try
								{
									// Attributes are cleared so read-only files can be
									// overwritten. The target may not exist yet, so any failure
									// here is ignored and the copy still runs.
									File.SetAttributes(path,FileAttributes.Normal);
									File.SetAttributes(myPath+"\\"+Path.GetFileName(path),FileAttributes.Normal);
								}
								catch{}
								File.Copy(path,myPath+"\\"+Path.GetFileName(path),true);
							}
						}
					

					}
					// Decompression runs for both sources, after the files are in the download
					// folder.
					uad.DeCompression();

					this.ucProgress1.StartDownThreading();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"下载失败");
				
			}
			finally
			{
				this.Cursor=Cursors.Default;
			}

			

			

		}

        /// <summary>
        /// 下载试卷的单击事件
        /// </summary>
		private void btnDownSJXX_Click(object sender, System.EventArgs e)
		{
			try
			{
                //下载加密口令对话框
				if(!this.IsPass)
				{
					FmDownLoadPass fr=new FmDownLoadPass();
					if(fr.ShowDialog()==DialogResult.OK)
						this.IsPass=true;
				}
				if(this.IsPass)
				{
					this.Cursor=Cursors.WaitCursor;
					
					// The four paper files are requested by name into UniExaminfo. Nothing here
					// imports or decompresses them.
					uad.DownLoadFile("ks_sj.xml","UniExaminfo");
					uad.DownLoadFile("ks_sjxq.xml","UniExaminfo");
					uad.DownLoadFile("ks_sjcs.xml","UniExaminfo");
					uad.DownLoadFile("ks_sjmb.xml","UniExaminfo");
					ucProgress1.StartDownThreading();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"下载失败");
				
			}
            finally
            {
                this.Cursor = Cursors.Default;
            }
		}

        /// <summary>
        /// 下载题库的单击事件
        /// </summary>
		private void btnSTK_Click(object sender, System.EventArgs e)
		{
			// This is checked outside any try block. Unlike the other download handlers, a failure
			// in the password dialog is not caught here.
			if(!this.IsPass)
			{
				FmDownLoadPass fr=new FmDownLoadPass();
				if(fr.ShowDialog()==DialogResult.OK)
					this.IsPass=true;
			}
			if(this.IsPass)
			{
				this.Cursor=Cursors.WaitCursor;

				try
				{
					uad.DownLoadFile("st_tkxx.xml","UniExaminfo");
					// Bank files are chosen from the exam list left by an earlier exam-info
					// download. Without that file, only st_tkxx.xml is requested.
					if(File.Exists(System.Windows.Forms.Application.StartupPath+"\\DownLoad\\UniExaminfo\\ks_ksxx.xml"))
					{
						DataSet ds=new DataSet();
						// Attributes are cleared before reading. If the file is read-only, other
						// steps that rewrite it could fail.
						File.SetAttributes(System.Windows.Forms.Application.StartupPath+"\\DownLoad\\UniExaminfo\\ks_ksxx.xml",FileAttributes.Normal);
						ds=crypt.ReadXml(System.Windows.Forms.Application.StartupPath+"\\DownLoad\\UniExaminfo\\ks_ksxx.xml");
						foreach(DataRow dr in ds.Tables[0].Rows)
						{
							if(dr["tkh"].ToString().Trim()=="1")
							{
								uad.DownLoadFile("st_tk_sys.xml","UniExaminfo");
								uad.DownLoadFile("st_czt_sys.xml","UniExaminfo");
							}
							else if(dr["tkh"].ToString().Trim()=="2")
							{
								uad.DownLoadFile("st_tk_user.xml","UniExaminfo");
								uad.DownLoadFile("st_czt_user.xml","UniExaminfo");
							}
							else
							{
								uad.DownLoadFile("st_tk_"+dr["tkh"].ToString().Trim()+".xml","UniExaminfo");
								uad.DownLoadFile("st_czt_"+dr["tkh"].ToString().Trim()+".xml","UniExaminfo");
							}
						

						}
						uad.DownLoadFile();
						// Decompression runs here only when ks_ksxx.xml exists.
						uad.DeCompression();
						
					}
					ucProgress1.StartDownThreading();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message,"下载失败");

				}

				// This is not in a finally block, but the catch above swallows every exception, so
				// the cursor is still reset.
				this.Cursor=Cursors.Default;
			}

		}

		private void btnUpXSXX_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no connection and no folder, neither method runs and IsSendStudentInfo
				// keeps its earlier value.
				if (uad.ftp.Connected)
					SendStudentInfo();
				else if(LocalPath!=string.Empty)
					OutportStudentInfo();


				// Progress starts only when the send or export set IsSendStudentInfo. The send
				// methods show their own error messages.
				if(this.IsSendStudentInfo)
					ucProgress1.StartUpThreading();
		
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"上传失败");
			}
		}

		/// <summary>
		/// Each UpLoadFile call gets a query over a local table, the XML file name to write and a
		/// target name. A failure in any of the three skips the rest.
		/// </summary>
		private void SendStudentInfo()
		{
			try
			{
				string sql_jbxx="select * from xs_jbxx";
				string sql_ksxx="select * from xs_ksxx";
				string sql_bj="select * from xx_bj";

				uad.UpLoadFile(sql_jbxx,"xs_jbxx.xml","Place_jbxx");	
				uad.UpLoadFile(sql_ksxx,"xs_ksxx.xml","Place_ksxx");
				uad.UpLoadFile(sql_bj,"xx_bj.xml","Place_bj");

				this.IsSendStudentInfo=true;
			}
			catch(Exception ex)
			{
				this.IsSendStudentInfo=false;
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}

		}

		/// <summary>
		/// Same three tables as SendStudentInfo, but each file goes under LocalPath, for example
		/// LocalPath\xs_jbxx for the student records.
		/// </summary>
		private void OutportStudentInfo()
		{
			try
			{
				string sql_jbxx="select * from xs_jbxx";
				string sql_ksxx="select * from xs_ksxx";
				string sql_bj="select * from xx_bj";

				uad.OutportFile(sql_jbxx,"xs_jbxx.xml",LocalPath+"\\xs_jbxx");	
				uad.OutportFile(sql_ksxx,"xs_ksxx.xml",LocalPath+"\\xs_ksxx");
				uad.OutportFile(sql_bj,"xx_bj.xml",LocalPath+"\\xx_bj");

				this.IsSendStudentInfo=true;
			}
			catch(Exception ex)
			{
				this.IsSendStudentInfo=false;
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		private void btnUpKSCJ_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Student info goes first, at most once per form instance, before scores are sent.
				if(!this.IsSendStudentInfo)
				{
					// The notice is shown even when neither source is active. In that case nothing
					// is sent and the flag stays false.
					System.Windows.Forms.MessageBox.Show("上传成绩数据同时将上传考生信息.","温馨提示");
					if (uad.ftp.Connected)
						this.SendStudentInfo();
					else if(LocalPath!=string.Empty)
						this.OutportStudentInfo();
				}
				// Score rows are sent together with xs_ksxx again, even when student info was
				// already sent.
				string sql_cjqd="select * from cj_cjqd";
				string sql_ksxx="select * from xs_ksxx";
				if (uad.ftp.Connected)
				{
					uad.UpLoadFile(sql_cjqd,"cj_cjqd.xml","Place_cjqd");
					uad.UpLoadFile(sql_ksxx,"xs_ksxx.xml","Place_ksxx");				
				}

				else if (LocalPath!=string.Empty)
				{
					uad.OutportFile(sql_cjqd,"cj_cjqd.xml",LocalPath+"\\cj_cjqd");
					uad.OutportFile(sql_ksxx,"xs_ksxx.xml",LocalPath+"\\xs_ksxx");
				}

				// The progress animation starts whether or not either branch ran.
				ucProgress1.StartUpThreading();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"上传失败");
			}
		}

		private void btnUpLoadExamPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.IsSendStudentInfo)
				{
					System.Windows.Forms.MessageBox.Show("上传答卷数据同时将上传考生信息.","温馨提示");
					if (uad.ftp.Connected)
						this.SendStudentInfo();
					else if(LocalPath!=string.Empty)
						this.OutportStudentInfo();
				}

                // Looked up fresh on each click, so a changed exam point code is picked up.
                dsExamPointCode = qac.ExamPointCode();
                // The exam point code comes from the first row only. With no table or no rows,
                // nothing is compressed or uploaded and no message is shown.
                if (dsExamPointCode.Tables.Count != 0 && dsExamPointCode.Tables[0].Rows.Count != 0)
                {
                    strExamPointCode = dsExamPointCode.Tables[0].Rows[0]["XXDM"].ToString().Trim();

                    //压缩文件
                    if (uad.Compression(strExamPointCode))
                    {
                        if (uad.ftp.Connected)
                            uad.UpLoadFile();
                        else if (LocalPath != string.Empty)
                            File.Copy(System.Windows.Forms.Application.StartupPath + "\\ExamPage" + strExamPointCode + ".rar",
                                LocalPath + "\\ExamPage" + strExamPointCode + ".rar", true);

                        // Runs only when Compression returns true. A false return ends the handler
                        // silently.
                        ucProgress1.StartUpThreading();
                    }
                }
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"上传失败");
			}
		}

		/// <summary>
		/// Reads ds_xxdm directly, so that table must be filled before this is called.
		/// </summary>
		private void IsUpLoadOrDown()//不让学校上传下载
		{
			// An xzks of "0" turns the four download buttons off and an scks of "0" turns the two
			// upload buttons off; any other value turns them on. A missing xxdm table or an empty
			// one throws here.
			if(ds_xxdm.Tables["xxdm"].Rows[0]["xzks"].ToString().Trim()=="0")
			{

				this.btnDownKSXX.Enabled=false;
				this.btnDownSJXX.Enabled=false;
				this.btnDownXSXX.Enabled=false;
				this.btnSTK.Enabled=false;
			}
			else
			{
				this.btnDownKSXX.Enabled=true;
				this.btnDownSJXX.Enabled=true;
				this.btnDownXSXX.Enabled=true;
				this.btnSTK.Enabled=true;

			}

			if(ds_xxdm.Tables["xxdm"].Rows[0]["scks"].ToString().Trim()=="0")
			{
				this.btnUpKSCJ.Enabled=false;
				this.btnUpXSXX.Enabled=false;				
			}
			else
			{
				this.btnUpKSCJ.Enabled=true;
				this.btnUpXSXX.Enabled=true;
			}
		}

        /// <summary>
        /// 服务器连接按钮的单击事件
        /// </summary>
		private void btnServerConnection_Click(object sender, System.EventArgs e)
		{
			// The licence file name is fixed, and ReadRegistInfo below decides whether any
			// transfer may start.
			string licencepath=System.Windows.Forms.Application.StartupPath+"\\SunWebExam.licence";
			FileInfo info= new FileInfo(licencepath);
			// The licence file is looked for beside the executable first, then in the system
			// directory.
			if(!info.Exists)
				licencepath=System.Environment.SystemDirectory+"\\SunWebExam.licence";

			Lorririx.API.Registry.Classes.RegistClass regist=new Lorririx.API.Registry.Classes.RegistClass(licencepath);

			if(regist.ReadRegistInfo())
			{
				// Every connection parameter comes from this dialog's fields, and the steps below
				// run only when it returns OK.
				FmServerConnection myserver=new FmServerConnection();
				if (myserver.ShowDialog()==DialogResult.OK)
				{
                    //载入图片
					this.pictureBox1.Visible=true;

					this.richTextBox1.Text="正在连接考试中心...\n";
					//获得服务器的连接参数
					this.uad.ftp.RemoteHost=myserver.txtIP.Text.Trim();
					// A port that is not a number fails as a connection that cannot be made.
					int port;
					if(!int.TryParse(myserver.txtPort.Text.Trim(),out port))
					{
						this.richTextBox1.Text+="连接失败";
						MessageBox.Show("与服务器连接失败");
						return;
					}
					this.uad.ftp.RemotePort=port;
					this.uad.ftp.RemotePath=myserver.txtPath.Text.Trim();

					//Anonymous
					if(myserver.radioButton1.Checked)
					{
	
						// The anonymous option uses fixed credentials. If neither radio button is
						// checked, the user and password keep their earlier values.
						this.uad.ftp.RemoteUser="<ftp-user>";
						this.uad.ftp.RemotePass="<ftp-password>";
					}
					//NoAnonymous
					else if(myserver.radioButton2.Checked)
					{
						this.uad.ftp.RemoteUser=myserver.txtUser.Text.Trim();
						this.uad.ftp.RemotePass=myserver.txtPass.Text.Trim();
					}
					// Lets pending UI messages, such as the status text just set, be processed
					// before Connect runs.
					System.Windows.Forms.Application.DoEvents();
					//建立连接
					try
					{
						// On a failed connect the method returns before any button state changes.
						this.uad.ftp.Connect();
					}
					catch
					{
						this.richTextBox1.Text+="连接失败";
						MessageBox.Show("与服务器连接失败");
						return;
					}	
					


					if (uad.ftp.Connected)
					{							
						richTextBox1.Text+="连接成功！";
						//将连接参数写入本地数据库保存起来
						this.pictureBox1.Image=this.imageList1.Images[1];
						// The raw port text is saved, which already parsed as an integer above.
						uad.SaveConnParameter(myserver.txtIP.Text.Trim(),myserver.txtPort.Text.Trim(),myserver.txtPath.Text.Trim()
						);

                	    // Once connected, the local folder option is disabled and LocalPath is
                	    // cleared, so all later handlers take the server branch.
                	    this.btnBrowse.Enabled = false;
                        //设置连接服务器按钮不可用
                        this.btnServerConnection.Visible = false;
                        this.btnDisCon.Visible = true;


                        //连接服务器后不能再本地连接
                        this.LocalPath = "";
						//检查基本信息是否存在再进行下载信息
						try
						{
							// Site data is imported first. Its return value replaces IsPass, so a
							// false result makes the next download ask for the password again.
							IsPass=uad.ImportXX_KDXXFromXml();
							uad.ImportKD_MSGFromXml();
							// Fills the status box and the message list from the messages just
							// imported.
							uad.MsgManage(richTextBox1,lvMsg);
							uad.ShowCouldDownFiles(lvServer);
							btnMSG.Enabled=true;
							btnDownXSXX.Enabled=true;
							btnDownKSXX.Enabled=true;
							btnDownSJXX.Enabled=true;
							btnSTK.Enabled=true;
							btnUpKSCJ.Enabled=true;
							btnUpXSXX.Enabled=true;
							btnUpLoadExamPage.Enabled=true;

							// These calls run after the blanket enable above, so they can only
							// narrow which buttons stay usable. Moving them earlier would let the
							// blanket enable override them.
							load.IsDownExamPage(this.btnDownSJXX);
							load.IsUpExamPage(this.btnUpLoadExamPage);
							load.IsDownStudentInfor(this.btnDownXSXX);
							load.IsUpStudentInfor(this.btnUpXSXX);
						}
						catch(Exception ex)
						{
	
							MessageBox.Show(ex.Message);

						}
					}
				}
			}
			else
				System.Windows.Forms.MessageBox.Show("你还没注册不能进行数据的上传下载，请尽快与商家联系注册！");
		}

		/// <summary>
		/// All transfer and message buttons start disabled until the server connect or folder
		/// browse handler enables them.
		/// </summary>
		private void FmSystemFTP_Load(object sender, System.EventArgs e)
		{
			this.btnMSG.Enabled = false;
			this.btnDownXSXX.Enabled =false;
			this.btnDownKSXX.Enabled = false;
			this.btnDownSJXX.Enabled = false;
			this.btnSTK.Enabled = false;
			this.btnUpKSCJ.Enabled = false;
			this.btnUpXSXX.Enabled = false;
			this.btnUpLoadExamPage.Enabled = false;
		}

		/// <summary>
		/// This is also the form's CancelButton, so pressing Escape runs this handler too.
		/// </summary>
		private void btnDisConnect_Click(object sender, System.EventArgs e)
		{
			if(uad.ftp.Connected)
			{
				//断开连接并断开网络
				if (System.Windows.Forms.MessageBox.Show("确定要断开连接，并返回到主界面吗?","",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK)
				{
					try
					{
						// Close is also called in finally, so the form closes even if DisConnect
						// throws.
						uad.ftp.DisConnect();
						// When the user cancels the question, the form stays open and still
						// connected.
						this.Close();
					}
					finally
					{
						this.Close();
					}					
				}				
			}
			else
			{
				this.Close();
			}
		}

		/// <summary>
		/// Does nothing without a selection and acts only on the first selected item.
		/// </summary>
		private void miSee_Click(object sender, System.EventArgs e)
		{
			if(this.lvMsg.SelectedItems.Count==0)
				return;
			// In the message list, sub-item 3 holds the message text and sub-item 2 the read flag.
			this.richTextBox1.Text=this.lvMsg.SelectedItems[0].SubItems[3].Text.Trim();
			this.lvMsg.SelectedItems[0].SubItems[2].Text="是";
			string strsql="update kd_msg set rd='是' where id=?";
			// The id is passed as a parameter, while the read flag is a literal in the statement.
			ldb.ExecCommand(strsql,new System.Data.OleDb.OleDbParameter[]{new System.Data.OleDb.OleDbParameter("@id",this.lvMsg.SelectedItems[0].Text.Trim())});
		}

		/// <summary>
		/// The database row is deleted before the list item is removed. If ExecCommand throws, the
		/// item stays in the list.
		/// </summary>
		private void miDel_Click(object sender, System.EventArgs e)
		{
			if(this.lvMsg.SelectedItems.Count==0)
				return;
			// The row id is taken from the first column text of the selected item.
			string strsql="delete from kd_msg where id="+this.lvMsg.SelectedItems[0].Text.Trim();
			ldb.ExecCommand(strsql);
			this.lvMsg.SelectedItems[0].Remove();
		}

		/// <summary>
		/// Reloads the message display from uad. Without a connection, the click does nothing.
		/// </summary>
		private void btnMSG_Click(object sender, System.EventArgs e)
		{
			if (uad.ftp.Connected)
				uad.MsgManage(this.richTextBox1,this.lvMsg);
	
		}

		/// <summary>
		/// Uses the same licence lookup as the server connection before allowing a local folder.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			string licencepath=System.Windows.Forms.Application.StartupPath+"\\SunWebExam.licence";
			FileInfo info=new FileInfo(licencepath);
			if(!info.Exists)
				licencepath=System.Environment.SystemDirectory+"\\SunWebExam.licence";
			Lorririx.API.Registry.Classes.RegistClass regist=new Lorririx.API.Registry.Classes.RegistClass(licencepath);
			if(regist.ReadRegistInfo())
			{
				//本地文件夹下载
				//弹出本地文件夹窗口

				if(this.folderBrowserDialog1.ShowDialog()==DialogResult.OK)
				{
					// StateReset clears LocalPath and disables every button. The upload buttons
					// and the new path are set only after that, so the order matters.
					this.StateReset();
					this.btnUpKSCJ.Enabled = this.btnUpLoadExamPage.Enabled = this.btnUpXSXX.Enabled = true;
					this.LocalPath=folderBrowserDialog1.SelectedPath;
					try
					{
						// Same import order as the server path, with each call reading from the
						// chosen folder instead.
						IsPass=uad.ImportXX_KDXXFromXml(LocalPath);
						uad.ImportKD_MSGFromXml(LocalPath);
						uad.MsgManage(richTextBox1,lvMsg);
						uad.ShowCouldDownFiles(lvServer,LocalPath);
				
						// btnDownSJXX and btnSTK are not enabled again here, so paper and bank
						// downloads stay off in folder mode.
						this.btnDownXSXX.Enabled = true;
						this.btnDownKSXX.Enabled = true;

						load.IsUpExamPage(this.btnUpLoadExamPage);
						load.IsDownStudentInfor(this.btnDownXSXX);
						load.IsUpStudentInfor(this.btnUpXSXX);
						// The ready text replaces whatever MsgManage wrote into the status box.
						this.richTextBox1.Text="就绪."; 
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
			}
			else
				System.Windows.Forms.MessageBox.Show("你还没注册不能进行数据的上传下载，请尽快与商家联系注册！");
			

		}

		/// <summary>
		/// Does nothing when not connected. When connected, the finally block restores the initial
		/// button state even if DisConnect throws.
		/// </summary>
		private void btnDisCon_Click(object sender, System.EventArgs e)
		{
			if(uad.ftp.Connected)
			{
				try
				{
					this.uad.ftp.DisConnect();
					this.richTextBox1.Text="连接已断开！";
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
		/// sysCom is passed as the message's wParam to the form's own handle, and the cursor is
		/// reset once SendMessage returns.
		/// </summary>
		private void formMove_changeSize(int sysCom, Cursor currType)
		{
			// Release Mouse   
            this.Cursor = currType;
			// Mouse capture has to be released first, or the system move loop started by the
			// message cannot take the mouse.
			ReleaseCapture(); 
			//Send System Action Command   
			SendMessage(this.Handle,0x112,sysCom,0); 

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Starts a drag of the window with the size-all cursor.
		/// </summary>
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.formMove_changeSize(0xF012, Cursors.SizeAll);					// move size	

		}

		#region 事件
        /// <summary>
        /// 生成考生试卷文件
        /// </summary>
        private void btnBegin_Click(object sender, EventArgs e)
        {
            // Rebuilds every paper file at once and appends one status line per file to
            // richTextBox1.
            AllXmltoEpp();
        }
        /// <summary>
        /// 全部强制生成xml试卷
        /// </summary>
        private void AllXmltoEpp()
        { 
            // Collects the exam IDs and calls XmltoEpp once per ID.
            DataSet ds=new DataSet();
            // Only exams that still have candidates in XS_KSXX are rebuilt.
            string strsql="select distinct ExamID from ks_paper " +
                "where ExamID in (select distinct KSH from XS_KSXX)";
            ldb.Exec4DS(strsql,"ks_paper",out ds);
            // Any exception from XmltoEpp or WriteEpp is not caught here, so it stops the
            // remaining exams.
            foreach(DataRow myrow in ds.Tables["ks_paper"].Rows)
            {
                XmltoEpp(myrow["ExamID"].ToString());
            }
        }
        /// <summary>
        /// 按考试编号从数据库读取考生试卷写入硬盘文件夹中的EPP文件
        /// </summary>
        /// <param name="ExamID"></param>
        /// <returns></returns>
        private bool XmltoEpp(string ExamID)
        {
            // Fetches one exam's papers and writes each through WriteEpp.
            DataSet ds=new DataSet();
            // Only candidates whose ZXZT is not '0' are included, oldest update first. Single
            // quotes in ExamID are doubled so the literal stays intact.
            string strsql="select * from ks_paper where ExamID='"+ExamID.Replace("'","''")+"' and ExamneeID in " +
                "(select distinct ZKZH from XS_KSXX where ZXZT <> '0') order by Updatetime asc ";
            ldb.Exec4DS(strsql,"ks_paper",out ds);
            foreach(DataRow myrow in ds.Tables["ks_paper"].Rows)
            {
                WriteEpp(ExamID,myrow["ExamneeID"].ToString(),myrow["paper"].ToString(),myrow["updatetime"].ToString());
            }
            // Returns true whenever the loop finishes; failures surface only as exceptions.
            return true;
        }
        /// <summary>
        /// 写入一个考试一个考生的试卷XML文件至本地硬盘
        /// </summary>
        /// <param name="ExamID">考试ID==文件夹名</param>
        /// <param name="ExamneeID">考生ID</param>
        /// <param name="paper"></param>
        /// <param name="updatetime"></param>
        /// <returns></returns>
        private string WriteEpp(string ExamID,string ExamneeID,string paper,string updatetime)
        {
            // Builds the target path from PaperFolder, the exam ID and the examinee ID, loads the
            // stored paper text and writes it out through crypt.
            string path="";
            // For ExamID E1 and examinee 07 this gives ExamPage\E1\07\Paper_07.epp under the
            // startup folder.
            path=PaperFolder+ExamID+"\\"+ExamneeID+"\\Paper_"+ExamneeID+".epp";
            // One shared XmlDocument is reused for every paper. LoadXml replaces its contents, and
            // a malformed paper throws and stops the loop in XmltoEpp.
            xDoc_Paper.LoadXml(paper);
            crypt.Write(ref xDoc_Paper,path);
            richTextBox1.Text+=ExamID+"\\"+ExamneeID+"\\Paper_"+ExamneeID+".epp|"+updatetime+" !\n";
            // The paper text is returned unchanged from the argument.
            return paper;
        }
        #endregion
		private void label7_Click(object sender, System.EventArgs e)
		{
		
		}

		

	}
}
