/*
 * A Windows Forms window that lists exam records through IExamInfoLogic, switches between an
 * active list and a discarded list, and uses a side panel to add or edit one exam. On load and on
 * refresh, UpdateState rewrites each exam's state flag from freshly loaded data, and then Select
 * fills the list view from ExamInfoSelectActive or ExamInfoSelectStiff, turning coded columns into
 * display text through template and question-group lookups. Selecting a row copies its data row
 * into the panel and turns btnOK into edit mode; the captions of btnOK, btnQuash and
 * btnSelectStill act as the mode switches the handlers test. The fields ds, dss, dsMode and
 * ModeEntity are shared state filled by SetThisDS, Select, plExamInfoAddIni and the template combo
 * handler, and later handlers index into them assuming those fills have run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessEntity.ExamInfoEntity;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.ExamInfoLogic;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// 考试信息管理窗体。
	/// </summary>
	public class ExamInfoPoint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnExamAdd;
		private System.Windows.Forms.ListView lvExamInfo;
		private System.Windows.Forms.ColumnHeader chExamID;
		private System.Windows.Forms.ColumnHeader chExamName;
		private System.Windows.Forms.ColumnHeader chStartTime;
		private System.Windows.Forms.ColumnHeader chStopTime;
		private System.Windows.Forms.ColumnHeader chContinueTime;
		private System.Windows.Forms.ColumnHeader chExamPageType;
		private System.Windows.Forms.ColumnHeader chMark;
		/// <summary>
		/// Shared business-logic object, created in the constructor; the constructor also hands
		/// this form to it through epShow.
		/// </summary>
		public static IExamInfoLogic eil;
		private System.Windows.Forms.Button btnQuash;
		private System.Windows.Forms.Button btnRush;
		private System.Windows.Forms.Button btnSelectStill;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbState;
		private System.Windows.Forms.ColumnHeader chQuestionGroup;
		private System.Windows.Forms.ColumnHeader chLoginType;
        private System.Windows.Forms.ColumnHeader chModeName;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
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
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel plExamInfoAdd;
		private System.Windows.Forms.TextBox txtExamInfoTimeLenght;
		private System.Windows.Forms.Label label11;
		/// <summary>
		/// Used only by the template combo handler to load question groups; the other loads use
		/// ExamInfoAccessLogic.ConnectionString.
		/// </summary>
		public string connectionString = LocalDb.strConn;
		/// <summary>
		/// Last left-button press point inside the list view, written by lvExamInfo_MouseDown.
		/// </summary>
		int MouseX = 0;
		int MouseY = 0;
		/// <summary>
		/// Quoted IDs of every selected row, refreshed on each selection change and passed as-is to
		/// ExamInfoDelete.
		/// </summary>
		string[] IDA = null;
		/// <summary>
		/// Holds all exams plus a copied "Mode" template table, rebuilt by SetThisDS; Select reads
		/// ds.Tables["Mode"] from it.
		/// </summary>
		public static System.Data.DataSet ds = null;
		/// <summary>
		/// Rows behind the list view as last filled by Select; selection lookups search this set,
		/// not ds.
		/// </summary>
		System.Data.DataSet dss;
		/// <summary>
		/// Template rows, reloaded by SetThisDS and plExamInfoAddIni; the add/edit code resolves
		/// template IDs and question groups here by template name.
		/// </summary>
		System.Data.DataSet dsMode;
		/// <summary>
		/// Assigned only in plExamInfoAddIni; the template combo handler calls GetExamPageMode on
		/// it, so the panel must have been initialised first.
		/// </summary>
		ExamPageModeAccessLogic epmalModeLoge;
		private System.Windows.Forms.Label lbModeInfo;
		/// <summary>
		/// Template loaded for the current combo choice; btnOK takes the page mark from it and
		/// cbPageType checks its paper count and parameters.
		/// </summary>
		ExamPageModeEntity ModeEntity;
		private System.Windows.Forms.Panel panel2;
		public ExamInfoPoint()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			try
			{
				InitializeComponent();
				// The interface is cast back to ExamInfoAccessLogic to reach epShow. A failure
				// here only shows a message, so the form still opens without a usable eil.
				eil = new ExamInfoAccessLogic  (LocalDb.strConn );
				((ExamInfoAccessLogic )eil).epShow =this;
			}
			catch(Exception e)
			{
				MessageBox.Show("错误1！"+e.Message);
			}
		}
		/// <summary>
		/// Starts a message loop with a new instance; being lowercase, it is an ordinary static
		/// method and not a C# entry point.
		/// </summary>
		public static void main(string[] ss)
		{
			Application.Run(new ExamInfoPoint ());
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        #region 
        /// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			this.plExamInfoAdd = new System.Windows.Forms.Panel();
			this.lbModeInfo = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.txtExamInfoTimeLenght = new System.Windows.Forms.TextBox();
			this.cbPageType = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbExemInfoLoginType = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.dtpExamInfoStartTime = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.cbExamInfoModeName = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.dtpExamInfoStopTime = new System.Windows.Forms.DateTimePicker();
			this.label7 = new System.Windows.Forms.Label();
			this.txtExamInfoName = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.lbState = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnSelectStill = new System.Windows.Forms.Button();
			this.btnExamAdd = new System.Windows.Forms.Button();
			this.btnQuash = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.btnRush = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.plExamInfoAdd.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvExamInfo
			// 
			this.lvExamInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvExamInfo.BackColor = System.Drawing.Color.Azure;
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
			this.lvExamInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lvExamInfo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.lvExamInfo.FullRowSelect = true;
			this.lvExamInfo.GridLines = true;
			this.lvExamInfo.Location = new System.Drawing.Point(8, 68);
			this.lvExamInfo.Name = "lvExamInfo";
			this.lvExamInfo.Size = new System.Drawing.Size(308, 436);
			this.lvExamInfo.TabIndex = 0;
			this.lvExamInfo.View = System.Windows.Forms.View.Details;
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
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.plExamInfoAdd);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.lbState);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.btnSelectStill);
			this.panel1.Controls.Add(this.btnExamAdd);
			this.panel1.Controls.Add(this.lvExamInfo);
			this.panel1.Controls.Add(this.btnQuash);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.btnRush);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(768, 548);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(768, 64);
			this.panel2.TabIndex = 34;
			// 
			// plExamInfoAdd
			// 
			this.plExamInfoAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.plExamInfoAdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plExamInfoAdd.Controls.Add(this.lbModeInfo);
			this.plExamInfoAdd.Controls.Add(this.label11);
			this.plExamInfoAdd.Controls.Add(this.txtExamInfoTimeLenght);
			this.plExamInfoAdd.Controls.Add(this.cbPageType);
			this.plExamInfoAdd.Controls.Add(this.label3);
			this.plExamInfoAdd.Controls.Add(this.cbExemInfoLoginType);
			this.plExamInfoAdd.Controls.Add(this.label5);
			this.plExamInfoAdd.Controls.Add(this.label4);
			this.plExamInfoAdd.Controls.Add(this.dtpExamInfoStartTime);
			this.plExamInfoAdd.Controls.Add(this.btnOK);
			this.plExamInfoAdd.Controls.Add(this.label8);
			this.plExamInfoAdd.Controls.Add(this.cbExamInfoModeName);
			this.plExamInfoAdd.Controls.Add(this.label6);
			this.plExamInfoAdd.Controls.Add(this.dtpExamInfoStopTime);
			this.plExamInfoAdd.Controls.Add(this.label7);
			this.plExamInfoAdd.Controls.Add(this.txtExamInfoName);
			this.plExamInfoAdd.Controls.Add(this.label10);
			this.plExamInfoAdd.Location = new System.Drawing.Point(320, 68);
			this.plExamInfoAdd.Name = "plExamInfoAdd";
			this.plExamInfoAdd.Size = new System.Drawing.Size(428, 436);
			this.plExamInfoAdd.TabIndex = 11;
			this.plExamInfoAdd.VisibleChanged += new System.EventHandler(this.plExamInfoAdd_VisibleChanged);
			// 
			// lbModeInfo
			// 
			this.lbModeInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lbModeInfo.Location = new System.Drawing.Point(256, 156);
			this.lbModeInfo.Name = "lbModeInfo";
			this.lbModeInfo.Size = new System.Drawing.Size(148, 152);
			this.lbModeInfo.TabIndex = 72;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(224, 128);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(44, 16);
			this.label11.TabIndex = 71;
			this.label11.Text = "分钟";
			// 
			// txtExamInfoTimeLenght
			// 
			this.txtExamInfoTimeLenght.BackColor = System.Drawing.Color.White;
			this.txtExamInfoTimeLenght.Location = new System.Drawing.Point(132, 126);
			this.txtExamInfoTimeLenght.MaxLength = 3;
			this.txtExamInfoTimeLenght.Name = "txtExamInfoTimeLenght";
			this.txtExamInfoTimeLenght.Size = new System.Drawing.Size(88, 21);
			this.txtExamInfoTimeLenght.TabIndex = 70;
			this.txtExamInfoTimeLenght.Text = "";
			this.txtExamInfoTimeLenght.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtExamInfoPageMark_KeyPress);
			// 
			// cbPageType
			// 
			this.cbPageType.BackColor = System.Drawing.Color.White;
			this.cbPageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPageType.Items.AddRange(new object[] {
															"随机组卷",
															"抽取试卷"});
			this.cbPageType.Location = new System.Drawing.Point(132, 185);
			this.cbPageType.Name = "cbPageType";
			this.cbPageType.Size = new System.Drawing.Size(112, 20);
			this.cbPageType.TabIndex = 69;
			this.cbPageType.SelectedIndexChanged += new System.EventHandler(this.cbPageType_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(56, 190);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 16);
			this.label3.TabIndex = 68;
			this.label3.Text = "出卷方式：";
			// 
			// cbExemInfoLoginType
			// 
			this.cbExemInfoLoginType.BackColor = System.Drawing.Color.White;
			this.cbExemInfoLoginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExemInfoLoginType.Items.AddRange(new object[] {
																	 "以准考证号",
																	 "以学籍号",
																	 "以准考证号加学籍号"});
			this.cbExemInfoLoginType.Location = new System.Drawing.Point(132, 214);
			this.cbExemInfoLoginType.Name = "cbExemInfoLoginType";
			this.cbExemInfoLoginType.Size = new System.Drawing.Size(112, 20);
			this.cbExemInfoLoginType.TabIndex = 66;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(56, 220);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 16);
			this.label5.TabIndex = 65;
			this.label5.Text = "登录方式：";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(260, 100);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 16);
			this.label4.TabIndex = 64;
			this.label4.Text = "到";
			// 
			// dtpExamInfoStartTime
			// 
			this.dtpExamInfoStartTime.CalendarMonthBackground = System.Drawing.Color.White;
			this.dtpExamInfoStartTime.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dtpExamInfoStartTime.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
			this.dtpExamInfoStartTime.Location = new System.Drawing.Point(148, 96);
			this.dtpExamInfoStartTime.Name = "dtpExamInfoStartTime";
			this.dtpExamInfoStartTime.Size = new System.Drawing.Size(112, 21);
			this.dtpExamInfoStartTime.TabIndex = 63;
			this.dtpExamInfoStartTime.CloseUp += new System.EventHandler(this.dtpExamInfoStartTime_CloseUp);
			this.dtpExamInfoStartTime.Leave += new System.EventHandler(this.dtpExamInfoStartTime_Leave);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(56, 364);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(108, 28);
			this.btnOK.TabIndex = 61;
			this.btnOK.Text = "添加";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(56, 160);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 16);
			this.label8.TabIndex = 58;
			this.label8.Text = "试卷模板：";
			// 
			// cbExamInfoModeName
			// 
			this.cbExamInfoModeName.BackColor = System.Drawing.Color.White;
			this.cbExamInfoModeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExamInfoModeName.Location = new System.Drawing.Point(132, 156);
			this.cbExamInfoModeName.Name = "cbExamInfoModeName";
			this.cbExamInfoModeName.Size = new System.Drawing.Size(112, 20);
			this.cbExamInfoModeName.TabIndex = 57;
			this.cbExamInfoModeName.SelectedIndexChanged += new System.EventHandler(this.cbExamInfoModeName_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(20, 130);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 16);
			this.label6.TabIndex = 56;
			this.label6.Text = "一场考试的时长：";
			// 
			// dtpExamInfoStopTime
			// 
			this.dtpExamInfoStopTime.CalendarMonthBackground = System.Drawing.Color.White;
			this.dtpExamInfoStopTime.Location = new System.Drawing.Point(284, 96);
			this.dtpExamInfoStopTime.Name = "dtpExamInfoStopTime";
			this.dtpExamInfoStopTime.Size = new System.Drawing.Size(108, 21);
			this.dtpExamInfoStopTime.TabIndex = 55;
			this.dtpExamInfoStopTime.CloseUp += new System.EventHandler(this.dtpExamInfoStopTime_CloseUp);
			this.dtpExamInfoStopTime.Leave += new System.EventHandler(this.dtpExamInfoStopTime_Leave);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(144, 16);
			this.label7.TabIndex = 54;
			this.label7.Text = "该考试的执行时间：  从";
			// 
			// txtExamInfoName
			// 
			this.txtExamInfoName.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.txtExamInfoName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.txtExamInfoName.Location = new System.Drawing.Point(132, 60);
			this.txtExamInfoName.Name = "txtExamInfoName";
			this.txtExamInfoName.Size = new System.Drawing.Size(260, 21);
			this.txtExamInfoName.TabIndex = 53;
			this.txtExamInfoName.Text = "";
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.label10.Location = new System.Drawing.Point(40, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(92, 20);
			this.label10.TabIndex = 52;
			this.label10.Text = "考试名称：";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.label2.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.label2.Location = new System.Drawing.Point(332, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(184, 28);
			this.label2.TabIndex = 9;
			this.label2.Text = "关于这场考试的信息：";
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.button1.Location = new System.Drawing.Point(152, 516);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 8;
			this.button1.Text = "恢复考试";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// lbState
			// 
			this.lbState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lbState.Location = new System.Drawing.Point(72, 516);
			this.lbState.Name = "lbState";
			this.lbState.Size = new System.Drawing.Size(48, 16);
			this.lbState.TabIndex = 7;
			this.lbState.Text = "激活的考试";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.label1.Location = new System.Drawing.Point(12, 516);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "当前状态：";
			// 
			// btnSelectStill
			// 
			this.btnSelectStill.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnSelectStill.Location = new System.Drawing.Point(536, 516);
			this.btnSelectStill.Name = "btnSelectStill";
			this.btnSelectStill.Size = new System.Drawing.Size(120, 23);
			this.btnSelectStill.TabIndex = 5;
			this.btnSelectStill.Text = "查看被废弃的考试";
			this.btnSelectStill.Click += new System.EventHandler(this.button3_Click);
			// 
			// btnExamAdd
			// 
			this.btnExamAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnExamAdd.Location = new System.Drawing.Point(344, 516);
			this.btnExamAdd.Name = "btnExamAdd";
			this.btnExamAdd.Size = new System.Drawing.Size(88, 24);
			this.btnExamAdd.TabIndex = 4;
			this.btnExamAdd.Text = "添加一场考试";
			this.btnExamAdd.Click += new System.EventHandler(this.btnExamAdd_Click);
			// 
			// btnQuash
			// 
			this.btnQuash.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnQuash.Location = new System.Drawing.Point(448, 516);
			this.btnQuash.Name = "btnQuash";
			this.btnQuash.TabIndex = 2;
			this.btnQuash.Text = "撤消考试";
			this.btnQuash.Click += new System.EventHandler(this.btnQuash_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.button2.Location = new System.Drawing.Point(664, 516);
			this.button2.Name = "button2";
			this.button2.TabIndex = 3;
			this.button2.Text = "退出";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnRush
			// 
			this.btnRush.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnRush.Location = new System.Drawing.Point(256, 516);
			this.btnRush.Name = "btnRush";
			this.btnRush.TabIndex = 2;
			this.btnRush.Text = "刷新";
			this.btnRush.Click += new System.EventHandler(this.btnRush_Click);
			// 
			// ExamInfoPoint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(752, 553);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ExamInfoPoint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "考试信息管理";
			this.Load += new System.EventHandler(this.ExamInfo_Load);
			this.panel1.ResumeLayout(false);
			this.plExamInfoAdd.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns the first-column text of each selected item wrapped in single quotes, for
		/// example an item "2024321" gives "'2024321'". The result is null when nothing is selected
		/// or on error.
		/// </summary>
		public string[] GetSelectQuestionIDGroup()
		{
			try
			{
				//获得选择message.items中的值
				if (lvExamInfo.SelectedItems.Count != 0 )
				{
					// Copies the selection into an array so the loop can index it with a fixed
					// length.
					ListViewItem[] lviGroup = new ListViewItem[lvExamInfo.SelectedItems.Count];
					lvExamInfo.SelectedItems.CopyTo(lviGroup,0);
					string[] str = new string[lvExamInfo.SelectedItems.Count];
					for(int i=0;i<lviGroup.Length;i++)
						str[i]="'"+lviGroup[i].SubItems[0].Text +"'";
					return str;
				}
				else
					return null;
			}
			catch(Exception e)
			{
				MessageBox.Show("错误2！"+e.Message);
				return null;
			}
		}
	
		private void btnExamAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				plExamInfoAdd.Visible =true;
				plExamInfoAdd.BringToFront();
				plExamInfoAddIni();
				btnOK.Text="添加";
			}
			catch(Exception exp)
			{
				MessageBox.Show("错误3！"+exp.Message);
			}
		}
		/// <summary>
		/// Reloads ds, then makes two passes that both write through eil. First, every row whose
		/// QYBZ is not "0" is set to "1". Then every row whose JSRQ is before today is set to "0".
		/// The second pass runs last, so an ended exam ends at "0" even if the first pass touched
		/// it. ds is not reloaded afterwards, so it still holds the values from before these
		/// writes.
		/// </summary>
		private void UpdateState()
		{
			try
			{
				SetThisDS();
				for(int i = 0;i<ds.Tables[0].Rows.Count ;i++)
				{//更新是否为激活的状态
					if(ds.Tables[0].Rows[i]["QYBZ"].ToString().Trim()!="0")
					{
						string ExamID=ds.Tables[0].Rows[i]["KSH"].ToString().Trim();
						eil.ExamInfoUpdateState(ExamID,"1");
					}
				}
				//更新是否为废弃的状态
				DataRow[] a = ds.Tables[0].Select("JSRQ<'"+DateTime.Now.ToShortDateString()+"'");
				foreach( System.Data.DataRow dr in a)
				{
					string ExamID=dr["KSH"].ToString().Trim();
					eil.ExamInfoUpdateState(ExamID,"0");
				}
			}
			catch(Exception e)
			{
				MessageBox.Show("错误4！"+e.Message);
			}

		}
		/// <summary>
		/// Besides replacing ds, this appends a copy of the template table named "Mode". A
		/// DataTable can belong to only one DataSet, so the copy lets it sit in ds while dsMode
		/// keeps the original.
		/// </summary>
		private void SetThisDS()
			//取得数据库中所有的考试信息并有ds返回
		{
			try
			{
				ds = new System.Data.DataSet ();
				ds = ((ExamInfoAccessLogic)eil).ExamInfoSelectAll();
				// This local shadows the field of the same name, so the field is not set here.
				ExamPageModeAccessLogic epmalModeLoge=new ExamPageModeAccessLogic (ExamInfoAccessLogic.ConnectionString);
				dsMode = epmalModeLoge.ExamPageModeSelect();
				dsMode.Tables[0].TableName="Mode";
				ds.Tables.Add(dsMode.Tables["Mode"].Copy());
			}
			catch(Exception e)
			{
				MessageBox.Show("错误5！"+e.Message);
			}
		}

		/// <summary>
		/// Stores the press point only for the left button; other buttons leave the last values.
		/// </summary>
		private void lvExamInfo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button ==MouseButtons.Left )
			{
				MouseX=e.X;
				MouseY=e.Y;
			}
			
		}

		/// <summary>
		/// btnQuash's caption decides the action. "撤消考试" sets the first selected exam to state "0"
		/// and reloads the active list. Any other caption deletes every ID in IDA and reloads the
		/// discarded list. Both paths then reset the panel.
		/// </summary>
		private void btnQuash_Click(object sender, System.EventArgs e)
		//撤消或者删除考试
		{
			try
			{
				if(btnQuash.Text =="撤消考试")
				{
					if(lvExamInfo.SelectedItems.Count !=0)
						UpdateState(lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim());
                    else
						MessageBox.Show("请选择好您要撤消的的考试，再进行撤消操作。");
				}
				else
				{
					if(lvExamInfo.SelectedItems.Count !=0)
					{
						// IDA comes from the most recent selection change and covers all selected
						// rows, not only the first.
						eil.ExamInfoDelete(IDA);
						SelectStiff();
					}
                    else
						MessageBox.Show("请选择好您要删除的的考试，再进行删除操作。");
				}
				// Resets the side panel after either action; when the panel is hidden, this also
				// recomputes states and reloads the active list.
				plExamInfoAddIni();
			}
			catch(Exception ee)
			{
				MessageBox.Show("错误6！"+ee.Message);
			}
		}
		/// <summary>
		/// Fires on every selection change. An empty selection does nothing and keeps the previous
		/// IDA and panel contents.
		/// </summary>
		private void lvExamInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(lvExamInfo.SelectedItems.Count !=0 )
				{
					IDA=GetSelectQuestionIDGroup();

					// Select(...)[0] throws when no dss row has this KSH; the catch below turns
					// that into a message.
					DataRow dre = dss.Tables[0].Select("KSH='"+lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim()+"'")[0];
					ExamInfoDataRowToPlExamInfo(dre);
					// Switches btnOK to edit mode; the next call to plExamInfoAddIni does not
					// restore "添加", only btnExamAdd does.
					btnOK.Text="修改";
							
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show("错误7！"+exp.Message);
			}
		}
		/// <summary>
		/// Fills the panel from one exam row. The seventh list column (template text) decides the
		/// layout. A "（统考模板）" row is filled and then the whole panel is disabled, making it
		/// view-only. A "该模板已删除" row leaves the template combo enabled but empty so another can be
		/// picked. Otherwise the combo is set to the stored template.
		/// </summary>
		private void ExamInfoDataRowToPlExamInfo(System.Data.DataRow drE)
		{
			try
			{
				if(lvExamInfo.SelectedItems[0].SubItems[6].Text .Trim ()!="（统考模板）")
				{
					plExamInfoAdd.Enabled=true;
					txtExamInfoName.Text =drE["KSMC"].ToString ().Trim() ;
					dtpExamInfoStartTime.Text = drE["KSRQ"].ToString ().Trim() ;
					dtpExamInfoStopTime .Text =drE["JSRQ"].ToString ().Trim() ;
					txtExamInfoTimeLenght.Text =drE["KSSJ"].ToString ().Trim() ;
					// CJFS and DLFS are stored as combo indexes, so "1" selects the second entry;
					// text that is not a number throws and ends in the error message.
					cbPageType.SelectedIndex =int.Parse (drE["CJFS"].ToString ().Trim()) ;
					cbExemInfoLoginType.SelectedIndex =int.Parse (drE["DLFS"].ToString ().Trim()) ;
					dtpExamInfoStopTime .Text =drE["JSRQ"].ToString ().Trim() ;
					if(lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim()!="该模板已删除")
					{
						if(lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim()!="（统考模板）")
						{
							cbExamInfoModeName.Enabled=true;
							for(int i = 0;i<cbExamInfoModeName.Items.Count;i++)
							{
								// Looks up the name for the row's MBID in dsMode and selects the
								// combo item with that name; the lookup repeats for each item
								// until a match.
								if(cbExamInfoModeName.Items[i].ToString().Trim()==dsMode.Tables[0].Select("MBID='"+drE["MBID"].ToString().Trim()+"'")[0]["MBMC"].ToString().Trim())
								{
									cbExamInfoModeName.SelectedIndex=i;
									break;
								}
							}
						}
						else
						{
							cbExamInfoModeName.SelectedIndex=-1;
							cbExamInfoModeName.Enabled=false;
						}
					}
					else
					{
						// The template was deleted, so the combo stays usable with nothing chosen.
						cbExamInfoModeName.Enabled=true;
						cbExamInfoModeName.SelectedIndex=-1;
					}
				}
				else
				{
					txtExamInfoName.Text =drE["KSMC"].ToString ().Trim() ;
					dtpExamInfoStartTime.Text = drE["KSRQ"].ToString ().Trim() ;
					dtpExamInfoStopTime .Text =drE["JSRQ"].ToString ().Trim() ;
					txtExamInfoTimeLenght.Text =drE["KSSJ"].ToString ().Trim() ;
					cbPageType.SelectedIndex =int.Parse (drE["CJFS"].ToString ().Trim()) ;
					cbExemInfoLoginType.SelectedIndex =int.Parse (drE["DLFS"].ToString ().Trim()) ;
					dtpExamInfoStopTime .Text =drE["JSRQ"].ToString ().Trim() ;
					if(lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim()!="该模板已删除")
					{
						if(lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim()!="（统考模板）")
						{
							cbExamInfoModeName.Enabled=true;
							for(int i = 0;i<cbExamInfoModeName.Items.Count;i++)
							{
								if(cbExamInfoModeName.Items[i].ToString().Trim()==dsMode.Tables[0].Select("MBID='"+drE["MBID"].ToString().Trim()+"'")[0]["MBMC"].ToString().Trim())
								{
									cbExamInfoModeName.SelectedIndex=i;
									break;
								}
							}
						}
						else
						{
							cbExamInfoModeName.SelectedIndex=-1;
							cbExamInfoModeName.Enabled=false;
						}
					}
					else
					{
						cbExamInfoModeName.Enabled=true;
						cbExamInfoModeName.SelectedIndex=-1;
					}
					// Runs after the fields are filled, so the values stay visible but cannot be
					// edited.
					plExamInfoAdd.Enabled=false;
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show("错误8！"+exp.Message);
			}
		}
		/// <summary>
		/// Builds a bordered white panel of the given size. The first argument becomes X and the
		/// second Y. The label sits 10 px inside each edge, so a 300x200 panel gets a 280x180
		/// label. Each call replaces lbInfoa with the new label.
		/// </summary>
		public Panel GetPanel(int top,int left,int wwidth,int hheight )
		{
			Panel p = new Panel();
			p.Location = new Point(top,left);
			p.Size =new Size(wwidth,hheight);
			p.BorderStyle =BorderStyle.FixedSingle ;
			p.BackColor =Color.White;
			lbInfoa = new Label();
			lbInfoa.Location =new Point(10,10);
			lbInfoa.Size =new Size(p.Width-20,p.Height-20);
			lbInfoa.BackColor=Color.White;
			p.Controls.Add(lbInfoa);
			return p;
		}
		/// <summary>
		/// Text of the last detail popup built by ShowPanel.
		/// </summary>
		string G="";
		/// <summary>
		/// Most recent popup panel; ClosePanel disposes it.
		/// </summary>
		Panel pll=null;
		public Label lbInfoa=null;
		/// <summary>
		/// Builds a detail popup for the first selected row from its ten list columns plus the QYBZ
		/// state looked up in ds. "0" and "1" become readable text and any other value is shown
		/// raw. This method has no try, so a missing selection or ds row throws to the caller.
		/// </summary>
		private void ShowPanel(int x,int y)
		{
			string s1=lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim(); 
			string s2=lvExamInfo.SelectedItems[0].SubItems[1].Text.Trim(); 
			string s3=lvExamInfo.SelectedItems[0].SubItems[2].Text.Trim(); 
			string s4=lvExamInfo.SelectedItems[0].SubItems[3].Text.Trim(); 
			string s5=lvExamInfo.SelectedItems[0].SubItems[4].Text.Trim(); 
			string s6=lvExamInfo.SelectedItems[0].SubItems[5].Text.Trim(); 
			string s7=lvExamInfo.SelectedItems[0].SubItems[6].Text.Trim(); 
			string s8=lvExamInfo.SelectedItems[0].SubItems[7].Text.Trim(); 
			string s9=lvExamInfo.SelectedItems[0].SubItems[8].Text.Trim(); 
			string s10=lvExamInfo.SelectedItems[0].SubItems[9].Text.Trim(); 
			string s=ds.Tables[0].Select("KSH='"+lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim()+"'")[0]["QYBZ"].ToString().Trim();

			if(s=="0")s="废弃状态，可删除"; else if(s=="1")s="激活状态";
			
			G="考试编号为："+s1+"\n考试名称为："+s2+"\n考试开始时间为："+s3+"\n考试结束时间为："+s4+"\n每场考试用时："+s5+
				"\n这场考试的出卷方式为："+s6	+"\n这场考试所使用的试卷模板为："+s7	+"\n这场考试题库来至："+s8	+
				"\n这场考试登录方式为："+s9	+"\n每份试卷分数为："+s10	+"\n这场考试现在处于的状态："+s	+"\n"; 
			// The popup is created at (x, y) in panel1 coordinates and brought above the list and
			// side panel.
			pll = GetPanel(x,y,300,200);
			lbInfoa.Text=G;
			panel1.Controls.Add(pll);
			pll.BringToFront();
		}
		/// <summary>
		/// Disposes the last popup, then every child of panel1 whose type name is "Panel", except
		/// the one named plExamInfoAdd.
		/// </summary>
		private void ClosePanel()
		{
			if(pll!=null)
				pll.Dispose();
			for(int i=0;i<panel1.Controls.Count;i++)
			{
				if(panel1.Controls[i].GetType().Name =="Panel" && (panel1.Controls[i] as Panel).Name !="plExamInfoAdd")
				panel1.Controls[i].Dispose();
			}
		}


		/// <summary>
		/// Toggles between the two lists. The test matches only "查看激活状态的考试", so any other caption,
		/// including the designer's, leads to the discarded view, and btnQuash becomes a delete
		/// button there.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
			//查看被废弃的考试
		{
			try
			{
				if(btnSelectStill.Text !="查看激活状态的考试")
				{
					btnSelectStill.Text ="查看激活状态的考试";
					btnQuash.Text="删除记录";
					SelectStiff();
				}
				else
				{
					btnSelectStill.Text="查看废弃的考试";
					btnQuash.Text="撤消考试";
					SelectAction();
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show("错误9！"+exp.Message);
			}
		}

		/// <summary>
		/// Full refresh, then a panel reset; if the panel is hidden the reset reloads states and
		/// the active list a second time.
		/// </summary>
		private void btnRush_Click(object sender, System.EventArgs e)
		{
			try
			{
				RushAll();
				plExamInfoAddIni();
			}
			catch(Exception ee)
			{
				MessageBox.Show("错误10！"+ee.Message);
			}
		}
		/// <summary>
		/// Recomputes states, shows active exams and sorts ascending by item text. If the discarded
		/// view was showing, the captions are returned to active-view mode so the buttons match the
		/// list.
		/// </summary>
		private void RushAll()
		{
			UpdateState();
			SelectAction();
			lvExamInfo.Sorting=System.Windows.Forms.SortOrder.Ascending ;
			if(btnSelectStill.Text=="查看激活状态的考试")//刷新时设置删除考试的按钮状态
			{
				btnSelectStill.Text="查看废弃了的考试";
				btnQuash.Text="撤消考试";
			}
		}

		/// <summary>
		/// First load: the state pass also fills ds with the "Mode" table that Select needs for
		/// template names.
		/// </summary>
		private void ExamInfo_Load(object sender, System.EventArgs e)
		{
            try
            {
                UpdateState();
                SelectAction();
            }
            catch (Exception eq)
            {
                MessageBox.Show("错误！"+eq.Message );
            }

		}
		/// <summary>
		/// Shows discarded exams and labels the state accordingly.
		/// </summary>
		private void SelectStiff(){lbState.Text="被废弃的考试"; Select(false);}
		private void SelectAction(){lbState.Text="激活的考试"; Select(true);}
		/// <summary>
		/// Fills the list view from the active or discarded query, reading dss column j into list
		/// column j for the ten columns. Columns 5, 7 and 8 turn codes into text through fixed
		/// mappings or the question-group table. Column 6 needs ds.Tables["Mode"], so SetThisDS
		/// must have run first. Any failure shows a database error and may leave the list partly
		/// filled.
		/// </summary>
		private void Select(bool IsAction )
		{
			try
			{
				// Question-group table used for column 7; looked up by DM to read MC.
				DataSet ddd= QuestionGroupDataAccessAccess.QuestionGroupCheck(ExamInfoAccessLogic.ConnectionString);
				lvExamInfo.Items.Clear();
				dss = new DataSet ();
				if(IsAction )
					dss = eil.ExamInfoSelectActive ();
				else
					dss = eil.ExamInfoSelectStiff();
				
				for(int i=0;i<dss.Tables[0].Rows.Count ;i++)
				{
					// A new ListViewItem already holds one subitem, so column 0 sets it and the
					// later columns Add in order, keeping subitem index equal to column index.
					ListViewItem lvi = new ListViewItem();
				
					for(int j =0;j<lvExamInfo.Columns .Count ;j++)
					{
						if(j==0)
							lvi.SubItems[j].Text =dss.Tables[0].Rows[i][j].ToString().Trim();
						else if (j==4)
						{
							if(dss.Tables[0].Rows[i][j].ToString().Trim()!="")
								lvi.SubItems.Add(dss.Tables[0].Rows[i][j].ToString().Trim());
							else lvi.SubItems.Add("");
						}
						else if (j==5)
						{
							// Unknown codes give an empty cell rather than failing.
							string CJFSS="";
							if(dss.Tables[0].Rows[i][j].ToString().Trim()=="0")
								CJFSS="随机出卷";
							else if(dss.Tables[0].Rows[i][j].ToString().Trim()=="1")
								CJFSS="手动出卷";
							

							lvi.SubItems.Add(CJFSS); 
						}
						else if (j==6)
						{
							// IDs starting with "U" are shown as unified-exam templates without a
							// lookup; an empty ID makes Substring throw and ends the whole fill.
							if(lvi.SubItems[0].Text.Trim().Substring(0,1)!="U")
							{
								// No matching template in the "Mode" table shows "该模板已删除", which
								// ExamInfoDataRowToPlExamInfo tests for later.
								if(ds.Tables["Mode"].Select("MBID='"+dss.Tables[0].Rows[i][j].ToString().Trim()+"'").Length!=0)
									lvi.SubItems.Add(ds.Tables["Mode"].Select("MBID='"+dss.Tables[0].Rows[i][j].ToString().Trim()+"'")[0]["MBMC"].ToString().Trim());
								else
									lvi.SubItems.Add("该模板已删除");
							}
							else
								lvi.SubItems.Add("（统考模板）");
						}
						else if (j==7)
						{
							string TKFSS="";
							if(ddd.Tables[0].Select("DM='"+dss.Tables[0].Rows[i][j].ToString().Trim()+"'").Length!=0)
								TKFSS=ddd.Tables[0].Select("DM='"+dss.Tables[0].Rows[i][j].ToString().Trim()+"'")[0]["MC"].ToString().Trim();
							
							lvi.SubItems.Add(TKFSS);
						}
						else if (j==8)
						{
							// Codes 0 to 2 match the three entries of cbExemInfoLoginType; other
							// values give an empty cell.
							string DLFSS="";
							if(dss.Tables[0].Rows[i][j].ToString().Trim()=="0")
								DLFSS="准考证登录";
							else if(dss.Tables[0].Rows[i][j].ToString().Trim()=="1")
								DLFSS="学籍号登录";
							else if(dss.Tables[0].Rows[i][j].ToString().Trim()=="2")
								DLFSS="准考证加学籍号登录";
							

							lvi.SubItems.Add(DLFSS); 
						}
						else
							lvi.SubItems.Add(dss.Tables[0].Rows[i][j].ToString().Trim()); 
					}
					
				
					lvExamInfo.Items.Add(lvi);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show("数据库出错！\n"+e.Message.Trim());
			}
		}
		/// <summary>
		/// Disposing the form closes the window.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Dispose ();
			
		}
		/// <summary>
		/// Overload for a single exam: sets its state to "0" and reloads the active list, so the
		/// exam leaves the view.
		/// </summary>
		private void UpdateState(string ID)
		{
			try
			{
				eil.ExamInfoUpdateState(ID,"0");
				SelectAction();
			}
			catch(Exception  e)
			{
				MessageBox.Show("错误！"+e.Message);
			}
		}
		/// <summary>
		/// Sets the first selected exam back to state "1" and reloads the discarded list so it
		/// disappears from there; with no selection only the panel resets.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
			//恢复考试
		{
			try
			{
				if(lvExamInfo.SelectedItems.Count !=0 )
				{
					eil.ExamInfoUpdateState(lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim(),"1");
					SelectStiff();
				}
				plExamInfoAddIni();
			}
			catch(Exception ee)
			{
				MessageBox.Show("错误！"+ee.Message);
			}
		}

		/// <summary>
		/// Requires a name and a duration. The caption "添加" builds a new ID, and any other caption
		/// reuses the selected row's ID. Both paths fill the entity the same way and call
		/// ExamInfoAdd. The template ID and question group come from dsMode by the combo's template
		/// name, and the page mark comes from ModeEntity.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (txtExamInfoName.Text.Trim()!=""&txtExamInfoTimeLenght.Text.Trim()!="")
				{
					ExamInfoEntity eie = null;
					if(btnOK.Text=="添加")          
					{//产生添加语句
						eie=new ExamInfoEntity ();
						//产生ExamID
						DataRow[] RS=ds.Tables[0].Select("KSRQ>='"+dtpExamInfoStartTime.Value.ToShortDateString()+"' and KSRQ<='"+dtpExamInfoStartTime.Value.ToShortDateString()+" "+dtpExamInfoStartTime.Value.ToLongTimeString()+"' ");
						// The new exam ID is year, month and day without zero padding, plus the
						// count of exams already starting that day up to the chosen time. For
						// example, a start of 2 March 2024 with one earlier exam that day gives
						// "2024321". Dates such as 1 December and 11 February both produce
						// "2024121" as a prefix, so the number is raised until the ID is unused.
						string ExamIDHead=dtpExamInfoStartTime.Value.Year.ToString().Trim()+dtpExamInfoStartTime.Value.Month.ToString().Trim()+dtpExamInfoStartTime.Value.Day.ToString().Trim();
						int ExamIDNo=RS.Length;
						string ExamID=ExamIDHead+ExamIDNo;
						// Uniqueness is checked only against ds as loaded by the last SetThisDS.
						while(ds.Tables[0].Select("KSH='"+ExamID+"'").Length!=0)
							ExamID=ExamIDHead+(++ExamIDNo);

						eie.ExamInfoID=ExamID;
						eie.ExamInfoName = txtExamInfoName.Text.Trim() ;
						eie.ExamInfoStartTime  = dtpExamInfoStartTime.Value.ToShortDateString()+" "+dtpExamInfoStartTime.Value.ToLongTimeString();
						eie.ExamInfoStopTime =dtpExamInfoStopTime.Value.ToShortDateString()+" "+dtpExamInfoStopTime.Value.ToLongTimeString();
						eie.ExamInfoTimeLength = txtExamInfoTimeLenght.Text.Trim() ; //考试持续的时间
						// [0] throws when no template carries the combo's name, for example an
						// empty combo; the catch shows the error.
						eie.ExamInfoModeID  = dsMode.Tables[0].Select("MBMC='"+cbExamInfoModeName.Text+"'")[0]["MBID"].ToString().Trim();
						eie.ExamInfoLoginType = cbExemInfoLoginType.SelectedIndex.ToString();
						// ModeEntity is set by the template combo handler; if no template was ever
						// selected it is null and this line throws.
						eie.ExamInfoPageMark = ModeEntity.PageMark.Trim();
						eie.ExamInfoPageType = cbPageType.SelectedIndex.ToString();
						eie.ExamInfoQuestionGroup = dsMode.Tables[0].Select("MBMC='"+cbExamInfoModeName.Text+"'")[0]["TKH"].ToString().Trim();
						//添加
						eil.ExamInfoAdd (eie);
						plExamInfoAddIni();
						// Reloads states and the active list so the new exam appears.
						RushAll();
					}
					else
					{//产生修改语句
						eie=new ExamInfoEntity ();
						
						// The ID comes from the current selection, so a row must still be selected
						// when editing.
						eie.ExamInfoID=lvExamInfo.SelectedItems[0].SubItems[0].Text.Trim();
						eie.ExamInfoName = txtExamInfoName.Text.Trim() ;
						eie.ExamInfoStartTime = dtpExamInfoStartTime.Value.ToShortDateString()+" "+dtpExamInfoStartTime.Value.ToLongTimeString();
						eie.ExamInfoStopTime = dtpExamInfoStopTime.Value.ToShortDateString()+" "+dtpExamInfoStopTime.Value.ToLongTimeString();
						eie.ExamInfoTimeLength = txtExamInfoTimeLenght.Text.Trim() ; //考试持续的时间
						eie.ExamInfoModeID  = dsMode.Tables[0].Select("MBMC='"+cbExamInfoModeName.Text+"'")[0]["MBID"].ToString().Trim();
						eie.ExamInfoLoginType = cbExemInfoLoginType.SelectedIndex.ToString();
						eie.ExamInfoPageMark = ModeEntity.PageMark.Trim();
						eie.ExamInfoPageType = cbPageType.SelectedIndex.ToString();
						eie.ExamInfoQuestionGroup = dsMode.Tables[0].Select("MBMC='"+cbExamInfoModeName.Text+"'")[0]["TKH"].ToString().Trim();
						eil.ExamInfoAdd (eie);
						plExamInfoAddIni();
						RushAll();
					}
				}
				else
					MessageBox.Show("您未将信息填写完整");
			}
			catch(Exception ee)
			{
				MessageBox.Show("错误！"+ee.Message);
			}
		}

		/// <summary>
		/// Hiding the panel fires VisibleChanged, whose handler then recomputes states and reloads
		/// the active list.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			plExamInfoAdd.Visible=false;
		}

		/// <summary>
		/// On leaving the start picker, a start later than the stop is moved to one month before
		/// the stop: stop 15 March with start 20 March gives start 15 February. The picker then
		/// returns to date display.
		/// </summary>
		private void dtpExamInfoStartTime_Leave(object sender, System.EventArgs e)
		{
			if(dtpExamInfoStopTime.Value <dtpExamInfoStartTime.Value)
			{
				MessageBox.Show("对不起，您不能设置在开始时间之前。系统自加一个月");
				dtpExamInfoStartTime.Value = dtpExamInfoStopTime.Value.AddMonths (-1);
			}
			dtpExamInfoStartTime.Format = DateTimePickerFormat.Long ;
			dtpExamInfoStartTime.ShowUpDown=false;
		}

		/// <summary>
		/// On leaving the stop picker, a stop earlier than the start is moved to one month after
		/// the start: start 20 March with stop 10 March gives stop 20 April.
		/// </summary>
		private void dtpExamInfoStopTime_Leave(object sender, System.EventArgs e)
		{
			if(dtpExamInfoStopTime.Value <dtpExamInfoStartTime.Value)
			{
				MessageBox.Show("对不起，您不能设置在开始时间之前。系统自加一个月");
				dtpExamInfoStopTime.Value = dtpExamInfoStartTime.Value.AddMonths (1);
			}
			dtpExamInfoStopTime.Format = DateTimePickerFormat.Long;
			dtpExamInfoStopTime.ShowUpDown=false;
		}

		/// <summary>
		/// After a date is chosen from the calendar, the picker switches to a time spinner so the
		/// time can be set next; Leave switches it back.
		/// </summary>
		private void dtpExamInfoStartTime_CloseUp(object sender, System.EventArgs e)
		{
			if(dtpExamInfoStartTime.Format == DateTimePickerFormat.Long)
			{
				dtpExamInfoStartTime.Format = DateTimePickerFormat.Time ;
				dtpExamInfoStartTime.ShowUpDown=true;
			}
		}

		private void dtpExamInfoStopTime_CloseUp(object sender, System.EventArgs e)
		{
			if(dtpExamInfoStopTime.Format == DateTimePickerFormat.Long)
			{
				dtpExamInfoStopTime.Format = DateTimePickerFormat.Time ;
				dtpExamInfoStopTime.ShowUpDown=true;
			}
		}
		/// <summary>
		/// Accepts digits and char 8, the backspace control code, so deleting still works.
		/// </summary>
		public static bool TxtValidate(char ch)
		{
			if((ch>='0' && ch<='9' || ch==8))
				return true;
			else
				return false;
		}
		/// <summary>
		/// Blocks every other key in the duration box; with MaxLength 3 a typed value is at most
		/// 999 minutes.
		/// </summary>
		private void txtExamInfoPageMark_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!TxtValidate(e.KeyChar ))
				e.Handled = true;
			else
				e.Handled = false;
		}

		private void plExamInfoAdd_VisibleChanged(object sender, System.EventArgs e)
		{
            try
            {
                plExamInfoAddIni();
            }
            catch (Exception ee)
            {
                MessageBox.Show("错误！" + ee.Message);
            }
        }
		/// <summary>
		/// When visible, this reloads templates into the combo and resets every field to defaults
		/// and the current time. Selecting index 0 fires the template handler, which loads
		/// ModeEntity before cbPageType is set. With no templates, ModeEntity keeps its earlier
		/// value or null. When hidden, it recomputes states and reloads the active list instead.
		/// </summary>
		private void plExamInfoAddIni()
		{
			if(plExamInfoAdd.Visible )
			{
				plExamInfoAdd.BringToFront();
				// Sets the field used later by the template handler's GetExamPageMode call.
				epmalModeLoge=new ExamPageModeAccessLogic (ExamInfoAccessLogic.ConnectionString);
				dsMode = epmalModeLoge.ExamPageModeSelect();
				cbExamInfoModeName.Items.Clear();
				for(int i=0;i<dsMode.Tables[0].Rows.Count;i++)
					cbExamInfoModeName.Items.Add(dsMode.Tables[0].Rows[i]["MBMC"]);
				if(cbExamInfoModeName.Items.Count==0)
				{
					MessageBox.Show("没有可用的模板供您创建考试和查看考试，您先创建模板！");
					// With no templates the panel is disabled. The visible branch that finds
					// templates enables it.
					plExamInfoAdd.Enabled=false;
				}
				else
				{
					plExamInfoAdd.Enabled=true;
					cbExamInfoModeName.SelectedIndex=0;
				}
				cbExemInfoLoginType.SelectedIndex=0;
				txtExamInfoName.Text="";
				dtpExamInfoStartTime.Value= System.DateTime .Now ;
				dtpExamInfoStopTime.Value= System.DateTime .Now ;
				cbPageType.SelectedIndex=0;
				cbExemInfoLoginType.SelectedIndex=0;
				if(cbExamInfoModeName.SelectedIndex!= -1)
					cbExamInfoModeName.SelectedIndex=0;
			}
			else
			{
				// The hidden panel is the normal list view, so a reset there is a full reload.
				UpdateState();
				SelectAction();
			}
			
		}

		/// <summary>
		/// Resolves the chosen template's MBID from dsMode, loads it into ModeEntity, and finds its
		/// question-group name by matching DM. A summary of group, existing paper count and mark is
		/// then shown. A missing template or group makes [0] throw, which ends in the error
		/// message.
		/// </summary>
		private void cbExamInfoModeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            try
            {
                if (cbExamInfoModeName.Text.Trim() != "")
                {
                    string MBID = dsMode.Tables[0].Select("MBMC='" + cbExamInfoModeName.SelectedItem.ToString().Trim() + "'")[0]["MBID"].ToString().Trim();
                    ModeEntity = epmalModeLoge.GetExamPageMode(MBID, false);
                    // This local dss shadows the list-view field of the same name.
                    DataSet dss = QuestionGroupDataAccessAccess.QuestionGroupCheck(connectionString.Trim());
                    string Qname = dss.Tables[0].Select("DM='" + ModeEntity.QuestionGroupID.Trim() + "'")[0]["MC"].ToString().Trim();
                    string a = "来源题库:" + Qname + "\n\n现有试卷:" + ModeEntity.ModeExamPageCount + "份 " + "\n\n分数:" + ModeEntity.PageMark + "分";

                    lbModeInfo.Text = "模板简单信息:\n\n" + a.Trim();
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show("错误！" + ee.Message);
            }
		}

		/// <summary>
		/// Warns when the chosen issue method has nothing to work with. Index 1 needs existing
		/// papers (ModeExamPageCount not "0"), and index 0 needs random parameters (PageParams not
		/// empty). Lacking both warns on any choice, and having both never warns. A null ModeEntity
		/// throws and shows the error.
		/// </summary>
		private void cbPageType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
                if ((ModeEntity.ModeExamPageCount.Trim() == "0") && (ModeEntity.PageParams.Count != 0))
                {
                    if (cbPageType.SelectedIndex == 1)
						MessageBox.Show("该考试的模板，没有可供您抽取的试卷使用，可能导致考试无法进行发卷","警告！");
                    
                }
                else if ((ModeEntity.ModeExamPageCount.Trim() != "0") && (ModeEntity.PageParams.Count == 0))
                {
                    if (cbPageType.SelectedIndex == 0)
						MessageBox.Show("该考试的模板，没有可用的随机范围的约束参数，可能导致考试无法进行发卷","警告！");
                    
                }	
                else if ((ModeEntity.ModeExamPageCount.Trim() == "0") && (ModeEntity.PageParams.Count == 0))
                    MessageBox.Show("该考试的模板，没有任何可以考试的信息!可能导致考试无法进行发卷","警告！");
              }
            catch (Exception ee)
            {
                MessageBox.Show("错误！" + ee.Message);
            }
		}



       
	}
}
