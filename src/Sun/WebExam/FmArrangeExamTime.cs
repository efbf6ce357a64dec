/*
 * Lets an operator pick an exam, a room and a student range, then splits the matching students
 * into sittings for that room and gives each student a seat. LoadData fills ds_ks with exams,
 * rooms, classes and the sitting schema. KSBind fills ds_kc with students, filtered by the shared
 * rowfilter string that the range combo sets. Generation sizes the sittings from room capacity,
 * lets DlgExamTime edit their times, writes each sitting and seat through ExamTimeClass, then
 * reloads both data sets. Other buttons save a hand-edited seat, mark selected students to
 * continue or restart through SceneClass, and open related forms.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;




namespace Sun.WebExam
{
	/// <summary>
	/// 考次座位安排
	/// </summary>
	public class FmArrangeExamTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnExamTimeAndSeatNo;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.DataGrid dgKS;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn9;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn10;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn11;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn12;
		private System.Windows.Forms.Button btnZWH;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.Button btnExamNoPrint;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label lblCols;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label lblRows;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblScore;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblEnd;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblBegin;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblExamNo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnAddKC;
		private System.Windows.Forms.ComboBox cbbKSFW;
		private System.Windows.Forms.ComboBox cbbKCMC;
		private System.Windows.Forms.ComboBox cbbKSMC;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblTimeSpan;
		private System.Windows.Forms.Label lblVolmn;
		private System.Windows.Forms.Label lblPaperMode;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.Button btnSeeKC;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnGoOn;
		private System.Windows.Forms.Button btnRestart;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button btnExamFilter;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox picHelp;
        private Label label10;
        private DataGridTextBoxColumn dataGridTextBoxColumn4;
        private DataGridTextBoxColumn dataGridTextBoxColumn5;
        private DataGridTextBoxColumn dataGridTextBoxColumn13;
        private Button btnRefresh;
		private System.ComponentModel.IContainer components;

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Native user32 calls used by formMove_changeSize.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool   ReleaseCapture   (); 
		[DllImport("user32.dll")] 
		public static extern bool   SendMessage   (IntPtr   hwnd,   int   wMsg,   int   wParm,   int   lParam);  
		private LocalDb ldb=new LocalDb();
		private ExamClass exam=new ExamClass();
		private ExamTimeClass et=new ExamTimeClass();
		private SceneClass scene=new SceneClass();
		/// <summary>
		/// Data from ReadExamBaseInfo; its "ks", "kc", "bj" and "Times" tables feed the combos,
		/// room capacity and the schema of new sittings.
		/// </summary>
		private DataSet ds_ks;
		
		/// <summary>
		/// Students from ReadExamTimeInfo; KSBind replaces this and keys table "KCI" on xjh, and
		/// dv_kc is the filtered view bound to dgKS.
		/// </summary>
		private DataSet ds_kc;
		private DataView dv_kc;
		private DataSet ds_CurrentExam=new DataSet();
		/// <summary>
		/// zkzh of the grid's current row, refreshed by the click, cell-change and continue/restart
		/// handlers.
		/// </summary>
		private string strCurrentStudent="";
		/// <summary>
		/// Filter on bh for the chosen class, or empty for all students. Only
		/// cbbKSFW_SelectedIndexChanged sets it; every KSBind(rowfilter) call and seat generation
		/// reuse it.
		/// </summary>
		private string rowfilter="";
		/// <summary>
		/// 构造函数
		/// </summary>
		public FmArrangeExamTime()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Must run before the Load handler, since the combo bindings read ds_ks.
			LoadData();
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
			((Control)FmMain.TheMain).Visible=true;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FmArrangeExamTime));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnGoOn = new System.Windows.Forms.Button();
            this.btnSeeKC = new System.Windows.Forms.Button();
            this.btnZWH = new System.Windows.Forms.Button();
            this.btnExamNoPrint = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnExamTimeAndSeatNo = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgKS = new System.Windows.Forms.DataGrid();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn12 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn10 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn11 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn13 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnExamFilter = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblVolmn = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblCols = new System.Windows.Forms.Label();
            this.btnAddKC = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblPaperMode = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTimeSpan = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblScore = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblBegin = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblExamNo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbbKSFW = new System.Windows.Forms.ComboBox();
            this.cbbKCMC = new System.Windows.Forms.ComboBox();
            this.cbbKSMC = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgKS)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnRestart);
            this.panel1.Controls.Add(this.btnGoOn);
            this.panel1.Controls.Add(this.btnSeeKC);
            this.panel1.Controls.Add(this.btnZWH);
            this.panel1.Controls.Add(this.btnExamNoPrint);
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnExamTimeAndSeatNo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 536);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 64);
            this.panel1.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRefresh.Location = new System.Drawing.Point(102, 16);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 32);
            this.btnRefresh.TabIndex = 24;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnRestart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRestart.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRestart.Location = new System.Drawing.Point(567, 16);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(80, 32);
            this.btnRestart.TabIndex = 23;
            this.btnRestart.Text = "设置重考";
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnGoOn
            // 
            this.btnGoOn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnGoOn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGoOn.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnGoOn.Location = new System.Drawing.Point(474, 16);
            this.btnGoOn.Name = "btnGoOn";
            this.btnGoOn.Size = new System.Drawing.Size(80, 32);
            this.btnGoOn.TabIndex = 22;
            this.btnGoOn.Text = "设置续考";
            this.btnGoOn.Click += new System.EventHandler(this.btnGoOn_Click);
            // 
            // btnSeeKC
            // 
            this.btnSeeKC.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnSeeKC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSeeKC.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnSeeKC.Location = new System.Drawing.Point(195, 16);
            this.btnSeeKC.Name = "btnSeeKC";
            this.btnSeeKC.Size = new System.Drawing.Size(80, 32);
            this.btnSeeKC.TabIndex = 21;
            this.btnSeeKC.Text = "查看考次";
            this.btnSeeKC.Click += new System.EventHandler(this.btnSeeKC_Click);
            // 
            // btnZWH
            // 
            this.btnZWH.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnZWH.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnZWH.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnZWH.Location = new System.Drawing.Point(288, 16);
            this.btnZWH.Name = "btnZWH";
            this.btnZWH.Size = new System.Drawing.Size(80, 32);
            this.btnZWH.TabIndex = 20;
            this.btnZWH.Text = "修改座位";
            this.btnZWH.Click += new System.EventHandler(this.btnZWH_Click);
            // 
            // btnExamNoPrint
            // 
            this.btnExamNoPrint.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnExamNoPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExamNoPrint.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnExamNoPrint.Location = new System.Drawing.Point(381, 16);
            this.btnExamNoPrint.Name = "btnExamNoPrint";
            this.btnExamNoPrint.Size = new System.Drawing.Size(80, 32);
            this.btnExamNoPrint.TabIndex = 19;
            this.btnExamNoPrint.Text = "打印准考证";
            this.btnExamNoPrint.Click += new System.EventHandler(this.btnExamNoPrint_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExit.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnExit.Location = new System.Drawing.Point(704, 16);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 32);
            this.btnExit.TabIndex = 16;
            this.btnExit.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnExamTimeAndSeatNo
            // 
            this.btnExamTimeAndSeatNo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnExamTimeAndSeatNo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExamTimeAndSeatNo.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnExamTimeAndSeatNo.Location = new System.Drawing.Point(9, 16);
            this.btnExamTimeAndSeatNo.Name = "btnExamTimeAndSeatNo";
            this.btnExamTimeAndSeatNo.Size = new System.Drawing.Size(80, 32);
            this.btnExamTimeAndSeatNo.TabIndex = 13;
            this.btnExamTimeAndSeatNo.Text = "生成考次";
            this.btnExamTimeAndSeatNo.Click += new System.EventHandler(this.btnExamTimeAndSeatNo_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel2.Controls.Add(this.dgKS);
            this.panel2.Controls.Add(this.pnlTop);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.DockPadding.Left = 8;
            this.panel2.DockPadding.Right = 8;
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(792, 496);
            this.panel2.TabIndex = 1;
            // 
            // dgKS
            // 
            this.dgKS.BackgroundColor = System.Drawing.Color.White;
            this.dgKS.CaptionBackColor = System.Drawing.SystemColors.Control;
            this.dgKS.CaptionVisible = false;
            this.dgKS.DataMember = "";
            this.dgKS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgKS.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgKS.Location = new System.Drawing.Point(8, 112);
            this.dgKS.Name = "dgKS";
            this.dgKS.ParentRowsBackColor = System.Drawing.SystemColors.ControlDark;
            this.dgKS.Size = new System.Drawing.Size(776, 384);
            this.dgKS.TabIndex = 2;
            this.dgKS.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                             this.dataGridTableStyle2});
            this.dgKS.Click += new System.EventHandler(this.dgKS_Click);
            this.dgKS.CurrentCellChanged += new System.EventHandler(this.dgKS_CurrentCellChanged);
            this.dgKS.Paint += new System.Windows.Forms.PaintEventHandler(this.dgKS_Paint);
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.DataGrid = this.dgKS;
            this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                                   this.dataGridTextBoxColumn12,
                                                                                                                   this.dataGridTextBoxColumn6,
                                                                                                                   this.dataGridTextBoxColumn7,
                                                                                                                   this.dataGridTextBoxColumn8,
                                                                                                                   this.dataGridTextBoxColumn1,
                                                                                                                   this.dataGridTextBoxColumn2,
                                                                                                                   this.dataGridTextBoxColumn9,
                                                                                                                   this.dataGridTextBoxColumn10,
                                                                                                                   this.dataGridTextBoxColumn11,
                                                                                                                   this.dataGridTextBoxColumn4,
                                                                                                                   this.dataGridTextBoxColumn5,
                                                                                                                   this.dataGridTextBoxColumn13});
            this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle2.MappingName = "KCI";
            // 
            // dataGridTextBoxColumn12
            // 
            this.dataGridTextBoxColumn12.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn12.Format = "";
            this.dataGridTextBoxColumn12.FormatInfo = null;
            this.dataGridTextBoxColumn12.HeaderText = "学籍号";
            this.dataGridTextBoxColumn12.MappingName = "xjh";
            this.dataGridTextBoxColumn12.NullText = "";
            this.dataGridTextBoxColumn12.ReadOnly = true;
            this.dataGridTextBoxColumn12.Width = 80;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn6.Format = "";
            this.dataGridTextBoxColumn6.FormatInfo = null;
            this.dataGridTextBoxColumn6.HeaderText = "准考证号";
            this.dataGridTextBoxColumn6.MappingName = "zkzh";
            this.dataGridTextBoxColumn6.NullText = "";
            this.dataGridTextBoxColumn6.ReadOnly = true;
            this.dataGridTextBoxColumn6.Width = 80;
            // 
            // dataGridTextBoxColumn7
            // 
            this.dataGridTextBoxColumn7.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn7.Format = "";
            this.dataGridTextBoxColumn7.FormatInfo = null;
            this.dataGridTextBoxColumn7.HeaderText = "姓名";
            this.dataGridTextBoxColumn7.MappingName = "xm";
            this.dataGridTextBoxColumn7.NullText = "";
            this.dataGridTextBoxColumn7.ReadOnly = true;
            this.dataGridTextBoxColumn7.Width = 80;
            // 
            // dataGridTextBoxColumn8
            // 
            this.dataGridTextBoxColumn8.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn8.Format = "";
            this.dataGridTextBoxColumn8.FormatInfo = null;
            this.dataGridTextBoxColumn8.HeaderText = "性别";
            this.dataGridTextBoxColumn8.MappingName = "xb";
            this.dataGridTextBoxColumn8.NullText = "";
            this.dataGridTextBoxColumn8.ReadOnly = true;
            this.dataGridTextBoxColumn8.Width = 40;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "归类";
            this.dataGridTextBoxColumn1.MappingName = "bh";
            this.dataGridTextBoxColumn1.NullText = "";
            this.dataGridTextBoxColumn1.ReadOnly = true;
            this.dataGridTextBoxColumn1.Width = 60;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "考试号";
            this.dataGridTextBoxColumn2.MappingName = "ksh";
            this.dataGridTextBoxColumn2.NullText = "";
            this.dataGridTextBoxColumn2.ReadOnly = true;
            this.dataGridTextBoxColumn2.Width = 70;
            // 
            // dataGridTextBoxColumn9
            // 
            this.dataGridTextBoxColumn9.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn9.Format = "";
            this.dataGridTextBoxColumn9.FormatInfo = null;
            this.dataGridTextBoxColumn9.HeaderText = "考场";
            this.dataGridTextBoxColumn9.MappingName = "kcmc";
            this.dataGridTextBoxColumn9.NullText = "";
            this.dataGridTextBoxColumn9.ReadOnly = true;
            this.dataGridTextBoxColumn9.Width = 60;
            // 
            // dataGridTextBoxColumn10
            // 
            this.dataGridTextBoxColumn10.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn10.Format = "";
            this.dataGridTextBoxColumn10.FormatInfo = null;
            this.dataGridTextBoxColumn10.HeaderText = "考次";
            this.dataGridTextBoxColumn10.MappingName = "kc";
            this.dataGridTextBoxColumn10.NullText = "";
            this.dataGridTextBoxColumn10.ReadOnly = true;
            this.dataGridTextBoxColumn10.Width = 50;
            // 
            // dataGridTextBoxColumn11
            // 
            this.dataGridTextBoxColumn11.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dataGridTextBoxColumn11.Format = "";
            this.dataGridTextBoxColumn11.FormatInfo = null;
            this.dataGridTextBoxColumn11.HeaderText = "座位号";
            this.dataGridTextBoxColumn11.MappingName = "zwh";
            this.dataGridTextBoxColumn11.NullText = "";
            this.dataGridTextBoxColumn11.Width = 40;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "考试类型";
            this.dataGridTextBoxColumn4.MappingName = "kszt";
            this.dataGridTextBoxColumn4.Width = 60;
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "状态";
            this.dataGridTextBoxColumn5.MappingName = "zxzt";
            this.dataGridTextBoxColumn5.Width = 60;
            // 
            // dataGridTextBoxColumn13
            // 
            this.dataGridTextBoxColumn13.Format = "";
            this.dataGridTextBoxColumn13.FormatInfo = null;
            this.dataGridTextBoxColumn13.HeaderText = "是否评分";
            this.dataGridTextBoxColumn13.MappingName = "sfpf";
            this.dataGridTextBoxColumn13.Width = 75;
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTop.Controls.Add(this.btnExamFilter);
            this.pnlTop.Controls.Add(this.label2);
            this.pnlTop.Controls.Add(this.groupBox3);
            this.pnlTop.Controls.Add(this.groupBox2);
            this.pnlTop.Controls.Add(this.cbbKSFW);
            this.pnlTop.Controls.Add(this.cbbKCMC);
            this.pnlTop.Controls.Add(this.cbbKSMC);
            this.pnlTop.Controls.Add(this.label9);
            this.pnlTop.Controls.Add(this.label7);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(8, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(776, 112);
            this.pnlTop.TabIndex = 3;
            // 
            // btnExamFilter
            // 
            this.btnExamFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnExamFilter.Image")));
            this.btnExamFilter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExamFilter.Location = new System.Drawing.Point(208, 8);
            this.btnExamFilter.Name = "btnExamFilter";
            this.btnExamFilter.Size = new System.Drawing.Size(26, 20);
            this.btnExamFilter.TabIndex = 24;
            this.btnExamFilter.Click += new System.EventHandler(this.btnExamFilter_Click);
            this.btnExamFilter.MouseHover += new System.EventHandler(this.btnExamFilter_MouseHover);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(280, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 23);
            this.label2.TabIndex = 23;
            this.label2.Text = "考场：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblVolmn);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.lblRows);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.lblCols);
            this.groupBox3.Controls.Add(this.btnAddKC);
            this.groupBox3.Location = new System.Drawing.Point(528, 32);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(240, 72);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "考场信息";
            // 
            // lblVolmn
            // 
            this.lblVolmn.ForeColor = System.Drawing.Color.Blue;
            this.lblVolmn.Location = new System.Drawing.Point(88, 48);
            this.lblVolmn.Name = "lblVolmn";
            this.lblVolmn.Size = new System.Drawing.Size(40, 20);
            this.lblVolmn.TabIndex = 13;
            this.lblVolmn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label17.Location = new System.Drawing.Point(16, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 20);
            this.label17.TabIndex = 12;
            this.label17.Text = "容纳人数：";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(16, 32);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 20);
            this.label15.TabIndex = 10;
            this.label15.Text = "列    数：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRows
            // 
            this.lblRows.ForeColor = System.Drawing.Color.Blue;
            this.lblRows.Location = new System.Drawing.Point(88, 16);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new System.Drawing.Size(40, 20);
            this.lblRows.TabIndex = 9;
            this.lblRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label13.Location = new System.Drawing.Point(16, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(72, 20);
            this.label13.TabIndex = 8;
            this.label13.Text = "排    数：";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCols
            // 
            this.lblCols.ForeColor = System.Drawing.Color.Blue;
            this.lblCols.Location = new System.Drawing.Point(88, 32);
            this.lblCols.Name = "lblCols";
            this.lblCols.Size = new System.Drawing.Size(40, 20);
            this.lblCols.TabIndex = 11;
            this.lblCols.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddKC
            // 
            this.btnAddKC.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(146)), ((System.Byte)(4)));
            this.btnAddKC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddKC.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnAddKC.Location = new System.Drawing.Point(152, 40);
            this.btnAddKC.Name = "btnAddKC";
            this.btnAddKC.Size = new System.Drawing.Size(64, 24);
            this.btnAddKC.TabIndex = 20;
            this.btnAddKC.Text = "设置";
            this.btnAddKC.Click += new System.EventHandler(this.btnAddKC_Click);
            this.btnAddKC.MouseHover += new System.EventHandler(this.btnAddKC_MouseHover);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblLogin);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lblPaperMode);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.lblTimeSpan);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.lblScore);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.lblEnd);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.lblBegin);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lblExamNo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(8, 32);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(512, 72);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "考试信息";
            // 
            // lblLogin
            // 
            this.lblLogin.ForeColor = System.Drawing.Color.Blue;
            this.lblLogin.Location = new System.Drawing.Point(336, 48);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(160, 20);
            this.lblLogin.TabIndex = 13;
            this.lblLogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(264, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 20);
            this.label6.TabIndex = 12;
            this.label6.Text = "登录方式：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPaperMode
            // 
            this.lblPaperMode.ForeColor = System.Drawing.Color.Blue;
            this.lblPaperMode.Location = new System.Drawing.Point(328, 16);
            this.lblPaperMode.Name = "lblPaperMode";
            this.lblPaperMode.Size = new System.Drawing.Size(168, 20);
            this.lblPaperMode.TabIndex = 11;
            this.lblPaperMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(264, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "试卷模板：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTimeSpan
            // 
            this.lblTimeSpan.ForeColor = System.Drawing.Color.Blue;
            this.lblTimeSpan.Location = new System.Drawing.Point(192, 48);
            this.lblTimeSpan.Name = "lblTimeSpan";
            this.lblTimeSpan.Size = new System.Drawing.Size(48, 20);
            this.lblTimeSpan.TabIndex = 9;
            this.lblTimeSpan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(120, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 20);
            this.label11.TabIndex = 8;
            this.label11.Text = "时长(分钟)：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblScore
            // 
            this.lblScore.ForeColor = System.Drawing.Color.Blue;
            this.lblScore.Location = new System.Drawing.Point(80, 48);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new System.Drawing.Size(32, 20);
            this.lblScore.TabIndex = 7;
            this.lblScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(8, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 20);
            this.label8.TabIndex = 6;
            this.label8.Text = "总分数：";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblEnd
            // 
            this.lblEnd.ForeColor = System.Drawing.Color.Blue;
            this.lblEnd.Location = new System.Drawing.Point(328, 32);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(168, 20);
            this.lblEnd.TabIndex = 5;
            this.lblEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(264, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 23);
            this.label5.TabIndex = 4;
            this.label5.Text = "结束时间：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBegin
            // 
            this.lblBegin.ForeColor = System.Drawing.Color.Blue;
            this.lblBegin.Location = new System.Drawing.Point(80, 32);
            this.lblBegin.Name = "lblBegin";
            this.lblBegin.Size = new System.Drawing.Size(152, 20);
            this.lblBegin.TabIndex = 3;
            this.lblBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(8, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "开始时间：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblExamNo
            // 
            this.lblExamNo.ForeColor = System.Drawing.Color.Blue;
            this.lblExamNo.Location = new System.Drawing.Point(80, 16);
            this.lblExamNo.Name = "lblExamNo";
            this.lblExamNo.Size = new System.Drawing.Size(152, 20);
            this.lblExamNo.TabIndex = 1;
            this.lblExamNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "考试号：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbbKSFW
            // 
            this.cbbKSFW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbKSFW.Location = new System.Drawing.Point(584, 8);
            this.cbbKSFW.Name = "cbbKSFW";
            this.cbbKSFW.Size = new System.Drawing.Size(128, 20);
            this.cbbKSFW.TabIndex = 19;
            this.cbbKSFW.SelectedIndexChanged += new System.EventHandler(this.cbbKSFW_SelectedIndexChanged);
            // 
            // cbbKCMC
            // 
            this.cbbKCMC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbKCMC.Location = new System.Drawing.Point(328, 8);
            this.cbbKCMC.Name = "cbbKCMC";
            this.cbbKCMC.Size = new System.Drawing.Size(144, 20);
            this.cbbKCMC.TabIndex = 18;
            this.cbbKCMC.SelectedIndexChanged += new System.EventHandler(this.cbbKCMC_SelectedIndexChanged);
            // 
            // cbbKSMC
            // 
            this.cbbKSMC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbKSMC.Location = new System.Drawing.Point(80, 8);
            this.cbbKSMC.Name = "cbbKSMC";
            this.cbbKSMC.Size = new System.Drawing.Size(128, 20);
            this.cbbKSMC.TabIndex = 17;
            this.cbbKSMC.SelectedIndexChanged += new System.EventHandler(this.cbbKSMC_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(520, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 23);
            this.label9.TabIndex = 16;
            this.label9.Text = "考生范围：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 23);
            this.label7.TabIndex = 15;
            this.label7.Text = "考试名称：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(792, 40);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Controls.Add(this.label10);
            this.panel4.Controls.Add(this.picHelp);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(792, 40);
            this.panel4.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(736, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 16);
            this.label10.TabIndex = 15;
            this.label10.Text = "帮助";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picHelp
            // 
            this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHelp.BackColor = System.Drawing.Color.Transparent;
            this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(696, 1);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(32, 32);
            this.picHelp.TabIndex = 10;
            this.picHelp.TabStop = false;
            this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
            // 
            // FmArrangeExamTime
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(792, 600);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FmArrangeExamTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 考场信息维护";
            this.Load += new System.EventHandler(this.FmArrangeExamTime_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgKS)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		

		#endregion
		/// <summary>
		/// 读取数据
		/// </summary>
		private void LoadData()
		{
			try
			{
				// On failure the error is shown and ds_ks keeps its previous value, which is null
				// on the first load.
				ds_ks =exam.ReadExamBaseInfo();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		/// <summary>
		/// Binding cbbKSFW last raises its change handler, which rebinds the grid with an empty
		/// filter.
		/// </summary>
		private void FmArrangeExamTime_Load(object sender, System.EventArgs e)
		{
			KSBind(rowfilter);
			BindKS_KSXX();
			BindKS_KC();
			BindKSFW();
		}

		private void btnExamTimeAndSeatNo_Click(object sender, System.EventArgs e)
		{
			try
			{
				//判断考试是否存在;判断考场是否安排;判断考生是否安排
				if(cbbKCMC.Text==string.Empty  || cbbKSMC.Text==string.Empty)
				{
					MessageBox.Show ("请选择考试或考场！");return;
				}
				// Range items have the form "bh-bjmc" or "所有考生"; the text before the first '-' is
				// the class code counted below.
				string strKSFW=cbbKSFW.Text.Trim();
				string[] ksfw=strKSFW.Split(new char[]{'-'});
				int KCQM=0;//某考场容纳额定人数
				int KCSFW=0;//某考场考生数范围
				int KCS=1;//总共安排的考场数
			
				// Capacity rs comes from the selected room's row; with several matches the last
				// wins, and with none it stays 0.
				foreach (DataRow dr in ds_ks.Tables["KC"].Select("kch="+cbbKCMC.SelectedValue.ToString().Trim()))
				{
					KCQM=Convert.ToInt32(dr["rs"].ToString().Trim());
				}
				if(cbbKSFW.Text=="所有考生")
				{
					KCSFW=ds_kc.Tables["KCI"].Rows.Count;
				}
				else
				{
					KCSFW=ds_kc.Tables["KCI"].Select("bh='"+ksfw[0].ToString().Trim()+"'").Length;
				}
				// The number of sittings is students divided by capacity, rounded up, and never
				// below 1. Example: 45 students and capacity 30 give s=1, c=15, so KCS=2; 60 give
				// s=2, c=0, KCS=2; 10 give s=0, KCS=1. A capacity of 0 throws
				// DivideByZeroException, which the outer catch reports.
				int s=KCSFW/KCQM;//考场数商
				int c=KCSFW-KCSFW/KCQM*KCQM;//余数
				if(s==0)
					KCS=1;
				else if(s>0)
				{
					if(c==0)
						KCS=s;
					else
					{
						KCS=s+1;
					}
				}
			
				long bcode=0;
				string strfilter="";
				// Seats go only to students whose ok is '0' within the class filter; the loop
				// below sets ok to 1 as each student is seated.
				if (rowfilter!="")
				{
					strfilter=rowfilter+" and ok='0'";
				}
				else
				{
					strfilter="ok='0'";
				}

				// Clone copies only the schema, so dtTimes holds just the new sittings shown in
				// the dialog.
				DataTable dtTimes=ds_ks.Tables["Times"].Clone();
                string kch = cbbKCMC.SelectedValue.ToString().Trim();
				int maxKehao=et.GetMaxExamNumb(kch);//取得已生成的该考场的最大的考次
				
				#region 生成考次数量
				for(int i=1;i<KCS+1;i++)
				{
					// A sitting number is the room code's text followed by the next counter, read
					// as a number. Example: kch "12" and maxKehao 3 give 124 for i=1 and 125 for
					// i=2.
					bcode=Convert.ToInt64(kch+(maxKehao+i).ToString());
					DataRow drTimes=dtTimes.NewRow();
					drTimes["KSH"]=cbbKSMC.SelectedValue.ToString().Trim();
					drTimes["KCH"]=kch;
					drTimes["KC"]=bcode;
					drTimes["KSSJ"]=lblBegin.Text.Trim();
					drTimes["JSSJ"]=lblEnd.Text.Trim();
					dtTimes.Rows.Add(drTimes);
				}
				#endregion

				// Nothing is written unless the dialog returns OK; it receives the rows and the
				// duration in minutes from lblTimeSpan.
				DlgExamTime dlgTime=new DlgExamTime(dtTimes,int.Parse(lblTimeSpan.Text.Trim()));
				if(dlgTime.ShowDialog()==DialogResult.OK)
				{
					FmProgress progress=new FmProgress();
					progress.Show();
					progress.label1.Text="正在生成考次......";
					progress.progressBar1.Value=0;
					dtTimes.AcceptChanges();
					foreach (DataRow dr in dtTimes.Rows)
					{
						// KC is read back with int.Parse, so a sitting number beyond Int32 range
						// throws and ends the run in the catch.
						et.GenNewExamTime(dr["KSH"].ToString().Trim(),dr["KCH"].ToString().Trim(),int.Parse(dr["KC"].ToString().Trim()),dr["KSSJ"].ToString().Trim(),dr["JSSJ"].ToString().Trim());

						#region 生成座位号
						// Each sitting restarts k at 0, so it fills up to rs seats, walking rows
						// 1..ps and, within each row, columns 1..ls.
						foreach (DataRow drkc in ds_ks.Tables["kc"].Select("kch=" + cbbKCMC.SelectedValue.ToString().Trim()))
						{
							int k = 0;
							for (int i = 1; i < Convert.ToInt32(drkc["ps"].ToString().Trim()) + 1; i++)
							{
								if (k == Convert.ToInt32(drkc["rs"].ToString().Trim()))
								{
									break;
								}
								for (int j = 1; j < Convert.ToInt32(drkc["ls"].ToString().Trim()) + 1; j++)
								{
									// Only the first unseated student is taken before the break.
									// Because that student's ok is set to 1, the next Select
									// returns the following student. Once none remain, the
									// leftover seats are walked without writing anything.
									foreach (DataRow drStu in ds_kc.Tables["KCI"].Select(strfilter))
									{
										if (k == Convert.ToInt32(drkc["rs"].ToString().Trim()))
										{
											break;
										}
										progress.label1.Text = "正在生成座位号......";
										progress.progressBar1.Value = 0;
										// Rows.Find relies on the xjh primary key that KSBind
										// sets.
										ds_kc.Tables["KCI"].Rows.Find(drStu["xjh"])["ok"] = 1;
										// The seat is stored as "row,column"; row 2, column 3
										// gives "2,3".
										et.UpdateStudentExamTimes(drStu["xjh"].ToString().Trim(), cbbKSMC.SelectedValue.ToString().Trim(), drStu["KSH"].ToString().Trim(), cbbKCMC.SelectedValue.ToString().Trim(), cbbKCMC.Text.ToString().Trim(), int.Parse(dr["KC"].ToString().Trim()), "" + i + "," + j);
										progress.progressBar1.Value = 100;
										k++;
										break;
									}
								}
							}
						}
						#endregion
					}
					// Reloading both data sets makes the grid show the sittings and seats just
					// written.
					LoadData();
					System.Threading.Thread.Sleep(100);
					progress.progressBar1.Value=100;
					progress.progressBar2.Value=100;
					KSBind(rowfilter);
					progress.Close();
				}
			}
			catch(Exception ex)
			{MessageBox.Show("生成考次时出现异常！\n"+ex.Message);}

		}

		/// <summary>
		/// 考生绑定
		/// </summary>
		private void KSBind(string rowfilter)
		{
			try
			{
				ds_kc =exam.ReadExamTimeInfo();
				// Keying on xjh lets seat generation find a student row with Rows.Find.
				ds_kc.Tables["KCI"].PrimaryKey=new DataColumn[]{ds_kc.Tables["KCI"].Columns["xjh"]};
				dv_kc=new DataView(ds_kc.Tables["KCI"],rowfilter,"",DataViewRowState.CurrentRows);
				dv_kc.AllowNew = false;
				dv_kc.AllowDelete=false;
				dgKS.DataSource=dv_kc;
				// Generate, print, continue, restart and seat buttons are enabled only when the
				// filtered view has rows. Any exception is ignored, leaving the grid on its
				// previous source.
				if(dv_kc.Count>0)
					btnExamTimeAndSeatNo.Enabled=btnExamNoPrint.Enabled=btnGoOn.Enabled=btnRestart.Enabled=btnZWH.Enabled=true;
				else
					btnExamTimeAndSeatNo.Enabled=btnExamNoPrint.Enabled=btnGoOn.Enabled=btnRestart.Enabled=btnZWH.Enabled=false;
			}
			catch{}	
		}

		/// <summary>
		/// 考场绑定
		/// </summary>
		private void BindKS_KC()
		{
			cbbKCMC.DisplayMember="kcmc";
			cbbKCMC.ValueMember="kch";
			cbbKCMC.DataSource=ds_ks.Tables["kc"];
		}

		/// <summary>
		/// 考试绑定
		/// </summary>
		private void BindKS_KSXX()
		{
			cbbKSMC.ValueMember="KSH";
			cbbKSMC.DisplayMember="KSMC";
			cbbKSMC.DataSource=ds_ks.Tables["ks"];
		}
		/// <summary>
		/// 考生范围绑定
		/// </summary>
		private void BindKSFW()
		{
			cbbKSFW.Items.Clear();
			cbbKSFW.Items.Add("所有考生");
			foreach(DataRow dr in this.ds_ks.Tables["bj"].Rows)
			{
                // Generation and the range handler split this text on '-' to get bh back.
                cbbKSFW.Items.Add(dr["bh"].ToString().Trim() + "-" + dr["bjmc"].ToString().Trim());
			}
			// Setting the index raises cbbKSFW_SelectedIndexChanged, which resets rowfilter and
			// rebinds the grid.
			cbbKSFW.SelectedIndex=0;
		}

		/// <summary>
		/// 退出
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		//调用考场设置窗口
		private void btnAddKC_Click(object sender, System.EventArgs e)
		{
			FmAddKC kc=new FmAddKC();
			kc.ShowDialog();
			// The dialog may have changed rooms, so base data is reread and the room combo
			// rebound.
			ds_ks=exam.ReadExamBaseInfo();
			BindKS_KC();
		}

		private void cbbKSMC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			foreach(DataRow dr in ds_ks.Tables["ks"].Select("ksh='"+cbbKSMC.SelectedValue.ToString().Trim()+"'"))
			{
				lblExamNo.Text=dr["ksh"].ToString().Trim();
				lblBegin.Text=dr["ksrq"].ToString().Trim();
				lblEnd.Text =dr["jsrq"].ToString().Trim();
				lblTimeSpan.Text=dr["kssj"].ToString().Trim();
                lblPaperMode.Text = dr["mbmc"].ToString();
				lblScore.Text=dr["zfs"].ToString();
				string strLoginType="";
				// Code 0 means admission number, 1 student number and 2 both; any other value
				// leaves the label empty.
				switch(dr["dlfs"].ToString().Trim())
				{
					case "0":
						strLoginType="准考证号";
						break;
					case "1":
						strLoginType="学籍号";
						break;
					case "2":
						strLoginType="准考证号+学籍号";
						break;
				}
				lblLogin.Text=strLoginType;
			}
		}
		/// <summary>
		/// 考场同步
		/// </summary>
		private void cbbKCMC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Shows rows, columns and capacity of the selected room; errors are ignored and
				// the labels keep their old text.
				DataRow[] drs =ds_ks.Tables["kc"].Select("kch="+cbbKCMC.SelectedValue.ToString().Trim());
				if(drs.Length>0)
				{
					lblRows.Text=drs[0]["ps"].ToString().Trim();
					lblCols.Text=drs[0]["ls"].ToString().Trim();
					lblVolmn.Text=drs[0]["rs"].ToString().Trim();
				}
			}
			catch {}
		}
		/// <summary>
		/// 考生范围设置
		/// </summary>
		private void cbbKSFW_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbbKSFW.Text=="所有考生")
				rowfilter="";
			else
			{
				string selectstr=cbbKSFW.Text.ToString().Trim();
				string[] arrKSFW=selectstr.Split(new char[]{'-'});
                // This replaces any exam filter set by btnExamFilter, since the grid is rebound
                // with the class filter only.
                rowfilter = "bh='" + arrKSFW[0].ToString().Trim() + "'";
			}        
			KSBind(rowfilter);
		}
		/// <summary>
		/// 修改座位号
		/// </summary>
		private void btnZWH_Click(object sender, System.EventArgs e)
		{
            if (dgKS.CurrentRowIndex == -1) return;
            DataRowView drv = (DataRowView)BindingContext[dv_kc].Current;
			DataRow dr =drv.Row;
			if(dr["kc"].ToString().Trim()!=string.Empty && dr["kch"].ToString().Trim()!=string.Empty)
			{
				try
				{
					// Saves the current row's zwh, one of the editable grid columns.
					exam.UpdateSeatNo(dr["kc"].ToString().Trim(),dr["kch"].ToString().Trim(),dr["zwh"].ToString().Trim(),dr["xjh"].ToString().Trim());
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					// RejectChanges undoes every unsaved edit in the student table, not just this
					// seat.
					ds_kc.Tables["KCI"].RejectChanges();
				}
			}
			else
			{
				MessageBox.Show("该考生还没安排考次，无法安排座位！");
				ds_kc.Tables["KCI"].RejectChanges();
			}
		}

		/// <summary>
		/// Opens the ticket print dialog with checkBox1 forced on and locked.
		/// </summary>
		private void btnExamNoPrint_Click(object sender, System.EventArgs e)
		{
			FmPrintExamNo examNo=new FmPrintExamNo();
			examNo.checkBox1.Checked=true;
			examNo.checkBox1.Enabled=false;
			examNo.ShowDialog();
		}

		private void btnSeeKC_Click(object sender, System.EventArgs e)
		{
			FmExamTimeAndSeatNo fm=new FmExamTimeAndSeatNo();
			fm.ShowDialog();
			// Rebinding picks up changes made in the dialog and keeps the class filter.
			KSBind(rowfilter);
		}

		private void dgKS_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataRowView drv = (DataRowView)BindingContext[dv_kc].Current;
			DataRow dr =drv.Row;
			strCurrentStudent=dr["zkzh"].ToString().Trim();
		}
		//设置续考
		private void btnGoOn_Click(object sender, System.EventArgs e)
		{
			DataRowView drv = (DataRowView)BindingContext[dv_kc].Current;
			DataRow dr =drv.Row;
			strCurrentStudent=dr["zkzh"].ToString().Trim();
			if(strCurrentStudent=="")
				MessageBox.Show("请选择考生");
			else
				if(MessageBox.Show("您确定要将选定的考生设置为继续考试吗？","",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					int n=0;
					// Moves the binding position to each selected row to read it, so the position
					// ends on the last selected row.
					for(int i=0;i<dv_kc.Count;i++)
					{
						if(dgKS.IsSelected(i))
						{
							this.BindingContext[dv_kc].Position =i;
							drv = (DataRowView)BindingContext[dv_kc].Current;
							dr =drv.Row;
							strCurrentStudent=dr["zkzh"].ToString().Trim();
							// Students whose zxzt is "已交卷" are skipped with a message and not
							// counted.
							if(dr["zxzt"].ToString().Trim()=="已交卷")
								MessageBox.Show("考号为"+strCurrentStudent+"的考生已经交卷,不可以设置续考!");
							else
							{
								// Only the local row text is updated afterwards; the grid is not
								// reloaded.
								scene.ContinueExam(strCurrentStudent);
								dr["sfpf"]="未评分";
								dr["zxzt"]="未开始";
								dr["kszt"]="续考";
								n++;
							}
						}
					}
					MessageBox.Show(n.ToString()+" 个考生设置续考成功!");
				}
		}
		//设置重考
		private void btnRestart_Click(object sender, System.EventArgs e)
		{
			DataRowView drv = (DataRowView)BindingContext[dv_kc].Current;
			DataRow dr =drv.Row;
			strCurrentStudent=dr["zkzh"].ToString().Trim();
			if(strCurrentStudent=="")
				MessageBox.Show("请选择考生");
			else
			{
				if(MessageBox.Show("考生此前的答卷和成绩将被清除，请慎重！\n您确定要将选择的所有考生设置为重新考试吗？",
					"",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					int n=0;
					for(int i=0;i<dv_kc.Count;i++)
					{
						if(dgKS.IsSelected(i))
						{
							this.BindingContext[dv_kc].Position =i;
							drv = (DataRowView)BindingContext[dv_kc].Current;
							dr =drv.Row;
							strCurrentStudent=dr["zkzh"].ToString().Trim();
							string strExamNo=dr["ksh"].ToString().Trim();
							// Unlike continue, restart has no submitted check; it passes both the
							// admission number and the exam number ksh.
							scene.AnewExam(strCurrentStudent,strExamNo);
							dr["sfpf"]="未评分";
							dr["zxzt"]="未开始";
							dr["kszt"]="重考";
							n++;
						}
					}
					MessageBox.Show(n.ToString()+" 个考生设置重考成功!");
				}
			}
		}

		//获取当前选定考生
		private void dgKS_Click(object sender, System.EventArgs e)
		{		
			if(this.dgKS.CurrentRowIndex==-1)
				return;
			DataRowView drv = (DataRowView)BindingContext[dv_kc].Current;
			DataRow dr =drv.Row;
			strCurrentStudent=dr["zkzh"].ToString().Trim();
		}

		private void btnExamFilter_Click(object sender, System.EventArgs e)
		{
			// This filter is not stored in rowfilter, so the next KSBind(rowfilter) call drops it.
			if(cbbKSMC.Text!=string.Empty)
				KSBind("KSH='"+cbbKSMC.SelectedValue.ToString().Trim()+"'");
		}

		private void btnExamFilter_MouseHover(object sender, System.EventArgs e)
		{
			toolTip1.SetToolTip(btnExamFilter, "按考试号筛选");
		}

		private void btnAddKC_MouseHover(object sender, System.EventArgs e)
		{
			toolTip1.SetToolTip(btnAddKC,"考场维护");
		}

		private void picHelp_Click(object sender, System.EventArgs e)
		{
            Help.ShowHelp(this, "help.chm", "5.3.2考次安排.htm");
		}

		/// <summary>
		/// Draws 1-based row numbers at x=10 beside each view row, 2 pixels below the top of its
		/// first cell; the third row gets " 3".
		/// </summary>
		private void dgKS_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			if(dgKS.DataSource!=null)
			{
				//--------------根据数据集性质确定
				if(dv_kc.Count==0)
					return;
				Rectangle rect;
				int count=dv_kc.Count;
				string str="";
				int height=0;
				for(int i=0;i<count;i++)
				{
					rect=dgKS.GetCellBounds(i,0);
					height=rect.Y+2;
					str=string.Format(" {0}", i+1);
					e.Graphics.DrawString(str,this.Font,new SolidBrush(Color.Black),10,height);
				}
			}
		}

        /// <summary>
        /// Rereads both data sets and rebinds every combo; rebinding cbbKSFW resets the range to
        /// all students.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadData();
            KSBind(rowfilter);
            BindKS_KSXX();
            BindKS_KC();
            BindKSFW();
        }
        #region ---------- 鼠标拖动无框窗体 ----------
        /// <summary>
        /// Sets the given cursor, releases mouse capture, sends message 274 with sysCom to this
        /// window, then restores the default cursor.
        /// </summary>
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            Cursor = currType;
            ReleaseCapture();
            SendMessage(this.Handle, 274, sysCom, 0);
            Cursor = Cursors.Default;
        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            formMove_changeSize(61458, Cursors.SizeAll);
        }
        #endregion
	}
}
