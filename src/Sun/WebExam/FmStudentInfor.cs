/*
 * Maintains this site's candidate list. The grid shows the XS_KSXX table from StudentClass through
 * a read-only DataView. The input box below either adds a candidate or edits the one selected in
 * the grid. Every write goes straight to the local database through StudentClass or LocalDb and is
 * followed by a rebind, because the grid and the duplicate checks read only the cached ds. The
 * same cache drives Excel export, batch photo import and batch category setting. Closing the form
 * disposes it, and Dispose makes the main window visible again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace Sun.WebExam
{
	/// <summary>
	/// FmStudentInfor 的摘要说明。
	/// </summary>
	public class FmStudentInfor : System.Windows.Forms.Form
	{
		#region 系统变量
		/// <summary>
		/// Supplies the candidate table and stores exam numbers, photos and deletions.
		/// </summary>
		private StudentClass student=new StudentClass();
		/// <summary>
		/// The local database used by the direct SQL in this form. The Excel import creates its own
		/// LocalDb for each command instead.
		/// </summary>
		private Sun.WebExam.Classes.LocalDb ldb=new Sun.WebExam.Classes.LocalDb();
		/// <summary>
		/// Null until the first DataBind. Handlers that read dv rely on the load handler having
		/// bound the grid.
		/// </summary>
		private DataView dv=null;
		/// <summary>
		/// A reader field filled by LoadPhotoshop through ExecQuery and kept between calls.
		/// </summary>
		private OleDbDataReader dr=null;
		/// <summary>
		/// Used once at load to set which editing buttons are available.
		/// </summary>
		private LoadClass load=new LoadClass();

		// DataSet
		System.Data.DataSet ds=new DataSet();//考生信息dataset
		System.Data.DataSet ds_xxdm=new DataSet();//学校信息（考点）dataset
		System.Data.DataSet ds_bjmc=new DataSet();//考试班级名称dataset
		System.Data.DataSet ds_bj=new DataSet();//考试班级xs_bj dataset
		System.Data.DataSet ds_kd=new DataSet();//考点dataset
		System.Data.DataSet ds_no=new DataSet();//考生准考证号dataset
		System.Data.DataSet ds_xml=new DataSet();//考试设置dataset

		/// <summary>
		/// Passed to every ordinary rebind. Nothing assigns it, so those rebinds show all
		/// candidates, while searches pass their own filter instead.
		/// </summary>
		string rowfilter="";//查询条件
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.RadioButton rbAdd;

		private System.Windows.Forms.RadioButton rbUpdate;
		private System.Windows.Forms.PictureBox pbZP;
		private System.Windows.Forms.TextBox txtXM;
		private System.Windows.Forms.TextBox txtXJH;

		private System.Windows.Forms.ComboBox cbbXB;
		private System.Windows.Forms.ComboBox cbbBJ;
		private System.Windows.Forms.Button btnOutput;
		private System.Windows.Forms.Button btnUpdatePic;
		private System.Windows.Forms.Button btnInput;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.DataGrid dgKSXX;

		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private Label lblMessage;
		private OpenFileDialog ofdLoadPhoto;

		private OpenFileDialog ofdInput;
		private SaveFileDialog ofdOutput;
		private Label lblMsg;
		private ProgressBar pbProgress;
		private Panel panProgress;
		private ProgressBar pbProgressAll;
		private Label label1;
		private TextBox txtKD;
		private Button btnFind;
		private Button btnPrint;
		private LinkLabel linkLabelClass;
		private Panel panel1;
		private GroupBox groupBox1;
		private Button btnPlay;
		private SaveFileDialog saveFileDialog1;
		private ToolTip toolTip1;
		private ImageList imageList1;
		private IContainer components;
		private Panel panel3;
		private Label label2;
		private TextBox txtExamNo;
		private DataGridTextBoxColumn dataGridTextBoxColumn2;
		private Label label9;
		private PictureBox picHelp;
		private Button btnGroup;
		private Button btnPhoto;
		private FolderBrowserDialog folderBrowserDialog1;
		private LinkLabel linkLabel1;
		
		#endregion
		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Win32 imports used by formMove_changeSize to release the mouse capture and send a
		/// command code to this window.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg,
			int wParm, int lParam);
		/// <summary>
		///  构造函数
		/// </summary>
		public FmStudentInfor()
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
			// Components are disposed only on an explicit dispose. The main window is made visible
			// on both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Closing this screen always brings the main window back into view.
			FmMain.TheMain.Visible=true;
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The grid fills the middle, the input group is docked at the bottom, and
		/// panProgress sits hidden over the grid until an import or export shows it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmStudentInfor));
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.btnPhoto = new System.Windows.Forms.Button();
			this.btnGroup = new System.Windows.Forms.Button();
			this.txtExamNo = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnPlay = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.txtXM = new System.Windows.Forms.TextBox();
			this.txtKD = new System.Windows.Forms.TextBox();
			this.btnUpdatePic = new System.Windows.Forms.Button();
			this.cbbXB = new System.Windows.Forms.ComboBox();
			this.linkLabelClass = new System.Windows.Forms.LinkLabel();
			this.label13 = new System.Windows.Forms.Label();
			this.pbZP = new System.Windows.Forms.PictureBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnInput = new System.Windows.Forms.Button();
			this.btnFind = new System.Windows.Forms.Button();
			this.txtXJH = new System.Windows.Forms.TextBox();
			this.cbbBJ = new System.Windows.Forms.ComboBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnOutput = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.rbUpdate = new System.Windows.Forms.RadioButton();
			this.rbAdd = new System.Windows.Forms.RadioButton();
			this.dgKSXX = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ofdLoadPhoto = new System.Windows.Forms.OpenFileDialog();
			this.ofdInput = new System.Windows.Forms.OpenFileDialog();
			this.ofdOutput = new System.Windows.Forms.SaveFileDialog();
			this.panProgress = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pbProgressAll = new System.Windows.Forms.ProgressBar();
			this.lblMsg = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.picHelp = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.panel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgKSXX)).BeginInit();
			this.panProgress.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 584);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(792, 16);
			this.statusBar1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 432);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(792, 152);
			this.panel2.TabIndex = 5;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox1.Controls.Add(this.linkLabel1);
			this.groupBox1.Controls.Add(this.btnPhoto);
			this.groupBox1.Controls.Add(this.btnGroup);
			this.groupBox1.Controls.Add(this.txtExamNo);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnPlay);
			this.groupBox1.Controls.Add(this.txtXM);
			this.groupBox1.Controls.Add(this.txtKD);
			this.groupBox1.Controls.Add(this.btnUpdatePic);
			this.groupBox1.Controls.Add(this.cbbXB);
			this.groupBox1.Controls.Add(this.linkLabelClass);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.pbZP);
			this.groupBox1.Controls.Add(this.lblMessage);
			this.groupBox1.Controls.Add(this.btnInput);
			this.groupBox1.Controls.Add(this.btnFind);
			this.groupBox1.Controls.Add(this.txtXJH);
			this.groupBox1.Controls.Add(this.cbbBJ);
			this.groupBox1.Controls.Add(this.btnDelete);
			this.groupBox1.Controls.Add(this.btnPrint);
			this.groupBox1.Controls.Add(this.btnSave);
			this.groupBox1.Controls.Add(this.btnExit);
			this.groupBox1.Controls.Add(this.btnOutput);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.rbUpdate);
			this.groupBox1.Controls.Add(this.rbAdd);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(792, 152);
			this.groupBox1.TabIndex = 36;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "信息录入";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(456, 32);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(144, 23);
			this.linkLabel1.TabIndex = 41;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "从学籍系统获取学生数据";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// btnPhoto
			// 
			this.btnPhoto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPhoto.Image = ((System.Drawing.Image)(resources.GetObject("btnPhoto.Image")));
			this.btnPhoto.Location = new System.Drawing.Point(448, 112);
			this.btnPhoto.Name = "btnPhoto";
			this.btnPhoto.Size = new System.Drawing.Size(70, 26);
			this.btnPhoto.TabIndex = 40;
			this.btnPhoto.Click += new System.EventHandler(this.btnPhoto_Click);
			// 
			// btnGroup
			// 
			this.btnGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnGroup.Image = ((System.Drawing.Image)(resources.GetObject("btnGroup.Image")));
			this.btnGroup.Location = new System.Drawing.Point(232, 112);
			this.btnGroup.Name = "btnGroup";
			this.btnGroup.Size = new System.Drawing.Size(70, 26);
			this.btnGroup.TabIndex = 39;
			this.btnGroup.Click += new System.EventHandler(this.btnGroup_Click);
			// 
			// txtExamNo
			// 
			this.txtExamNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtExamNo.Location = new System.Drawing.Point(560, 72);
			this.txtExamNo.MaxLength = 20;
			this.txtExamNo.Name = "txtExamNo";
			this.txtExamNo.Size = new System.Drawing.Size(88, 21);
			this.txtExamNo.TabIndex = 38;
			this.txtExamNo.Text = "";
			this.txtExamNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExamNo_KeyPress);
			this.txtExamNo.TextChanged += new System.EventHandler(this.txtExamNo_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(488, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 37;
			this.label2.Text = "准考证号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPlay
			// 
			this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPlay.ImageIndex = 2;
			this.btnPlay.ImageList = this.imageList1;
			this.btnPlay.Location = new System.Drawing.Point(654, 16);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Size = new System.Drawing.Size(24, 23);
			this.btnPlay.TabIndex = 36;
			this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			this.btnPlay.MouseHover += new System.EventHandler(this.btnPlay_MouseHover);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// txtXM
			// 
			this.txtXM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtXM.Location = new System.Drawing.Point(192, 72);
			this.txtXM.MaxLength = 30;
			this.txtXM.Name = "txtXM";
			this.txtXM.Size = new System.Drawing.Size(72, 21);
			this.txtXM.TabIndex = 9;
			this.txtXM.Text = "";
			// 
			// txtKD
			// 
			this.txtKD.BackColor = System.Drawing.Color.White;
			this.txtKD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtKD.ForeColor = System.Drawing.Color.Red;
			this.txtKD.Location = new System.Drawing.Point(312, 32);
			this.txtKD.MaxLength = 12;
			this.txtKD.Name = "txtKD";
			this.txtKD.ReadOnly = true;
			this.txtKD.Size = new System.Drawing.Size(24, 21);
			this.txtKD.TabIndex = 32;
			this.txtKD.Text = "";
			this.txtKD.Visible = false;
			// 
			// btnUpdatePic
			// 
			this.btnUpdatePic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdatePic.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnUpdatePic.ImageIndex = 1;
			this.btnUpdatePic.ImageList = this.imageList1;
			this.btnUpdatePic.Location = new System.Drawing.Point(654, 48);
			this.btnUpdatePic.Name = "btnUpdatePic";
			this.btnUpdatePic.Size = new System.Drawing.Size(24, 24);
			this.btnUpdatePic.TabIndex = 19;
			this.btnUpdatePic.Click += new System.EventHandler(this.btnUpdatePic_Click);
			this.btnUpdatePic.MouseHover += new System.EventHandler(this.btnUpdatePic_MouseHover);
			// 
			// cbbXB
			// 
			this.cbbXB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbXB.Items.AddRange(new object[] {
														"男",
														"女"});
			this.cbbXB.Location = new System.Drawing.Point(312, 72);
			this.cbbXB.Name = "cbbXB";
			this.cbbXB.Size = new System.Drawing.Size(56, 20);
			this.cbbXB.TabIndex = 11;
			// 
			// linkLabelClass
			// 
			this.linkLabelClass.Location = new System.Drawing.Point(368, 72);
			this.linkLabelClass.Name = "linkLabelClass";
			this.linkLabelClass.Size = new System.Drawing.Size(48, 23);
			this.linkLabelClass.TabIndex = 35;
			this.linkLabelClass.TabStop = true;
			this.linkLabelClass.Text = "类别：";
			this.linkLabelClass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkLabelClass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelClass_LinkClicked);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(264, 32);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 23);
			this.label13.TabIndex = 7;
			this.label13.Text = "考点：";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label13.Visible = false;
			// 
			// pbZP
			// 
			this.pbZP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pbZP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbZP.Location = new System.Drawing.Point(680, 16);
			this.pbZP.Name = "pbZP";
			this.pbZP.Size = new System.Drawing.Size(104, 128);
			this.pbZP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbZP.TabIndex = 8;
			this.pbZP.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.Red;
			this.lblMessage.Location = new System.Drawing.Point(128, 32);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(152, 23);
			this.lblMessage.TabIndex = 22;
			this.lblMessage.Text = "(请选择您要修改的考生)";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMessage.Visible = false;
			// 
			// btnInput
			// 
			this.btnInput.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnInput.Image = ((System.Drawing.Image)(resources.GetObject("btnInput.Image")));
			this.btnInput.Location = new System.Drawing.Point(304, 112);
			this.btnInput.Name = "btnInput";
			this.btnInput.Size = new System.Drawing.Size(70, 26);
			this.btnInput.TabIndex = 17;
			this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
			// 
			// btnFind
			// 
			this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
			this.btnFind.Location = new System.Drawing.Point(160, 112);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(70, 26);
			this.btnFind.TabIndex = 31;
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// txtXJH
			// 
			this.txtXJH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtXJH.Location = new System.Drawing.Point(64, 72);
			this.txtXJH.MaxLength = 20;
			this.txtXJH.Name = "txtXJH";
			this.txtXJH.Size = new System.Drawing.Size(80, 21);
			this.txtXJH.TabIndex = 10;
			this.txtXJH.Text = "";
			this.txtXJH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtXJH_KeyPress);
			this.txtXJH.TextChanged += new System.EventHandler(this.txtXJH_TextChanged);
			// 
			// cbbBJ
			// 
			this.cbbBJ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbbBJ.Location = new System.Drawing.Point(424, 72);
			this.cbbBJ.MaxDropDownItems = 100;
			this.cbbBJ.Name = "cbbBJ";
			this.cbbBJ.Size = new System.Drawing.Size(64, 20);
			this.cbbBJ.TabIndex = 12;
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
			this.btnDelete.Location = new System.Drawing.Point(88, 112);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(70, 26);
			this.btnDelete.TabIndex = 16;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
			this.btnPrint.Location = new System.Drawing.Point(520, 112);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(70, 26);
			this.btnPrint.TabIndex = 34;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
			this.btnSave.Location = new System.Drawing.Point(16, 112);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(70, 26);
			this.btnSave.TabIndex = 15;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
			this.btnExit.Location = new System.Drawing.Point(592, 112);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(70, 26);
			this.btnExit.TabIndex = 21;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnOutput
			// 
			this.btnOutput.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOutput.Image = ((System.Drawing.Image)(resources.GetObject("btnOutput.Image")));
			this.btnOutput.Location = new System.Drawing.Point(376, 112);
			this.btnOutput.Name = "btnOutput";
			this.btnOutput.Size = new System.Drawing.Size(70, 26);
			this.btnOutput.TabIndex = 20;
			this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(264, 72);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(48, 23);
			this.label10.TabIndex = 4;
			this.label10.Text = "性别：";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(144, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 23);
			this.label8.TabIndex = 2;
			this.label8.Text = "姓名：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 72);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 23);
			this.label11.TabIndex = 5;
			this.label11.Text = "学籍号：";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rbUpdate
			// 
			this.rbUpdate.Location = new System.Drawing.Point(80, 32);
			this.rbUpdate.Name = "rbUpdate";
			this.rbUpdate.Size = new System.Drawing.Size(64, 24);
			this.rbUpdate.TabIndex = 1;
			this.rbUpdate.Text = "修改";
			this.rbUpdate.CheckedChanged += new System.EventHandler(this.rbUpdate_CheckedChanged);
			// 
			// rbAdd
			// 
			this.rbAdd.Checked = true;
			this.rbAdd.Location = new System.Drawing.Point(16, 32);
			this.rbAdd.Name = "rbAdd";
			this.rbAdd.Size = new System.Drawing.Size(56, 24);
			this.rbAdd.TabIndex = 0;
			this.rbAdd.TabStop = true;
			this.rbAdd.Text = "添加";
			this.rbAdd.CheckedChanged += new System.EventHandler(this.rbAdd_CheckedChanged);
			// 
			// dgKSXX
			// 
			this.dgKSXX.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.dgKSXX.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.dgKSXX.DataMember = "";
			this.dgKSXX.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgKSXX.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgKSXX.Location = new System.Drawing.Point(0, 40);
			this.dgKSXX.Name = "dgKSXX";
			this.dgKSXX.Size = new System.Drawing.Size(792, 392);
			this.dgKSXX.TabIndex = 6;
			this.dgKSXX.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								this.dataGridTableStyle1});
			this.dgKSXX.CurrentCellChanged += new System.EventHandler(this.dgKSXX_CurrentCellChanged);
			this.dgKSXX.Paint += new System.Windows.Forms.PaintEventHandler(this.dgKSXX_Paint);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgKSXX;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn4,
																												  this.dataGridTextBoxColumn5,
																												  this.dataGridTextBoxColumn6,
																												  this.dataGridTextBoxColumn2});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "XS_KSXX";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "考点代码";
			this.dataGridTextBoxColumn1.MappingName = "XXDM";
			this.dataGridTextBoxColumn1.NullText = "";
			this.dataGridTextBoxColumn1.Width = 150;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "学籍号";
			this.dataGridTextBoxColumn3.MappingName = "XJH";
			this.dataGridTextBoxColumn3.NullText = "";
			this.dataGridTextBoxColumn3.Width = 150;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Format = "";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "姓名";
			this.dataGridTextBoxColumn4.MappingName = "XM";
			this.dataGridTextBoxColumn4.NullText = "";
			this.dataGridTextBoxColumn4.Width = 150;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "性别";
			this.dataGridTextBoxColumn5.MappingName = "XB";
			this.dataGridTextBoxColumn5.NullText = "";
			this.dataGridTextBoxColumn5.Width = 75;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "归类";
			this.dataGridTextBoxColumn6.MappingName = "BJMC";
			this.dataGridTextBoxColumn6.NullText = "";
			this.dataGridTextBoxColumn6.Width = 75;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "准考证号";
			this.dataGridTextBoxColumn2.MappingName = "zkzh";
			this.dataGridTextBoxColumn2.NullText = "";
			this.dataGridTextBoxColumn2.Width = 150;
			// 
			// ofdLoadPhoto
			// 
			this.ofdLoadPhoto.Filter = "JPG图片|*.jpg|BMP图片|*.bmp";
			// 
			// ofdInput
			// 
			this.ofdInput.Filter = "Excel电子表格|*.xls";
			// 
			// ofdOutput
			// 
			this.ofdOutput.Filter = "Excel电子表格|*.xls";
			// 
			// panProgress
			// 
			this.panProgress.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panProgress.Controls.Add(this.label1);
			this.panProgress.Controls.Add(this.pbProgressAll);
			this.panProgress.Controls.Add(this.lblMsg);
			this.panProgress.Controls.Add(this.pbProgress);
			this.panProgress.Location = new System.Drawing.Point(252, 176);
			this.panProgress.Name = "panProgress";
			this.panProgress.Size = new System.Drawing.Size(304, 136);
			this.panProgress.TabIndex = 7;
			this.panProgress.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 4;
			// 
			// pbProgressAll
			// 
			this.pbProgressAll.Location = new System.Drawing.Point(16, 96);
			this.pbProgressAll.Name = "pbProgressAll";
			this.pbProgressAll.Size = new System.Drawing.Size(272, 20);
			this.pbProgressAll.TabIndex = 3;
			// 
			// lblMsg
			// 
			this.lblMsg.Location = new System.Drawing.Point(16, 8);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(272, 24);
			this.lblMsg.TabIndex = 2;
			this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(16, 40);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(272, 20);
			this.pbProgress.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(792, 40);
			this.panel1.TabIndex = 8;
			// 
			// panel3
			// 
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Controls.Add(this.label9);
			this.panel3.Controls.Add(this.picHelp);
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(800, 40);
			this.panel3.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.Color.Transparent;
			this.label9.Location = new System.Drawing.Point(744, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 16);
			this.label9.TabIndex = 14;
			this.label9.Text = "帮助";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// picHelp
			// 
			this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picHelp.BackColor = System.Drawing.Color.Transparent;
			this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
			this.picHelp.Location = new System.Drawing.Point(720, 0);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new System.Drawing.Size(32, 32);
			this.picHelp.TabIndex = 13;
			this.picHelp.TabStop = false;
			this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
			// 
			// FmStudentInfor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnExit;
			this.ClientSize = new System.Drawing.Size(792, 600);
			this.Controls.Add(this.panProgress);
			this.Controls.Add(this.dgKSXX);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FmStudentInfor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 示例信息技术网络考试系统--考点端";
			this.Load += new System.EventHandler(this.FmStudentInfor_Load);
			this.panel2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgKSXX)).EndInit();
			this.panProgress.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 数据绑定
		/// <summary>
		/// Replaces the cache with a fresh read from StudentClass, so callers always see the
		/// database as it is now. The filter limits what the grid shows but not what ds holds, so
		/// duplicate checks and exports still see every candidate.
		/// </summary>
		private void DataBind(string rowfilter)
		{
			ds.Clear();
			// ds becomes a new DataSet. Values written only into the old cache, such as photos set
			// by SavePhoto, are replaced by what the database holds.
			ds=student.ReadAllStudents();
			// Shows only current, non-deleted rows, sorted by site code. The grid is made
			// read-only through the view.
			dv=new DataView(ds.Tables["XS_KSXX"],rowfilter,"xxdm",DataViewRowState.CurrentRows);
			dv.AllowDelete=dv.AllowEdit=dv.AllowNew=false;
			dgKSXX.DataSource=dv;
		}

		/// <summary>
		/// 绑定学校代码
		/// </summary>
		private void BindXXDM()
		{
			// The count guard keeps an empty site table from reaching the Rows[0] caption below.
			string cmdKD="select count(id) from xx_kdxx";
			if(ldb.ExecScalar(cmdKD)>0)
			{
				string cmdText="select xxdm,xxmc from xx_kdxx";

				ldb.Exec4DS(cmdText,"KD",out ds_xxdm);

				// When several sites exist, the last row read sets the site code. The caption
				// below, however, uses row 0.
				foreach(DataRow dr in ds_xxdm.Tables["KD"].Rows)
				{
					txtKD.Text=dr["xxdm"].ToString().Trim();
					// The site code is also published to ImportClass through its static field.
					ImportClass.strXXDM=dr["xxdm"].ToString().Trim();
				}

				dgKSXX.CaptionText=ds_xxdm.Tables["KD"].Rows[0]["xxdm"].ToString().Trim()+" "+ds_xxdm.Tables["KD"].Rows[0]["xxmc"].ToString().Trim()+"考生信息";
			}
		}

		/// <summary>
		/// 绑定班级名称
		/// </summary>
		private void BindBJ()
		{
			// Reads the site code from ds_xxdm, so BindXXDM must run first, as it does in the load
			// handler.
			string xx="select count(id) from xx_kdxx";
			// Without any site record there is no school code to filter categories by, so the
			// combo is left unbound.
			if(ldb.ExecScalar(xx)==0)
				return;
			if(ldb.ExecScalar(xx)>0)
			{
				// Single quotes are doubled so that a code containing a quote still forms a valid
				// literal.
				string cmdText="select * from xx_bj where xxdm='"+ds_xxdm.Tables["KD"].Rows[0]["xxdm"].ToString().Trim().Replace("'","''")+"'";
				ldb.Exec4DS(cmdText,"BJ",out ds_bjmc);
				cbbBJ.DataSource=ds_bjmc.Tables["BJ"];
				cbbBJ.DisplayMember="BJMC";//归类名称
				cbbBJ.ValueMember="BH";//归类编号
			}
		}

		/// <summary>
		/// Overwrites the stored photo of the student number in txtXJH with the placeholder image
		/// from the Images folder. If that file is missing, the exception goes to the caller.
		/// </summary>
		private void NoPhotoshop()
		{
			string filename=Application.StartupPath+"\\Images\\NoPhoto.jpg";
			FileStream fs=File.OpenRead(filename);
			byte[] bphoto = new byte[fs.Length];
			fs.Read(bphoto,0,bphoto.Length);
			fs.Close();
			OleDbParameter[] myParameters=new OleDbParameter[]{new OleDbParameter("@pic",bphoto),new OleDbParameter("@xjh",txtXJH.Text.Trim())};
			string cmd="update xs_jbxx set zp=@pic where xjh=@xjh";
			ldb.ExecCommand(cmd, myParameters);
		}

		/// <summary>
		/// 获取当前树节点级别
		/// </summary>
		public int LevelOfNode(TreeNode tn)
		{
			int level=0;
			// Counts parents recursively. A root node is level 0 and its grandchild is level 2.
			if(tn.Parent !=null) return (LevelOfNode(tn.Parent) +1) ;
			else return level;
		}
		/// <summary>
		/// 加载考生照片，如果学生没有照片则加载空白背景
		/// </summary>
		private void LoadPhotoshop()
		{
			// Only the first row of the reader is used. An unknown student number leaves the
			// picture unchanged, and image bytes that cannot be read clear it.
			string cmdPhoto=" SELECT zp FROM xs_jbxx WHERE xjh='"+txtXJH.Text.Trim().Replace("'","''")+"'";
			ldb.ExecQuery(cmdPhoto,out dr);
			if(dr.Read())
			{
				try
				{
					// ToString of a null field is empty, so candidates without a stored photo
					// leave the picture box unchanged.
					if(dr["zp"].ToString().Length>0)
					{
						byte[] bphoto = (byte[])dr["zp"];
						MemoryStream ms = new MemoryStream(bphoto);
						pbZP.Image=Image.FromStream(ms);
					}
				}
				catch
				{
					pbZP.Image=null;
				}
			}
		}
		#endregion
		#region 事件

		/// <summary>
		/// 窗体加载
		/// </summary>
		private void FmStudentInfor_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Button permissions are applied first. BindXXDM must come before BindBJ because
				// it fills ds_xxdm, which BindBJ queries by. Any exception ends the sequence
				// silently and leaves the later steps undone.
				load.IsWriteStudentInfor(btnSave,btnDelete,btnUpdatePic,btnInput,btnOutput);
				BindXXDM();
				DataBind(rowfilter);
				BindBJ();
			}
			catch
			{
			}
		}
		/// <summary>
		/// 保存学生
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Three checks run before any write: student number and name, then exam number, then
			// sex. Each failure shows a message and writes nothing.
			if(txtXJH.Text.Trim()==string.Empty || txtXM.Text.Trim()==string.Empty)
			{
				MessageBox.Show("请将信息填写完整！","提示");
			}
			else if(txtExamNo.Text.Trim()==string.Empty)
			{
				MessageBox.Show("请将准考证号填写完整！","提示");
			}
			else
			{
				try
				{
					// Remembered so the edit branch can put the grid cursor back after its rebind.
					int rowindex=dgKSXX.CurrentRowIndex;

					if(cbbXB.Text.ToString().Trim()==string.Empty)
					{
						MessageBox.Show("请选择性别");
						return ;
					}
					#region 保存
					// The radio buttons choose between add and edit. Clicking a grid row switches
					// to edit mode, so adding a new candidate needs Add to be selected again
					// afterwards.
					if(rbAdd.Checked==true)
					{
						// The duplicate check runs against the cached table, not the database. It
						// only sees rows loaded by the last bind.
						if(ds.Tables["XS_KSXX"].Select("XJH='"+txtXJH.Text.Trim()+"'").Length>0)
						{
							MessageBox.Show("学籍号已经存在！","提示");
							return ;
						}

						string cmdText="";
						OleDbParameter[] cmdParameters;
						// With no category chosen, the bh column is left out, so it keeps its
						// default on insert and its old value on update.
						if(cbbBJ.Text==string.Empty)
						{
							cmdText="insert into xs_jbxx(xjh,xxdm,xm,xb) values(@xjh,@xxdm,@xm,@xb)";
							// SelectedItem is set here because the sex combo is a drop-down list
							// and its text was checked above.
							cmdParameters=new OleDbParameter[]{
								new OleDbParameter("@xjh",txtXJH.Text.Trim()),
								new OleDbParameter("@xxdm",txtKD.Text.Trim()),
								new OleDbParameter("@xm",txtXM.Text.Trim()),
								new OleDbParameter("@xb",cbbXB.SelectedItem.ToString().Trim())};
						}
						else
						{
							cmdText="insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values(@xjh,@xxdm,@xm,@xb,@bh)";
							cmdParameters=new OleDbParameter[]{
								new OleDbParameter("@xjh",txtXJH.Text.Trim()),
								new OleDbParameter("@xxdm",txtKD.Text.Trim()),
								new OleDbParameter("@xm",txtXM.Text.Trim()),
								new OleDbParameter("@xb",cbbXB.SelectedItem.ToString().Trim()),
								new OleDbParameter("@bh",cbbBJ.SelectedValue.ToString().Trim())};
						}
						ldb.ExecCommand(cmdText,cmdParameters);

						// The exam number check above guarantees this value is non-empty, so the
						// number is always saved.
						if(txtExamNo.Text!=string.Empty)
							student.SaveExamNumbInfo(txtXJH.Text.Trim(),txtKD.Text.Trim(),txtExamNo.Text.Trim());

						// Every new candidate starts with the placeholder picture from the Images
						// folder. A missing file throws, and the catch below reports it after the
						// insert has already run.
						string filename=Application.StartupPath+"\\Images\\NoPhoto.jpg";
						FileStream fs=File.OpenRead(filename);
						byte[] bphoto = new byte[fs.Length];
						fs.Read(bphoto,0,bphoto.Length);
						fs.Close();
						OleDbParameter[] myParameters=new OleDbParameter[]{new OleDbParameter("@pic",bphoto),new OleDbParameter("@xjh",txtXJH.Text.Trim())};
						string cmd="update xs_jbxx set zp=@pic where xjh=@xjh";
						ldb.ExecCommand(cmd, myParameters);

						//更新缓存
						ds.Tables["XS_KSXX"].Clear();
						DataBind(rowfilter);
						NoPhotoshop();
					}
					#endregion
					#region 修改
					else if(rbUpdate.Checked==true)
					{
						string cmdText="";
						OleDbParameter[] cmdParameters;
						if(cbbBJ.Text==string.Empty)
						{
							cmdText="update xs_jbxx set xxdm=@xxdm,xm=@xm,xb=@xb where xjh=@xjh";
							// OLE DB matches these parameters by position. The student number
							// therefore comes last, where the WHERE placeholder follows the SET
							// list.
							cmdParameters=new OleDbParameter[]{
								new OleDbParameter("@xxdm",txtKD.Text.Trim()),
								new OleDbParameter("@xm",txtXM.Text.Trim()),
								new OleDbParameter("@xb",cbbXB.SelectedItem.ToString().Trim()),
								new OleDbParameter("@xjh",txtXJH.Text.Trim())};
						}
						else
						{
							cmdText="update xs_jbxx set xxdm=@xxdm,xm=@xm,xb=@xb,bh=@bh where xjh=@xjh";
							cmdParameters=new OleDbParameter[]{
								new OleDbParameter("@xxdm",txtKD.Text.Trim()),
								new OleDbParameter("@xm",txtXM.Text.Trim()),
								new OleDbParameter("@xb",cbbXB.SelectedItem.ToString().Trim()),
								new OleDbParameter("@bh",cbbBJ.SelectedValue.ToString().Trim()),
								new OleDbParameter("@xjh",txtXJH.Text.Trim())};
						}
						ldb.ExecCommand(cmdText,cmdParameters);

						// Unlike the insert, an update writes no photo, so an edited candidate
						// keeps the picture already stored.
						if(txtExamNo.Text!=string.Empty)
							student.SaveExamNumbInfo(txtXJH.Text.Trim(),txtKD.Text.Trim(),txtExamNo.Text.Trim());

						//更新缓存
						ds.Tables["XS_KSXX"].Clear();
						DataBind(rowfilter);
						// Puts the cursor back on the edited row after the rebind, because
						// rebinding resets the position.
						dgKSXX.CurrentRowIndex=rowindex;
					}
					#endregion
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// “添加状态”的时候可以更改学籍号，姓名清空
		/// </summary>
		private void rbAdd_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the button being checked acts. CheckedChanged fires both for the button turning
			// off and for the one turning on.
			if(rbAdd.Checked==true)
			{
				txtXM.Text="";
				lblMessage.Visible=false;
				txtXJH.ReadOnly=false;
			}
		}

		/// <summary>
		/// “修改状态”的时候不可更改学籍号
		/// </summary>
		private void rbUpdate_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbUpdate.Checked==true)
			{
				// The name is cleared even when a grid click triggers this.
				// dgKSXX_CurrentCellChanged refills it right afterwards.
				txtXM.Text="";
				lblMessage.Visible=true;
				txtXJH.ReadOnly=true;
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// 从图像文件更新照片
		/// </summary>
		private void btnUpdatePic_Click(object sender, System.EventArgs e)
		{
			// Captured before the file dialog and the rebind, and restored after them, also when
			// the dialog is cancelled.
			int rowindex=dgKSXX.CurrentRowIndex;
			if(txtXJH.Text.Trim()==string.Empty)
				MessageBox.Show("请先选择学生");
			else
			{
				if(ofdLoadPhoto.ShowDialog()==DialogResult.OK)
				{
					try
					{
						// The file is stored through StudentClass first and shown only afterwards.
						// If storing throws, the picture box keeps its old image.
						student.UpdatePhoto(ofdLoadPhoto.FileName,txtXJH.Text.Trim());
						pbZP.Image= System.Drawing.Image.FromFile(ofdLoadPhoto.FileName);

						// Rebinding with the current filter keeps any active search, so the saved
						// row index still points at the same candidate.
						DataBind(dv.RowFilter);
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.ToString());
					}
				}
				dgKSXX.CurrentRowIndex=rowindex;
			}
		}

		/// <summary>
		/// 输出
		/// </summary>
		private void btnOutput_Click(object sender, System.EventArgs e)
		{
				// Suggests a file name built from the site code.
				ofdOutput.FileName=txtKD.Text.Trim()+"考点的考生信息";
				// Nothing is exported when the dialog is cancelled.
				if(ofdOutput.ShowDialog()==DialogResult.OK)
					ExportToExcel();
		}
		#region 输出到Excel表中
		/// <summary>
		/// Writes every row of the cached table, not only the rows the current filter shows, into a
		/// new sheet through the Jet OLE DB provider for Excel.
		/// </summary>
		private void ExportToExcel()
		{
			try
			{
				string filename=ofdOutput.FileName;
				string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties=Excel 8.0;";
				// The chosen path is placed into the connection string as it is.
				OleDbConnection myConnect = new OleDbConnection(connstr);
				OleDbCommand myCommand=new OleDbCommand();
				myCommand.Connection=myConnect;

				// CREATE TABLE writes into a new workbook, so any file already at the chosen path
				// is removed first.
				if(File.Exists(filename))//如果存在同名文件，则删除
					File.Delete(filename);
				panProgress.Visible=true;
				label1.Text="导出进度";

				//创建新表，并导入数据
				//在Excel表内创建新表，新表的表头为：新表名
				myCommand.CommandText="CREATE TABLE [sheet1](学籍号 varchar,考点代码 varchar,姓名 varchar,性别 varchar,类别号 varchar)";
				// The connection is opened only for the CREATE TABLE and then closed. Each row
				// below opens and closes it the same way.
				myConnect.Open();
				myCommand.ExecuteNonQuery();
				myConnect.Close();
				//在新表内添加记录
				OleDbParameter [] myParameter=new OleDbParameter[]
														   {
															   new OleDbParameter("@xjh",OleDbType.VarChar),
															   new OleDbParameter("@xxdm",OleDbType.VarChar),
															   new OleDbParameter("@xm",OleDbType.VarChar),
															   new OleDbParameter("@xb",OleDbType.VarChar),
															   new OleDbParameter("@bh",OleDbType.VarChar)
														   };
				myCommand.Parameters.Add(myParameter[0]);
				myCommand.Parameters.Add(myParameter[1]);
				myCommand.Parameters.Add(myParameter[2]);
				myCommand.Parameters.Add(myParameter[3]);
				myCommand.Parameters.Add(myParameter[4]);
				// An empty candidate table writes only the header row, and the overall progress
				// division is never reached.
				for(int i=0;i<ds.Tables["XS_KSXX"].Rows.Count;i++)
				{
					lblMsg.Text="正在导出考生"+ds.Tables["XS_KSXX"].Rows[i]["xm"].ToString().Trim();
					pbProgress.Value=0;
					myParameter[0].Value=ds.Tables["XS_KSXX"].Rows[i]["xjh"].ToString();
					myParameter[1].Value=ds.Tables["XS_KSXX"].Rows[i]["xxdm"].ToString();
					myParameter[2].Value=ds.Tables["XS_KSXX"].Rows[i]["xm"].ToString();
					myParameter[3].Value=ds.Tables["XS_KSXX"].Rows[i]["xb"].ToString();
					// The category number is exported although the grid does not show it. A DBNull
					// value becomes an empty string through ToString.
					myParameter[4].Value=ds.Tables["XS_KSXX"].Rows[i]["bh"].ToString();
					// The parameters are positional, so their order must match the column list
					// here and the order in which they were added above.
					myCommand.CommandText="insert into [Sheet1](学籍号,考点代码,姓名,性别,类别号) values(@xjh,@xxdm,@xm,@xb,@bh)";
					myConnect.Open();
					myCommand.ExecuteNonQuery();
					myConnect.Close();
					// The per-row bar jumps from 0 to 100 for each row, and the short sleep lets
					// the jump be seen.
					pbProgress.Value=100;
					System.Threading.Thread.Sleep(5);
					// The overall bar grows with each row. For example, with 8 rows, after the 3rd
					// row it shows (3*100)/8 = 37. Integer division keeps the value in 0..100.
					pbProgressAll.Value=((i+1)*100)/ds.Tables["XS_KSXX"].Rows.Count;
					Application.DoEvents();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("导出失败"+ex.ToString());
			}
			finally
			{
				// The progress panel is hidden after success and after failure alike.
				panProgress.Visible=false;
			}
		}
		#endregion

		#region 以文本^_^话框方式Excel输入数据
		/// <summary>
		/// Reads Sheet1 of the workbook chosen in ofdInput. For each usable row it updates the
		/// candidate with that student number, or inserts a new one.
		/// </summary>
		private void InputFromExcel()
		{
			try
			{
				panProgress.Visible=true;
				label1.Text="导入进度";
				string filename=ofdInput.FileName;//filename为绝对路径
				OleDbConnection myConnect=new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+filename+";Extended Properties=Excel 8.0");
				myConnect.Open();
				// Sheet1$ names the worksheet. The provider takes its first row as column headers,
				// so the data is then read by column position.
				OleDbDataAdapter adapter=new OleDbDataAdapter("select * from [Sheet1$]",myConnect);
				DataSet dsInput = new DataSet();
				adapter.Fill(dsInput,"input");
				for(int i=0;i<dsInput.Tables["input"].Rows.Count;i++)
				{
					// Rows with an empty first column (student number) or second column (site
					// code) are skipped. The columns are read by position: 0 student number, 1
					// site code, 2 name, 3 sex, 4 category number.
					if(dsInput.Tables["input"].Rows[i][0].ToString().Trim()==string.Empty || dsInput.Tables["input"].Rows[i][1].ToString().Trim()==string.Empty)
					{
						continue;
					}
					else
					{
						// The cache is reloaded before every imported row. This way rows inserted
						// earlier in the same file are found by the Select below and get updated
						// rather than inserted again.
						ds.Tables["XS_KSXX"].Clear();
						DataBind("");
						DataRow[] dr=ds.Tables["XS_KSXX"].Select("XJH='"+dsInput.Tables["input"].Rows[i][0].ToString().Trim().Replace("'","''")+"'");
						if(dr.Length>0)
						{
							lblMsg.Text="正在更新学生"+dsInput.Tables["input"].Rows[i][2].ToString().Trim()+"的信息";
							pbProgress.Value=0;
							// Values go into the SQL text as literals, with single quotes doubled
							// so that a value containing a quote stays inside its literal.
							string cmd="update xs_jbxx set "+"xxdm='"
								+dsInput.Tables["input"].Rows[i][1].ToString().Trim().Replace("'","''")+"',"
								+"xm='"+dsInput.Tables["input"].Rows[i][2].ToString().Trim().Replace("'","''")+"',"
								+"xb='"+dsInput.Tables["input"].Rows[i][3].ToString().Trim().Replace("'","''")+"',"
								+"bh='"+dsInput.Tables["input"].Rows[i][4].ToString().Trim().Replace("'","''")
								+"' where xjh='"+dsInput.Tables["input"].Rows[i][0].ToString().Trim().Replace("'","''")+"'";
							// A new LocalDb is created for each command, and inside this block it
							// hides the ldb field.
							LocalDb ldb=new LocalDb();
							ldb.ExecCommand(cmd);
						}
						else
						{
							lblMsg.Text="正在添加学生"+dsInput.Tables["input"].Rows[i][2].ToString().Trim()+"的信息";
							pbProgress.Value=0;
							string cmd="INSERT INTO XS_JBXX(xjh,xxdm,xm,xb,bh) VALUES('"
								+dsInput.Tables["input"].Rows[i][0].ToString().Trim().Replace("'","''")+"','"
								+dsInput.Tables["input"].Rows[i][1].ToString().Trim().Replace("'","''")+"','"
								+dsInput.Tables["input"].Rows[i][2].ToString().Trim().Replace("'","''")+"','"
								+dsInput.Tables["input"].Rows[i][3].ToString().Trim().Replace("'","''")+"','"
								+dsInput.Tables["input"].Rows[i][4].ToString().Trim().Replace("'","''")+"')";
							LocalDb ldb=new LocalDb();
							ldb.ExecCommand(cmd);
						}
						pbProgress.Value=100;
						// Same overall-progress formula as the export. Rows skipped by the
						// `continue` above do not advance the bar, so it can finish below 100.
						pbProgressAll.Value=((i+1)*100)/dsInput.Tables["input"].Rows.Count;
						Application.DoEvents();
						// The grid is rebound after every row, so it follows the import as it
						// goes.
						DataBind("");
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("导入失败"+ex.ToString());
			}
			finally
			{
				panProgress.Visible=false;
			}
		}
		#endregion

		/// <summary>
		/// 输入
		/// </summary>
		private void btnInput_Click(object sender, System.EventArgs e)
		{
			FmImportStudentInfo fmiSI=new FmImportStudentInfo();
			// When the import dialog finishes, it rebinds the grid through its callback.
			fmiSI.OnAfterImported+=new FmImportStudentInfo.AfterImported(DataBind);
			fmiSI.ShowDialog();
		}

		/// <summary>
		/// “修改状态”和“添加状态”都可以删除  
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Any failure, including a failed delete, is swallowed without a message.
			try
			{
				DialogResult dr = MessageBox.Show("您确定要删除选定的考生信息吗？", "信息提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information); 
				if (dr == DialogResult.OK)
				{
					// The input boxes are cleared before the loop. The rebind below runs only if
					// the loop finishes.
					txtXJH.Text = "";
					txtXM.Text = "";
					// Walks every row of the view and deletes each selected one through
					// StudentClass by its student number. The deletions change only the database,
					// and the grid catches up at the rebind after the loop.
					for (int i=0;i<dv.Count;i++)
						if (this.dgKSXX.IsSelected(i)) // 检测第i行是否被选择
						{
							// The grid's selected index and the view's current row must use the
							// same reference, so the binding position is moved to i before Current
							// is read. Without this, Current would return whatever row the cursor
							// was on, not the selected row i.
							this.BindingContext[dv].Position = i;//由于CurrentRowIndex是以屏幕为参照的，而Current是Dataview，所以必须改变为同一参照
							DataRowView dvv = (DataRowView)this.BindingContext[dv].Current; //这是要删除的数据行
							DataRow dr_temp = dvv.Row;
							student.DelStudentInfo(dr_temp["xjh"].ToString().Trim());
						}
					DataBind(rowfilter);
				}
				else
					return;
			}
			catch
			{
			}
		}

		/// <summary>
		/// 查询
		/// </summary>
		private void btnFind_Click(object sender, System.EventArgs e)
		{
			// When both boxes are filled, the name search runs last and replaces the
			// student-number result.
			if(txtXJH.Text.Trim()!=string.Empty)
				DataBind("xjh like '%"+txtXJH.Text.Trim()+"%'");
			// With both boxes empty, neither rebind runs and the grid keeps its current rows.
			if(txtXM.Text.Trim()!=string.Empty)
				DataBind("xm like '%"+txtXM.Text.Trim()+"%'");
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// Opened modeless, so this form stays usable while the print form is open.
			FmStudentInforPrint fmsip=new FmStudentInforPrint();
			fmsip.Show();
		}
		/// <summary>
		/// 设置类别
		/// </summary>
		private void linkLabelClass_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Categories belong to a site, so the dialog opens only once a site record exists.
			string cmdKD="select count(id) from xx_kdxx";
			if(ldb.ExecScalar(cmdKD)==0)
				return;
			FmAddClass fmac=new FmAddClass();
			if(fmac.ShowDialog()==DialogResult.OK)
			{
				// On OK both the category combo and the grid are reloaded, so category changes
				// show in the combo and in the BJMC column.
				BindBJ();
				DataBind(rowfilter);
			}
		}
		#region 当光标从一个单元格移到另一个单元格时更新
		private void dgKSXX_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Fires on every cell move. Any error is swallowed, which can leave the input fields
			// partly filled.
			try
			{
				// Switching to update mode first clears the name and locks the student number. The
				// fields below are then filled from the current row.
				rbUpdate.Checked=true;
				DataRowView drv=(DataRowView)this.BindingContext[dv].Current;
				DataRow dr=drv.Row;
				txtXJH.Text=dr["xjh"].ToString().Trim();
				txtXM.Text=dr["xm"].ToString().Trim();
				txtKD.Text=dr["xxdm"].ToString().Trim();
				// The category combo is matched by number (BH). If no item matches, the shown
				// category stays as it was.
				cbbBJ.SelectedValue=dr["bh"].ToString().Trim();
				// Setting Text on the drop-down list selects the matching item, so the save
				// handler later finds SelectedItem set.
				cbbXB.Text=dr["xb"].ToString().Trim();

				txtExamNo.Text=dr["zkzh"].ToString().Trim();//准考证号

				// A null photo field turns into an empty string, so this check treats a missing
				// photo as no image.
				if(dr["zp"].ToString().Length>0)
				{
					try
					{
						byte[] bphoto = (byte[])dr["zp"];
						MemoryStream ms = new MemoryStream(bphoto);
						pbZP.Image=Image.FromStream(ms);
					}
					catch
					{
						pbZP.Image=null;
					}
				}
				else pbZP.Image=null;
			}
			catch
			{
			}
		}
		#endregion
		/// <summary>
		/// 拍照
		/// </summary>
		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			// Opens the camera control panel modeless. Each picture it sends arrives in SavePhoto.
			Lorririx.API.Video.FmControlPanel control=new Lorririx.API.Video.FmControlPanel();
			control.SendMsg+=new Lorririx.API.Video.FmControlPanel.DelegateOfSendMsg(this.SavePhoto);
			control.Show();
		}

		/// <summary>
		/// 拍照返回事件触发
		/// </summary>
		private void SavePhoto(byte[] photo)
		{
			// The photo always goes to the grid's current row, not to whatever is typed in the
			// text boxes.
			if(dv.Count>0)
			{
				System.Data.DataRowView drv=(DataRowView)this.BindingContext[dv].Current;
				DataRow dr=drv.Row;//当前考生行
				if(dr["xjh"].ToString().Trim()==string.Empty)
					MessageBox.Show("请先选择学生");
				else if(photo!=null)
				{
					// Bytes that do not form an image throw here, before either the cache or the
					// database is changed, and the exception goes back to the sender.
					MemoryStream ms = new MemoryStream(photo);
					pbZP.Image=Image.FromStream(ms);
					// Both the cached row and the database are updated, so selecting the row again
					// shows the new photo without a reload.
					dr["zp"]=photo;
					//更新数据库
					student.UpdatePhoto(photo,dr["xjh"].ToString().Trim());
				}
			}
			else
				MessageBox.Show("当前没有学生数据");
		}

		/// <summary>
		/// 拍摄
		/// </summary>
		private void btnPlay_MouseHover(object sender, System.EventArgs e)
		{
			toolTip1.SetToolTip(this.btnPlay,"使用视频设备拍摄照片");
		}

		/// <summary>
		/// 从图像文件导入
		/// </summary>
		private void btnUpdatePic_MouseHover(object sender, System.EventArgs e)
		{
			toolTip1.SetToolTip(this.btnUpdatePic,"从图像文件导入照片");
		}

		private void picHelp_Click(object sender, System.EventArgs e)
		{
			// Opens this form's topic inside help.chm.
			Help.ShowHelp(this,"help.chm","5.1.1考生信息.htm");
		}


		#region 选中行标注
		private void dgKSXX_Paint(object sender, PaintEventArgs e)
		{
			// Calls the form's own OnPaint with the grid's paint arguments, then draws row numbers
			// on top of the grid.
			this.OnPaint(e);
			if(dgKSXX.DataSource!=null)
			{
				// dv is assigned before DataSource in DataBind, so it is set whenever DataSource
				// is. An empty view draws nothing.
				if( dv.Count==0 )
					return;
				Rectangle rect;
				int rows = dv.Count;
				string str = "";
				int y = 0;
				for( int i=0 ;  i< rows ; i++ )
				{
					// Draws a 1-based row number at the left edge of every row, starting 2 pixels
					// below each cell's top edge.
					rect = dgKSXX.GetCellBounds(i,0);
					y = rect.Y + 2;
					str= string.Format(" {0}",i+1);
					// Drawn at x=10 in grid coordinates, over the row header. Row 0 is labelled "
					// 1" and row 9 is labelled " 10".
					e.Graphics.DrawString(str,this.Font,new SolidBrush(Color.Black),10,y);
				}
			}
		}
		#endregion
		#region 批量设置类别
		private void btnGroup_Click(object sender, System.EventArgs e)
		{
			string cmdText;

			string bh;
			// A chosen category supplies its number through the combo's value member BH.
			if(cbbBJ.Text!=string.Empty)
				bh=cbbBJ.SelectedValue.ToString().Trim();
			else
			{
				if(MessageBox.Show("您没有选择类别!\n\n该功能用来批量设置考生的类别,请先选择好考生(可多选),再选择好类别.","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning)==DialogResult.Cancel)
					return;
				// With no category chosen and the user pressing OK, bh stays empty, so every
				// selected candidate is written with an empty category number.
				bh="";
			}

			//通过CurrentRowIndex设置行源位置
			for (int i=0;i<dv.Count;i++)
				if (this.dgKSXX.IsSelected(i)) // 检测第i行是否被选择
				{
					// Same alignment as in delete: Position must be set to i first, or Current
					// would point at the cursor row and the wrong candidate would be reclassified.
					this.BindingContext[dv].Position = i;//由于CurrentRowIndex是以屏幕为参照的，而Current是Dataview，所以必须改变为同一参照
					DataRowView dvv = (DataRowView)this.BindingContext[dv].Current; //这是要修改的数据行
					DataRow dr = dvv.Row;
					// Parameters are positional, so @bh comes before @xjh, matching the
					// placeholders in the statement.
					cmdText="update xs_jbxx set bh=@bh where xjh=@xjh";
					ldb.ExecCommand(cmdText,new OleDbParameter[]{new OleDbParameter("@bh",bh),new OleDbParameter("@xjh",dr["xjh"].ToString().Trim())});
				}
			// A single rebind after all updates shows the new categories.
			DataBind(rowfilter);
		}
		#endregion
		#region 限制学籍号输入的只能是数值
		private void txtXJH_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits, backspace (8) and delete (127) reach the box.
			if((e.KeyChar>='0'&&e.KeyChar<='9')||e.KeyChar==8||e.KeyChar==127)//允许键盘录入0~9和删除键
				e.Handled=false;
			else
				e.Handled=true;
		}
		#endregion
		#region 学籍号过滤，用户通过Copy手动粘贴时保证其数据的合法性
		private void txtXJH_TextChanged(object sender, System.EventArgs e)
		{
			if(txtXJH.Text.Trim()!=string.Empty)
			{
				// Pasted text is stripped of non-digits here, since KeyPress does not see pasted
				// text.
				for(int i=0;i<txtXJH.Text.Length;i++)
					if(txtXJH.Text[i]<'0'||txtXJH.Text[i]>'9')
						txtXJH.Text=txtXJH.Text.Remove(i,1);
			}
		}
		#endregion
		#region 限制准考证号的输入的只能是数值
		private void txtExamNo_TextChanged(object sender, System.EventArgs e)
		{
			// Removes pasted non-digits in the same way as the student number box does.
			if(txtExamNo.Text.Trim()!=string.Empty)
			{
				// Assigning Text raises TextChanged again inside this loop, so each removal reruns
				// the check on the shortened text.
				for(int i=0;i<txtExamNo.Text.Length;i++)
					if(txtExamNo.Text[i]<'0'||txtExamNo.Text[i]>'9')
						txtExamNo.Text=txtExamNo.Text.Remove(i,1);
			}
		}

		private void txtExamNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Uses the same rule as the student number box: digits, backspace and delete pass, and
			// every other key is dropped.
			if((e.KeyChar>='0'&&e.KeyChar<='9')||e.KeyChar==8||e.KeyChar==127)//允许键盘录入0~9和删除键
				e.Handled=false;
			else
				e.Handled=true;
		}
		#endregion
		#region 【批量导入照片】
		private void btnPhoto_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cancelling either the notice or the folder dialog imports nothing. Only files
				// directly in the chosen folder are read, not those in subfolders.
				if(MessageBox.Show("请使用学籍号或姓名作为照片的文件名，文件格式为bmp,gif或jpg。","批量导入照片",MessageBoxButtons.OKCancel,MessageBoxIcon.Information)==DialogResult.OK)
				{
					if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
					{
						// 先取得文件夹下所有的图片文件
						string []s=Directory.GetFiles(folderBrowserDialog1.SelectedPath);
						// 逐个图片文件读取
						foreach(string fn in s)
						{
							// Keeps only the part after the last path separator. For example,
							// C:\pics\12345.jpg becomes 12345.jpg.
							string shortfn=fn.Substring(fn.LastIndexOf(Path.DirectorySeparatorChar)+1);
							// 取文件名
							if (shortfn.ToLower().EndsWith(".jpg")||shortfn.ToLower().EndsWith(".gif")||shortfn.ToLower().EndsWith(".bmp"))
							{
								// 去掉文件扩展名
								shortfn=shortfn.Substring(0,shortfn.Length-4);
								// A file name may match either the student number or the name.
								// When several candidates share a name, only the first match gets
								// the photo.
								DataRow[] drs=ds.Tables["XS_KSXX"].Select("XJH='"+shortfn+"' or XM='"+shortfn+"'");
								// The name was cut to the part before its four-character extension
								// before this lookup, so 12345.jpg is looked up as 12345. A file
								// that matches no candidate is skipped.
								if(drs.Length>0)
								{
									// The matched row's student number replaces the file name, so
									// a photo named after a candidate's name is stored under that
									// candidate's student number.
									shortfn=drs[0]["XJH"].ToString().Trim();
									FileStream fs =File.OpenRead(fn) ;
									byte []bp=new byte[fs.Length];
									fs.Read(bp,0,bp.Length);
									fs.Close();
									student.UpdatePhoto(bp,shortfn);  
									// Writes the photo into the cached row as well, so the grid
									// shows it without a reload.
									drs[0]["ZP"]=bp;
								}
							}
						}
						// Shown even when no file matched. Files that match nobody are passed over
						// without a message.
						MessageBox.Show("录入完毕!","OK");
					}
				}
			}
			catch(Exception ex)
			{
				// A file that cannot be read stops the whole import at that point. Photos stored
				// before it stay stored.
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		private void linkLabel1_Click(object sender, System.EventArgs e)
		{
			// Only reports that no student registry system was found. Nothing is imported.
			MessageBox.Show("未找到示例学籍管理系统!");
		}
		/// <summary>
		/// Shows the given cursor, releases the mouse capture and sends sysCom to this window as a
		/// command, then restores the default cursor.
		/// </summary>
		private void formMove_changeSize(Int32 sysCom, Cursor currType)
		{
			this.Cursor=currType;
			ReleaseCapture();
			SendMessage(this.Handle, ((0x112)),sysCom, 0);
			this.Cursor=Cursors.Default;
		}

		/// <summary>
		/// Passes a fixed command code to formMove_changeSize, with the four-way arrow cursor.
		/// </summary>
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.formMove_changeSize(61458, Cursors.SizeAll);
		}
		#endregion
	}
}
