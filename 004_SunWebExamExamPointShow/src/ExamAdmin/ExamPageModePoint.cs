/*
 * Lets a user create, edit and delete exam-paper templates. A template has a name, a total score,
 * a source question bank, a set of checked knowledge points and a list of parameter rows, each
 * giving question type, difficulty, knowledge point, count and total mark. Templates are read
 * through the static ExamPageModeLogic and listed in lvPageMode. Picking one runs ssee on a worker
 * thread, which hands the load back to the window's thread and fills the controls through
 * selectlV. Every write goes through Exec: whichever operation radio button is checked picks
 * create, delete or update, using the entity that ToEntity or ToEntityUpdate builds from the
 * controls. Parameter rows show text labels; RushListViewConverse turns them into numeric codes
 * before an entity is built, and RushListViewJust turns them back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using Sun.WebExam.BusinessLogic.ExamInfoLogic;
using System.Data;
namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// 试卷模板的创建与删除。
	/// </summary>
	public class ExamPageModePoint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ListView lvPageMode;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel plRandomMode;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton rbRandomDel;
		private System.Windows.Forms.RadioButton rbRandomUpdate;
		private System.Windows.Forms.RadioButton rbRandomCreate;
		private System.Windows.Forms.ListView lvRandomParam;
		private System.Windows.Forms.Button btnRandomParamAdd;
		private System.Windows.Forms.Button btnRandomParamDel;
		private System.Windows.Forms.ColumnHeader chQuestionType;
		private System.Windows.Forms.ColumnHeader chStraitGrade;
		private System.Windows.Forms.ColumnHeader chKen;
		private System.Windows.Forms.ColumnHeader chQuestionCount;
		private System.Windows.Forms.ColumnHeader chQuestionMark;
		private System.Windows.Forms.Button btnRandomExec;
		private System.Windows.Forms.Label lbRandomExamPage;
		private System.Windows.Forms.Label lbRandomPageCount;
		private System.Windows.Forms.Button btnConstitutesExamPage;
		private System.Windows.Forms.GroupBox gbRandomKen;
		private System.Windows.Forms.CheckBox ckInternet;
		private System.Windows.Forms.CheckBox ckAccess;
		private System.Windows.Forms.CheckBox ckPowerPoint;
		private System.Windows.Forms.CheckBox ckExcel;
		private System.Windows.Forms.CheckBox ckWord;
		private System.Windows.Forms.CheckBox ckWindows;
		private System.Windows.Forms.TextBox txtRandomOverallMark;
		private System.Windows.Forms.ComboBox cbRandomQuestionGroup;
		private System.Windows.Forms.TextBox txtRandomModeName;
		private System.Windows.Forms.ComboBox cbRandomQuestionStrait;
		private System.Windows.Forms.ComboBox cbRandomQuestionType;
		private System.Windows.Forms.TextBox txtRandomQuestionCount;
		private System.Windows.Forms.TextBox txtRandomQuestionMark;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label lbSMark;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The working template. ToEntity and ToEntityUpdate replace it before a save, and selectlV
		/// replaces it on load; the delete branch of Exec reads its ModeExamPageCount.
		/// </summary>
		private ExamPageModeEntity  ExamPageModeE;
		/// <summary>
		/// Question banks from QuestionGroupCheckd; rows are looked up both ways between the MC
		/// column (shown in cbRandomQuestionGroup) and the DM column (stored as QuestionGroupID).
		/// </summary>
		private DataSet ds;
		/// <summary>
		/// Static, so creating another form replaces the instance that all forms share.
		/// </summary>
		public static IExamPageModeLogic  ExamPageModeLogic; 
		public static String ConnectionString=LocalDb.strConn;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox gbQuestionMMc;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbStraitGrade;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbKens;
		private System.Windows.Forms.CheckBox ckbese;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label lbQuecount;
		/// <summary>
		/// Questions of the selected bank, reloaded by GetQueCount on every filter change and used
		/// only to count matches.
		/// </summary>
		private System.Data.DataSet dsQue;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Panel plpg;
		private Sun.WebExam.BusinessLogic.Controls.SunProgressBar sunProgressBar1;
		/// <summary>
		/// Progress thread running select while a template loads.
		/// </summary>
		private System.Threading.Thread th;
		/// <summary>
		/// Thread started per list selection to run ssee.
		/// </summary>
		private System.Threading.Thread th1;
		/// <summary>
		/// MBID of the template loaded into the editor; empty until one is selected, and checked by
		/// the add and update paths.
		/// </summary>
		private string ThisSelectID="";
		public ExamPageModePoint()
		{
		   
			// ds is filled before InitializeComponent, so it is ready before any designer event
			// can fire.
			ds = QuestionGroupAdminAccess.QuestionGroupCheckd(ConnectionString);
			ExamPageModeE=new  ExamPageModeEntity();
			InitializeComponent();
			// The logic object keeps a reference back to this form through empShow.
			ExamPageModeLogic=new ExamPageModeAccessLogic(ConnectionString);
			(ExamPageModeLogic as ExamPageModeAccessLogic).empShow=this;
            
        
		}
		/// <summary>
		/// Accumulator shared by GetKen and GetKenStr; GetKenStr clears it before each build.
		/// </summary>
		String GetKenString="";
		String strKen="";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Sun.WebExam.ExamPointShow.ExamAdmin.ExamPageModePoint));
           this.lvPageMode = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.plRandomMode = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbStraitGrade = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnConstitutesExamPage = new System.Windows.Forms.Button();
            this.lbRandomPageCount = new System.Windows.Forms.Label();
            this.lbRandomExamPage = new System.Windows.Forms.Label();
            this.btnRandomExec = new System.Windows.Forms.Button();
            this.txtRandomOverallMark = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbRandomQuestionGroup = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtRandomModeName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbRandomDel = new System.Windows.Forms.RadioButton();
            this.rbRandomUpdate = new System.Windows.Forms.RadioButton();
            this.rbRandomCreate = new System.Windows.Forms.RadioButton();
            this.gbRandomKen = new System.Windows.Forms.GroupBox();
            this.ckbese = new System.Windows.Forms.CheckBox();
            this.ckWord = new System.Windows.Forms.CheckBox();
            this.ckInternet = new System.Windows.Forms.CheckBox();
            this.ckAccess = new System.Windows.Forms.CheckBox();
            this.ckPowerPoint = new System.Windows.Forms.CheckBox();
            this.ckExcel = new System.Windows.Forms.CheckBox();
            this.ckWindows = new System.Windows.Forms.CheckBox();
            this.gbQuestionMMc = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbQuecount = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbKens = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbSMark = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtRandomQuestionMark = new System.Windows.Forms.TextBox();
            this.txtRandomQuestionCount = new System.Windows.Forms.TextBox();
            this.cbRandomQuestionType = new System.Windows.Forms.ComboBox();
            this.cbRandomQuestionStrait = new System.Windows.Forms.ComboBox();
            this.btnRandomParamAdd = new System.Windows.Forms.Button();
            this.btnRandomParamDel = new System.Windows.Forms.Button();
            this.lvRandomParam = new System.Windows.Forms.ListView();
            this.chQuestionType = new System.Windows.Forms.ColumnHeader();
            this.chStraitGrade = new System.Windows.Forms.ColumnHeader();
            this.chKen = new System.Windows.Forms.ColumnHeader();
            this.chQuestionCount = new System.Windows.Forms.ColumnHeader();
            this.chQuestionMark = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.plpg = new System.Windows.Forms.Panel();
            this.sunProgressBar1 = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.plRandomMode.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gbRandomKen.SuspendLayout();
            this.gbQuestionMMc.SuspendLayout();
            this.plpg.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPageMode
            // 
            this.lvPageMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPageMode.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvPageMode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvPageMode.FullRowSelect = true;
            this.lvPageMode.GridLines = true;
            this.lvPageMode.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvPageMode.HideSelection = false;
            this.lvPageMode.LabelEdit = true;
            this.lvPageMode.LargeImageList = this.imageList1;
            this.lvPageMode.Location = new System.Drawing.Point(8, 68);
            this.lvPageMode.Name = "lvPageMode";
            this.lvPageMode.Size = new System.Drawing.Size(748, 104);
            this.lvPageMode.TabIndex = 30;
            this.lvPageMode.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvPageMode_AfterLabelEdit);
            this.lvPageMode.SelectedIndexChanged += new System.EventHandler(this.lvPageMode_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox1.Controls.Add(this.plRandomMode);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(8, 182);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(744, 372);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 模 板 的 生 成 ";
            // 
            // plRandomMode
            // 
            this.plRandomMode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plRandomMode.Controls.Add(this.btnCancel);
            this.plRandomMode.Controls.Add(this.lbStraitGrade);
            this.plRandomMode.Controls.Add(this.label1);
            this.plRandomMode.Controls.Add(this.label14);
            this.plRandomMode.Controls.Add(this.btnConstitutesExamPage);
            this.plRandomMode.Controls.Add(this.lbRandomPageCount);
            this.plRandomMode.Controls.Add(this.lbRandomExamPage);
            this.plRandomMode.Controls.Add(this.btnRandomExec);
            this.plRandomMode.Controls.Add(this.txtRandomOverallMark);
            this.plRandomMode.Controls.Add(this.label4);
            this.plRandomMode.Controls.Add(this.cbRandomQuestionGroup);
            this.plRandomMode.Controls.Add(this.label5);
            this.plRandomMode.Controls.Add(this.txtRandomModeName);
            this.plRandomMode.Controls.Add(this.label6);
            this.plRandomMode.Controls.Add(this.groupBox4);
            this.plRandomMode.Controls.Add(this.gbRandomKen);
            this.plRandomMode.Controls.Add(this.gbQuestionMMc);
            this.plRandomMode.Location = new System.Drawing.Point(4, 16);
            this.plRandomMode.Name = "plRandomMode";
            this.plRandomMode.Size = new System.Drawing.Size(736, 344);
            this.plRandomMode.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(144, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 28);
            this.btnCancel.TabIndex = 50;
            this.btnCancel.Text = "退出模板(Esc)";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbStraitGrade
            // 
            this.lbStraitGrade.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStraitGrade.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lbStraitGrade.Location = new System.Drawing.Point(92, 156);
            this.lbStraitGrade.Name = "lbStraitGrade";
            this.lbStraitGrade.Size = new System.Drawing.Size(176, 16);
            this.lbStraitGrade.TabIndex = 48;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 156);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 16);
            this.label1.TabIndex = 46;
            this.label1.Text = "包括的难易度：";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(156, 132);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(68, 16);
            this.label14.TabIndex = 43;
            this.label14.Text = "份";
            // 
            // btnConstitutesExamPage
            // 
            this.btnConstitutesExamPage.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.btnConstitutesExamPage.Location = new System.Drawing.Point(8, 304);
            this.btnConstitutesExamPage.Name = "btnConstitutesExamPage";
            this.btnConstitutesExamPage.Size = new System.Drawing.Size(124, 28);
            this.btnConstitutesExamPage.TabIndex = 39;
            this.btnConstitutesExamPage.Text = "使用该模板组卷&J";
            this.btnConstitutesExamPage.Click += new System.EventHandler(this.btnConstitutesExamPage_Click);
            // 
            // lbRandomPageCount
            // 
            this.lbRandomPageCount.Location = new System.Drawing.Point(92, 132);
            this.lbRandomPageCount.Name = "lbRandomPageCount";
            this.lbRandomPageCount.Size = new System.Drawing.Size(156, 16);
            this.lbRandomPageCount.TabIndex = 38;
            this.lbRandomPageCount.Text = "0";
            // 
            // lbRandomExamPage
            // 
            this.lbRandomExamPage.Location = new System.Drawing.Point(24, 132);
            this.lbRandomExamPage.Name = "lbRandomExamPage";
            this.lbRandomExamPage.Size = new System.Drawing.Size(68, 16);
            this.lbRandomExamPage.TabIndex = 37;
            this.lbRandomExamPage.Text = "现有试卷：";
            // 
            // btnRandomExec
            // 
            this.btnRandomExec.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.btnRandomExec.Location = new System.Drawing.Point(92, 268);
            this.btnRandomExec.Name = "btnRandomExec";
            this.btnRandomExec.Size = new System.Drawing.Size(88, 28);
            this.btnRandomExec.TabIndex = 36;
            this.btnRandomExec.Text = "保存数据&I";
            this.btnRandomExec.Click += new System.EventHandler(this.btnRandomExec_Click);
            // 
            // txtRandomOverallMark
            // 
            this.txtRandomOverallMark.Location = new System.Drawing.Point(92, 104);
            this.txtRandomOverallMark.MaxLength = 3;
            this.txtRandomOverallMark.Name = "txtRandomOverallMark";
            this.txtRandomOverallMark.Size = new System.Drawing.Size(172, 21);
            this.txtRandomOverallMark.TabIndex = 20;
            this.txtRandomOverallMark.Text = "0";
            this.txtRandomOverallMark.TextChanged += new System.EventHandler(this.txtRandomModeName_TextChanged);
            this.txtRandomOverallMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRandomQuestionMark_KeyUp);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(36, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "总分数：";
            // 
            // cbRandomQuestionGroup
            // 
            this.cbRandomQuestionGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRandomQuestionGroup.Location = new System.Drawing.Point(92, 80);
            this.cbRandomQuestionGroup.Name = "cbRandomQuestionGroup";
            this.cbRandomQuestionGroup.Size = new System.Drawing.Size(176, 20);
            this.cbRandomQuestionGroup.TabIndex = 18;
            this.cbRandomQuestionGroup.SelectedIndexChanged += new System.EventHandler(this.cbRandomQuestionGroup_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(24, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 16);
            this.label5.TabIndex = 17;
            this.label5.Text = "来源题库：";
            // 
            // txtRandomModeName
            // 
            this.txtRandomModeName.Location = new System.Drawing.Point(92, 56);
            this.txtRandomModeName.Name = "txtRandomModeName";
            this.txtRandomModeName.Size = new System.Drawing.Size(172, 21);
            this.txtRandomModeName.TabIndex = 16;
            this.txtRandomModeName.Text = "";
            this.txtRandomModeName.TextChanged += new System.EventHandler(this.txtRandomModeName_TextChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(24, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 15;
            this.label6.Text = "模板名称：";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbRandomDel);
            this.groupBox4.Controls.Add(this.rbRandomUpdate);
            this.groupBox4.Controls.Add(this.rbRandomCreate);
            this.groupBox4.Location = new System.Drawing.Point(20, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(248, 44);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "操作";
            // 
            // rbRandomDel
            // 
            this.rbRandomDel.Location = new System.Drawing.Point(176, 16);
            this.rbRandomDel.Name = "rbRandomDel";
            this.rbRandomDel.Size = new System.Drawing.Size(60, 24);
            this.rbRandomDel.TabIndex = 4;
            this.rbRandomDel.Text = "删除";
            // 
            // rbRandomUpdate
            // 
            this.rbRandomUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.rbRandomUpdate.Enabled = false;
            this.rbRandomUpdate.ForeColor = System.Drawing.Color.Black;
            this.rbRandomUpdate.Location = new System.Drawing.Point(12, 16);
            this.rbRandomUpdate.Name = "rbRandomUpdate";
            this.rbRandomUpdate.Size = new System.Drawing.Size(52, 24);
            this.rbRandomUpdate.TabIndex = 2;
            this.rbRandomUpdate.Text = "修改";
            // 
            // rbRandomCreate
            // 
            this.rbRandomCreate.Location = new System.Drawing.Point(90, 16);
            this.rbRandomCreate.Name = "rbRandomCreate";
            this.rbRandomCreate.Size = new System.Drawing.Size(60, 24);
            this.rbRandomCreate.TabIndex = 3;
            this.rbRandomCreate.Text = "新建";
            this.rbRandomCreate.CheckedChanged += new System.EventHandler(this.rbRandomCreate_CheckedChanged);
            // 
            // gbRandomKen
            // 
            this.gbRandomKen.Controls.Add(this.ckbese);
            this.gbRandomKen.Controls.Add(this.ckWord);
            this.gbRandomKen.Controls.Add(this.ckInternet);
            this.gbRandomKen.Controls.Add(this.ckAccess);
            this.gbRandomKen.Controls.Add(this.ckPowerPoint);
            this.gbRandomKen.Controls.Add(this.ckExcel);
            this.gbRandomKen.Controls.Add(this.ckWindows);
            this.gbRandomKen.Location = new System.Drawing.Point(4, 180);
            this.gbRandomKen.Name = "gbRandomKen";
            this.gbRandomKen.Size = new System.Drawing.Size(264, 84);
            this.gbRandomKen.TabIndex = 21;
            this.gbRandomKen.TabStop = false;
            this.gbRandomKen.Text = "知识点范围";
            // 
            // ckbese
            // 
            this.ckbese.Location = new System.Drawing.Point(104, 60);
            this.ckbese.Name = "ckbese";
            this.ckbese.Size = new System.Drawing.Size(80, 20);
            this.ckbese.TabIndex = 6;
            this.ckbese.Text = "基础试题";
            // 
            // ckWord
            // 
            this.ckWord.Location = new System.Drawing.Point(104, 16);
            this.ckWord.Name = "ckWord";
            this.ckWord.Size = new System.Drawing.Size(68, 20);
            this.ckWord.TabIndex = 1;
            this.ckWord.Text = "Word";
            this.ckWord.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // ckInternet
            // 
            this.ckInternet.Location = new System.Drawing.Point(176, 40);
            this.ckInternet.Name = "ckInternet";
            this.ckInternet.Size = new System.Drawing.Size(80, 16);
            this.ckInternet.TabIndex = 5;
            this.ckInternet.Text = "Internet";
            this.ckInternet.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // ckAccess
            // 
            this.ckAccess.Location = new System.Drawing.Point(104, 40);
            this.ckAccess.Name = "ckAccess";
            this.ckAccess.Size = new System.Drawing.Size(84, 16);
            this.ckAccess.TabIndex = 4;
            this.ckAccess.Text = "Access";
            this.ckAccess.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // ckPowerPoint
            // 
            this.ckPowerPoint.Location = new System.Drawing.Point(16, 40);
            this.ckPowerPoint.Name = "ckPowerPoint";
            this.ckPowerPoint.Size = new System.Drawing.Size(92, 16);
            this.ckPowerPoint.TabIndex = 3;
            this.ckPowerPoint.Text = "PowerPoint";
            this.ckPowerPoint.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // ckExcel
            // 
            this.ckExcel.Location = new System.Drawing.Point(176, 20);
            this.ckExcel.Name = "ckExcel";
            this.ckExcel.Size = new System.Drawing.Size(84, 16);
            this.ckExcel.TabIndex = 2;
            this.ckExcel.Text = "Excel";
            this.ckExcel.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // ckWindows
            // 
            this.ckWindows.Location = new System.Drawing.Point(16, 16);
            this.ckWindows.Name = "ckWindows";
            this.ckWindows.Size = new System.Drawing.Size(84, 20);
            this.ckWindows.TabIndex = 0;
            this.ckWindows.Text = "Windows";
            this.ckWindows.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
            // 
            // gbQuestionMMc
            // 
            this.gbQuestionMMc.Controls.Add(this.label3);
            this.gbQuestionMMc.Controls.Add(this.lbQuecount);
            this.gbQuestionMMc.Controls.Add(this.label15);
            this.gbQuestionMMc.Controls.Add(this.label13);
            this.gbQuestionMMc.Controls.Add(this.label2);
            this.gbQuestionMMc.Controls.Add(this.cbKens);
            this.gbQuestionMMc.Controls.Add(this.label7);
            this.gbQuestionMMc.Controls.Add(this.label8);
            this.gbQuestionMMc.Controls.Add(this.lbSMark);
            this.gbQuestionMMc.Controls.Add(this.label12);
            this.gbQuestionMMc.Controls.Add(this.label11);
            this.gbQuestionMMc.Controls.Add(this.label10);
            this.gbQuestionMMc.Controls.Add(this.txtRandomQuestionMark);
            this.gbQuestionMMc.Controls.Add(this.txtRandomQuestionCount);
            this.gbQuestionMMc.Controls.Add(this.cbRandomQuestionType);
            this.gbQuestionMMc.Controls.Add(this.cbRandomQuestionStrait);
            this.gbQuestionMMc.Controls.Add(this.btnRandomParamAdd);
            this.gbQuestionMMc.Controls.Add(this.btnRandomParamDel);
            this.gbQuestionMMc.Controls.Add(this.lvRandomParam);
            this.gbQuestionMMc.Location = new System.Drawing.Point(276, 4);
            this.gbQuestionMMc.Name = "gbQuestionMMc";
            this.gbQuestionMMc.Size = new System.Drawing.Size(456, 332);
            this.gbQuestionMMc.TabIndex = 45;
            this.gbQuestionMMc.TabStop = false;
            this.gbQuestionMMc.Text = "试题参数";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(416, 236);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 12);
            this.label3.TabIndex = 54;
            this.label3.Text = "题";
            // 
            // lbQuecount
            // 
            this.lbQuecount.Location = new System.Drawing.Point(380, 236);
            this.lbQuecount.Name = "lbQuecount";
            this.lbQuecount.Size = new System.Drawing.Size(36, 16);
            this.lbQuecount.TabIndex = 53;
            this.lbQuecount.Text = "0";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(340, 236);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 16);
            this.label15.TabIndex = 52;
            this.label15.Text = "现有：";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(276, 264);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(12, 12);
            this.label13.TabIndex = 42;
            this.label13.Text = "分";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(244, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 16);
            this.label2.TabIndex = 50;
            this.label2.Text = "知识点：";
            // 
            // cbKens
            // 
            this.cbKens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKens.Location = new System.Drawing.Point(304, 204);
            this.cbKens.Name = "cbKens";
            this.cbKens.Size = new System.Drawing.Size(84, 20);
            this.cbKens.TabIndex = 51;
            this.cbKens.SelectedIndexChanged += new System.EventHandler(this.cbKens_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(56, 208);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 23;
            this.label7.Text = "题型：";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(44, 236);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 16);
            this.label8.TabIndex = 24;
            this.label8.Text = "难易度：";
            // 
            // lbSMark
            // 
            this.lbSMark.Location = new System.Drawing.Point(244, 264);
            this.lbSMark.Name = "lbSMark";
            this.lbSMark.Size = new System.Drawing.Size(28, 16);
            this.lbSMark.TabIndex = 41;
            this.lbSMark.Text = "1";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(176, 264);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(68, 16);
            this.label12.TabIndex = 40;
            this.label12.Text = "剩余分数：";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(32, 264);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 16);
            this.label11.TabIndex = 32;
            this.label11.Text = "每题分数：";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(232, 236);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 16);
            this.label10.TabIndex = 31;
            this.label10.Text = "题目数目：";
            // 
            // txtRandomQuestionMark
            // 
            this.txtRandomQuestionMark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtRandomQuestionMark.Location = new System.Drawing.Point(104, 260);
            this.txtRandomQuestionMark.MaxLength = 4;
            this.txtRandomQuestionMark.Name = "txtRandomQuestionMark";
            this.txtRandomQuestionMark.Size = new System.Drawing.Size(64, 21);
            this.txtRandomQuestionMark.TabIndex = 30;
            this.txtRandomQuestionMark.Text = "0";
            this.txtRandomQuestionMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRandomQuestionMark_KeyUp);
            // 
            // txtRandomQuestionCount
            // 
            this.txtRandomQuestionCount.Location = new System.Drawing.Point(304, 232);
            this.txtRandomQuestionCount.MaxLength = 2;
            this.txtRandomQuestionCount.Name = "txtRandomQuestionCount";
            this.txtRandomQuestionCount.Size = new System.Drawing.Size(28, 21);
            this.txtRandomQuestionCount.TabIndex = 29;
            this.txtRandomQuestionCount.Text = "0";
            this.txtRandomQuestionCount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRandomQuestionMark_KeyUp);
            // 
            // cbRandomQuestionType
            // 
            this.cbRandomQuestionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRandomQuestionType.Items.AddRange(new object[] {
            "单选题",
            "多选题",
            "判断题",
            "填空题",
            "操作题"});
            this.cbRandomQuestionType.Location = new System.Drawing.Point(104, 204);
            this.cbRandomQuestionType.Name = "cbRandomQuestionType";
            this.cbRandomQuestionType.Size = new System.Drawing.Size(96, 20);
            this.cbRandomQuestionType.TabIndex = 28;
            this.cbRandomQuestionType.SelectedIndexChanged += new System.EventHandler(this.cbRandomQuestionType_SelectedIndexChanged);
            // 
            // cbRandomQuestionStrait
            // 
            this.cbRandomQuestionStrait.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRandomQuestionStrait.Items.AddRange(new object[] {
            "易",
            "中",
            "难"});
            this.cbRandomQuestionStrait.Location = new System.Drawing.Point(104, 232);
            this.cbRandomQuestionStrait.Name = "cbRandomQuestionStrait";
            this.cbRandomQuestionStrait.Size = new System.Drawing.Size(96, 20);
            this.cbRandomQuestionStrait.TabIndex = 27;
            this.cbRandomQuestionStrait.SelectedIndexChanged += new System.EventHandler(this.cbRandomQuestionStrait_SelectedIndexChanged);
            // 
            // btnRandomParamAdd
            // 
            this.btnRandomParamAdd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.btnRandomParamAdd.Location = new System.Drawing.Point(96, 292);
            this.btnRandomParamAdd.Name = "btnRandomParamAdd";
            this.btnRandomParamAdd.Size = new System.Drawing.Size(100, 28);
            this.btnRandomParamAdd.TabIndex = 34;
            this.btnRandomParamAdd.Text = "添  加&K";
            this.btnRandomParamAdd.Click += new System.EventHandler(this.btnRandomParamAdd_Click);
            // 
            // btnRandomParamDel
            // 
            this.btnRandomParamDel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.btnRandomParamDel.Location = new System.Drawing.Point(244, 292);
            this.btnRandomParamDel.Name = "btnRandomParamDel";
            this.btnRandomParamDel.Size = new System.Drawing.Size(100, 28);
            this.btnRandomParamDel.TabIndex = 35;
            this.btnRandomParamDel.Text = "删  除&L";
            this.btnRandomParamDel.Click += new System.EventHandler(this.btnRandomParamDel_Click);
            // 
            // lvRandomParam
            // 
            this.lvRandomParam.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chQuestionType,
            this.chStraitGrade,
            this.chKen,
            this.chQuestionCount,
            this.chQuestionMark});
            this.lvRandomParam.FullRowSelect = true;
            this.lvRandomParam.GridLines = true;
            this.lvRandomParam.Location = new System.Drawing.Point(12, 20);
            this.lvRandomParam.Name = "lvRandomParam";
            this.lvRandomParam.Size = new System.Drawing.Size(436, 160);
            this.lvRandomParam.TabIndex = 33;
            this.lvRandomParam.View = System.Windows.Forms.View.Details;
            this.lvRandomParam.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvRandomParam_ColumnClick);
            this.lvRandomParam.SelectedIndexChanged += new System.EventHandler(this.lvRandomParam_SelectedIndexChanged);
            // 
            // chQuestionType
            // 
            this.chQuestionType.Text = "题型";
            this.chQuestionType.Width = 82;
            // 
            // chStraitGrade
            // 
            this.chStraitGrade.Text = "难易度";
            this.chStraitGrade.Width = 62;
            // 
            // chKen
            // 
            this.chKen.Text = "知识点";
            this.chKen.Width = 148;
            // 
            // chQuestionCount
            // 
            this.chQuestionCount.Text = "题数";
            this.chQuestionCount.Width = 66;
            // 
            // chQuestionMark
            // 
            this.chQuestionMark.Text = "总分数";
            this.chQuestionMark.Width = 73;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 64);
            this.panel1.TabIndex = 33;
            // 
            // plpg
            // 
            this.plpg.BackColor = System.Drawing.Color.White;
            this.plpg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plpg.Controls.Add(this.sunProgressBar1);
            this.plpg.Controls.Add(this.label9);
            this.plpg.Location = new System.Drawing.Point(156, 156);
            this.plpg.Name = "plpg";
            this.plpg.Size = new System.Drawing.Size(452, 72);
            this.plpg.TabIndex = 34;
            // 
            // sunProgressBar1
            // 
            this.sunProgressBar1.BackColor = System.Drawing.Color.White;
            this.sunProgressBar1.BackColors = System.Drawing.Color.White;
            this.sunProgressBar1.BroderColor = System.Drawing.Color.Black;
            this.sunProgressBar1.Color = System.Drawing.SystemColors.Desktop;
            this.sunProgressBar1.Location = new System.Drawing.Point(4, 32);
            this.sunProgressBar1.MaxValue = 100;
            this.sunProgressBar1.MinValue = 0;
            this.sunProgressBar1.Name = "sunProgressBar1";
            this.sunProgressBar1.Size = new System.Drawing.Size(440, 32);
            this.sunProgressBar1.Step = 0;
            this.sunProgressBar1.TabIndex = 1;
            this.sunProgressBar1.Value = 0;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label9.Location = new System.Drawing.Point(16, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(252, 16);
            this.label9.TabIndex = 0;
            this.label9.Text = "读取模板信息中……";
            // 
            // ExamPageModePoint
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.AutoScroll = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 561);
            this.Controls.Add(this.plpg);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvPageMode);
            this.Controls.Add(this.groupBox1);
            this.Name = "ExamPageModePoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;   
            this.Text = "星河信息技术网络考试系统--考点端（V2.0）";
            this.Load += new System.EventHandler(this.ExamPageMode_Load);
            this.groupBox1.ResumeLayout(false);
            this.plRandomMode.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.gbRandomKen.ResumeLayout(false);
            this.gbQuestionMMc.ResumeLayout(false);
            this.plpg.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
		private static void main(string[] sd)
		{
			// Runs the form in a message loop on the calling thread.
			Application.Run(new ExamPageModePoint());
		}
		#region  初始化执行部分

	
		private void ExamPageMode_Load(object sender, System.EventArgs e)
		{
			// ControlStartChanger runs first, so SetThisPanel sees the reset fields and disables
			// the editing groups while the name is empty or the total is "0".
			ControlStartChanger();
			this.SetThisPanel();
				
		}
		//控件初始化设置
		private void ControlStartChanger()
		{
			// strAdmin equals "btnRandomParamAdd" only while the parameter add or delete handlers
			// are inside Exec; then the editor keeps its mode and the template list is not
			// reloaded.
			if(strAdmin!="btnRandomParamAdd")
			{
			 
				// Checking this radio button raises rbRandomCreate_CheckedChanged, which resets
				// every field, but only when the button was not already checked.
				this.rbRandomCreate.Checked=true;
		   }
            
			if(strAdmin!="btnRandomParamAdd") 
			{
				this.listViewInite();
			}
               
		}
		//重置部分控件
		private void ControlStartChangera()
		{
			try
			{
				// The question-bank combo must be filled before its SelectedIndex is set to 0
				// below. With no bank rows that assignment throws, and the catch shows the
				// exception text.
				this.SetQuestionGroupToCb();
				this.cbRandomQuestionStrait.SelectedIndex=0;
				this.cbRandomQuestionType.SelectedIndex=0;
				plpg.Visible=false;
				this.btnRandomExec.Enabled=false;
				// Changing the selection raises cbRandomQuestionGroup_SelectedIndexChanged, which
				// recounts the matching questions.
				this.cbRandomQuestionGroup.SelectedIndex=0;
				this.txtRandomModeName.Text="";
				this.txtRandomOverallMark.Text="0";
				this.txtRandomQuestionCount.Text="0";
				this.txtRandomQuestionMark.Text="0";
				this.lbRandomPageCount.Text="0";
				this.lbStraitGrade.Text="";
                
				// Each checkbox that changes raises ckWord_CheckedChanged, which rebuilds cbKens.
				this.SetThisCheckBoxKen(false);
				this.lvRandomParam.Items.Clear();
				this.rbRandomCreate.Checked=true;
            
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.ToString());
			}
		}	
		//设置所有的CHECKBOX
		private void SetThisCheckBoxKen(bool b)
		{
			// Every child of gbRandomKen has to be a CheckBox; for any other control the as-cast
			// yields null and the assignment throws.
			for( int i =0 ; i < this.gbRandomKen.Controls.Count;i++)
			{
				(this.gbRandomKen.Controls[i] as CheckBox).Checked=b;
			}
		}
		//初始化时读取各个题库
		private void SetQuestionGroupToCb()
		{
			this.cbRandomQuestionGroup.Items.Clear();
			for (int i=0;i<this.ds.Tables[0].Rows.Count;i++)
			{
				// Items are the MC names; ToEntity and GetQueCount later map a name back to its
				// DM.
				this.cbRandomQuestionGroup.Items.Add(this.ds.Tables[0].Rows[i]["MC"]);
			}
		}
		//初始化模板信息
		private void listViewInite()
		{
			// Each item's label is MBMC, and its sub-items are MBID, TKH, ZFS and MBLX in that
			// order. ssee reads sub-item 1 as the template ID.
			lvPageMode.Items.Clear();
			DataSet dsTemp=ExamPageModeLogic.ExamPageModeSelect();
			for(int i=0;i<dsTemp.Tables[0].Rows.Count;i++)
			{
				ListViewItem li=new  ListViewItem();
				li.ImageIndex=0;
				li.SubItems[0].Text=dsTemp.Tables[0].Rows[i]["MBMC"].ToString().Trim();
				li.SubItems.Add(dsTemp.Tables[0].Rows[i]["MBID"].ToString().Trim());
				li.SubItems.Add(dsTemp.Tables[0].Rows[i]["TKH"].ToString().Trim());
				li.SubItems.Add(dsTemp.Tables[0].Rows[i]["ZFS"].ToString().Trim());
				li.SubItems.Add(dsTemp.Tables[0].Rows[i]["MBLX"].ToString().Trim());
				lvPageMode.Items.Add(li);
			}

		}
		#endregion
		//组装CHECKBOX的字符串
		private void GetKen(CheckBox cb)
		{
			if(cb!=null)
			{
				if(cb.Checked)
				{
					// Adds the box text and a trailing comma, for example "Word,".
					GetKenString=GetKenString+cb.Text + ",";
				}
			}
		}
		private string GetKenStr()
		{
			GetKenString="";
			// Walks the boxes in the order they were added to gbRandomKen, so checking Word and
			// Excel gives "Word,Excel,". The trailing comma is then cut to give "Word,Excel", and
			// no checked box gives "".
			for( int i =0 ; i < this.gbRandomKen.Controls.Count;i++)
			{
				GetKen(this.gbRandomKen.Controls[i] as CheckBox);
			}
			if(GetKenString!="")
			{
				return GetKenString.Substring(0,GetKenString.Length-1);
            
			}
			return "";
		}
		private void btnOKKen_Click(object sender, System.EventArgs e)
		{
			this.strKen="";
			this.strKen=this.GetKenStr();
			this.gbRandomKen.Visible =false;
		}
		//验证文本框事件部分开始
		public static bool ValidateNumber(string strKeyCode)
		{
			bool InPut=false;
			// The index builds the key names to match: pressing 7 on the top row gives "D7", which
			// equals "D"+i when i is 7.
			for(int i=0;i<10;i++)
			{
				// Accepts digit keys, keypad digits, Backspace, the period key, arrow keys, Delete and Tab. Any other key
				// resets the box to "0".
				if(strKeyCode=="D"+i||strKeyCode=="NumPad"+i||strKeyCode=="Back"||strKeyCode=="OemPeriod"||strKeyCode=="Left"||strKeyCode=="Right"||strKeyCode=="Up"||strKeyCode=="Down"||strKeyCode=="Delete"||strKeyCode=="Tab")
				{
					InPut=true;
				}
			}
			if(!InPut)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Runs on KeyUp, after the character is already in the box, so a rejected key replaces the
		/// whole text with "0". Typing "12a", for example, leaves "0".
		/// </summary>
		public static bool TxtValidate(object sender, KeyEventArgs e)
		{
			if(!ValidateNumber(e.KeyCode.ToString()))
			{
				(sender as TextBox).Text="0";
				return false;
			}
			return true;

		}
		/// <summary>
		/// Shared KeyUp handler for the total, per-question mark and question count boxes.
		/// </summary>
		private void txtRandomQuestionMark_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(!TxtValidate(sender ,e))
			{
				MessageBox.Show("该处应输入数字！");
				(sender as TextBox).Text="0";
			}
			else
			{
				// Blank boxes are set to "0" so the parses below never see an empty string.
				if(this.txtRandomQuestionMark.Text.Trim()=="")
				{
					this.txtRandomQuestionMark.Text="0";
				}
				if(this.txtRandomOverallMark.Text.Trim()=="")
				{
					this.txtRandomOverallMark.Text="0";
				}
				if(this.txtRandomQuestionCount.Text.Trim()=="")
				{
			
					this.txtRandomQuestionCount.Text="0";
				}
				// The remaining score is total minus rows already listed minus the pending row,
				// which is mark times count. For example 100 − 40 − 2×10 gives 40. The count goes
				// through int.Parse, which throws on a value such as "2.5".
				this.lbSMark.Text=((Convert.ToDouble(this.txtRandomOverallMark.Text.Trim())-this.GetListViewMark()-double.Parse(this.txtRandomQuestionMark.Text.Trim())*int.Parse(this.txtRandomQuestionCount.Text.Trim()))).ToString();
			}
		}
		//验证文本框事件部分结束
		//获取当前分数
		private double GetListViewMark()
		{
			double MarkTemp=0;
			for(int i=0;i<this.lvRandomParam.Items.Count;i++)
			{	
				// Sub-item 4 holds each row's total mark; an empty list yields 0.
				MarkTemp=MarkTemp+Convert.ToDouble(this.lvRandomParam.Items[i].SubItems[4].Text.Trim());
			}
			return MarkTemp;
		}
		//重新排序
		private void lvRandomParam_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Without a ListViewItemSorter the list view sorts by item text, which is the first
			// column, whichever header is clicked. Each click after the first flips the direction.
			if(this.lvRandomParam.Sorting==SortOrder.None)
			{
				this.lvRandomParam.Sorting=SortOrder.Ascending;
			}
			else if(this.lvRandomParam.Sorting==SortOrder.Ascending)
			{
				this.lvRandomParam.Sorting=SortOrder.Descending;
			}
			else if(this.lvRandomParam.Sorting==SortOrder.Descending)
			{
				this.lvRandomParam.Sorting=SortOrder.Ascending;
			}
		}
		//增加参数
		private void ParamsAdd()
		{
			// Rows are stored as codes first: type is the combo index plus 1 and difficulty is the
			// index itself, so "判断题" and "难" become "3" and "2". RushListViewJust then turns them
			// back into text.
			if(this.txtRandomQuestionCount.Text.Trim()!="0"&this.txtRandomQuestionMark.Text.Trim()!="0")
			{
				string str=this.GetKenStr();
				ListViewItem li=new  ListViewItem();
				li.SubItems[0].Text=(this.cbRandomQuestionType.SelectedIndex+1).ToString().Trim();
				li.SubItems.Add(this.cbRandomQuestionStrait.SelectedIndex.ToString().Trim());
				if(this.cbKens.Text.Trim()=="不指定")
				{
					// With "不指定" chosen, the row records every checked point, joined by "/", such
					// as "Word/Excel".
					li.SubItems.Add(str.Replace(",","/"));
				}
				else
				{
					li.SubItems.Add(this.cbKens.Text.Trim());
				}
				
				li.SubItems.Add(this.txtRandomQuestionCount.Text.Trim());
				// Row total is mark times count, so 2.5 and 4 give "10".
				li.SubItems.Add((double.Parse(this.txtRandomQuestionMark.Text.Trim())*int.Parse(this.txtRandomQuestionCount.Text.Trim())).ToString());
				this.lvRandomParam.Items.Add(li);
				RushListViewJust();
				this.txtRandomQuestionCount.Text="0";
				this.txtRandomQuestionMark.Text="0";
			}
		}
		//删除参数
		private void btnRandomParamDel_Click(object sender, System.EventArgs e)
		{
			// The count is taken first because each RemoveAt shrinks the selection. Removing
			// SelectedIndices[0] that many times clears every selected row.
			int count=this.lvRandomParam.SelectedItems.Count;
			if(this.lvRandomParam.SelectedIndices.Count!=0)
			{
				for(int i=0;i<count;i++)
				{
					this.lvRandomParam.Items.RemoveAt(this.lvRandomParam.SelectedIndices[0]);
				}
			}
			this.lbSMark.Text=((Convert.ToDouble(this.txtRandomOverallMark.Text.Trim())-this.GetListViewMark()-double.Parse(this.txtRandomQuestionMark.Text.Trim())*int.Parse(this.txtRandomQuestionCount.Text.Trim()))).ToString();
			// The strAdmin flag keeps ControlStartChanger from resetting the editor during Exec.
			// After a load, selectlV has checked rbRandomUpdate, so Exec saves the shorter list;
			// the template is then reloaded from storage.
			strAdmin=this.btnRandomParamAdd.Name.Trim();
			this.Exec();
			strAdmin="";
			this.selectlV(ThisSelectID);
		}
		//增加参数
		private void btnRandomParamAdd_Click(object sender, System.EventArgs e)
		{
			if(this.ThisSelectID.Trim()!="")
			{
				//试卷分数判断
				if(double.Parse(this.lbSMark.Text.Trim())>= 0)
				{
					if(this.txtRandomQuestionCount.Text.Trim()=="0"||this.txtRandomQuestionMark.Text.Trim()=="0")
					{
						MessageBox.Show("您未填写题目的数量或分数");
					}
					else if(this.lbQuecount.Text.Trim()!="0")
					{
						this.ParamsAdd();
						strAdmin=this.btnRandomParamAdd.Name.Trim();
						this.Exec();
						strAdmin="";
						this.selectlV(ThisSelectID);

						// Reloads the template list so it shows the saved values.
						this.listViewInite();
					}
					else
					{
						if(MessageBox.Show("题库中没有一道相应的题目，您是否继续添加该参数？","提示",System.Windows.Forms.MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						{
							this.ParamsAdd();
							strAdmin=this.btnRandomParamAdd.Name.Trim();
							this.Exec();
							strAdmin="";
							this.selectlV(ThisSelectID);

							this.listViewInite();
						}
					}
				}
				else
				{
					MessageBox.Show("分数已经不够用！");
				}
			}
			else
			{
				MessageBox.Show("您未选择要添加参数的模板。");
			}
		}

		//当无内容时设置控件为灰色
		private void SetThisPanel()
		{
			// The non-short-circuit | evaluates both tests; either an empty name or a total of "0"
			// disables the editing groups and the save button.
			if(this.txtRandomModeName.Text.Trim()=="" | this.txtRandomOverallMark.Text.Trim()=="0")
			{
				this.gbRandomKen.Enabled=false;
				this.gbQuestionMMc.Enabled=false;
				this.btnRandomExec.Enabled=false;
			}
			else
			{
				this.gbRandomKen.Enabled=true;
				this.gbQuestionMMc.Enabled=true;
				this.btnRandomExec.Enabled=true;
			}
		}
		#region 模式执行部分
		//模式执行部分
		private void Exec()
		{
			if(this.rbRandomCreate.Checked)
			{
				//新建
				this.ToEntity();
				DataSet dsTemp= ExamPageModeLogic.ExamPageModeSelect();
				// Name clash check against MBMC. Single quotes are doubled for the DataTable
				// filter syntax, so the name A'B is matched as 'A''B'.
				if(dsTemp.Tables[0].Select("MBMC='"+this.ExamPageModeE.ModeName.Trim().Replace("'","''")+"'").Length==0 )
				{
					ExamPageModeE.ModeKens=this.GetKenStr();
					ExamPageModeLogic.ExamPageModeAdd(ExamPageModeE);
					this.rbRandomCreate.Checked=true;
				}
				else
				{
					MessageBox.Show("您已经创建过该模板！模板名称冲突");
				}
			}
			else if(this.rbRandomDel.Checked)
			{
				//删除
				if(this.lvPageMode.SelectedItems.Count!=0)
				{
					// Deletion is by ThisSelectID, and the warning uses ExamPageModeE as selectlV
					// left it.
					string str=this.ThisSelectID.Trim();
					//试卷活动判断
					ExamInfoAccessLogic Info=new ExamInfoAccessLogic(ConnectionString);
					// This local ds hides the question-bank field inside the block; it holds
					// active exams, and their MBID column is matched against the template.
					DataSet ds=Info.ExamInfoSelectActive();
					// An empty page count is set to "0" so the comparison below and the message
					// text are consistent.
					if(ExamPageModeE.ModeExamPageCount.Trim()=="")
					{
						ExamPageModeE.ModeExamPageCount="0";
					}
					if(ExamPageModeE.ModeExamPageCount.Trim()!="0" |ds.Tables[0].Select("MBID='"+str+"'").Length !=0)
					{
						if(MessageBox.Show("这个模板已经被应用于其他考试，或已经包含了试卷，您是否继续删除？\n 应用于'"+ds.Tables[0].Select("MBID='"+str+"'").Length+"' 场考试。\n 包含了'"+ExamPageModeE.ModeExamPageCount.Trim()+"'份试卷","警告！",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK)
						{
							ExamPageModeLogic.ExamPageModeDelete(str);
						}
					}	
					else
					{
						ExamPageModeLogic.ExamPageModeDelete(str);
					}
				}
				this.rbRandomDel.Checked=true;
			}
			else if(this.rbRandomUpdate.Checked&&this.ThisSelectID.Trim() !="")
			{
				//修改
				this.ToEntityUpdate();
				ExamPageModeE.ModeKens=this.GetKenStr();
				ExamPageModeLogic.ExamPageModeUpdate(ExamPageModeE);
			}

			// Unless strAdmin is set, this returns the editor to create mode and reloads the
			// template list after every operation.
			this.ControlStartChanger();
		}
		#endregion

		//执行
		private void btnRandomExec_Click(object sender, System.EventArgs e)
		{
			// Uses the same completeness test as SetThisPanel, so a blank name or a total of "0"
			// is refused with a message.
			if(this.txtRandomModeName.Text.Trim()=="" | this.txtRandomOverallMark.Text.Trim()=="0")
			{
				MessageBox.Show("您的模板信息不完整！请填写完整");
			}
			else
			{
				this.Exec();
			}
		}
		//参数代码转为界面显示文字
		private void RushListViewJust()
		{
			// Only columns 0 and 1 are translated, and values that are already text match no
			// branch. Running it twice therefore changes nothing; "3","2" becomes "判断题","难".
			for(int i=0;i<this.lvRandomParam.Items.Count;i++)
			{
				for(int j=0;j<this.lvRandomParam.Columns.Count;j++)
				{
					if(j==0)
					{
						if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="1")
						{
							lvRandomParam.Items[i].SubItems[j].Text="单选题";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="2")
						{
							lvRandomParam.Items[i].SubItems[j].Text="多选题";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="3")
						{
							lvRandomParam.Items[i].SubItems[j].Text="判断题";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="4")
						{
							lvRandomParam.Items[i].SubItems[j].Text="填空题";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="5")
						{
							lvRandomParam.Items[i].SubItems[j].Text="操作题";
						}

					}
					if(j==1)
					{
						if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="2")
						{
							lvRandomParam.Items[i].SubItems[j].Text="难";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="1")
						{
							lvRandomParam.Items[i].SubItems[j].Text="中";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="0")
						{
							lvRandomParam.Items[i].SubItems[j].Text="易";
						}
					}
				}
			}
		}
		//界面显示文字转为参数代码
		private void RushListViewConverse()
		{
			// Inverse of RushListViewJust. The difficulty codes 0, 1 and 2 follow the item order
			// of cbRandomQuestionStrait.
			for(int i=0;i<this.lvRandomParam.Items.Count;i++)
			{
				for(int j=0;j<this.lvRandomParam.Columns.Count;j++)
				{
					if(j==0)
					{
						if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="单选题")
						{
							lvRandomParam.Items[i].SubItems[j].Text="1";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="多选题")
						{
							lvRandomParam.Items[i].SubItems[j].Text="2";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="判断题")
						{
							lvRandomParam.Items[i].SubItems[j].Text="3";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="填空题")
						{
							lvRandomParam.Items[i].SubItems[j].Text="4";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="操作题")
						{
							lvRandomParam.Items[i].SubItems[j].Text="5";
						}

					}
					if(j==1)
					{
						if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="难")
						{
							lvRandomParam.Items[i].SubItems[j].Text="2";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="中")
						{
							lvRandomParam.Items[i].SubItems[j].Text="1";
						}
						else if(lvRandomParam.Items[i].SubItems[j].Text.Trim()=="易")
						{
							lvRandomParam.Items[i].SubItems[j].Text="0";
						}
					}
				}
			}
		}

		private void ToEntity()
		{
			ExamPageModeE=new ExamPageModeEntity();
			ExamPageModeE.ModeName=this.txtRandomModeName.Text.Trim();
			// The mode type is always "0" here.
			ExamPageModeE.ModeType="0";
			ExamPageModeE.PageMark=this.txtRandomOverallMark.Text.Trim();
			// Maps the chosen bank name to its DM. If no ds row has that name, [0] throws.
			ExamPageModeE.QuestionGroupID=ds.Tables[0].Select("MC='"+this.cbRandomQuestionGroup.SelectedItem+"'")[0]["DM"].ToString().Trim();
			// The rows must hold codes while they are copied into the entity. RushListViewJust at
			// the end restores the labels shown to the user.
			this.RushListViewConverse();
			for(int i=0;i<this. lvRandomParam.Items.Count;i++)
			{
				ExamPageModeParamEntity ee=new ExamPageModeParamEntity();
				ee.QuestionType=this.lvRandomParam.Items[i].SubItems[0].Text.Trim();
				ee.StraitGrade=this.lvRandomParam.Items[i].SubItems[1].Text.Trim();
				ee.Ken=this.lvRandomParam.Items[i].SubItems[2].Text.Trim();
				ee.QuestionCount=this.lvRandomParam.Items[i].SubItems[3].Text.Trim();
				ee.QuestionMark=this.lvRandomParam.Items[i].SubItems[4].Text.Trim();
				ExamPageModeE.PageParams.Add(ee);
			}
			this.RushListViewJust();
		}
		private void ToEntityUpdate()
		{
			ExamPageModeE=new ExamPageModeEntity();
			// Same as ToEntity, plus the ModeID of the loaded template, which the update call uses
			// to find the stored record.
			ExamPageModeE.ModeID=this.ThisSelectID.Trim();
			ExamPageModeE.ModeName=this.txtRandomModeName.Text.Trim();
			ExamPageModeE.ModeType="0";
			ExamPageModeE.PageMark=this.txtRandomOverallMark.Text.Trim();

			ExamPageModeE.QuestionGroupID=ds.Tables[0].Select("MC='"+this.cbRandomQuestionGroup.SelectedItem+"'")[0]["DM"].ToString().Trim();
			this.RushListViewConverse();
			for(int i=0;i<this. lvRandomParam.Items.Count;i++)
			{
				ExamPageModeParamEntity ee=new ExamPageModeParamEntity();
				ee.QuestionType=this.lvRandomParam.Items[i].SubItems[0].Text.Trim();
				ee.StraitGrade=this.lvRandomParam.Items[i].SubItems[1].Text.Trim();
				ee.Ken=this.lvRandomParam.Items[i].SubItems[2].Text.Trim();
				ee.QuestionCount=this.lvRandomParam.Items[i].SubItems[3].Text.Trim();
				ee.QuestionMark=this.lvRandomParam.Items[i].SubItems[4].Text.Trim();
				ExamPageModeE.PageParams.Add(ee);
			}
			this.RushListViewJust();
		}
		public void select() 
		{  
			// Each step advances the bar by 1, so MaxValue steps fill it from 0.
			sunProgressBar1.Step=1;
			bool a = false;
			for(int i=0;i<sunProgressBar1.MaxValue;i++)
			{
				if(th!=null)
				{
					// The bar is stepped on its owning thread through Invoke. If the handle is
					// gone, InvalidOperationException ends the loop.
					try{sunProgressBar1.Invoke(new MethodInvoker(sunProgressBar1.PerformStep));}
					catch(InvalidOperationException){break;}
					// th is the thread running this method, so the join waits up to se
					// milliseconds per step: 100 steps of 100 ms is about ten seconds.
					th.Join(this.se);
				}
				else
				{
					a=true;
				}
			}
			// a stays false while th is set, and in that case the thread ends itself through
			// Abort.
			if(!a)
			{
				th.Abort();
			}
		}
		/// <summary>
		/// Per-step delay in milliseconds for select; ssee sets it to 100.
		/// </summary>
		private int se=0;
		public void ssee()
		{
			// The template is loaded on the window's thread; th1 hands it over and ends.
			if(this.InvokeRequired)
			{
				try{this.Invoke(new System.Threading.ThreadStart(ssee));}
				catch(InvalidOperationException){}
				return;
			}
			// The form is disabled and the progress panel shown while selectlV loads the template
			// on this thread. After the load the bar is filled, the panel hidden and both threads
			// ended.
			if(this.lvPageMode.SelectedIndices.Count!=0)
			{
				lock(this.lvPageMode.SelectedItems[0])
				{
					lock(this)
					{
                        
                        
                        
						this.Enabled=false;
						plpg.Visible=true;
						sunProgressBar1.Value=0;
						se=100;
						th= new System.Threading.Thread(new System.Threading.ThreadStart(select));
						th.Start();
						
						// ThisSelectID must be set before selectlV, because the later add, delete
						// and update paths read it.
						ThisSelectID=   this.lvPageMode.SelectedItems[0].SubItems[1].Text.Trim();
						selectlV(this.lvPageMode.SelectedItems[0].SubItems[1].Text.Trim());
						this.SetThisPanel();
						sunProgressBar1.Value=sunProgressBar1.MaxValue;
						this.Enabled=true;
                        
						plpg.Visible=false;
						if(th.ThreadState==System.Threading.ThreadState.Running)
						{
							th.Abort();
						}
						th1.Abort();
                        
                        
					}
				}
                
			}
			else
			{
				// With no selection the editor goes back to a blank create state.
				lock(this)
				{
					this.ControlStartChangera();
					th1.Abort();
				}
                
			}
		}
		private void lvPageMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Selection handling starts on its own thread through ssee, which hands the loading to
			// the window's thread, so a progress panel can show during loading.
			th1= new System.Threading.Thread(new System.Threading.ThreadStart(ssee));
			th1.Start();
		}
		//选定的模板中数据
		private void selectlV(string ID)
		{
			string Id=ID;
			// The entity comes from the logic layer, and the controls are filled in the order
			// below.
			ExamPageModeEntity ee= ExamPageModeLogic.GetExamPageMode(Id.Trim(),false);
			this.txtRandomModeName.Text=ee.ModeName.Trim();
			// Maps the stored DM back to its bank name. This raises GetQueCount, and [0] throws if
			// the bank is no longer in ds.
			this.cbRandomQuestionGroup.SelectedItem=this.ds.Tables[0].Select("DM='"+ee.QuestionGroupID+"'")[0]["MC"].ToString().Trim();
			// The total must be set before listViewRandomIni, which subtracts the row marks from
			// this box.
			this.txtRandomOverallMark.Text=ee.PageMark.Trim();
			this.lbRandomPageCount.Text=ee.ModeExamPageCount.Trim();
			string str=ee.ModeKens.Trim();
			// Checking the boxes raises ckWord_CheckedChanged, which rebuilds cbKens.
			this.KenToCheckBox(str);
			string[] b;
			string str1="";
			string sKen = ExamPageModeLogic.GetModeStraitGrade(Id);
			// Difficulty codes arrive comma-separated. For example "0,2" gives " 容易    困难  ", and
			// the Substring drops its last character; an empty result becomes "无," and shows as
			// "无".
			b=sKen.Split(',');
			for(int i=0;i<b.Length;i++)
			{
				if(b[i]=="0")
					str1=str1+" 容易  ";
				else if(b[i]=="1")
					str1=str1+"  中等  ";
				else if(b[i]=="2")
					str1=str1+"  困难  ";
			}
			if(str1.Trim() == "")
			{
				str1 = "无,";
			}
			this.lbStraitGrade.Text=str1.Substring(0,str1.Length-1);
			this.listViewRandomIni(ee);
			// Putting the editor in update mode is what makes later Exec calls save to this
			// template.
			this.rbRandomUpdate.Checked=true;
			// Kept so the delete branch of Exec can read the loaded template's page count.
			ExamPageModeE=ee;
		}
		//恢复知识点模式
		private void KenToCheckBox(string Kens)
		{
			for(int i=0;i<this.gbRandomKen.Controls.Count;i++)
			{
				(this.gbRandomKen.Controls[i] as CheckBox).Checked=false;
			}
			string str= Kens;
			string[] b;
			// Tokens are trimmed and matched against the checkbox texts; unknown tokens are
			// ignored, and an empty string checks nothing.
			b=str.Split(',');
			for(int i=0;i<b.Length;i++)
			{
				if(b[i].Trim()=="Windows")
				{
					this.ckWindows.Checked=true;
				}
				if(b[i].Trim()=="Word")
				{
					this.ckWord.Checked=true;
				}
				if(b[i].Trim()=="Excel")
				{
					this.ckExcel.Checked=true;
				}
				if(b[i].Trim()=="Access")
				{
					this.ckAccess.Checked=true;
				}
				if(b[i].Trim()=="PowerPoint")
				{
					this.ckPowerPoint.Checked=true;
				}
				if(b[i].Trim()=="Internet")
				{
					this.ckInternet.Checked=true;
				}
				if(b[i].Trim()=="基础试题")
				{
					this.ckbese.Checked = true;
				}
			}
		}
		//将知识点集合转为带逗号的集合
		public static string GetKenStringToLabel(string[] sKen)
		{
			// Joins the array with commas, turning "/" inside an element into ",". The second pass
			// drops repeats and leaves a trailing comma.
			string Kstr="";
			for(int i=0;i<sKen.Length;i++)
			{
				if(sKen[i].IndexOf("/")!=-1)
				{
					if(i!=sKen.Length-1)
						Kstr=Kstr+sKen[i].Replace("/",",")+",";
					else
						Kstr=Kstr+sKen[i].Replace("/",",");
				}
				else
				{
					if(i!=sKen.Length-1)
						Kstr=Kstr+sKen[i]+",";
					else
						Kstr=Kstr+sKen[i];
				}
			}
			string[] strTemp;
			strTemp=Kstr.Split(',');
			Kstr="";
			// Worked case: ["Word/Excel","Word"] flattens to "Word,Excel,Word", and the dedup pass
			// yields "Word,Excel,". An empty array yields ",".
			for(int j=0;j<strTemp.Length;j++)
			{
				bool isTrue=false;
				if(j==0)
				{
					Kstr=Kstr+strTemp[j]+",";
				}
				for(int k=0;k<Kstr.Split(',').Length;k++)
				{
					if(strTemp[j].Trim()==Kstr.Split(',')[k].Trim())
					{
						isTrue=true;
						break;
					}
				}
				if(!isTrue)
				{
					Kstr=Kstr+strTemp[j].Trim()+",";
				}
        
			}
			return Kstr;
		}
		//从实体恢复模式
		private void listViewRandomIni(ExamPageModeEntity ee)
		{
			// Rows are loaded as stored codes while Marka sums their marks. lbSMark is then total
			// minus that sum, so 100 with rows of 30 and 20 shows 50.
			this.Marka=0;
			this.lvRandomParam.Items.Clear();
			for(int i=0;i<ee.PageParams.Count;i++)
			{
				ListViewItem li=new ListViewItem();
				li.SubItems[0].Text= ee.PageParams[i].QuestionType.Trim();
				li.SubItems.Add(ee.PageParams[i].StraitGrade.Trim());
				li.SubItems.Add(ee.PageParams[i].Ken.Trim());
				li.SubItems.Add(ee.PageParams[i].QuestionCount.Trim());
				li.SubItems.Add(ee.PageParams[i].QuestionMark.Trim());
				this.Marka=this.Marka+double.Parse(ee.PageParams[i].QuestionMark.Trim());
				lvRandomParam.Items.Add(li);
			}
			this.lbSMark.Text=((double.Parse(this.txtRandomOverallMark.Text.Trim())-this.Marka).ToString());
			this.RushListViewJust();
            
		}
		private double Marka=0;
		//修改模板名称
		private void lvPageMode_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// e.Label is null when the edit is cancelled, and the name box then keeps its text.
			// Exec runs in the current mode, so with a template loaded the new name is saved as an
			// update.
			if(e.Label!=null)
			{
				this.txtRandomModeName.Text=e.Label.Trim();
			}
			this.Exec();

		}
		/// <summary>
		/// Set to "btnRandomParamAdd" around Exec by the parameter add and delete handlers; see
		/// ControlStartChanger.
		/// </summary>
		private string strAdmin="";
		//选择新增模板
		private void rbRandomCreate_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged also fires when the button is unchecked; the reset runs only when it
			// becomes checked.
			if(rbRandomCreate.Checked)
			{
				ControlStartChangera();
			}
		}
		//根据此模板进行组卷
		private void btnConstitutesExamPage_Click(object sender, System.EventArgs e)
		{
			// Opens the paper-building window for the template whose name is in the name box.
			ConstitutesExamPagePoint testconstitutesexampage=new ConstitutesExamPagePoint(this.txtRandomModeName.Text.Trim());
			testconstitutesexampage.Show();
		}
		private void ckKen_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Running worker threads are aborted and cleared before the form is disposed.
			// btnCancel is also the form's CancelButton, so Esc triggers the same handler.
			if(th!=null)
			{
				if(th.ThreadState==System.Threading.ThreadState.Running)
				{
					th.Abort();
				}
				th=null;
			}
			if(th1!=null)
			{
				if(th1.ThreadState==System.Threading.ThreadState.Running)
				{
					th1.Abort();
				}
				th1=null;
			}
			base.Dispose();
		}
		private void ckWord_CheckedChanged(object sender, System.EventArgs e)
		{
			// Wired to six of the knowledge-point boxes, all except ckbese. The list is "不指定"
			// followed by each checked name; with none checked the split of "" adds one empty
			// item.
			cbKens.Items.Clear();
			cbKens.Items.Add("不指定");
			for(int i=0;i<GetKenStr().Split(',').Length;i++)
			{
				cbKens.Items.Add(GetKenStr().Split(',')[i]);
			}
			// Selecting index 0 raises cbKens_SelectedIndexChanged and so recounts the questions.
			cbKens.SelectedIndex=0;
		}

		private void cbRandomQuestionGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetQueCount();
		}
		//获取用户选择的试题数量
		private void GetQueCount()
		{
			if(cbRandomQuestionGroup.SelectedItem!=null)
			{
				//获取试题数量
				dsQue = QuestionGroupAccess.QuestionSelect(ds.Tables[0].Select("MC='"+(cbRandomQuestionGroup.SelectedItem as string).Trim()+"'")[0]["DM"].ToString().Trim(),ConnectionString.Trim());
				DataTable dtTemp=dsQue.Tables[0].Clone();
				string strCondition="";
				string strKen="";
				string strType="";
				// The TX code is the type index plus 1 and NYD is the difficulty index, matching
				// the codes ParamsAdd stores.
				if(cbRandomQuestionType.SelectedIndex==0)
					strType="TX='1'";
				else if(cbRandomQuestionType.SelectedIndex==1)
					strType="TX='2'";
				else if(cbRandomQuestionType.SelectedIndex==2)
					strType="TX='3'";
				else if(cbRandomQuestionType.SelectedIndex==3)
					strType="TX='4'";
				else if(cbRandomQuestionType.SelectedIndex==4)
					strType="TX='5'";
				if(cbRandomQuestionStrait.SelectedIndex==2)
					strType=strType+" and NYD='2'";
				else if(cbRandomQuestionStrait.SelectedIndex==1)
					strType=strType+" and NYD='1'";
				else if(cbRandomQuestionStrait.SelectedIndex==0)
					strType=strType+" and NYD='0'";
				// With "不指定" every checked point is OR-ed. For example 判断题, 中 with Word and Excel
				// checked gives "((ZSD='2' or ZSD='3') and TX='3' and NYD='1')".
				if(cbKens.SelectedIndex==0)
				{
					string[] strTemp=GetKenStr().Split(',');
					for(int i=0;i<strTemp.Length;i++)
					{
						if(i==0)
						{
							if(strTemp[i].ToString()=="Windows")
								strKen=strKen+"ZSD='1'";
							else if(strTemp[i].ToString()=="Word")
								strKen=strKen+"ZSD='2'";
							else if(strTemp[i].ToString()=="Excel")
								strKen=strKen+"ZSD='3'";
							else if(strTemp[i].ToString()=="PowerPoint")
								strKen=strKen+"ZSD='4'";
							else if(strTemp[i].ToString()=="Access")
								strKen=strKen+"ZSD='5'";
							else if(strTemp[i].ToString()=="Internet")
								strKen=strKen+"ZSD='6'";
							else if(strTemp[i].ToString()=="基础试题")
								strKen=strKen+"ZSD='0'";
						}
						else
						{
							if(strTemp[i].ToString()=="Windows")
								strKen=strKen+" or ZSD='1'";
							else if(strTemp[i].ToString()=="Word")
								strKen=strKen+" or ZSD='2'";
							else if(strTemp[i].ToString()=="Excel")
								strKen=strKen+" or ZSD='3'";
							else if(strTemp[i].ToString()=="PowerPoint")
								strKen=strKen+" or ZSD='4'";
							else if(strTemp[i].ToString()=="Access")
								strKen=strKen+" or ZSD='5'";
							else if(strTemp[i].ToString()=="Internet")
								strKen=strKen+" or ZSD='6'";
							else if(strTemp[i].ToString()=="基础试题")
								strKen=strKen+" or ZSD='0'";
						}
					}
					// With no box checked strKen is empty, and the resulting filter "(() and …)"
					// makes Select throw.
					strCondition="(("+strKen+") and "+strType+")";
				}
				else
				{
					// A specific point adds a single ZSD term to the type and difficulty filter.
					if(cbKens.SelectedIndex!=-1)
					if(cbKens.SelectedItem .ToString()=="Windows")
						strType=strType+" and ZSD='1'";
					else if(cbKens.SelectedItem .ToString()=="Word")
						strType=strType+" and ZSD='2'";
					else if(cbKens.SelectedItem .ToString()=="Excel")
						strType=strType+" and ZSD='3'";
					else if(cbKens.SelectedItem .ToString()=="PowerPoint")
						strType=strType+" and ZSD='4'";
					else if(cbKens.SelectedItem .ToString()=="Access")
						strType=strType+" and ZSD='5'";
					else if(cbKens.SelectedItem .ToString()=="Internet")
						strType=strType+" and ZSD='6'";
					else if(cbKens.SelectedItem .ToString()=="基础试题")
						strType=strType+" and ZSD='0'";
					strCondition=strType;
				}
					
				try
				{
					// Any filter or data error is swallowed, and lbQuecount keeps its previous
					// value.
					int Count=dsQue.Tables[0].Select(strCondition).Length;
					lbQuecount.Text=Count.ToString();
				}
				catch{}
			}
		}

		private void cbRandomQuestionType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetQueCount();
		}

		private void cbKens_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetQueCount();
		}

		private void cbRandomQuestionStrait_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetQueCount();
			
		}
		//名称更改
		private void txtRandomModeName_TextChanged(object sender, System.EventArgs e)
		{
			// Also wired to the total-score box, so both fields control whether editing is
			// enabled.
			SetThisPanel();
		}
		//切换参数显示
		private void lvRandomParam_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvRandomParam.SelectedItems .Count!=0)
			{
				// Rows show labels after RushListViewJust, so IndexOf finds the matching combo
				// item. Each assignment raises GetQueCount, and a label with no match sets the
				// index to -1.
				cbRandomQuestionType.SelectedIndex=this.cbRandomQuestionType.Items.IndexOf(lvRandomParam.SelectedItems [0].SubItems[0].Text.Trim());
				cbRandomQuestionStrait.SelectedIndex=this.cbRandomQuestionStrait.Items.IndexOf(lvRandomParam.SelectedItems [0].SubItems[1].Text.Trim());
			}
		}
	}
}
