/*
 * This Windows Forms screen lists exams and lets the user publish new ones from a paper template,
 * edit them, withdraw them, restore them and delete them. SetThisDS loads every exam into the
 * static ds and appends a copy of the template table named "Mode". Select then fills the list from
 * dss, using either the active or the withdrawn query, and turns stored codes into names.
 * Selecting a row copies it into the edit panel. btnOK and btnUpdate build an ExamInfoEntity, pass
 * it to eil.ExamInfoAdd and then refresh the list. The captions of btnSelectStill and btnQuash act
 * as the view-mode flag. SetThisDS must run before Select, and a template must be chosen, which
 * sets ModeEntity, before publishing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Sun.WebExam.BusinessEntity.ExamInfoEntity;
using Sun.WebExam.BusinessLogic.ExamInfoLogic;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;

namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// Exam 的摘要说明。
	/// </summary>
	public class ExamInfoPoint : System.Windows.Forms.Form
	{
		/// <summary>
		/// In the shown code this object is used for one thing: deleting every exam ID held in IDA.
		/// </summary>
		ExamClass exam = new ExamClass();
		 
		/// <summary>
		/// Only the template-change handler reads this to query question banks. Other queries use
		/// ExamInfoAccessLogic.ConnectionString.
		/// </summary>
		public string connectionString = LocalDb.strConn;
		/// <summary>
		/// Because this field is static, all instances of the form share it. SetThisDS replaces it.
		/// GenNewExamID checks new IDs against its first table, and Select reads template names
		/// from its "Mode" table.
		/// </summary>
		public static DataSet ds =null;//主数据源

		/// <summary>
		/// This holds the rows currently listed, from either the active or the withdrawn query. Row
		/// lookups on selection search this set, not ds.
		/// </summary>
		private DataSet dss;//临时数据源
		/// <summary>
		/// This is the template table, reloaded by both SetThisDS and plExamInfoAddIni. Template
		/// names in the combo box are turned back into MBID and TKH by searching this table.
		/// </summary>
		private DataSet dsMode;
		/// <summary>
		/// This holds the IDs of every selected row, refreshed on each selection change. The delete
		/// path of btnQuash_Click passes it on.
		/// </summary>
		string[] IDA = null;//组成考试ID的字符串
		/// <summary>
		/// eil is static and is created anew in each constructor, so opening another instance of
		/// the form replaces the shared logic object.
		/// </summary>
		public static IExamInfoLogic eil;

		public ExamInfoPoint()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// The cast on the next line relies on eil being an ExamInfoAccessLogic, which it is
			// here. That object is handed a reference to this form.
			eil = new ExamInfoAccessLogic(LocalDb.strConn);
			((ExamInfoAccessLogic)eil).epShow = this;

		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Whether or not disposing is true, FmMain.TheMain is made visible again before the
			// base class disposes the form.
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
		private Panel pll=null;
		/// <summary>
		/// GetPanel sets this to the label inside the panel it built. Each call replaces it.
		/// </summary>
		public Label lbInfoa = null;
		#region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnExamAdd;
		private System.Windows.Forms.ListView lvExamInfo;
		private System.Windows.Forms.ColumnHeader chExamID;
		private System.Windows.Forms.ColumnHeader chExamName;
		private System.Windows.Forms.ColumnHeader chStartTime;
		private System.Windows.Forms.ColumnHeader chStopTime;
		private System.Windows.Forms.ColumnHeader chContinueTime;
		private System.Windows.Forms.ColumnHeader chExamPageType;
		private System.Windows.Forms.ColumnHeader chMark;
		private System.Windows.Forms.Button btnQuash;
		private System.Windows.Forms.Button btnRush;
		private System.Windows.Forms.Button btnSelectStill;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbState;
		private System.Windows.Forms.ColumnHeader chQuestionGroup;
		private System.Windows.Forms.ColumnHeader chLoginType;
		private System.Windows.Forms.ColumnHeader chModeName;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox cbPageType;
        private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbExemInfoLoginType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpExamInfoStartTime;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbExamInfoModeName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker dtpExamInfoStopTime;
        private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtExamInfoName;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Panel plExamInfoAdd;
		private System.Windows.Forms.TextBox txtExamInfoTimeLenght;
		private System.Windows.Forms.Label lbModeInfo;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnUpdate;
		private ExamPageModeAccessLogic epmalModeLoge;
		private ExamPageModeEntity ModeEntity;
        private Label label16;
		private Label label2;
        private PictureBox picHelp;

		/// <summary>
		/// Both date pickers share one MouseEnter handler and one ValueChanged handler. btnOK and
		/// btnUpdate sit at the same position, and the code shows only one of them at a time.
		/// btnCancel is the form's CancelButton, so Esc runs button2_Click, which disposes the
		/// form.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExamInfoPoint));
			this.lvExamInfo = new System.Windows.Forms.ListView();
			this.chExamID = new System.Windows.Forms.ColumnHeader();
			this.chExamName = new System.Windows.Forms.ColumnHeader();
			this.chStartTime = new System.Windows.Forms.ColumnHeader();
			this.chStopTime = new System.Windows.Forms.ColumnHeader();
			this.chContinueTime = new System.Windows.Forms.ColumnHeader();
			this.chExamPageType = new System.Windows.Forms.ColumnHeader();
			this.chModeName = new System.Windows.Forms.ColumnHeader();
			this.chQuestionGroup = new System.Windows.Forms.ColumnHeader();
			this.chLoginType = new System.Windows.Forms.ColumnHeader();
			this.chMark = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label16 = new System.Windows.Forms.Label();
			this.picHelp = new System.Windows.Forms.PictureBox();
			this.plExamInfoAdd = new System.Windows.Forms.Panel();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lbModeInfo = new System.Windows.Forms.Label();
			this.txtExamInfoTimeLenght = new System.Windows.Forms.TextBox();
			this.cbPageType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbExemInfoLoginType = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.cbExamInfoModeName = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.dtpExamInfoStopTime = new System.Windows.Forms.DateTimePicker();
			this.txtExamInfoName = new System.Windows.Forms.TextBox();
			this.dtpExamInfoStartTime = new System.Windows.Forms.DateTimePicker();
			this.label10 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.btnSelectStill = new System.Windows.Forms.Button();
			this.btnExamAdd = new System.Windows.Forms.Button();
			this.btnQuash = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnRush = new System.Windows.Forms.Button();
			this.lbState = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.plExamInfoAdd.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvExamInfo
			// 
			this.lvExamInfo.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.lvExamInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lvExamInfo.BackColor = System.Drawing.Color.White;
			this.lvExamInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvExamInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chExamID,
				this.chExamName,
				this.chStartTime,
				this.chStopTime,
				this.chContinueTime,
				this.chExamPageType,
				this.chModeName,
				this.chQuestionGroup,
				this.chLoginType,
				this.chMark});
			this.lvExamInfo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lvExamInfo.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lvExamInfo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvExamInfo.FullRowSelect = true;
			this.lvExamInfo.GridLines = true;
			this.lvExamInfo.Location = new System.Drawing.Point(8, 48);
			this.lvExamInfo.Name = "lvExamInfo";
			this.lvExamInfo.Size = new System.Drawing.Size(348, 427);
			this.lvExamInfo.TabIndex = 0;
			this.lvExamInfo.View = System.Windows.Forms.View.Details;
			this.lvExamInfo.MouseEnter += new System.EventHandler(this.lvExamInfo_MouseEnter);
			this.lvExamInfo.SelectedIndexChanged += new System.EventHandler(this.lvExamInfo_SelectedIndexChanged);
			// 
			// chExamID
			// 
			this.chExamID.Text = "考试代号";
			this.chExamID.Width = 99;
			// 
			// chExamName
			// 
			this.chExamName.Text = "考试名称";
			this.chExamName.Width = 224;
			// 
			// chStartTime
			// 
			this.chStartTime.Text = "考试开始时间";
			this.chStartTime.Width = 119;
			// 
			// chStopTime
			// 
			this.chStopTime.Text = "考试结束时间";
			this.chStopTime.Width = 110;
			// 
			// chContinueTime
			// 
			this.chContinueTime.Text = "每场考试的时长";
			this.chContinueTime.Width = 131;
			// 
			// chExamPageType
			// 
			this.chExamPageType.Text = "出卷方式";
			this.chExamPageType.Width = 86;
			// 
			// chModeName
			// 
			this.chModeName.Text = "模板名称";
			this.chModeName.Width = 102;
			// 
			// chQuestionGroup
			// 
			this.chQuestionGroup.Text = "来源题库";
			this.chQuestionGroup.Width = 84;
			// 
			// chLoginType
			// 
			this.chLoginType.Text = "登录方式";
			this.chLoginType.Width = 108;
			// 
			// chMark
			// 
			this.chMark.Text = "试卷分数";
			this.chMark.Width = 142;
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.plExamInfoAdd);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.btnSelectStill);
			this.panel1.Controls.Add(this.btnExamAdd);
			this.panel1.Controls.Add(this.lvExamInfo);
			this.panel1.Controls.Add(this.btnQuash);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnRush);
			this.panel1.Controls.Add(this.lbState);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(808, 544);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(808, 40);
			this.panel2.TabIndex = 34;
			// 
			// panel3
			// 
			this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
			this.panel3.Controls.Add(this.label16);
			this.panel3.Controls.Add(this.picHelp);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(808, 40);
			this.panel3.TabIndex = 1;
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Location = new System.Drawing.Point(744, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(32, 16);
			this.label16.TabIndex = 18;
			this.label16.Text = "帮助";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// picHelp
			// 
			this.picHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.picHelp.BackColor = System.Drawing.Color.Transparent;
			this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
			this.picHelp.Location = new System.Drawing.Point(704, 0);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new System.Drawing.Size(32, 32);
			this.picHelp.TabIndex = 17;
			this.picHelp.TabStop = false;
			this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
			// 
			// plExamInfoAdd
			// 
			this.plExamInfoAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.plExamInfoAdd.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.plExamInfoAdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plExamInfoAdd.Controls.Add(this.btnUpdate);
			this.plExamInfoAdd.Controls.Add(this.groupBox2);
			this.plExamInfoAdd.Controls.Add(this.groupBox1);
			this.plExamInfoAdd.Controls.Add(this.btnOK);
			this.plExamInfoAdd.Location = new System.Drawing.Point(360, 48);
			this.plExamInfoAdd.Name = "plExamInfoAdd";
			this.plExamInfoAdd.Size = new System.Drawing.Size(428, 427);
			this.plExamInfoAdd.TabIndex = 11;
			this.plExamInfoAdd.VisibleChanged += new System.EventHandler(this.plExamInfoAdd_VisibleChanged);
			// 
			// btnUpdate
			// 
			this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnUpdate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.Image")));
			this.btnUpdate.Location = new System.Drawing.Point(300, 388);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(100, 32);
			this.btnUpdate.TabIndex = 73;
			this.btnUpdate.Visible = false;
			this.btnUpdate.Click += new System.EventHandler(this.button2_Click_1);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox2.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.lbModeInfo);
			this.groupBox2.Controls.Add(this.txtExamInfoTimeLenght);
			this.groupBox2.Controls.Add(this.cbPageType);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.cbExemInfoLoginType);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.cbExamInfoModeName);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(4, 159);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(416, 212);
			this.groupBox2.TabIndex = 74;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "考试详情";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(192, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 73;
			this.label2.Text = "分钟";
			// 
			// lbModeInfo
			// 
			this.lbModeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbModeInfo.Font = new System.Drawing.Font("新宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbModeInfo.Location = new System.Drawing.Point(252, 20);
			this.lbModeInfo.Name = "lbModeInfo";
			this.lbModeInfo.Size = new System.Drawing.Size(148, 152);
			this.lbModeInfo.TabIndex = 72;
			// 
			// txtExamInfoTimeLenght
			// 
			this.txtExamInfoTimeLenght.BackColor = System.Drawing.Color.White;
			this.txtExamInfoTimeLenght.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtExamInfoTimeLenght.Location = new System.Drawing.Point(120, 24);
			this.txtExamInfoTimeLenght.MaxLength = 3;
			this.txtExamInfoTimeLenght.Name = "txtExamInfoTimeLenght";
			this.txtExamInfoTimeLenght.Size = new System.Drawing.Size(64, 23);
			this.txtExamInfoTimeLenght.TabIndex = 70;
			this.txtExamInfoTimeLenght.Text = "0";
			this.txtExamInfoTimeLenght.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExamInfoPageMark_KeyPress);
			// 
			// cbPageType
			// 
			this.cbPageType.BackColor = System.Drawing.Color.White;
			this.cbPageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPageType.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbPageType.Items.AddRange(new object[] {
				"随机组卷",
				"抽取试卷"});
			this.cbPageType.Location = new System.Drawing.Point(120, 104);
			this.cbPageType.Name = "cbPageType";
			this.cbPageType.Size = new System.Drawing.Size(112, 21);
			this.cbPageType.TabIndex = 69;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label3.Location = new System.Drawing.Point(44, 108);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(76, 16);
			this.label3.TabIndex = 68;
			this.label3.Text = "出卷方式：";
			// 
			// cbExemInfoLoginType
			// 
			this.cbExemInfoLoginType.BackColor = System.Drawing.Color.White;
			this.cbExemInfoLoginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExemInfoLoginType.Enabled = false;
			this.cbExemInfoLoginType.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbExemInfoLoginType.Items.AddRange(new object[] {
				"以准考证号",
				"以学籍号",
				"以准考证号加学籍号"});
			this.cbExemInfoLoginType.Location = new System.Drawing.Point(120, 143);
			this.cbExemInfoLoginType.Name = "cbExemInfoLoginType";
			this.cbExemInfoLoginType.Size = new System.Drawing.Size(112, 21);
			this.cbExemInfoLoginType.TabIndex = 66;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label5.Location = new System.Drawing.Point(44, 148);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 16);
			this.label5.TabIndex = 65;
			this.label5.Text = "登录方式：";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label8.Location = new System.Drawing.Point(44, 68);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 16);
			this.label8.TabIndex = 58;
			this.label8.Text = "试卷模板：";
			// 
			// cbExamInfoModeName
			// 
			this.cbExamInfoModeName.BackColor = System.Drawing.Color.White;
			this.cbExamInfoModeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExamInfoModeName.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.cbExamInfoModeName.Location = new System.Drawing.Point(120, 65);
			this.cbExamInfoModeName.Name = "cbExamInfoModeName";
			this.cbExamInfoModeName.Size = new System.Drawing.Size(112, 21);
			this.cbExamInfoModeName.TabIndex = 57;
			this.cbExamInfoModeName.SelectedIndexChanged += new System.EventHandler(this.cbExamInfoModeName_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label6.Location = new System.Drawing.Point(36, 28);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.TabIndex = 56;
			this.label6.Text = "考试的时长：";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.dtpExamInfoStopTime);
			this.groupBox1.Controls.Add(this.txtExamInfoName);
			this.groupBox1.Controls.Add(this.dtpExamInfoStartTime);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Location = new System.Drawing.Point(4, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 135);
			this.groupBox1.TabIndex = 73;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "考试基本信息";
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label4.Location = new System.Drawing.Point(116, 99);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 16);
			this.label4.TabIndex = 64;
			this.label4.Text = "到";
			// 
			// dtpExamInfoStopTime
			// 
			this.dtpExamInfoStopTime.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.dtpExamInfoStopTime.CalendarMonthBackground = System.Drawing.Color.White;
			this.dtpExamInfoStopTime.Checked = false;
			this.dtpExamInfoStopTime.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dtpExamInfoStopTime.CustomFormat = "yyyy年MM月dd日 HH:mm:ss";
			this.dtpExamInfoStopTime.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.dtpExamInfoStopTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpExamInfoStopTime.Location = new System.Drawing.Point(144, 93);
			this.dtpExamInfoStopTime.Name = "dtpExamInfoStopTime";
			this.dtpExamInfoStopTime.Size = new System.Drawing.Size(248, 23);
			this.dtpExamInfoStopTime.TabIndex = 55;
			this.dtpExamInfoStopTime.Value = new System.DateTime(2008, 10, 8, 13, 56, 0, 0);
			this.dtpExamInfoStopTime.MouseEnter += new System.EventHandler(this.dtpExamInfoStartTime_MouseEnter);
			this.dtpExamInfoStopTime.ValueChanged += new System.EventHandler(this.dtpExamInfoStopTime_ValueChanged);
			// 
			// txtExamInfoName
			// 
			this.txtExamInfoName.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtExamInfoName.BackColor = System.Drawing.Color.White;
			this.txtExamInfoName.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.txtExamInfoName.Location = new System.Drawing.Point(124, 21);
			this.txtExamInfoName.MaxLength = 60;
			this.txtExamInfoName.Name = "txtExamInfoName";
			this.txtExamInfoName.Size = new System.Drawing.Size(268, 23);
			this.txtExamInfoName.TabIndex = 53;
			this.txtExamInfoName.Text = "";
			// 
			// dtpExamInfoStartTime
			// 
			this.dtpExamInfoStartTime.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.dtpExamInfoStartTime.CalendarMonthBackground = System.Drawing.Color.White;
			this.dtpExamInfoStartTime.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dtpExamInfoStartTime.CustomFormat = "yyyy年MM月dd日 HH:mm:ss";
			this.dtpExamInfoStartTime.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dtpExamInfoStartTime.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.dtpExamInfoStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpExamInfoStartTime.Location = new System.Drawing.Point(144, 57);
			this.dtpExamInfoStartTime.Name = "dtpExamInfoStartTime";
			this.dtpExamInfoStartTime.Size = new System.Drawing.Size(248, 23);
			this.dtpExamInfoStartTime.TabIndex = 63;
			this.dtpExamInfoStartTime.MouseEnter += new System.EventHandler(this.dtpExamInfoStartTime_MouseEnter);
			this.dtpExamInfoStartTime.ValueChanged += new System.EventHandler(this.dtpExamInfoStopTime_ValueChanged);
			// 
			// label10
			// 
			this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label10.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label10.Location = new System.Drawing.Point(56, 25);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(76, 16);
			this.label10.TabIndex = 52;
			this.label10.Text = "考试名称：";
			// 
			// label7
			// 
			this.label7.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label7.Location = new System.Drawing.Point(20, 61);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(124, 16);
			this.label7.TabIndex = 54;
			this.label7.Text = "考试的执行时间：从";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			this.btnOK.Location = new System.Drawing.Point(300, 388);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 32);
			this.btnOK.TabIndex = 61;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// button1
			// 
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.button1.Enabled = false;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.Location = new System.Drawing.Point(616, 493);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 31);
			this.button1.TabIndex = 8;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// btnSelectStill
			// 
			this.btnSelectStill.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnSelectStill.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSelectStill.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectStill.Image")));
			this.btnSelectStill.Location = new System.Drawing.Point(388, 493);
			this.btnSelectStill.Name = "btnSelectStill";
			this.btnSelectStill.Size = new System.Drawing.Size(124, 31);
			this.btnSelectStill.TabIndex = 5;
			this.btnSelectStill.Text = "查看废弃的考试(&Z)";
			this.btnSelectStill.Click += new System.EventHandler(this.button3_Click);
			// 
			// btnExamAdd
			// 
			this.btnExamAdd.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnExamAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnExamAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnExamAdd.Image")));
			this.btnExamAdd.Location = new System.Drawing.Point(196, 493);
			this.btnExamAdd.Name = "btnExamAdd";
			this.btnExamAdd.Size = new System.Drawing.Size(88, 31);
			this.btnExamAdd.TabIndex = 4;
			this.btnExamAdd.Visible = false;
			this.btnExamAdd.Click += new System.EventHandler(this.btnExamAdd_Click);
			// 
			// btnQuash
			// 
			this.btnQuash.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnQuash.Enabled = false;
			this.btnQuash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnQuash.Image = ((System.Drawing.Image)(resources.GetObject("btnQuash.Image")));
			this.btnQuash.Location = new System.Drawing.Point(520, 493);
			this.btnQuash.Name = "btnQuash";
			this.btnQuash.Size = new System.Drawing.Size(88, 31);
			this.btnQuash.TabIndex = 2;
			this.btnQuash.Text = "撤消考试(&D)";
			this.btnQuash.Click += new System.EventHandler(this.btnQuash_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.Location = new System.Drawing.Point(708, 493);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 31);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnRush
			// 
			this.btnRush.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnRush.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRush.Image = ((System.Drawing.Image)(resources.GetObject("btnRush.Image")));
			this.btnRush.Location = new System.Drawing.Point(292, 493);
			this.btnRush.Name = "btnRush";
			this.btnRush.Size = new System.Drawing.Size(88, 31);
			this.btnRush.TabIndex = 2;
			this.btnRush.Click += new System.EventHandler(this.btnRush_Click);
			// 
			// lbState
			// 
			this.lbState.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbState.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.lbState.Location = new System.Drawing.Point(80, 497);
			this.lbState.Name = "lbState";
			this.lbState.Size = new System.Drawing.Size(116, 16);
			this.lbState.TabIndex = 7;
			this.lbState.Text = "激活的考试";
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new System.Drawing.Point(8, 497);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "当前状态：";
			// 
			// ExamInfoPoint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(792, 552);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ExamInfoPoint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 三恩信息技术网络考试系统--考点端";
			this.Load += new System.EventHandler(this.ExamInfo_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.plExamInfoAdd.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		#region 拖动窗体
		/// <summary>
		/// These two native calls let formMove_changeSize hand a mouse drag over to Windows.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
		public static extern bool ReleaseCapture();
		[System.Runtime.InteropServices.DllImportAttribute("user32.dll")]
		public static extern bool SendMessage( IntPtr hwnd,int wMsg, int wParm, int lParam);
		/// <summary>
		/// lvExamInfo_MouseDown records the last right-button press position here, in list
		/// coordinates.
		/// </summary>
		int MouseX = 0;
		int MouseY = 0;
		#endregion
		private string G = "";
		/// <summary>
		/// While this is true, cbPageType_SelectedIndexChanged and CheckPageModel compare the
		/// template's papers and parameters.
		/// </summary>
		private bool IsMode = true;
		/// <summary>
		/// The date-picker MouseEnter handler sets this to true, and the list's MouseEnter handler
		/// clears it.
		/// </summary>
		private bool dtpValue = false;
		/// <summary>
		/// 查询选中的问题
		/// </summary>
		/// <returns></returns>
		public string[] GetSelectQuestionIDGroup()
		{		
			// Each selected item's first column, the exam ID, is copied into an array in selection
			// order. For example, two selected rows "20081080" and "20081081" give a two-element
			// array. An empty selection gives null.
			if(lvExamInfo.SelectedItems.Count!=0)
			{
				ListViewItem[] lvis= new ListViewItem[lvExamInfo.SelectedItems.Count];
				lvExamInfo.SelectedItems.CopyTo(lvis,0);
				string[] split=new string[lvExamInfo.SelectedItems.Count];
				for(int i=0;i<lvis.Length;i++) 
				{
					split[i]=lvis[i].SubItems[0].Text;
				}
				return split;
			}
			else
				return null;
		}

		#region 组织考试
		/// <summary>
		/// 增加考试
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExamAdd_Click(object sender, System.EventArgs e)
		{
			// Showing a hidden panel raises VisibleChanged, which already runs plExamInfoAddIni.
			// The explicit call below then resets the fields a second time.
			plExamInfoAdd.Visible=true;
			plExamInfoAdd.BringToFront();
            cbExamInfoModeName.Enabled = true;
            plExamInfoAdd.Enabled = true;
			plExamInfoAddIni();// 组织考试初始化
            btnOK.Visible = true;
            // btnOK is shown for a new exam. btnUpdate stays hidden until a row is selected.
            btnUpdate.Visible = false;
		}

		/// <summary>
		/// 进入页面后第一步要完成的工序
		/// </summary>
		private void UpdateState()
		{
			// The reload comes first so the loop reads current states. It also rebuilds the "Mode"
			// table that Select depends on.
			SetThisDS();
			//遍历考试表格
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The state flag QYBZ uses "0" for withdrawn exams. Every other value is reset to
				// "1" each time this method runs.
				if(ds.Tables[0].Rows[i]["QYBZ"].ToString().Trim()!="0")//如果是激活状态
				{
					// One write is made per non-withdrawn row, so the number of calls grows with
					// the size of the exam table.
					string strExamID = ds.Tables[0].Rows[i]["KSH"].ToString().Trim();//获取每行的键值主键。
					eil.ExamInfoUpdateState(strExamID,"1");///强制改变考试状态///进淅特别注意：可能导致一台计算机访问本系统会将服务器的考试状态改变
				}	
			}
		}
		/// <summary>
		/// ds is rebuilt from ExamInfoSelectAll, and dsMode is replaced with a fresh template
		/// query. Template lookups elsewhere therefore see the state from this call onward.
		/// </summary>
		private void SetThisDS()
		{
			ds=new DataSet();
            ds = (eil as ExamInfoAccessLogic).ExamInfoSelectAll();

            ExamPageModeAccessLogic AccessLogic = new ExamPageModeAccessLogic(ExamInfoAccessLogic.ConnectionString);
            dsMode = AccessLogic.ExamPageModeSelect();
            // The table is renamed to "Mode" so Select can look it up by name in ds. It is copied
            // because a DataTable can belong to only one DataSet at a time.
            dsMode.Tables[0].TableName = "Mode";
            ds.Tables.Add(dsMode.Tables["Mode"].Copy());
		}
		private void lvExamInfo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only right-button presses record a position.
			if(e.Button==MouseButtons.Right)
			{	
				MouseX=e.X;
				MouseY=e.Y;
			}
		}

		private void btnQuash_Click(object sender, System.EventArgs e)
		{
			// The button is disabled right away and comes back only when the list selection
			// changes again.
			btnQuash.Enabled = false;
			// The same button withdraws an exam in the active view and deletes records in the
			// withdrawn view. Its caption text is what tells the two apart.
			if(btnQuash.Text=="撤消考试(&D)")
			{
				if(lvExamInfo.SelectedItems.Count!=0)
				{ 					
					// Only the first selected row is withdrawn, even when several rows are
					// selected.
					UpdateState(lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim());
				}	
				else
					MessageBox.Show("请选择好您要撤消的的考试，再进行撤消操作。");
			}
			else
			{
				if(lvExamInfo.SelectedItems.Count!=0)
				{
					string str="相关考次及考生考试信息将一并删除，如果考试还未评分，建议您不要进行此项操作。\n您确定要继续吗？";
					if(MessageBox.Show(str,"请确认",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes)
					{
						// IDA comes from the last selection change, so every row selected at that
						// moment is deleted.
						exam.DeleteExam(IDA);

						// ds is reloaded before the withdrawn list is redrawn, so GenNewExamID no
						// longer sees the deleted IDs.
						SetThisDS();
						SelectStiff();
					}
				}
				else
					MessageBox.Show("请选择好您要删除的的考试，再进行删除操作。");
			}
			// If the panel is visible, this resets its fields. If it is hidden, it rewrites states
			// and lists active exams, and lbState changes to match.
			plExamInfoAddIni();
		}

		private void lvExamInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no selection, both the withdraw/delete button and the restore button are
			// disabled.
			if(lvExamInfo.SelectedItems.Count!=0)
			{
                // IDA holds every selected ID, so a delete acts on all selected rows. Withdraw and
                // restore act only on the first selected row.
                IDA = GetSelectQuestionIDGroup();
				// The row is looked up in dss, the list currently shown, so the selected ID must
				// belong to the active or withdrawn view that is now displayed.
				DataRow drE = dss.Tables[0].Select("KSH='" + lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim() + "'")[0];
				// This switches the panel into edit mode, with btnUpdate shown in place of btnOK.
				ExamInfoDataRowToPlExamInfo(drE);
                btnOK.Visible = false;
                btnUpdate.Visible = true;

				// The restore button, button1, is enabled only in the withdrawn view, which is
				// when btnSelectStill offers to go back to active exams.
				if(btnSelectStill.Text!="查看激活的考试(&Z)")
				{
					button1.Enabled=false;
					btnQuash.Enabled=true;
				}
				else
				{
					button1.Enabled=true;
					btnQuash.Enabled=true;
				}
			}
			else
			{
				btnQuash.Enabled=false;
				button1.Enabled=false;
			}
		}

		/// <summary>
		/// The list's column 6 text decides the branch. "（统考模板）" locks the panel, "该模板已删除" clears
		/// the template choice, and any other text selects the matching template.
		/// </summary>
		private void ExamInfoDataRowToPlExamInfo(DataRow drE)
		{
            // This is read first because only the unified-exam branch shows this mark.
            string examMark = drE["ZFS"].ToString().Trim();
			txtExamInfoName.Text=drE["KSMC"].ToString().Trim();
            // Value, not Text: Mono's picker reads Text only in its custom format.
            dtpExamInfoStartTime.Value = Convert.ToDateTime(drE["KSRQ"]);
            dtpExamInfoStopTime.Value = Convert.ToDateTime(drE["JSRQ"]);
			// The duration is copied as stored text. The KeyPress filter does not apply to text
			// set from code.
			txtExamInfoTimeLenght.Text=drE["KSSJ"].ToString().Trim();
			// DLFS and CJFS are stored as the index of the matching combo item: 0, 1 or 2 for
			// login type, and 0 or 1 for how papers are produced.
			cbExemInfoLoginType.SelectedIndex=int.Parse(drE["DLFS"].ToString().Trim());
            if (lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim() != "（统考模板）")
            {
                plExamInfoAdd.Enabled = true;
                if (lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim() != "该模板已删除")
                {
                    cbExamInfoModeName.Enabled = true;
                    for (int i = 0; i < cbExamInfoModeName.Items.Count; i++)
                    {
                        // The combo holds template names, so the stored MBID is first turned into
                        // its MBMC name and then matched by text.
                        if (cbExamInfoModeName.Items[i].ToString().Trim() == dsMode.Tables[0].Select("MBID='" + drE["MBID"].ToString().Trim() + "'")[0]["MBMC"].ToString().Trim())
                        {
                            // Changing SelectedIndex raises
                            // cbExamInfoModeName_SelectedIndexChanged, which reloads ModeEntity
                            // and the info label. If the index is already i, no event fires and
                            // ModeEntity is left as it was.
                            cbExamInfoModeName.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    // A template that no longer exists is shown as an empty source with 0 papers
                    // and 0 marks.
                    string sourceInfo = @"--题库源:" + "无"
                   + "\n\n" + "--现有试卷:" + "\"" + "0" + "\"" + "份 "
                   + "\n\n" + "--分数:" + "\"" + "0" + "\"" + "分";
                    lbModeInfo.Text = "\n    模板简单信息:\n\n" + sourceInfo.Trim();
                    cbExamInfoModeName.Enabled = true;
                    // With no template selected, button2_Click_1 refuses to save. ModeEntity still
                    // holds whatever was chosen before.
                    cbExamInfoModeName.SelectedIndex = -1;
                }
            }
            else
            {    
                // Unified-exam rows are shown but cannot be edited. The mark shown comes from the
                // exam's own ZFS, because there is no local template to read it from.
                plExamInfoAdd.Enabled = false;
                if (lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim() != "该模板已删除")
                {
                    string sourceInfo = @"--题库源:" + "统考指定题库"
                        + "\n\n" + "--现有试卷:" + "\"" + "未知" + "\"" + "份 "
                        + "\n\n" + "--分数:" + examMark + "分";
                    lbModeInfo.Text = "\n    模板简单信息:\n\n" + sourceInfo.Trim();
                    cbExamInfoModeName.SelectedIndex = -1;
                    cbExamInfoModeName.Enabled = false;
                }
                else
                {
                    cbExamInfoModeName.Enabled = true;
                    cbExamInfoModeName.SelectedIndex = -1;
                }
            }		
			// As with DLFS, CJFS must parse to 0 or 1 to match the two cbPageType items.
			cbPageType.SelectedIndex=int.Parse(drE["CJFS"].ToString().Trim());
		}

		/// <summary>
		/// The first argument becomes the X coordinate and the second the Y coordinate. The label
		/// is inset 10 pixels on each side. For example, GetPanel(5, 20, 200, 100) gives a panel at
		/// (5, 20) with a 180×80 label.
		/// </summary>
		public Panel GetPanel(int top, int left , int wwidth, int hheight)
		{
			Panel pl = new Panel();
			pl.Location = new Point(top,left);
			pl.Size = new Size(wwidth,hheight);
			pl.BorderStyle = BorderStyle.FixedSingle;
			pl.BackColor = System.Drawing.Color.White ;
			lbInfoa = new Label();
			lbInfoa.Location = new Point(10,10);
			lbInfoa.Size = new Size(pl.Width - 20,pl.Height -20);
			lbInfoa.BackColor = System.Drawing.Color.White ;
			pl.Controls.Add(lbInfoa);
			return pl;
		}
		#endregion

		#region 创建好的和要作废的考试
		/// <summary>
		/// 查看作废的考试
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button3_Click(object sender, System.EventArgs e)
		{
			// Switching views drops any selection-based state: both action buttons are disabled
			// and the panel returns to new-exam mode.
			button1.Enabled=false;
			btnQuash.Enabled=false;
            btnUpdate.Visible = false;
            btnOK.Visible = true;
            
			txtExamInfoName.Clear();
			// The caption being checked is the current view. The branch switches to the other view
			// and relabels btnQuash to match.
			if(btnSelectStill.Text!="查看激活的考试(&Z)")
			{
				btnSelectStill.Text="查看激活的考试(&Z)";
				btnQuash.Text="删除记录(&D)";
				SelectStiff();
				
			}
			else
			{
				btnSelectStill.Text="查看废弃的考试(&Z)";
				btnQuash.Text="撤消考试(&D)";
				SelectAction();
			}
		}
		#endregion

		#region 重新启用被作废掉的考试
		private void btnRush_Click(object sender, System.EventArgs e)
		{
			// This shows the panel in new-exam mode, then refreshes. plExamInfoAddIni runs before
			// and after RushAll, and the second run repopulates the template combo after the
			// reload.
			plExamInfoAdd.Visible=true;
			plExamInfoAdd.BringToFront();
            cbExamInfoModeName.Enabled = true;
            plExamInfoAdd.Enabled = true;
			btnQuash.Enabled=false;
			button1.Enabled=false;
			plExamInfoAddIni();
			btnOK.Visible=true;
			btnUpdate.Visible=false;
			RushAll();

			
			plExamInfoAddIni();
		}

		private void RushAll()
		{
			// States are rewritten and ds is reloaded before the active list is redrawn.
			UpdateState();
			SelectAction();
			// ListView sorting orders rows by the item text, which is the exam ID in column 0.
			lvExamInfo.Sorting=SortOrder.Ascending;
			// If the withdrawn view was showing, the captions are switched back, because the list
			// now holds active exams.
			if(btnSelectStill.Text=="查看激活的考试(&Z)")
			{
				btnSelectStill.Text="查看废弃的考试(&Z)";
				btnQuash.Text="撤消考试(&D)";
			}
			btnOK.Visible=true;
			btnUpdate.Visible=false;
		}
		#endregion

		#region 页面初始化函数
		/// <summary>
		/// 实现主逻辑的页面加载函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExamInfo_Load(object sender, System.EventArgs e)
		{
			// UpdateState must come before SelectAction. Without it, ds would be null at load, the
			// "Mode" lookup in Select would throw, and the catch would report a database error.
			lbModeInfo.Text="\n    模板简单信息:";
			UpdateState();
			SelectAction();
			
		}
		#endregion

		#region  Select 操作
		private void SelectStiff()
		{
			// lbState text is set before the query, so it changes even if the query fails.
			lbState.Text="被废弃的考试";
			Select(false);
		}

		private void SelectAction()
		{
			lbState.Text="激活的考试" ;
			Select(true);
		}

		/// <summary>
		///  考试信息查询
		/// </summary>
		/// <param name="IsAction">为真是查询出激活状态的考试，为假查询出废弃的考试</param>
		private void Select(bool IsAction)
		{
			// Any exception during loading is caught and shown as a message box. Rows added before
			// the failure stay in the list.
			try
			{
				// The bank code table is queried once per reload and reused for every row.
				DataSet qqgDs = QuestionGroupDataAccessAccess.QuestionGroupCheck(ExamInfoAccessLogic.ConnectionString);
				lvExamInfo.Items.Clear();
				dss=new DataSet();
				if(IsAction)
				{
					///只执行查询
					dss = eil.ExamInfoSelectActive();
				}
				else
				{
					///只执行查询
					dss = eil.ExamInfoSelectStiff();
				}
					///	把数据源的值加到raiseList中
					for(int rowInd=0;rowInd<dss.Tables[0].Rows.Count;rowInd++)
					{
						ListViewItem raise=new ListViewItem();
						// This assumes the columns returned by the select come in the same order
						// as the list columns. Each index here is both a data column and a list
						// column.
						for(int colInd=0;colInd<lvExamInfo.Columns.Count;colInd++)
						{						
							// SubItems[0] already exists on a new ListViewItem, so it is set here.
							// Every other column is appended in order.
							if(colInd==0)
								raise.SubItems[colInd].Text=dss.Tables[0].Rows[rowInd][colInd].ToString().Trim();
							else if(colInd==4)//每场考试的时长
							{
								if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()!="")
									raise.SubItems.Add(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim());
								else
									raise.SubItems.Add("");
							}
							else if(colInd==5)
							{						
								// Codes other than "0" and "1" are shown as an empty cell. These
								// texts differ from the cbPageType item texts, but only the index
								// is stored.
								string pageType="";
								if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()=="0")
									pageType=@"随机出卷";
								else if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()=="1")
									pageType=@"手动出卷";
								raise.SubItems.Add(pageType);
							}
							else if(colInd==6)//模板名称
							{
                                // An exam ID that starts with "U" is shown as using the
                                // unified-exam template, and its MBID is not looked up.
                                // ExamInfoDataRowToPlExamInfo tests this same display text to
                                // disable editing.
                                if (raise.SubItems[0].Text.Trim().Substring(0, 1) != "U")
                                {
                                    // Template names come from the Mode table that SetThisDS
                                    // loaded. An MBID with no match is shown as "该模板已删除", and the
                                    // edit panel checks for that exact text.
                                    if (ds.Tables["Mode"].Select("MBID='" + dss.Tables[0].Rows[rowInd][colInd].ToString().Trim() + "'").Length != 0)
                                        raise.SubItems.Add(ds.Tables["Mode"].Select("MBID='" + dss.Tables[0].Rows[rowInd][colInd].ToString().Trim() + "'")[0]["MBMC"].ToString().Trim());
                                    else
                                        raise.SubItems.Add("该模板已删除"); 
                                }
                                else
                                {
                                    // Template names are not looked up for IDs starting with "U".
                                    // Substring(0, 1) throws on an empty ID, and the catch below
                                    // reports it.
                                    raise.SubItems.Add("（统考模板）");
                                }
							}
                            else if (colInd == 7)//来源题库
                            {
                                string strName = "";
                                // If the question bank code is unknown, the cell is left empty
                                // rather than failing.
                                if (qqgDs.Tables[0].Select("DM='" + dss.Tables[0].Rows[rowInd][colInd].ToString().Trim() + "'").Length != 0)
                                    strName = qqgDs.Tables[0].Select("DM='" + dss.Tables[0].Rows[rowInd][colInd].ToString().Trim() + "'")[0]["MC"].ToString().Trim();
                                // An unmatched bank code adds an empty string, which keeps the
                                // later columns aligned.
                                raise.SubItems.Add(strName);
                            }
							else if(colInd==8)//登录类型
							{					
								// Login codes other than "0", "1" and "2" are shown as an empty
								// cell.
								string sq="";	
								if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()=="0")
									sq="准考证登录";
								else if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()=="1")
									sq="学籍号登录";	
								else if(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim()=="2")
									sq="准考证加学籍号登录";	
								raise.SubItems.Add(sq);
							}	
							else
								raise.SubItems.Add(dss.Tables[0].Rows[rowInd][colInd].ToString().Trim());
						}
						// Items are added one at a time inside the loop.
						lvExamInfo.Items.Add(raise);
					}
			}
			catch(Exception ex)
			{
				// The message is the only sign of failure. dss keeps whatever the query returned.
				MessageBox.Show("数据库出错！\n" + ex.Message.Trim()); 
			}		
		}
		#endregion
		#region 关闭本页面

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Disposing the form runs the Dispose override, which makes the main window visible
			// again.
			this.Dispose();
		}
		#endregion

		#region 激活或废弃操作
		private void UpdateState(string ID)
		{
			// Writing "0" withdraws the exam. The active view is then reloaded, so the withdrawn
			// exam leaves the list.
			eil.ExamInfoUpdateState(ID,"0");
			SelectAction();

		}
		#endregion

		#region 考试恢复
		private void button1_Click(object sender, System.EventArgs e)
		{
			
			button1.Enabled = false;
			// Only the first selected row is restored.
			if(lvExamInfo.SelectedItems.Count!=0)
			{
				// Writing "1" makes the exam active again. The withdrawn view is reloaded, so the
				// restored exam disappears from it.
				eil.ExamInfoUpdateState(lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim() ,"1");
				SelectStiff();
			}
			else
				MessageBox.Show("请选择要恢复的考试,再进行恢复操作");
		}
		#endregion
		#region 发布考试

		private void btnOK_Click(object sender, System.EventArgs e)
		{
            // The duration box starts as "0", which counts as filled in. A template choice is not
            // checked here, unlike the update handler.
            if (txtExamInfoName.Text.Trim() != "" && txtExamInfoTimeLenght.Text.Trim() != "")
            {
                if (CheckPageModel())
                {
                    ExamInfoEntity eie = null;
                    eie = new ExamInfoEntity();

                    // The new ID is checked against ds, so it depends on the most recent
                    // SetThisDS.
                    eie.ExamInfoID = GenNewExamID();
                    eie.ExamInfoName = txtExamInfoName.Text.Trim();
                    // The stored time is built from culture-dependent short date and long time
                    // strings, so its text depends on the machine's regional settings.
                    eie.ExamInfoStartTime = dtpExamInfoStartTime.Value.ToShortDateString() + " " + dtpExamInfoStartTime.Value.ToLongTimeString();
                    eie.ExamInfoStopTime = dtpExamInfoStopTime.Value.ToShortDateString() + " " + dtpExamInfoStopTime.Value.ToLongTimeString();
                    eie.ExamInfoTimeLength = txtExamInfoTimeLenght.Text.Trim();
                    // The template is found by its display name, so MBID and TKH are taken from
                    // the first template with that name.
                    eie.ExamInfoModeID = dsMode.Tables[0].Select("MBMC='" + cbExamInfoModeName.Text + "'")[0]["MBID"].ToString().Trim();
                    eie.ExamInfoLoginType = cbExemInfoLoginType.SelectedIndex.ToString();
                    // ModeEntity is set by cbExamInfoModeName_SelectedIndexChanged, so a template
                    // must have been selected before this point.
                    eie.ExamInfoPageMark = ModeEntity.PageMark.Trim();
                    eie.ExamInfoPageType = cbPageType.SelectedIndex.ToString();
                    eie.ExamInfoQuestionGroup = dsMode.Tables[0].Select("MBMC='" + cbExamInfoModeName.Text + "'")[0]["TKH"].ToString().Trim();
                    // Once the entity is passed on, the panel is reset. RushAll then rewrites
                    // states and shows the active list.
                    eil.ExamInfoAdd(eie);

                    plExamInfoAddIni();
                    RushAll();
                }
            }
            else
                MessageBox.Show("您未将信息填写完整");
		}

		private string GenNewExamID()
		{
			//以开始日期加序号生成ID
			string strID;///需要生成的编号
			// ior is the numeric suffix. The loop stops at the first free value, and since ds has
			// a finite number of rows, the search ends.
			int ior=0;
			while(true)
			{
                // Month and day are not zero-padded, so different dates can give the same prefix.
                // For example, 2008-1-18 and 2008-11-8 both give "2008118". The existence check
                // above still keeps each ID unique.
                strID = (this.dtpExamInfoStartTime.Value.Year.ToString().Trim()
                   + this.dtpExamInfoStartTime.Value.Month.ToString().Trim()
                   + this.dtpExamInfoStartTime.Value.Day.ToString().Trim()
                   + ior.ToString());
				// The suffix keeps rising until the ID is not in the full exam table ds. That
				// table holds both active and withdrawn exams, so a new ID never reuses a
				// withdrawn exam's key. Example: a start date of 2008-10-8 gives "2008108" plus
				// "0", so "20081080"; if that is taken, "20081081" is tried next.
				if(ds.Tables[0].Select("KSH='"+strID+"'").Length==0)
				{
					// A free ID has been found.
					break;		
				}
				else
				{
					ior++;
				}
			}

			return strID;
		}
		#endregion
		#region 取消发布考试
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Hiding the panel raises VisibleChanged. plExamInfoAddIni then rewrites states and
			// reloads the active list.
			plExamInfoAdd.Visible=false;
		}

		private void dtpExamInfoStartTime_Leave(object sender, System.EventArgs e)
		{
			// On leaving a picker, an end time before the start is pushed one day past the start.
			// The picker is then switched back to the long date display.
			if(dtpExamInfoStopTime.Value<dtpExamInfoStartTime.Value)
			{
				 MessageBox.Show("对不起，结束时间不能设置在开始时间之前。系统自加一天");
				dtpExamInfoStopTime.Value=dtpExamInfoStartTime.Value.AddDays(1);
			}
			dtpExamInfoStartTime.Format=DateTimePickerFormat.Long;
			dtpExamInfoStartTime.ShowUpDown=false;
		}

		private void dtpExamInfoStopTime_Leave(object sender, System.EventArgs e)
		{
			// This applies the same rule as the start picker's Leave handler, but to the stop
			// picker, and then restores its Long format.
			if(dtpExamInfoStopTime.Value<dtpExamInfoStartTime.Value)
			{
				MessageBox.Show("对不起，结束时间不能设置在开始时间之前。系统自加一天");
				dtpExamInfoStopTime.Value=dtpExamInfoStartTime.Value.AddDays(1);
			}
			dtpExamInfoStopTime.Format=DateTimePickerFormat.Long;
			dtpExamInfoStopTime.ShowUpDown=false;

		}


      


		private void dtpExamInfoStartTime_CloseUp(object sender, System.EventArgs e)
		{
			 // After the calendar closes, the picker switches to time-only up/down mode so the
			 // hour can be set. The Leave handler switches it back to Long.
			 if(dtpExamInfoStartTime.Format==DateTimePickerFormat.Long)
			{
				dtpExamInfoStartTime.Format=DateTimePickerFormat.Time;
				dtpExamInfoStartTime.ShowUpDown=true;
			}
			
		}

		private void dtpExamInfoStopTime_CloseUp(object sender, System.EventArgs e)
		{
			// This mirrors the start picker's CloseUp, switching to time-only up/down entry only
			// from the Long format.
			if(dtpExamInfoStopTime.Format==DateTimePickerFormat.Long)
			{
				dtpExamInfoStopTime.Format=DateTimePickerFormat.Time;
				dtpExamInfoStopTime.ShowUpDown=true;
			}
		}

		public static bool TxtValidate(char ch)
		{
			// Only digits and backspace (char 8) are allowed. Together with MaxLength 3, this
			// limits the duration to at most three digits, with no sign or decimal point.
			if(!((ch>='0'& ch<='9')|ch==8))
				return false;
			else
				return true;			
		}

		private void txtExamInfoPageMark_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled to true discards the key, so only digits and backspace reach the
			// text box.
			if(!TxtValidate(e.KeyChar))
				e.Handled=true;
			else
				e.Handled=false;
		}

		private void plExamInfoAdd_VisibleChanged(object sender, System.EventArgs e)
		{
			// This runs on every change of visibility, both when the panel is shown and when it is
			// hidden.
			plExamInfoAddIni();
		}
		/// <summary>
		/// /组织考试初始化
		/// </summary>
		/// 
	
		private void plExamInfoAddIni()
		{
			// The template list is reloaded every time the panel is shown, so templates added
			// elsewhere appear. When the panel is hidden, the exam list is refreshed instead.
			if(plExamInfoAdd.Visible==true)
			{
				plExamInfoAdd.BringToFront();
				// The template-change handler calls this logic object, so it has to exist before a
				// template is selected.
				epmalModeLoge = new ExamPageModeAccessLogic(ExamInfoAccessLogic.ConnectionString);
				dsMode = epmalModeLoge.ExamPageModeSelect();
                cbExamInfoModeName.Items.Clear();
                for (int i = 0; i < dsMode.Tables[0].Rows.Count; i++)
                {
                    // The combo items follow dsMode's row order, so a combo index matches a row
                    // index until dsMode is reloaded.
                    cbExamInfoModeName.Items.Add(dsMode.Tables[0].Rows[i]["MBMC"]);
                }
                if (cbExamInfoModeName.Items.Count == 0)
                {
                    MessageBox.Show("没有可用的模板供您创建考试和查看考试，您先创建模板！");
                    plExamInfoAdd.Enabled = false;
                    // IsMode is set to false only here and is never set back to true on this form.
                    // After that, both template checks are skipped.
                    IsMode = false;
                }
                else
                    cbExamInfoModeName.SelectedIndex = 0;

				cbExemInfoLoginType.SelectedIndex=0;
				txtExamInfoName.Text="";
				cbPageType.SelectedIndex=0;
				cbExemInfoLoginType.SelectedIndex=0;
				// The duration resets to "0", the same as the designer default.
				txtExamInfoTimeLenght.Text="0";
                if (cbExamInfoModeName.SelectedIndex!=-1)
                    cbExamInfoModeName.SelectedIndex = 0;
			}
			else//plExamInfoAdd.Visible==false
			{
				// When the panel is hidden, the exam list is the part that changes, so states and
				// the active view are reloaded.
				UpdateState();
				SelectAction();
			}
		}
		#endregion

        private void cbExamInfoModeName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Text is empty when nothing is selected. In that case ModeEntity and the info label
            // keep their previous values.
            if (cbExamInfoModeName.Text.Trim() != "")
            {
                // The name is matched against MBMC, and the first match supplies the MBID.
                string strModeID = dsMode.Tables[0].Select("MBMC='" + this.cbExamInfoModeName.SelectedItem.ToString().Trim() + "'")[0]["MBID"].ToString().Trim();
                ModeEntity = epmalModeLoge.GetExamPageMode(strModeID, false);

                // The bank name is resolved by DM code from a fresh query, so the info box shows
                // the bank's current name.
                DataSet qqgDs = QuestionGroupDataAccessAccess.QuestionGroupCheck(connectionString.Trim());
                DataRow[] qRows = qqgDs.Tables[0].Select("DM='" + this.ModeEntity.QuestionGroupID.Trim() + "'");
                // An unknown bank code shows an empty bank name instead of throwing.
                string strqName = qRows.Length != 0 ? qRows[0]["MC"].ToString().Trim() : "";
                string modeInfo = @"--题库源:"+strqName
                       +"\n\n" +"--现有试卷:"+ ModeEntity.ModeExamPageCount
                       +"份 \n\n" + "--总分数:"+ModeEntity.PageMark + "分";

                // The label shows the bank name, the paper count and the total mark taken from the
                // freshly loaded ModeEntity.
                lbModeInfo.Text="\n  模板简单信息:\n\n" +modeInfo.Trim();
            }

        }

		private void cbPageType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// If no template exists, IsMode is false and nothing is checked.
			if(IsMode)
			{
				// The four cases cover every combination of "has papers" and "has question
				// parameters". Drawing papers needs stored papers, and random generation needs
				// parameters. & is used instead of &&, so both sides are always evaluated.
				if(this.ModeEntity.ModeExamPageCount.Trim()=="0"&this.ModeEntity.PageParams.Count!=0)//已经选择的模板中没有试卷不为空模板
				{
					if(cbPageType.SelectedIndex==1)//允许抽取表卷
					{
						MessageBox.Show("没有可供抽取的试卷，可能导致考试无法进行发卷","警告！");
					}
				}
				else if(this.ModeEntity.ModeExamPageCount.Trim()!="0"&this.ModeEntity.PageParams.Count==0)//模板有试卷但其试题参数是空的脏模板，随机发卷会导致无试题可发
				{
					if(cbPageType.SelectedIndex==0)//允许抽取表卷
					{
						MessageBox.Show("您所选择的试卷模板没有试题参数，无法应用于考试！","警告！");
					}
				}				
				else if(this.ModeEntity.ModeExamPageCount.Trim()!="0"&this.ModeEntity.PageParams.Count!=0)
				{
					//都可以
				}
				else if(this.ModeEntity.ModeExamPageCount.Trim()=="0"&this.ModeEntity.PageParams.Count==0)
				{
					MessageBox.Show("您所选择的模板为空模板!无法应用于考试！","警告！");
				}
			}
		}
		/// <summary>
		/// This repeats the warnings from cbPageType_SelectedIndexChanged, but it blocks publishing
		/// by returning false. A template with papers and parameters passes in either mode.
		/// </summary>
		private bool CheckPageModel()
		{
            // When IsMode is false, this returns true without checking. For example, a template
            // with 0 papers and 3 parameters fails with page type 1 and passes with page type 0.
            if (IsMode)
            {
                if (this.ModeEntity.ModeExamPageCount.Trim() == "0" && this.ModeEntity.PageParams.Count != 0)//已经选择的模板中没有试卷不为空模板
                {
                    if (cbPageType.SelectedIndex == 1)//允许抽取表卷
                    {
                        MessageBox.Show("没有可供抽取的试卷，可能导致考试无法进行发卷", "警告！");
                        return false;
                    }
                }
                else if (this.ModeEntity.ModeExamPageCount.Trim() != "0" && this.ModeEntity.PageParams.Count == 0)//模板有试卷但其试题参数是空的脏模板，随机发卷会导致无试题可发
                {
                    if (cbPageType.SelectedIndex == 0)//允许抽取表卷
                    {
                        MessageBox.Show("您所选择的试卷模板没有试题参数，无法应用于考试！", "警告！");
                        return false;
                    }
                }
                else if (this.ModeEntity.ModeExamPageCount.Trim() != "0" && this.ModeEntity.PageParams.Count != 0)
                {
                    //都可以
                }
                else if (this.ModeEntity.ModeExamPageCount.Trim() == "0" && this.ModeEntity.PageParams.Count == 0)
                {
                    MessageBox.Show("您所选择的模板为空模板!无法应用于考试！", "警告！");
                    return false;
                }
                // This is reached when the active case did not reject the template.
                return true;
            }
            return true;
		}

        private void dtpExamInfoStopTime_ValueChanged(object sender, System.EventArgs e)
        {
            // dtpValue is true while the pointer has come from a date picker and false after it
            // enters the list. In both branches, a stop time earlier than the start is moved to
            // the start plus one day.
            if (dtpValue)
            {
                // This also corrects a stop time moved earlier by a change to the start picker,
                // since both pickers share this handler.
                if (dtpExamInfoStopTime.Value < dtpExamInfoStartTime.Value)
                {
                    // Setting Value here raises ValueChanged again. The new value is no longer
                    // earlier than the start, so the second call changes nothing.
                    dtpExamInfoStopTime.Value = dtpExamInfoStartTime.Value.AddDays(1);
                    dtpValue = false;
                }
            }
            else
            {
                if (dtpExamInfoStopTime.Value < dtpExamInfoStartTime.Value)
                    dtpExamInfoStopTime.Value = dtpExamInfoStartTime.Value.AddDays(1);
            }
        }

        private void dtpExamInfoStartTime_MouseEnter(object sender, System.EventArgs e)
        {
            // Both pickers use this MouseEnter handler.
            dtpValue = true;
        }

		private void lvExamInfo_MouseEnter(object sender, System.EventArgs e)
		{
			dtpValue=false;
		}

		private void button2_Click_1(object sender, System.EventArgs e)
		{
            // Unlike publishing, saving an edit also requires a template to be selected.
            if (txtExamInfoName.Text.Trim() != "" && txtExamInfoTimeLenght.Text.Trim() != "" && cbExamInfoModeName.SelectedIndex != -1)
            {
                if (lvExamInfo.SelectedItems.Count != 0)
                {
                    ExamInfoEntity eie = null;
                    eie = new ExamInfoEntity();

                    // The selected exam's existing ID is reused, so the entity keeps that exam's
                    // key and is not given a new one.
                    eie.ExamInfoID = lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim();
                    eie.ExamInfoName = txtExamInfoName.Text.Trim();
                    eie.ExamInfoStartTime = dtpExamInfoStartTime.Value.ToShortDateString() + " " + dtpExamInfoStartTime.Value.ToLongTimeString();
                    eie.ExamInfoStopTime = dtpExamInfoStopTime.Value.ToShortDateString() + " " + dtpExamInfoStopTime.Value.ToLongTimeString();
                    eie.ExamInfoTimeLength = txtExamInfoTimeLenght.Text.Trim();
                    // As in btnOK_Click, the template is found by display name, and the first row
                    // with that name supplies MBID and TKH.
                    eie.ExamInfoModeID = dsMode.Tables[0].Select("MBMC='" + cbExamInfoModeName.Text + "'")[0]["MBID"].ToString().Trim();
                    eie.ExamInfoLoginType = cbExemInfoLoginType.SelectedIndex.ToString();
                    eie.ExamInfoPageMark = ModeEntity.PageMark.Trim();
                    eie.ExamInfoPageType = cbPageType.SelectedIndex.ToString();
                    eie.ExamInfoQuestionGroup = dsMode.Tables[0].Select("MBMC='" + cbExamInfoModeName.Text + "'")[0]["TKH"].ToString().Trim();
                    // The entity goes through the same ExamInfoAdd call as a new exam, carrying
                    // the existing ID.
                    eil.ExamInfoAdd(eie);

                    // Both calls run UpdateState and SelectAction when the panel is hidden.
                    // RushAll also switches the view back to active exams.
                    plExamInfoAddIni();
                    RushAll();
                }
            }
            else
                MessageBox.Show("您未将信息填写完整");
		}

        private void picHelp_Click(object sender, EventArgs e)
        {
            // This opens the given page inside help.chm, relative to the working directory.
            Help.ShowHelp(this, "help.chm", @"5.3.1发布考试.htm");
        }

        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            this.Cursor = currType;
            ReleaseCapture();
            // 0x112 is WM_SYSCOMMAND. Releasing the mouse capture first lets Windows take over the
            // drag, so the form moves as if its title bar were dragged.
            SendMessage(this.Handle, 0x112, sysCom, 0);
            // SendMessage returns once the system move loop ends, so the cursor is reset after the
            // drag.
            this.Cursor = Cursors.Default;
        }

        private void panel5_MouseEnter(object sender, EventArgs e)
        {

        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // A mouse press on this panel starts the window drag through formMove_changeSize, with
            // the SizeAll cursor shown.
            formMove_changeSize(0xF012, Cursors.SizeAll);
        }
	}
}
