/*
 * A question-bank browser form lists the questions of one type in the shared list qgSingle, shows
 * the selected question read-only, filters the list by difficulty and topic, and adds the selected
 * question to the exam page held by edp. The constructors store the group code and the page ID.
 * QuestionAdmin_Load then sets up the single-choice columns and loads the list and the full data
 * set dsQuesionGG. Each tab change records the tab name in tp, reloads the list for that type and
 * moves the shared list, operation box, topic box, difficulty box and search panel onto the new
 * tab. A list selection fills the detail fields through SelecedIndexChanged and ReadQuestion.
 * btnExec_Click either runs Exec, which appends the question to edp's page, inserts one KS_SJXQ
 * row and closes this form, or shows the search panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Data;
using System.Drawing.Text;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess;

namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// 题库管理
	/// </summary>
	public class QuestionAdminEdit : System.Windows.Forms.Form
	{
		//用来表明当前目前题库是那种试卷（其实这是题目的ID）
		public static string questionGroup = "";

		/// <summary>
		/// 试卷的ID号
		/// </summary>
		string pageID;
	
		/// <summary>
		/// Holds five tab pages, one per question type. Its SelectedIndexChanged handler rebuilds
		/// the list columns and rows for the newly selected type.
		/// </summary>
		private System.Windows.Forms.TabControl tbQuestion;

		private System.Windows.Forms.TabPage tplSingle;
		private System.Windows.Forms.TabPage tplMany;
		private System.Windows.Forms.TabPage tplJudge;
		private System.Windows.Forms.TabPage tplCalking;
		private System.Windows.Forms.TabPage tplManipulation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rbEasy;
		private System.Windows.Forms.RadioButton rbMiddling;
		private System.Windows.Forms.RadioButton rbCramped;
		private System.Windows.Forms.TextBox txtPr2;
		private System.Windows.Forms.TextBox txtSingle;
		private System.Windows.Forms.TextBox txtPr3;
		private System.Windows.Forms.TextBox txtPr4;
		private System.Windows.Forms.TextBox txtPr1;
		private System.Windows.Forms.RadioButton rbInternet;
		private System.Windows.Forms.RadioButton rbAccess;
		private System.Windows.Forms.RadioButton rbExcel;
		private System.Windows.Forms.RadioButton rbPowerpoint;
		private System.Windows.Forms.RadioButton rbWord;
		private System.Windows.Forms.RadioButton rbWindows;
		private System.Windows.Forms.RadioButton rbAll;
		private System.Windows.Forms.RadioButton rbAdd;
		private System.Windows.Forms.Button btnExec;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ComboBox cbSolution;
		private System.Windows.Forms.RadioButton rbSelect;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox groupBox12;

		private System.Windows.Forms.GroupBox gbKen;
		private System.Windows.Forms.GroupBox gbOperation;
		private System.Windows.Forms.GroupBox gbStraitGrade;
		private System.Windows.Forms.GroupBox gbQuestionInfoSingle;
		private System.Windows.Forms.GroupBox gbQuestionInfoMany;
		private System.Windows.Forms.GroupBox gbQuestionInfoJudge;
		private System.Windows.Forms.GroupBox gbQuestionInfoCalking;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtImage;
		private System.Windows.Forms.RadioButton rbBase;
		private System.Windows.Forms.TextBox txtImageMany;
		private System.Windows.Forms.TextBox txtMany;
		private System.Windows.Forms.CheckBox cbSolution4;
		private System.Windows.Forms.CheckBox cbSolution3;
		private System.Windows.Forms.CheckBox cbSolution2;
		private System.Windows.Forms.CheckBox cbSolution1;
		private System.Windows.Forms.TextBox txtImageJudge;
		private System.Windows.Forms.ComboBox cbSolutionJudge;
		private System.Windows.Forms.TextBox txtJudge;
		private System.Windows.Forms.TextBox txtImageCalking;
		private System.Windows.Forms.TextBox txtCalking;
		private System.Windows.Forms.TextBox txtPr2Many;
		private System.Windows.Forms.TextBox txtPr1Many;
		private System.Windows.Forms.TextBox txtPr3Many;
		private System.Windows.Forms.TextBox txtPr4Many;
		private System.Windows.Forms.TextBox txtSolutionCalking2;
		private System.Windows.Forms.TextBox txtSolutionCalking3;
		private System.Windows.Forms.TextBox txtSolutionCalking4;
		private System.Windows.Forms.TextBox txtSolutionCalking1;
		private System.Windows.Forms.Label C;
		private System.Windows.Forms.Label B;
		private System.Windows.Forms.Label D;
		private System.Windows.Forms.Label A;
		private System.Windows.Forms.OpenFileDialog OpenBrowse;
		private System.Windows.Forms.ContextMenu Copy;
		private System.Windows.Forms.Label lbptmode;
		private System.Windows.Forms.Label lbSelectmode;
		private System.Windows.Forms.Label lbMode;
		private System.Windows.Forms.RichTextBox rtxtManipulation;
		private System.Windows.Forms.GroupBox gbQuestionInfoManipulation;
		/// <summary>
		/// Replaced by qgSingle.GetSelectQuestionIDGroup on every selection change in the list.
		/// </summary>
		private string[] SelectQuestionsIDGroup;

		/// <summary>
		/// Built only in the operation-question tab branch. SelecedIndexChanged passes it to
		/// GetChildRows to fetch the steps of the selected question.
		/// </summary>
		public System.Data.DataRelation dre;
		private System.Windows.Forms.CheckBox ckManyS;
        /// <summary>
        /// Loaded once in QuestionAdmin_Load. Exec looks up question fields in Tables[0] and step
        /// texts in Tables[1].
        /// </summary>
        public System.Data.DataSet dsQuesionGG;
        /// <summary>
        /// The single list control for all five tabs. Tab changes move it into the active page
        /// instead of creating a new list.
        /// </summary>
        public QuestionGroupAccess qgSingle;
        private Label lbManyQuestionID;
        private Label lbManpulaionQuesitonID;
        private Label lbJudgeQuestionID;
        private Label lbCalkingQuestionID;
        private Label lbSingleQuesiotnID;
        private Panel plInfo;
        private TextBox txtQuestionSelectID;
        private RadioButton rbQuestionSelectName;
        private TextBox txtQuestionSelectName;
        private RadioButton rbQuestionSelectID;
        private GroupBox gbQuestionSelect;
        /// <summary>
        /// Assigned only when the operation tab is selected. Until then the operation branch of
        /// SelecedIndexChanged has no data to read.
        /// </summary>
        public DataSet dsss;

		public QuestionAdminEdit(string QuestionGroupID)
		{
			// Sets the shared connection string before the controls, including the list, are
			// built.
			Access.strConnn = LocalDb.strConn;
			// The field is static, so every open instance of this form shares it, and the last
			// constructor call decides its value.
			questionGroup = QuestionGroupID;
			InitializeComponent();
		}
        private Button btnClosepan;
        private Panel panel2;
        /// <summary>
        /// The exam page editor that receives added questions. Load and Exec both dereference it,
        /// so the caller must assign it before the form is shown.
        /// </summary>
        public EditExamPage edp;

		/// <summary>
		/// pageID is set only by this overload and becomes the SJH value in AddQuestion. The other
		/// overload leaves it null, which SqlText turns into an empty string.
		/// </summary>
		public QuestionAdminEdit(string QuestionGroupID,string PageID)
		{
			Access.strConnn = LocalDb.strConn;
			questionGroup=QuestionGroupID;
			pageID=PageID;
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// ReleaseCapture and SendMessage are used together only in formMove_changeSize.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);
        /// <summary>
        /// Creates and lays out every control. The shared group boxes start inside the
        /// single-choice tab, which matches the first tab at load. The "SYS" group ID set on
        /// qgSingle here is replaced in QuestionAdmin_Load.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuestionAdminEdit));
            this.tbQuestion = new System.Windows.Forms.TabControl();
            this.tplSingle = new System.Windows.Forms.TabPage();
            this.qgSingle = new Sun.WebExam.BusinessLogic.QuestionGroupAdmin.QuestionGroupAccess();
            this.gbOperation = new System.Windows.Forms.GroupBox();
            this.rbSelect = new System.Windows.Forms.RadioButton();
            this.btnBack = new System.Windows.Forms.Button();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.btnExec = new System.Windows.Forms.Button();
            this.gbQuestionInfoSingle = new System.Windows.Forms.GroupBox();
            this.gbKen = new System.Windows.Forms.GroupBox();
            this.lbSelectmode = new System.Windows.Forms.Label();
            this.lbptmode = new System.Windows.Forms.Label();
            this.rbBase = new System.Windows.Forms.RadioButton();
            this.rbInternet = new System.Windows.Forms.RadioButton();
            this.rbAccess = new System.Windows.Forms.RadioButton();
            this.rbExcel = new System.Windows.Forms.RadioButton();
            this.rbPowerpoint = new System.Windows.Forms.RadioButton();
            this.rbWord = new System.Windows.Forms.RadioButton();
            this.rbWindows = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.lbMode = new System.Windows.Forms.Label();
            this.txtImage = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.cbSolution = new System.Windows.Forms.ComboBox();
            this.gbStraitGrade = new System.Windows.Forms.GroupBox();
            this.rbEasy = new System.Windows.Forms.RadioButton();
            this.rbMiddling = new System.Windows.Forms.RadioButton();
            this.rbCramped = new System.Windows.Forms.RadioButton();
            this.txtPr2 = new System.Windows.Forms.TextBox();
            this.txtSingle = new System.Windows.Forms.TextBox();
            this.C = new System.Windows.Forms.Label();
            this.B = new System.Windows.Forms.Label();
            this.D = new System.Windows.Forms.Label();
            this.A = new System.Windows.Forms.Label();
            this.txtPr3 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPr4 = new System.Windows.Forms.TextBox();
            this.txtPr1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbSingleQuesiotnID = new System.Windows.Forms.Label();
            this.plInfo = new System.Windows.Forms.Panel();
            this.btnClosepan = new System.Windows.Forms.Button();
            this.gbQuestionSelect = new System.Windows.Forms.GroupBox();
            this.txtQuestionSelectID = new System.Windows.Forms.TextBox();
            this.rbQuestionSelectName = new System.Windows.Forms.RadioButton();
            this.txtQuestionSelectName = new System.Windows.Forms.TextBox();
            this.rbQuestionSelectID = new System.Windows.Forms.RadioButton();
            this.tplMany = new System.Windows.Forms.TabPage();
            this.lbManyQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoMany = new System.Windows.Forms.GroupBox();
            this.txtImageMany = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.cbSolution4 = new System.Windows.Forms.CheckBox();
            this.cbSolution3 = new System.Windows.Forms.CheckBox();
            this.cbSolution2 = new System.Windows.Forms.CheckBox();
            this.cbSolution1 = new System.Windows.Forms.CheckBox();
            this.txtPr2Many = new System.Windows.Forms.TextBox();
            this.txtMany = new System.Windows.Forms.TextBox();
            this.txtPr3Many = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtPr4Many = new System.Windows.Forms.TextBox();
            this.txtPr1Many = new System.Windows.Forms.TextBox();
            this.tplJudge = new System.Windows.Forms.TabPage();
            this.lbJudgeQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoJudge = new System.Windows.Forms.GroupBox();
            this.txtImageJudge = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.cbSolutionJudge = new System.Windows.Forms.ComboBox();
            this.txtJudge = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tplCalking = new System.Windows.Forms.TabPage();
            this.lbCalkingQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoCalking = new System.Windows.Forms.GroupBox();
            this.ckManyS = new System.Windows.Forms.CheckBox();
            this.txtImageCalking = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSolutionCalking2 = new System.Windows.Forms.TextBox();
            this.txtCalking = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtSolutionCalking3 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSolutionCalking4 = new System.Windows.Forms.TextBox();
            this.txtSolutionCalking1 = new System.Windows.Forms.TextBox();
            this.tplManipulation = new System.Windows.Forms.TabPage();
            this.lbManpulaionQuesitonID = new System.Windows.Forms.Label();
            this.gbQuestionInfoManipulation = new System.Windows.Forms.GroupBox();
            this.rtxtManipulation = new System.Windows.Forms.RichTextBox();
            this.OpenBrowse = new System.Windows.Forms.OpenFileDialog();
            this.Copy = new System.Windows.Forms.ContextMenu();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbQuestion.SuspendLayout();
            this.tplSingle.SuspendLayout();
            this.gbOperation.SuspendLayout();
            this.gbQuestionInfoSingle.SuspendLayout();
            this.gbKen.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.gbStraitGrade.SuspendLayout();
            this.plInfo.SuspendLayout();
            this.gbQuestionSelect.SuspendLayout();
            this.tplMany.SuspendLayout();
            this.gbQuestionInfoMany.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tplJudge.SuspendLayout();
            this.gbQuestionInfoJudge.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tplCalking.SuspendLayout();
            this.gbQuestionInfoCalking.SuspendLayout();
            this.tplManipulation.SuspendLayout();
            this.gbQuestionInfoManipulation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbQuestion
            // 
            this.tbQuestion.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            this.tbQuestion.Controls.Add(this.tplSingle);
            this.tbQuestion.Controls.Add(this.tplMany);
            this.tbQuestion.Controls.Add(this.tplJudge);
            this.tbQuestion.Controls.Add(this.tplCalking);
            this.tbQuestion.Controls.Add(this.tplManipulation);
            this.tbQuestion.Location = new System.Drawing.Point(8, 48);
            this.tbQuestion.Multiline = true;
            this.tbQuestion.Name = "tbQuestion";
            this.tbQuestion.SelectedIndex = 0;
            this.tbQuestion.Size = new System.Drawing.Size(728, 584);
            this.tbQuestion.TabIndex = 6;
            this.tbQuestion.SelectedIndexChanged += new System.EventHandler(this.tbQuestion_SelectedIndexChanged);
            // 
            // tplSingle
            // 
            this.tplSingle.BackColor = System.Drawing.Color.White;
            this.tplSingle.Controls.Add(this.qgSingle);
            this.tplSingle.Controls.Add(this.gbOperation);
            this.tplSingle.Controls.Add(this.gbQuestionInfoSingle);
            this.tplSingle.Controls.Add(this.lbSingleQuesiotnID);
            this.tplSingle.Controls.Add(this.plInfo);
            this.tplSingle.Location = new System.Drawing.Point(4, 21);
            this.tplSingle.Name = "tplSingle";
            this.tplSingle.Size = new System.Drawing.Size(720, 559);
            this.tplSingle.TabIndex = 0;
            this.tplSingle.Text = "    单    选    题    ";
            // 
            // qgSingle
            // 
            this.qgSingle.QuestionGroupID = "SYS";
            this.qgSingle.selectQuestionID = null;
            this.qgSingle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.qgSingle.FullRowSelect = true;
            this.qgSingle.GridLines = true;
            this.qgSingle.Location = new System.Drawing.Point(8, 8);
            this.qgSingle.Name = "qgSingle";
            this.qgSingle.Size = new System.Drawing.Size(680, 232);
            this.qgSingle.TabIndex = 25;
            this.qgSingle.View = System.Windows.Forms.View.Details;
            this.qgSingle.SelectedIndexChanged += new System.EventHandler(this.qgSingle_SelectedIndexChanged);
            this.qgSingle.MouseEnter += new System.EventHandler(this.qgSingle_MouseEnter);
            // 
            // gbOperation
            // 
            this.gbOperation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            this.gbOperation.Controls.Add(this.rbSelect);
            this.gbOperation.Controls.Add(this.btnBack);
            this.gbOperation.Controls.Add(this.rbAdd);
            this.gbOperation.Controls.Add(this.btnExec);
            this.gbOperation.Location = new System.Drawing.Point(568, 256);
            this.gbOperation.Name = "gbOperation";
            this.gbOperation.Size = new System.Drawing.Size(136, 301);
            this.gbOperation.TabIndex = 9;
            this.gbOperation.TabStop = false;
            this.gbOperation.Text = "您的操作";
            // 
            // rbSelect
            // 
            this.rbSelect.Checked = true;
            this.rbSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSelect.Location = new System.Drawing.Point(20, 136);
            this.rbSelect.Name = "rbSelect";
            this.rbSelect.Size = new System.Drawing.Size(96, 24);
            this.rbSelect.TabIndex = 11;
            this.rbSelect.TabStop = true;
            this.rbSelect.Text = "题库高级搜索";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBack.Location = new System.Drawing.Point(24, 236);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(96, 32);
            this.btnBack.TabIndex = 10;
            this.btnBack.Text = "退出题库";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // rbAdd
            // 
            this.rbAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbAdd.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbAdd.Location = new System.Drawing.Point(20, 52);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(92, 36);
            this.rbAdd.TabIndex = 7;
            this.rbAdd.Text = "添加到当前打开的试卷";
            // 
            // btnExec
            // 
            this.btnExec.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.btnExec.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExec.Location = new System.Drawing.Point(24, 180);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new System.Drawing.Size(96, 32);
            this.btnExec.TabIndex = 1;
            this.btnExec.Text = "执行操作";
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            // 
            // gbQuestionInfoSingle
            // 
            this.gbQuestionInfoSingle.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbQuestionInfoSingle.Controls.Add(this.gbKen);
            this.gbQuestionInfoSingle.Controls.Add(this.txtImage);
            this.gbQuestionInfoSingle.Controls.Add(this.groupBox10);
            this.gbQuestionInfoSingle.Controls.Add(this.gbStraitGrade);
            this.gbQuestionInfoSingle.Controls.Add(this.txtPr2);
            this.gbQuestionInfoSingle.Controls.Add(this.txtSingle);
            this.gbQuestionInfoSingle.Controls.Add(this.C);
            this.gbQuestionInfoSingle.Controls.Add(this.B);
            this.gbQuestionInfoSingle.Controls.Add(this.D);
            this.gbQuestionInfoSingle.Controls.Add(this.A);
            this.gbQuestionInfoSingle.Controls.Add(this.txtPr3);
            this.gbQuestionInfoSingle.Controls.Add(this.label1);
            this.gbQuestionInfoSingle.Controls.Add(this.txtPr4);
            this.gbQuestionInfoSingle.Controls.Add(this.txtPr1);
            this.gbQuestionInfoSingle.Controls.Add(this.label6);
            this.gbQuestionInfoSingle.Enabled = false;
            this.gbQuestionInfoSingle.Location = new System.Drawing.Point(8, 268);
            this.gbQuestionInfoSingle.Name = "gbQuestionInfoSingle";
            this.gbQuestionInfoSingle.Size = new System.Drawing.Size(552, 289);
            this.gbQuestionInfoSingle.TabIndex = 15;
            this.gbQuestionInfoSingle.TabStop = false;
            this.gbQuestionInfoSingle.Text = "单选题题目的信息";
            // 
            // gbKen
            // 
            this.gbKen.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbKen.Controls.Add(this.lbSelectmode);
            this.gbKen.Controls.Add(this.lbptmode);
            this.gbKen.Controls.Add(this.rbBase);
            this.gbKen.Controls.Add(this.rbInternet);
            this.gbKen.Controls.Add(this.rbAccess);
            this.gbKen.Controls.Add(this.rbExcel);
            this.gbKen.Controls.Add(this.rbPowerpoint);
            this.gbKen.Controls.Add(this.rbWord);
            this.gbKen.Controls.Add(this.rbWindows);
            this.gbKen.Controls.Add(this.rbAll);
            this.gbKen.Controls.Add(this.lbMode);
            this.gbKen.Location = new System.Drawing.Point(304, 116);
            this.gbKen.Name = "gbKen";
            this.gbKen.Size = new System.Drawing.Size(240, 165);
            this.gbKen.TabIndex = 16;
            this.gbKen.TabStop = false;
            this.gbKen.Text = "知识点范围";
            // 
            // lbSelectmode
            // 
            this.lbSelectmode.BorderStyle = BorderStyle.FixedSingle;
            this.lbSelectmode.Cursor = Cursors.Hand;
            this.lbSelectmode.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSelectmode.Location = new System.Drawing.Point(124, 20);
            this.lbSelectmode.Name = "lbSelectmode";
            this.lbSelectmode.Size = new System.Drawing.Size(72, 16);
            this.lbSelectmode.TabIndex = 20;
            this.lbSelectmode.Text = " 筛选模式";
            this.lbSelectmode.Click += new System.EventHandler(this.lbSelectmode_Click);
            // 
            // lbptmode
            // 
            this.lbptmode.BorderStyle = BorderStyle.FixedSingle;
            this.lbptmode.Cursor = Cursors.Hand;
            this.lbptmode.Enabled = false;
            this.lbptmode.FlatStyle = FlatStyle.Popup;
            this.lbptmode.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbptmode.Location = new System.Drawing.Point(20, 20);
            this.lbptmode.Name = "lbptmode";
            this.lbptmode.Size = new System.Drawing.Size(72, 16);
            this.lbptmode.TabIndex = 19;
            this.lbptmode.Text = " 普通模式";
            this.lbptmode.Click += new System.EventHandler(this.lbptmode_Click);
            // 
            // rbBase
            // 
            this.rbBase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbBase.Location = new System.Drawing.Point(108, 116);
            this.rbBase.Name = "rbBase";
            this.rbBase.Size = new System.Drawing.Size(84, 20);
            this.rbBase.TabIndex = 18;
            this.rbBase.Text = "基础试题";
            this.rbBase.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbInternet
            // 
            this.rbInternet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbInternet.Location = new System.Drawing.Point(108, 96);
            this.rbInternet.Name = "rbInternet";
            this.rbInternet.Size = new System.Drawing.Size(76, 16);
            this.rbInternet.TabIndex = 5;
            this.rbInternet.Text = "Internet";
            this.rbInternet.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbAccess
            // 
            this.rbAccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbAccess.Location = new System.Drawing.Point(20, 96);
            this.rbAccess.Name = "rbAccess";
            this.rbAccess.Size = new System.Drawing.Size(72, 16);
            this.rbAccess.TabIndex = 4;
            this.rbAccess.Text = "Access";
            this.rbAccess.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbExcel
            // 
            this.rbExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbExcel.Location = new System.Drawing.Point(20, 72);
            this.rbExcel.Name = "rbExcel";
            this.rbExcel.Size = new System.Drawing.Size(68, 16);
            this.rbExcel.TabIndex = 3;
            this.rbExcel.Text = "Excel";
            this.rbExcel.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbPowerpoint
            // 
            this.rbPowerpoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbPowerpoint.Location = new System.Drawing.Point(108, 72);
            this.rbPowerpoint.Name = "rbPowerpoint";
            this.rbPowerpoint.Size = new System.Drawing.Size(84, 16);
            this.rbPowerpoint.TabIndex = 2;
            this.rbPowerpoint.Text = "Powerpoint";
            this.rbPowerpoint.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbWord
            // 
            this.rbWord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbWord.Location = new System.Drawing.Point(108, 48);
            this.rbWord.Name = "rbWord";
            this.rbWord.Size = new System.Drawing.Size(56, 16);
            this.rbWord.TabIndex = 1;
            this.rbWord.Text = "Word";
            this.rbWord.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbWindows
            // 
            this.rbWindows.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbWindows.Location = new System.Drawing.Point(20, 48);
            this.rbWindows.Name = "rbWindows";
            this.rbWindows.Size = new System.Drawing.Size(80, 16);
            this.rbWindows.TabIndex = 0;
            this.rbWindows.Text = "Windows";
            this.rbWindows.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.Checked = true;
            this.rbAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbAll.Location = new System.Drawing.Point(20, 116);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(84, 20);
            this.rbAll.TabIndex = 17;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "所有知识点";
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // lbMode
            // 
            this.lbMode.Location = new System.Drawing.Point(8, 140);
            this.lbMode.Name = "lbMode";
            this.lbMode.Size = new System.Drawing.Size(188, 16);
            this.lbMode.TabIndex = 23;
            // 
            // txtImage
            // 
            this.txtImage.BackColor = System.Drawing.Color.White;
            this.txtImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtImage.ForeColor = System.Drawing.Color.Black;
            this.txtImage.Location = new System.Drawing.Point(68, 92);
            this.txtImage.Name = "txtImage";
            this.txtImage.ReadOnly = true;
            this.txtImage.Size = new System.Drawing.Size(352, 21);
            this.txtImage.TabIndex = 20;
            this.txtImage.Text = "";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.cbSolution);
            this.groupBox10.Location = new System.Drawing.Point(12, 212);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(80, 40);
            this.groupBox10.TabIndex = 19;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "答案";
            // 
            // cbSolution
            // 
            this.cbSolution.BackColor = System.Drawing.Color.White;
            this.cbSolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSolution.Items.AddRange(new object[] {
                                                            "A",
                                                            "B",
                                                            "C",
                                                            "D"});
            this.cbSolution.Location = new System.Drawing.Point(24, 16);
            this.cbSolution.MaxDropDownItems = 5;
            this.cbSolution.Name = "cbSolution";
            this.cbSolution.Size = new System.Drawing.Size(48, 20);
            this.cbSolution.TabIndex = 18;
            // 
            // gbStraitGrade
            // 
            this.gbStraitGrade.Controls.Add(this.rbEasy);
            this.gbStraitGrade.Controls.Add(this.rbMiddling);
            this.gbStraitGrade.Controls.Add(this.rbCramped);
            this.gbStraitGrade.Location = new System.Drawing.Point(100, 212);
            this.gbStraitGrade.Name = "gbStraitGrade";
            this.gbStraitGrade.Size = new System.Drawing.Size(184, 40);
            this.gbStraitGrade.TabIndex = 15;
            this.gbStraitGrade.TabStop = false;
            this.gbStraitGrade.Text = "难易程度";
            // 
            // rbEasy
            // 
            this.rbEasy.Checked = true;
            this.rbEasy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbEasy.Location = new System.Drawing.Point(128, 16);
            this.rbEasy.Name = "rbEasy";
            this.rbEasy.Size = new System.Drawing.Size(48, 20);
            this.rbEasy.TabIndex = 2;
            this.rbEasy.TabStop = true;
            this.rbEasy.Text = "容易";
            this.rbEasy.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbMiddling
            // 
            this.rbMiddling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMiddling.Location = new System.Drawing.Point(72, 16);
            this.rbMiddling.Name = "rbMiddling";
            this.rbMiddling.Size = new System.Drawing.Size(48, 20);
            this.rbMiddling.TabIndex = 1;
            this.rbMiddling.Text = "中等";
            this.rbMiddling.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbCramped
            // 
            this.rbCramped.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbCramped.Location = new System.Drawing.Point(12, 16);
            this.rbCramped.Name = "rbCramped";
            this.rbCramped.Size = new System.Drawing.Size(48, 20);
            this.rbCramped.TabIndex = 0;
            this.rbCramped.Text = "较难";
            this.rbCramped.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // txtPr2
            // 
            this.txtPr2.BackColor = System.Drawing.Color.White;
            this.txtPr2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr2.ForeColor = System.Drawing.Color.Black;
            this.txtPr2.Location = new System.Drawing.Point(48, 140);
            this.txtPr2.Name = "txtPr2";
            this.txtPr2.ReadOnly = true;
            this.txtPr2.Size = new System.Drawing.Size(240, 21);
            this.txtPr2.TabIndex = 4;
            this.txtPr2.Text = "";
            // 
            // txtSingle
            // 
            this.txtSingle.BackColor = System.Drawing.Color.White;
            this.txtSingle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSingle.ForeColor = System.Drawing.Color.Black;
            this.txtSingle.Location = new System.Drawing.Point(48, 24);
            this.txtSingle.Multiline = true;
            this.txtSingle.Name = "txtSingle";
            this.txtSingle.ReadOnly = true;
            this.txtSingle.Size = new System.Drawing.Size(472, 64);
            this.txtSingle.TabIndex = 2;
            this.txtSingle.Text = "";
            // 
            // C
            // 
            this.C.Location = new System.Drawing.Point(28, 168);
            this.C.Name = "C";
            this.C.Size = new System.Drawing.Size(20, 16);
            this.C.TabIndex = 13;
            this.C.Text = "C_";
            // 
            // B
            // 
            this.B.Location = new System.Drawing.Point(28, 144);
            this.B.Name = "B";
            this.B.Size = new System.Drawing.Size(24, 16);
            this.B.TabIndex = 12;
            this.B.Text = "B_";
            // 
            // D
            // 
            this.D.Location = new System.Drawing.Point(28, 188);
            this.D.Name = "D";
            this.D.Size = new System.Drawing.Size(20, 16);
            this.D.TabIndex = 14;
            this.D.Text = "D_";
            // 
            // A
            // 
            this.A.Location = new System.Drawing.Point(28, 120);
            this.A.Name = "A";
            this.A.Size = new System.Drawing.Size(20, 16);
            this.A.TabIndex = 11;
            this.A.Text = "A_";
            // 
            // txtPr3
            // 
            this.txtPr3.BackColor = System.Drawing.Color.White;
            this.txtPr3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr3.ForeColor = System.Drawing.Color.Black;
            this.txtPr3.Location = new System.Drawing.Point(48, 164);
            this.txtPr3.Name = "txtPr3";
            this.txtPr3.ReadOnly = true;
            this.txtPr3.Size = new System.Drawing.Size(240, 21);
            this.txtPr3.TabIndex = 5;
            this.txtPr3.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "题目：";
            // 
            // txtPr4
            // 
            this.txtPr4.BackColor = System.Drawing.Color.White;
            this.txtPr4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr4.ForeColor = System.Drawing.Color.Black;
            this.txtPr4.Location = new System.Drawing.Point(48, 188);
            this.txtPr4.Name = "txtPr4";
            this.txtPr4.ReadOnly = true;
            this.txtPr4.Size = new System.Drawing.Size(240, 21);
            this.txtPr4.TabIndex = 6;
            this.txtPr4.Text = "";
            // 
            // txtPr1
            // 
            this.txtPr1.BackColor = System.Drawing.Color.White;
            this.txtPr1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr1.ForeColor = System.Drawing.Color.Black;
            this.txtPr1.Location = new System.Drawing.Point(48, 116);
            this.txtPr1.Name = "txtPr1";
            this.txtPr1.ReadOnly = true;
            this.txtPr1.Size = new System.Drawing.Size(240, 21);
            this.txtPr1.TabIndex = 3;
            this.txtPr1.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 21;
            this.label6.Text = "附加图片：";
            // 
            // lbSingleQuesiotnID
            // 
            this.lbSingleQuesiotnID.Location = new System.Drawing.Point(12, 244);
            this.lbSingleQuesiotnID.Name = "lbSingleQuesiotnID";
            this.lbSingleQuesiotnID.Size = new System.Drawing.Size(404, 20);
            this.lbSingleQuesiotnID.TabIndex = 26;
            // 
            // plInfo
            // 
            this.plInfo.BackColor = System.Drawing.Color.Gainsboro;
            this.plInfo.BorderStyle = BorderStyle.FixedSingle;
            this.plInfo.Controls.Add(this.btnClosepan);
            this.plInfo.Controls.Add(this.gbQuestionSelect);
            this.plInfo.Location = new System.Drawing.Point(188, 268);
            this.plInfo.Name = "plInfo";
            this.plInfo.Size = new System.Drawing.Size(328, 196);
            this.plInfo.TabIndex = 23;
            // 
            // btnClosepan
            // 
            this.btnClosepan.Location = new System.Drawing.Point(216, 164);
            this.btnClosepan.Name = "btnClosepan";
            this.btnClosepan.Size = new System.Drawing.Size(88, 24);
            this.btnClosepan.TabIndex = 13;
            this.btnClosepan.Text = "关闭";
            this.btnClosepan.Click += new System.EventHandler(this.btnClosepan_Click);
            // 
            // gbQuestionSelect
            // 
            this.gbQuestionSelect.BackColor = System.Drawing.Color.Gainsboro;
            this.gbQuestionSelect.Controls.Add(this.txtQuestionSelectID);
            this.gbQuestionSelect.Controls.Add(this.rbQuestionSelectName);
            this.gbQuestionSelect.Controls.Add(this.txtQuestionSelectName);
            this.gbQuestionSelect.Controls.Add(this.rbQuestionSelectID);
            this.gbQuestionSelect.Location = new System.Drawing.Point(16, 12);
            this.gbQuestionSelect.Name = "gbQuestionSelect";
            this.gbQuestionSelect.Size = new System.Drawing.Size(288, 144);
            this.gbQuestionSelect.TabIndex = 12;
            this.gbQuestionSelect.TabStop = false;
            this.gbQuestionSelect.Text = "定位查找";
            // 
            // txtQuestionSelectID
            // 
            this.txtQuestionSelectID.BorderStyle = BorderStyle.FixedSingle;
            this.txtQuestionSelectID.Location = new System.Drawing.Point(16, 48);
            this.txtQuestionSelectID.Name = "txtQuestionSelectID";
            this.txtQuestionSelectID.Size = new System.Drawing.Size(252, 21);
            this.txtQuestionSelectID.TabIndex = 10;
            this.txtQuestionSelectID.Text = "";
            this.txtQuestionSelectID.TextChanged += new System.EventHandler(this.txtQuestionSelectID_TextChanged);
            // 
            // rbQuestionSelectName
            // 
            this.rbQuestionSelectName.BackColor = System.Drawing.Color.Gainsboro;
            this.rbQuestionSelectName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbQuestionSelectName.Location = new System.Drawing.Point(24, 80);
            this.rbQuestionSelectName.Name = "rbQuestionSelectName";
            this.rbQuestionSelectName.Size = new System.Drawing.Size(144, 20);
            this.rbQuestionSelectName.TabIndex = 9;
            this.rbQuestionSelectName.Text = "题目的关键字查找：";
            this.rbQuestionSelectName.CheckedChanged += new System.EventHandler(this.rbQuestionSelectID_CheckedChanged);
            // 
            // txtQuestionSelectName
            // 
            this.txtQuestionSelectName.BorderStyle = BorderStyle.FixedSingle;
            this.txtQuestionSelectName.Enabled = false;
            this.txtQuestionSelectName.Location = new System.Drawing.Point(16, 108);
            this.txtQuestionSelectName.Name = "txtQuestionSelectName";
            this.txtQuestionSelectName.Size = new System.Drawing.Size(252, 21);
            this.txtQuestionSelectName.TabIndex = 11;
            this.txtQuestionSelectName.Text = "";
            this.txtQuestionSelectName.TextChanged += new System.EventHandler(this.txtQuestionSelectName_TextChanged);
            // 
            // rbQuestionSelectID
            // 
            this.rbQuestionSelectID.BackColor = System.Drawing.Color.Gainsboro;
            this.rbQuestionSelectID.Checked = true;
            this.rbQuestionSelectID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbQuestionSelectID.Location = new System.Drawing.Point(24, 20);
            this.rbQuestionSelectID.Name = "rbQuestionSelectID";
            this.rbQuestionSelectID.Size = new System.Drawing.Size(92, 20);
            this.rbQuestionSelectID.TabIndex = 8;
            this.rbQuestionSelectID.TabStop = true;
            this.rbQuestionSelectID.Text = "序号查找";
            this.rbQuestionSelectID.CheckedChanged += new System.EventHandler(this.rbQuestionSelectID_CheckedChanged);
            // 
            // tplMany
            // 
            this.tplMany.Controls.Add(this.lbManyQuestionID);
            this.tplMany.Controls.Add(this.gbQuestionInfoMany);
            this.tplMany.Location = new System.Drawing.Point(4, 21);
            this.tplMany.Name = "tplMany";
            this.tplMany.Size = new System.Drawing.Size(720, 559);
            this.tplMany.TabIndex = 1;
            this.tplMany.Text = "    多    选    题    ";
            // 
            // lbManyQuestionID
            // 
            this.lbManyQuestionID.Location = new System.Drawing.Point(8, 248);
            this.lbManyQuestionID.Name = "lbManyQuestionID";
            this.lbManyQuestionID.Size = new System.Drawing.Size(456, 16);
            this.lbManyQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoMany
            // 
            this.gbQuestionInfoMany.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbQuestionInfoMany.Controls.Add(this.txtImageMany);
            this.gbQuestionInfoMany.Controls.Add(this.label7);
            this.gbQuestionInfoMany.Controls.Add(this.groupBox11);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr2Many);
            this.gbQuestionInfoMany.Controls.Add(this.txtMany);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr3Many);
            this.gbQuestionInfoMany.Controls.Add(this.label12);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr4Many);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr1Many);
            this.gbQuestionInfoMany.Enabled = false;
            this.gbQuestionInfoMany.Location = new System.Drawing.Point(8, 264);
            this.gbQuestionInfoMany.Name = "gbQuestionInfoMany";
            this.gbQuestionInfoMany.Size = new System.Drawing.Size(576, 293);
            this.gbQuestionInfoMany.TabIndex = 18;
            this.gbQuestionInfoMany.TabStop = false;
            this.gbQuestionInfoMany.Text = "多选题题目的信息";
            // 
            // txtImageMany
            // 
            this.txtImageMany.BackColor = System.Drawing.Color.White;
            this.txtImageMany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtImageMany.Location = new System.Drawing.Point(76, 84);
            this.txtImageMany.Name = "txtImageMany";
            this.txtImageMany.ReadOnly = true;
            this.txtImageMany.Size = new System.Drawing.Size(352, 21);
            this.txtImageMany.TabIndex = 24;
            this.txtImageMany.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 16);
            this.label7.TabIndex = 25;
            this.label7.Text = "附加图片：";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.cbSolution4);
            this.groupBox11.Controls.Add(this.cbSolution3);
            this.groupBox11.Controls.Add(this.cbSolution2);
            this.groupBox11.Controls.Add(this.cbSolution1);
            this.groupBox11.Location = new System.Drawing.Point(20, 104);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(48, 120);
            this.groupBox11.TabIndex = 23;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "答案";
            // 
            // cbSolution4
            // 
            this.cbSolution4.BackColor = System.Drawing.SystemColors.Control;
            this.cbSolution4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution4.Location = new System.Drawing.Point(16, 88);
            this.cbSolution4.Name = "cbSolution4";
            this.cbSolution4.Size = new System.Drawing.Size(48, 24);
            this.cbSolution4.TabIndex = 22;
            this.cbSolution4.Text = "D_";
            // 
            // cbSolution3
            // 
            this.cbSolution3.BackColor = System.Drawing.SystemColors.Control;
            this.cbSolution3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution3.Location = new System.Drawing.Point(16, 64);
            this.cbSolution3.Name = "cbSolution3";
            this.cbSolution3.Size = new System.Drawing.Size(40, 24);
            this.cbSolution3.TabIndex = 21;
            this.cbSolution3.Text = "C_";
            // 
            // cbSolution2
            // 
            this.cbSolution2.BackColor = System.Drawing.SystemColors.Control;
            this.cbSolution2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution2.Location = new System.Drawing.Point(16, 40);
            this.cbSolution2.Name = "cbSolution2";
            this.cbSolution2.Size = new System.Drawing.Size(40, 24);
            this.cbSolution2.TabIndex = 20;
            this.cbSolution2.Text = "B_";
            // 
            // cbSolution1
            // 
            this.cbSolution1.BackColor = System.Drawing.SystemColors.Control;
            this.cbSolution1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution1.Location = new System.Drawing.Point(16, 16);
            this.cbSolution1.Name = "cbSolution1";
            this.cbSolution1.Size = new System.Drawing.Size(40, 24);
            this.cbSolution1.TabIndex = 19;
            this.cbSolution1.Text = "A_";
            // 
            // txtPr2Many
            // 
            this.txtPr2Many.BackColor = System.Drawing.Color.White;
            this.txtPr2Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr2Many.Location = new System.Drawing.Point(68, 144);
            this.txtPr2Many.Name = "txtPr2Many";
            this.txtPr2Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr2Many.TabIndex = 4;
            this.txtPr2Many.Text = "";
            // 
            // txtMany
            // 
            this.txtMany.BackColor = System.Drawing.Color.White;
            this.txtMany.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMany.Location = new System.Drawing.Point(56, 16);
            this.txtMany.Multiline = true;
            this.txtMany.Name = "txtMany";
            this.txtMany.Size = new System.Drawing.Size(488, 64);
            this.txtMany.TabIndex = 2;
            this.txtMany.Text = "";
            // 
            // txtPr3Many
            // 
            this.txtPr3Many.BackColor = System.Drawing.Color.White;
            this.txtPr3Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr3Many.Location = new System.Drawing.Point(68, 168);
            this.txtPr3Many.Name = "txtPr3Many";
            this.txtPr3Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr3Many.TabIndex = 5;
            this.txtPr3Many.Text = "";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 16);
            this.label12.TabIndex = 10;
            this.label12.Text = "题目：";
            // 
            // txtPr4Many
            // 
            this.txtPr4Many.BackColor = System.Drawing.Color.White;
            this.txtPr4Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr4Many.Location = new System.Drawing.Point(68, 192);
            this.txtPr4Many.Name = "txtPr4Many";
            this.txtPr4Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr4Many.TabIndex = 6;
            this.txtPr4Many.Text = "";
            // 
            // txtPr1Many
            // 
            this.txtPr1Many.BackColor = System.Drawing.Color.White;
            this.txtPr1Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr1Many.Location = new System.Drawing.Point(68, 120);
            this.txtPr1Many.Name = "txtPr1Many";
            this.txtPr1Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr1Many.TabIndex = 3;
            this.txtPr1Many.Text = "";
            // 
            // tplJudge
            // 
            this.tplJudge.Controls.Add(this.lbJudgeQuestionID);
            this.tplJudge.Controls.Add(this.gbQuestionInfoJudge);
            this.tplJudge.Location = new System.Drawing.Point(4, 21);
            this.tplJudge.Name = "tplJudge";
            this.tplJudge.Size = new System.Drawing.Size(720, 559);
            this.tplJudge.TabIndex = 2;
            this.tplJudge.Text = "    判    断    题    ";
            // 
            // lbJudgeQuestionID
            // 
            this.lbJudgeQuestionID.Location = new System.Drawing.Point(4, 248);
            this.lbJudgeQuestionID.Name = "lbJudgeQuestionID";
            this.lbJudgeQuestionID.Size = new System.Drawing.Size(504, 20);
            this.lbJudgeQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoJudge
            // 
            this.gbQuestionInfoJudge.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbQuestionInfoJudge.Controls.Add(this.txtImageJudge);
            this.gbQuestionInfoJudge.Controls.Add(this.label8);
            this.gbQuestionInfoJudge.Controls.Add(this.groupBox12);
            this.gbQuestionInfoJudge.Controls.Add(this.txtJudge);
            this.gbQuestionInfoJudge.Controls.Add(this.label24);
            this.gbQuestionInfoJudge.Enabled = false;
            this.gbQuestionInfoJudge.Location = new System.Drawing.Point(8, 268);
            this.gbQuestionInfoJudge.Name = "gbQuestionInfoJudge";
            this.gbQuestionInfoJudge.Size = new System.Drawing.Size(552, 281);
            this.gbQuestionInfoJudge.TabIndex = 18;
            this.gbQuestionInfoJudge.TabStop = false;
            this.gbQuestionInfoJudge.Text = "判断题题目的信息";
            // 
            // txtImageJudge
            // 
            this.txtImageJudge.BackColor = System.Drawing.Color.White;
            this.txtImageJudge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtImageJudge.Location = new System.Drawing.Point(68, 92);
            this.txtImageJudge.Name = "txtImageJudge";
            this.txtImageJudge.ReadOnly = true;
            this.txtImageJudge.Size = new System.Drawing.Size(352, 21);
            this.txtImageJudge.TabIndex = 23;
            this.txtImageJudge.Text = "";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 96);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 16);
            this.label8.TabIndex = 24;
            this.label8.Text = "附加图片：";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.cbSolutionJudge);
            this.groupBox12.Location = new System.Drawing.Point(160, 116);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(116, 64);
            this.groupBox12.TabIndex = 22;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "答案";
            // 
            // cbSolutionJudge
            // 
            this.cbSolutionJudge.BackColor = System.Drawing.Color.White;
            this.cbSolutionJudge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSolutionJudge.Items.AddRange(new object[] {
                                                                 "对",
                                                                 "错"});
            this.cbSolutionJudge.Location = new System.Drawing.Point(32, 24);
            this.cbSolutionJudge.Name = "cbSolutionJudge";
            this.cbSolutionJudge.Size = new System.Drawing.Size(64, 20);
            this.cbSolutionJudge.TabIndex = 18;
            // 
            // txtJudge
            // 
            this.txtJudge.BackColor = System.Drawing.Color.White;
            this.txtJudge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJudge.Location = new System.Drawing.Point(48, 24);
            this.txtJudge.Multiline = true;
            this.txtJudge.Name = "txtJudge";
            this.txtJudge.Size = new System.Drawing.Size(472, 64);
            this.txtJudge.TabIndex = 2;
            this.txtJudge.Text = "";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(48, 16);
            this.label24.TabIndex = 10;
            this.label24.Text = "题目：";
            // 
            // tplCalking
            // 
            this.tplCalking.Controls.Add(this.lbCalkingQuestionID);
            this.tplCalking.Controls.Add(this.gbQuestionInfoCalking);
            this.tplCalking.Location = new System.Drawing.Point(4, 21);
            this.tplCalking.Name = "tplCalking";
            this.tplCalking.Size = new System.Drawing.Size(720, 559);
            this.tplCalking.TabIndex = 3;
            this.tplCalking.Text = "    填    空    题    ";
            // 
            // lbCalkingQuestionID
            // 
            this.lbCalkingQuestionID.Location = new System.Drawing.Point(8, 244);
            this.lbCalkingQuestionID.Name = "lbCalkingQuestionID";
            this.lbCalkingQuestionID.Size = new System.Drawing.Size(512, 16);
            this.lbCalkingQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoCalking
            // 
            this.gbQuestionInfoCalking.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbQuestionInfoCalking.Controls.Add(this.ckManyS);
            this.gbQuestionInfoCalking.Controls.Add(this.txtImageCalking);
            this.gbQuestionInfoCalking.Controls.Add(this.label9);
            this.gbQuestionInfoCalking.Controls.Add(this.txtSolutionCalking2);
            this.gbQuestionInfoCalking.Controls.Add(this.txtCalking);
            this.gbQuestionInfoCalking.Controls.Add(this.label14);
            this.gbQuestionInfoCalking.Controls.Add(this.label15);
            this.gbQuestionInfoCalking.Controls.Add(this.label16);
            this.gbQuestionInfoCalking.Controls.Add(this.label17);
            this.gbQuestionInfoCalking.Controls.Add(this.txtSolutionCalking3);
            this.gbQuestionInfoCalking.Controls.Add(this.label18);
            this.gbQuestionInfoCalking.Controls.Add(this.txtSolutionCalking4);
            this.gbQuestionInfoCalking.Controls.Add(this.txtSolutionCalking1);
            this.gbQuestionInfoCalking.Enabled = false;
            this.gbQuestionInfoCalking.Location = new System.Drawing.Point(8, 264);
            this.gbQuestionInfoCalking.Name = "gbQuestionInfoCalking";
            this.gbQuestionInfoCalking.Size = new System.Drawing.Size(560, 293);
            this.gbQuestionInfoCalking.TabIndex = 18;
            this.gbQuestionInfoCalking.TabStop = false;
            this.gbQuestionInfoCalking.Text = "填空题题目的信息";
            // 
            // ckManyS
            // 
            this.ckManyS.Location = new System.Drawing.Point(12, 220);
            this.ckManyS.Name = "ckManyS";
            this.ckManyS.Size = new System.Drawing.Size(132, 20);
            this.ckManyS.TabIndex = 27;
            this.ckManyS.Text = "答案有顺序要求";
            // 
            // txtImageCalking
            // 
            this.txtImageCalking.BackColor = System.Drawing.Color.White;
            this.txtImageCalking.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtImageCalking.Location = new System.Drawing.Point(68, 92);
            this.txtImageCalking.Name = "txtImageCalking";
            this.txtImageCalking.ReadOnly = true;
            this.txtImageCalking.Size = new System.Drawing.Size(352, 21);
            this.txtImageCalking.TabIndex = 23;
            this.txtImageCalking.Text = "";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 16);
            this.label9.TabIndex = 24;
            this.label9.Text = "附加图片：";
            // 
            // txtSolutionCalking2
            // 
            this.txtSolutionCalking2.BackColor = System.Drawing.Color.White;
            this.txtSolutionCalking2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking2.Location = new System.Drawing.Point(72, 144);
            this.txtSolutionCalking2.Name = "txtSolutionCalking2";
            this.txtSolutionCalking2.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking2.TabIndex = 4;
            this.txtSolutionCalking2.Text = "";
            // 
            // txtCalking
            // 
            this.txtCalking.BackColor = System.Drawing.Color.White;
            this.txtCalking.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCalking.Location = new System.Drawing.Point(48, 24);
            this.txtCalking.Multiline = true;
            this.txtCalking.Name = "txtCalking";
            this.txtCalking.Size = new System.Drawing.Size(472, 64);
            this.txtCalking.TabIndex = 2;
            this.txtCalking.Text = "";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 168);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 16);
            this.label14.TabIndex = 13;
            this.label14.Text = "第三空：";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 144);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 16);
            this.label15.TabIndex = 12;
            this.label15.Text = "第二空：";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 192);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 16);
            this.label16.TabIndex = 14;
            this.label16.Text = "第四空：";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 16);
            this.label17.TabIndex = 11;
            this.label17.Text = "第一空：";
            // 
            // txtSolutionCalking3
            // 
            this.txtSolutionCalking3.BackColor = System.Drawing.Color.White;
            this.txtSolutionCalking3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking3.Location = new System.Drawing.Point(72, 168);
            this.txtSolutionCalking3.Name = "txtSolutionCalking3";
            this.txtSolutionCalking3.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking3.TabIndex = 5;
            this.txtSolutionCalking3.Text = "";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 24);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 16);
            this.label18.TabIndex = 10;
            this.label18.Text = "题目：";
            // 
            // txtSolutionCalking4
            // 
            this.txtSolutionCalking4.BackColor = System.Drawing.Color.White;
            this.txtSolutionCalking4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking4.Location = new System.Drawing.Point(72, 192);
            this.txtSolutionCalking4.Name = "txtSolutionCalking4";
            this.txtSolutionCalking4.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking4.TabIndex = 6;
            this.txtSolutionCalking4.Text = "";
            // 
            // txtSolutionCalking1
            // 
            this.txtSolutionCalking1.BackColor = System.Drawing.Color.White;
            this.txtSolutionCalking1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking1.Location = new System.Drawing.Point(72, 120);
            this.txtSolutionCalking1.Name = "txtSolutionCalking1";
            this.txtSolutionCalking1.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking1.TabIndex = 3;
            this.txtSolutionCalking1.Text = "";
            // 
            // tplManipulation
            // 
            this.tplManipulation.Controls.Add(this.lbManpulaionQuesitonID);
            this.tplManipulation.Controls.Add(this.gbQuestionInfoManipulation);
            this.tplManipulation.Location = new System.Drawing.Point(4, 21);
            this.tplManipulation.Name = "tplManipulation";
            this.tplManipulation.Size = new System.Drawing.Size(720, 559);
            this.tplManipulation.TabIndex = 4;
            this.tplManipulation.Text = "   操   作   题   ";
            // 
            // lbManpulaionQuesitonID
            // 
            this.lbManpulaionQuesitonID.Location = new System.Drawing.Point(12, 248);
            this.lbManpulaionQuesitonID.Name = "lbManpulaionQuesitonID";
            this.lbManpulaionQuesitonID.Size = new System.Drawing.Size(512, 16);
            this.lbManpulaionQuesitonID.TabIndex = 27;
            // 
            // gbQuestionInfoManipulation
            // 
            this.gbQuestionInfoManipulation.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gbQuestionInfoManipulation.Controls.Add(this.rtxtManipulation);
            this.gbQuestionInfoManipulation.Enabled = false;
            this.gbQuestionInfoManipulation.Location = new System.Drawing.Point(4, 268);
            this.gbQuestionInfoManipulation.Name = "gbQuestionInfoManipulation";
            this.gbQuestionInfoManipulation.Size = new System.Drawing.Size(556, 289);
            this.gbQuestionInfoManipulation.TabIndex = 19;
            this.gbQuestionInfoManipulation.TabStop = false;
            this.gbQuestionInfoManipulation.Text = "操作题题目的信息";
            // 
            // rtxtManipulation
            // 
            this.rtxtManipulation.BackColor = System.Drawing.Color.White;
            this.rtxtManipulation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtxtManipulation.Location = new System.Drawing.Point(8, 16);
            this.rtxtManipulation.Name = "rtxtManipulation";
            this.rtxtManipulation.ReadOnly = true;
            this.rtxtManipulation.Size = new System.Drawing.Size(292, 264);
            this.rtxtManipulation.TabIndex = 26;
            this.rtxtManipulation.Text = "";
            this.rtxtManipulation.MouseEnter += new System.EventHandler(this.rtxtManipulation_MouseEnter);
            this.rtxtManipulation.MouseLeave += new System.EventHandler(this.rtxtManipulation_MouseLeave);
            // 
            // OpenBrowse
            // 
            this.OpenBrowse.Filter = "gif图象文件|*.gif|bmp位图文件|*.bmp|jpeg图象|*.jpg|*.*所有文件|*.*";
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(744, 40);
            this.panel2.TabIndex = 55;
            // 
            // QuestionAdminEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(744, 664);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tbQuestion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuestionAdminEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 题库管理";
            this.Load += new System.EventHandler(this.QuestionAdmin_Load);
            this.tbQuestion.ResumeLayout(false);
            this.tplSingle.ResumeLayout(false);
            this.gbOperation.ResumeLayout(false);
            this.gbQuestionInfoSingle.ResumeLayout(false);
            this.gbKen.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.gbStraitGrade.ResumeLayout(false);
            this.plInfo.ResumeLayout(false);
            this.gbQuestionSelect.ResumeLayout(false);
            this.tplMany.ResumeLayout(false);
            this.gbQuestionInfoMany.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.tplJudge.ResumeLayout(false);
            this.gbQuestionInfoJudge.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            this.tplCalking.ResumeLayout(false);
            this.gbQuestionInfoCalking.ResumeLayout(false);
            this.tplManipulation.ResumeLayout(false);
            this.gbQuestionInfoManipulation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		/// <summary>
		/// Null until QuestionAdmin_Load sets it. Exec, QuestionsFilter and SelecedIndexChanged
		/// compare it with tab names to decide the question type.
		/// </summary>
		string tp=null;
		/// <summary>
		/// True while the all-topics button is checked. rbAll_CheckedChanged keeps it in step.
		/// </summary>
		public bool IsAll=false;
		/// <summary>
		/// Starts false, so topic and difficulty changes refilter the list until the mouse first
		/// enters it and switches to normal mode.
		/// </summary>
		bool InListView=false;
		/// <summary>
		/// The list's group ID is taken from the page open in edp, not from the constructor
		/// argument. Only questionGroup is normalized from that argument.
		/// </summary>
		private void QuestionAdmin_Load(object sender, System.EventArgs e)
		{	
			// edp must be assigned before the form loads, or this line throws.
			qgSingle.QuestionGroupID=edp.examPageEntity.QuestionGroupID.Trim();
			// Group code "1" becomes "SYS" and "2" becomes "USER". Any other value stays as given.
			if(questionGroup.Trim()=="1")
				questionGroup="SYS";
			if(questionGroup.Trim()=="2")
				questionGroup="USER";

			// Index 0 selects "A", so the single-choice answer box is not blank before any
			// question is read.
			cbSolution.SelectedIndex=0;
			//试题列表的初始化
			this.qgSingle.Columns.AddRange(this.SetThisListViewCol("题号","序号","题目描述","选项A","选项B","选项C","选项D","答案"));
			// A width of 0 hides TH. Lookups still read it as SubItems[0], while SubItems[1] is
			// the sequence number shown to the user.
			this.qgSingle.Columns[0].Width=0;
			this.qgSingle.Columns[2].Width=300;

			// The single-choice tab is shown first, so type "1" is loaded at startup to match it.
			this.qgSingle.QuestionSelect("1");
            // Keeps the full result set that Exec searches when adding a question.
            dsQuesionGG = qgSingle.QuestionSelect();

			// rbAll starts checked, and adding is allowed only under a single topic, so the add
			// option starts disabled.
			rbAdd.Enabled=false;
			plInfo.Visible=false;
			// tp holds the active tab's name and decides which question type the filter and add
			// commands use.
			tp=tplSingle.Name;

			// The title shows the group ID and name after the list has loaded them.
			this.Text ="题库管理-----"+"题库为:ID="+this.qgSingle.QuestionGroupID+"; NAME="+qgSingle.QuestionGroupName.Trim();
		}

		private string QuestionTypeSelect(string tpp)
		{
			// Maps tab names to question type codes: 1 single choice, 2 multiple choice, 3
			// true/false, 4 fill-in, 5 operation. An unknown name gives "".
			if(tpp.Trim()==tplSingle.Name)
				return "1";
			else if(tpp.Trim()==tplMany.Name)
				return "2";
			else if(tpp.Trim()==tplJudge.Name)
				return "3";
			else if(tpp.Trim()==tplCalking.Name)
				return "4";
			else if(tpp.Trim()==tplManipulation.Name)
				return "5";
			else 
				return "";
		}
		/// <summary>
		/// 设置该题库的ListView视图
		/// </summary>
		private ColumnHeader[] SetThisListViewCol(params string[] strCol)
		{
			// Clear drops both the old columns and the old items, so the caller must add the new
			// headers before reloading rows.
			this.qgSingle.Clear();
			// One header is made per name, in the order given, so column indexes match the
			// argument positions. For example, "序号" is column 1.
			ColumnHeader[] arrColHeader=new ColumnHeader[strCol.Length];
			for(int i=0;i<arrColHeader.Length;i++)
			{
				arrColHeader[i]=new ColumnHeader();
				arrColHeader[i].Text=strCol[i];
			}
			return arrColHeader;
		}

		

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// Disposing the form also closes it.
			this.Dispose();
		}
		/// <summary>
		/// 共享的GroupBox控件
		/// </summary>
		/// <param name="gb2"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="width"></param>
		/// <param name="heigth"></param>
		/// <returns></returns>
		private GroupBox DeadGroupBoxShare(GroupBox gb2,int left,int top,int width,int heigth)
		{
			// The same instance is moved, resized and returned, so a caller can pass the result
			// straight to Controls.Add in one expression.
			gb2.Location=new Point(left,top);
			gb2.Width=width;
			gb2.Height=heigth;	
			return gb2;
		}

		private void tbQuestion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			//根据TabPage活动页的不同，而改变ListView的结构
			// 单选题
			if((System.Windows.Forms.TabPage)tbQuestion.SelectedTab==this.tplSingle)
			{
				

				tp=tplSingle.Name;

				// gbOperation, gbKen, gbStraitGrade, plInfo and qgSingle exist once. Adding them
				// to another tab's Controls moves them there, so every tab branch must re-add and
				// reposition all of them.
				tplSingle.Controls.Add(DeadGroupBoxShare(gbOperation,544,256,136,gbOperation.Height));

				this.qgSingle.Columns.AddRange(this.SetThisListViewCol("题号","序号","题目描述","选项A","选项B","选项C","选项D","答案"));
				this.qgSingle.Columns[0].Width=0;
				this.qgSingle.Columns[2].Width=300;

				// Type code "1" reloads the list with single-choice rows after the columns above
				// are in place.
				this.qgSingle.QuestionSelect("1");
				tplSingle.Controls.Add(this.qgSingle);
				gbQuestionInfoSingle.Controls.Add(DeadGroupBoxShare(gbKen,308,116,216,gbKen.Height));
				gbQuestionInfoSingle.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,212,184,40));
				
				tplSingle.Controls.Add(plInfo);
			}
				// 多选题
			else if((System.Windows.Forms.TabPage)tbQuestion.SelectedTab==this.tplMany)
			{
		
				tp=tplMany.Name;

				// Multiple choice uses the same eight columns as single choice, and only the type
				// code passed below differs.
				this.qgSingle.Columns.AddRange(this.SetThisListViewCol("题号","序号","题目描述","选项A","选项B","选项C","选项D","答案"));
				this.qgSingle.Columns[0].Width=0;
				this.qgSingle.Columns[2].Width=300;

				this.qgSingle.QuestionSelect("2");
				tplMany.Controls.Add(this.qgSingle);
				tplMany.Controls.Add(DeadGroupBoxShare(gbOperation,568,256,112,gbOperation.Height));
				gbQuestionInfoMany.Controls.Add(DeadGroupBoxShare(gbKen,344,120,204,gbKen.Height));
				gbQuestionInfoMany.Controls.Add(DeadGroupBoxShare(gbStraitGrade,128,244,184,40));

				tplMany.Controls.Add(plInfo);
			}
				// 判断题
			else if((System.Windows.Forms.TabPage)tbQuestion.SelectedTab==this.tplJudge)
			{
				tp=tplJudge.Name;

		
				// True/false questions have no options, so only four columns are built, and the
				// description column takes the freed width.
				this.qgSingle.Columns.AddRange(this.SetThisListViewCol("题号","序号","题目描述","答案"));
				this.qgSingle.Columns[0].Width=0;
				this.qgSingle.Columns[2].Width=545;
	
				this.qgSingle.QuestionSelect("3");
				tplJudge.Controls.Add(this.qgSingle);
				tplJudge.Controls.Add(DeadGroupBoxShare(gbOperation,544,256,136,gbOperation.Height));
				gbQuestionInfoJudge.Controls.Add(DeadGroupBoxShare(gbKen,304,114,216,gbKen.Height));
				gbQuestionInfoJudge.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,192,184,40));

				tplJudge.Controls.Add(plInfo);
			}
				// 填空题
			else if((System.Windows.Forms.TabPage)tbQuestion.SelectedTab==this.tplCalking)
			{
				tp=tplCalking.Name;

				this.qgSingle.Columns.AddRange(SetThisListViewCol("题号","序号","题目描述","答案"));
				this.qgSingle.Columns[0].Width=0;
				// The fill-in answer column gets a fixed width of 100 because the description
				// column takes 510.
				this.qgSingle.Columns[2].Width=510;
				this.qgSingle.Columns[3].Width=100;

				this.qgSingle.QuestionSelect("4");
				this.tplCalking.Controls.Add(this.qgSingle);
				this.tplCalking.Controls.Add(DeadGroupBoxShare(gbOperation,550,256,128,gbOperation.Height));
				// In this branch gbKen gets a fixed height of 160, while the other tabs keep its
				// current height.
				this.gbQuestionInfoCalking.Controls.Add(DeadGroupBoxShare(gbKen,304,117,226,160));
				this.gbQuestionInfoCalking.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,240,184,40));

                tplCalking.Controls.Add(plInfo);
				
			}
				// 操作题
			else if((System.Windows.Forms.TabPage)tbQuestion.SelectedTab==this.tplManipulation)
			{
				tp=tplManipulation.Name;

				// Operation questions show only their number and description. Their steps appear
				// in rtxtManipulation instead of in columns.
				this.qgSingle.Columns.AddRange(this.SetThisListViewCol("题号","序号","题目描述"));
				this.qgSingle.Columns[0].Width=0;
				this.qgSingle.Columns[2].Width=600;
	
				// This branch keeps the returned DataSet in dsss, unlike the other tabs. The
				// operation-question details are read from dsss after a row is selected.
				dsss=qgSingle.QuestionSelect("5");
				// The table is copied because a DataTable can belong to only one DataSet. Adding
				// the returned instance directly would fail if it already sits in another set.
				dsss.Tables.Add(ManipulationLogicAccess.GetManipulationTable(qgSingle.QuestionGroupID.Trim()).Copy());
				// Links each question row in RowFilterTable to its step rows in ManipulationTable
				// by TH. SelecedIndexChanged reads the steps through this relation with
				// GetChildRows, so both table names and both TH columns must keep these exact
				// names.
				dre=new DataRelation("",dsss.Tables["RowFilterTable"].Columns["TH"],dsss.Tables["ManipulationTable"].Columns["TH"]);			
				dsss.Relations.Add(dre);		
				this.tplManipulation.Controls.Add(this.qgSingle);
				// This branch sets both width and height for all three shared boxes, because the
				// operation detail box is laid out differently.
				this.tplManipulation.Controls.Add(this.DeadGroupBoxShare(gbOperation,544,268,148,280));
				this.gbQuestionInfoManipulation.Controls.Add(this.DeadGroupBoxShare(gbKen,312,20,212,196));
				this.gbQuestionInfoManipulation.Controls.Add(this.DeadGroupBoxShare(gbStraitGrade,308,228,216,46));
				
				this.tplManipulation.Controls.Add(this.plInfo);
			}
		}
			
		/// <summary>
		/// Only the branch that matches the type code fills its own tab's fields, and the other
		/// tabs' fields keep their old values. Type "5" sets nothing here because
		/// SelecedIndexChanged has already written the operation text.
		/// </summary>
		private void ReadQuestion(DataRow dr,string QuestionType)
		{
			// 单选
			if(QuestionType=="1")
			{
				txtSingle.Text=dr["TMMS"].ToString().Trim();
				txtImage.Text=dr["TP"].ToString().Trim();
				txtPr1.Text=dr["XX1"].ToString().Trim();
				txtPr2.Text=dr["XX2"].ToString().Trim();
				txtPr3.Text=dr["XX3"].ToString().Trim();
				txtPr4.Text=dr["XX4"].ToString().Trim();
				// ToUpper lets a stored "b" match the list item "B".
				cbSolution.SelectedItem=dr["DA"].ToString().Trim().ToUpper();	
			}
				// 多选
			if(QuestionType=="2")
			{
				this.cbSolution1.Checked=false;
				this.cbSolution2.Checked=false;
				this.cbSolution3.Checked=false;
				this.cbSolution4.Checked=false;

				txtMany.Text=dr["TMMS"].ToString().Trim();
				txtImageMany.Text=dr["TP"].ToString().Trim();
				txtPr1Many.Text=dr["XX1"].ToString().Trim();
				txtPr2Many.Text=dr["XX2"].ToString().Trim();
				txtPr3Many.Text=dr["XX3"].ToString().Trim();
				txtPr4Many.Text=dr["XX4"].ToString().Trim();
				// This local tp hides the form's tp field inside the block, so the tab-name field
				// is left unchanged.
				string tp=dr["DA"].ToString().Trim().ToUpper();
				// A multiple-choice answer is a set of letters in any order. For example, "ACD"
				// checks A, C and D. The boxes are cleared first so ticks from the previous
				// question do not remain.
				if(tp.IndexOf("A")>=0)
					cbSolution1.Checked=true;
				if(tp.IndexOf("B")>=0)
					cbSolution2.Checked=true;
				if(tp.IndexOf("C")>=0)
					cbSolution3.Checked=true;
				if(tp.IndexOf("D")>=0)
					cbSolution4.Checked=true;
			}
				// 判断
			if(QuestionType=="3")
			{
				txtJudge.Text=dr["TMMS"].ToString().Trim();
				txtImageJudge.Text=dr["TP"].ToString().Trim();
				try
				{
					// Answer 1 selects "对" and 0 selects "错". Any other number, or text that does
					// not parse, leaves the previous selection in place.
					int tp=int.Parse(dr["DA"].ToString().Trim());
					if(tp==1)
						cbSolutionJudge.SelectedIndex=0;
					else if(tp==0)
						cbSolutionJudge.SelectedIndex=1;
				}
				catch
				{
				}
			}
				// 填空
			if(QuestionType=="4")
			{
				// For fill-in questions the XX1 to XX4 columns hold the expected blank answers,
				// not choice options.
				txtCalking.Text=dr["TMMS"].ToString().Trim();
				txtImageCalking.Text=dr["TP"].ToString().Trim();
				txtSolutionCalking1.Text=dr["XX1"].ToString().Trim();
				txtSolutionCalking2.Text=dr["XX2"].ToString().Trim();
				txtSolutionCalking3.Text=dr["XX3"].ToString().Trim();
				txtSolutionCalking4.Text=dr["XX4"].ToString().Trim();
				// DA "0" means the fill-in answers have no order requirement. Any other value sets
				// the order box.
				if(dr["DA"].ToString().Trim()=="0")
					ckManyS.Checked=false;
				else
					ckManyS.Checked=true;
						
			}
				// 操作
			if(QuestionType=="5")
			{
			}
	
		}
		/// <summary>
		/// Does nothing when no row is selected. The operation text box is cleared for every
		/// question type, so stale steps never stay visible after switching rows.
		/// </summary>
		private void SelecedIndexChanged()
		{
			if(qgSingle.SelectedIndices.Count!=0)
			{
				// The row returned for the selection supplies TX, NYD and ZSD. Its TX chooses
				// which tab's fields ReadQuestion fills.
				DataRow dr=qgSingle.SelectIndexChange();
				rtxtManipulation.Text="";
				if(this.tp==tplManipulation.Name)
				{
					// For operation questions, the text is built from the MS column of every child
					// step, one step per line. Each lookup takes the first row whose TH matches
					// the hidden first column, and throws if no row matches.
					DataRow[] tacctual=dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0].GetChildRows(dre);
					for(int j=0;j<tacctual.Length;j++)
						rtxtManipulation.Text=rtxtManipulation.Text+tacctual[j]["MS"].ToString()+"\n";
					// When the question's ZSD is "0", the question description TMMS replaces the
					// joined step text.
					if(dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0]["ZSD"].ToString().Trim()=="0")
						rtxtManipulation.Text=dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0]["TMMS"].ToString().Trim();
					
				}
				// The type comes from the row's TX column, not from tp.
				ReadQuestion(dr,dr["TX"].ToString().Trim());
				// NYD values outside 0 to 2 and ZSD values outside the listed codes leave the
				// radio buttons as they were.
				if(dr["NYD"].ToString().Trim()=="0")
					rbEasy.Checked=true;
				else if(dr["NYD"].ToString().Trim()=="1")
					rbMiddling.Checked=true;
					
				else if(dr["NYD"].ToString().Trim()=="2")
					rbCramped.Checked=true;
				
				// Here ZSD 7 checks rbAll, while IniKen reports rbAll as 9 when filtering.
				if(dr["ZSD"].ToString().Trim()=="0")
					rbBase.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="1")
					rbWindows.Checked=true;
				else if (dr["ZSD"].ToString().Trim()=="2")
					rbWord.Checked=true;
			
				else if (dr["ZSD"].ToString().Trim()=="3")
					rbExcel.Checked=true;
				else if (dr["ZSD"].ToString().Trim()=="5")
					rbAccess.Checked=true;
			
				else if (dr["ZSD"].ToString().Trim()=="4")
					rbPowerpoint.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="6")
					rbInternet.Checked=true;

				else if(dr["ZSD"].ToString().Trim()=="7")
					rbAll.Checked=true;
			}
		}
		private void qgSingle_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			
			//根据ListView的选择改变而改变的属性
			
			SelecedIndexChanged();
			// Stored on every selection change, including when the selection becomes empty.
			SelectQuestionsIDGroup=qgSingle.GetSelectQuestionIDGroup();

			if(this.qgSingle.SelectedItems.Count!=0)
			{
				// The tab caption has all spaces removed, so "    单    选    题    " shows as "单选题".
				// All five labels are set because only the active tab's label is visible.
				this.lbSingleQuesiotnID.Text="当前选定的题目为: "+this.tbQuestion.SelectedTab.Text.Trim().Replace(" ","")+" 的第 "+this.qgSingle.SelectedItems[0].SubItems[1].Text+" 题";
				this.lbManyQuestionID.Text="当前选定的题目为: "+this.tbQuestion.SelectedTab.Text.Trim().Replace(" ","")+" 的第 "+this.qgSingle.SelectedItems[0].SubItems[1].Text+" 题";
				this.lbJudgeQuestionID.Text="当前选定的题目为: "+this.tbQuestion.SelectedTab.Text.Trim().Replace(" ","")+" 的第 "+this.qgSingle.SelectedItems[0].SubItems[1].Text+" 题";
				this.lbCalkingQuestionID.Text="当前选定的题目为: "+this.tbQuestion.SelectedTab.Text.Trim().Replace(" ","")+" 的第 "+this.qgSingle.SelectedItems[0].SubItems[1].Text+" 题";
				this.lbManpulaionQuesitonID.Text="当前选定的题目为: "+this.tbQuestion.SelectedTab.Text.Trim().Replace(" ","")+" 的第 "+this.qgSingle.SelectedItems[0].SubItems[1].Text+" 题";
			
			}

		}
		/// <summary>
		/// Blank or whitespace-only text asks for confirmation, and true means the user pressed OK.
		/// A null argument throws at Trim.
		/// </summary>
		private bool ValidateContent(string QuetionContent)
		{
			if(QuetionContent.Trim()=="")
				return MessageBox.Show("您想添加一道没有题目描述的题目吗？","提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK;
			else
				return true;
		}

		/// <summary>
		/// 执行相应的命令
		/// </summary>
		/// <param name="strCMD"></param>
		/// <param name="tpStr"></param>
		private void Exec(string strCmd,string tpStr)
		{
			// Any other command, or an empty selection, leaves the page and the database
			// untouched.
			if(strCmd.Trim()=="add" && qgSingle.SelectedItems.Count!=0)
			{
				// Both lookups key on TH from the hidden column 0 of the selected row. Table 0
				// holds the question fields and table 1 the MS rows that become epfq.Pr. If table
				// 0 has no match, dr0[0] throws, and btnExec_Click shows the error.
				DataRow[] dr0=dsQuesionGG.Tables[0].Select("TH='"+this.qgSingle.SelectedItems[0].SubItems[0].Text.Trim()+"'");
				DataRow[] dr1=dsQuesionGG.Tables[1].Select("TH='"+this.qgSingle.SelectedItems[0].SubItems[0].Text.Trim()+"'");

                ExamPageFountainQuestionEntity epfq = new ExamPageFountainQuestionEntity();

                // TH is the bank's question number. It is sent later as GTH in the KS_SJXQ insert.
                epfq.GroupQuestionID = dr0[0]["TH"].ToString().Trim();
                epfq.QuestionKen = dr0[0]["ZSD"].ToString().Trim();
                epfq.QuestionMS = dr0[0]["TMMS"].ToString().Trim();
                epfq.QuestionStraitGrade = dr0[0]["NYD"].ToString().Trim();
                epfq.QuestionType = dr0[0]["TX"].ToString().Trim();
                epfq.QuestionXX1 = dr0[0]["XX1"].ToString().Trim();
                epfq.QuestionXX2 = dr0[0]["XX2"].ToString().Trim();
                epfq.QuestionXX3 = dr0[0]["XX3"].ToString().Trim();
                epfq.QuestionXX4 = dr0[0]["XX4"].ToString().Trim();
                epfq.QuestionImagePath = dr0[0]["TP"].ToString().Trim();
                // One entry per matching step row, in table order. The array is empty when
                // Tables[1] has no rows for this TH.
                string[] trr = new string[dr1.Length];
                for (int i = 0; i < trr.Length; i++)
                    trr[i] = dr1[i]["MS"].ToString().Trim();
                epfq.Pr = trr;

                // The score comes from the add box on the open exam page form, so edp must be set
                // before this runs.
                epfq.QuestionMark = this.edp.txtAddQ.Text.Trim();
                edp.examPageEntity.Questions.Add(epfq);
                {
                    // The question is added to the page entity before the page total is checked.
                    // If ExamPageMark is zero or less afterwards, it is taken out again and
                    // nothing is written. Otherwise one row is inserted into KS_SJXQ.
                    if (int.Parse(this.edp.examPageEntity.ExamPageMark) <= 0)
                    {
                        System.Windows.Forms.MessageBox.Show("分数超出范围！");
                        edp.examPageEntity.Questions.Remove();
                    }
                    else
                    {
                        // Uses the constructor's pageID and the type, bank number and score
                        // already copied into epfq.
                        AddQuestion(this.pageID, epfq.QuestionType, epfq.GroupQuestionID, epfq.QuestionMark);
                    }
                }
                // PageQuestionID is blanked on every question on the page, not only the new one,
                // before the tree is redrawn.
                for (int i = 0; i < edp.examPageEntity.Questions.Count; i++)
                {
                    edp.examPageEntity.Questions[i].PageQuestionID = "";
                }
                // The page editor's tree, check boxes and fonts are refreshed from the updated
                // entity, in that order.
                edp.RushThisToTree();
                edp.SelectEntityCheckbox();
                edp.SetThisTextFontEntity();
                // Closes this form after a successful add, whatever the result of the score check.
                this.Dispose();
			}
		}

		public string IniStraitGrade()
		{
			// Difficulty codes are 2 hard, 1 middling and 0 easy. rbEasy starts checked, so null
			// needs all three to be unchecked.
			if (this.rbCramped.Checked ==true) return "2";

			else if (this.rbMiddling.Checked==true) return "1";
			
			else if (this.rbEasy.Checked ==true) return "0";
			
			else return null;
		}

		public string IniKen()
		{
			// Topic codes are 0 base, 1 Windows, 2 Word, 3 Excel, 4 Powerpoint, 5 Access, 6
			// Internet and 9 all topics. The result returns null only if no topic button is
			// checked.
			if (this.rbBase.Checked==true) return "0";

			else if (this.rbWindows.Checked ==true) return "1";
			
			else if (this.rbWord.Checked ==true) return "2";
			
			else if (this.rbExcel.Checked ==true) return "3";
			
			else if (this.rbPowerpoint.Checked ==true) return "4"; 
			
			else if (this.rbAccess.Checked ==true)  return "5";
		
			else if (this.rbInternet.Checked ==true) return "6";
			
			else if (this.rbAll.Checked ==true) return "9"; 
			
			else return null;
		}
		/// 注意一下：    NYD1:题目的难度 TX1：题目的类型  ZSD1：题目的知识点；手册类型：单选1、多选2、判断3、填空4，操作题5
		/// <summary>
		/// 将用户界面中指定的难易程度，题目类型和知识点存在实体类里
		/// </summary>
		/// <param name="qe"></param>
		/// <returns></returns>
		public QuestionEntity InitializeNYD_TX_ZSD(QuestionEntity qe,string questionType)
		{
			//questioin类型 '1'、 '2'、 '3'、 '4'、'5'
			qe.questionType=questionType.Trim();
					
			//难易程度
			qe.straitGrade=IniStraitGrade();
			
			//知识点
			qe.ken=IniKen();

			// The same object passed in is returned after its three fields are set, so callers
			// that reassign qe keep the same instance.
			return qe;	
		}
		/// <summary>
		/// With neither option checked, the click does nothing. rbAdd can be checked only while
		/// rbAll is unchecked.
		/// </summary>
		private void btnExec_Click(object sender, System.EventArgs e)
		{
			if(this.rbAdd.Checked==true)
			{
				try
				{
					// An error during the add is shown, and the form stays open.
					Exec("add",tp.Trim());	
				}
				catch(Exception ex)
				{
					MessageBox.Show("添加试题失败！\n"+ex.Message);
				}
			}
			else if(this.rbSelect.Checked ==true)
			{		
				// Shows the search panel above the shared controls on the current tab.
				this.plInfo.Visible=true;
				// The panel comes to the front and then the search group box inside it, so both
				// draw above the shared controls on the tab.
				this.plInfo.Select();
				plInfo.BringToFront();
				gbQuestionSelect.BringToFront();
			}
		}

		/// <summary>
		/// This one handler serves all topic and difficulty buttons. Each branch calls the same
		/// filter, so any checked change reruns it. A switch between two buttons raises the event
		/// twice, once for the button losing the check and once for the one gaining it.
		/// </summary>
		private void rbAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.rbAll.Checked==true)
			{
				// While all topics are selected, adding to the paper is disabled and unchecked, so
				// a question can be added only under a single topic.
				IsAll=true;
				// With rbAdd unchecked and disabled, the add branch of btnExec_Click cannot run
				// while all topics are selected.
				rbAdd.Enabled=false;
				rbAdd.Checked=false;
			}
			else
			{
				IsAll=false;
				if(!rbAll.Checked)
					rbAdd.Enabled=true;
			}

			
			// InListView is true in normal mode, which lbptmode_Click sets each time the mouse
			// enters the list. In that mode, changing topic or difficulty does not refilter.
			// Filtering happens only after the filter-mode label has been clicked.
			if(!InListView)
			{
				if(this.rbAll.Checked==true)
				{
					QuestionsFilter(tp.Trim());
					
				}
				else if(this.rbWindows.Checked==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbWord.Checked ==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbExcel.Checked==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbPowerpoint.Checked ==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbAccess.Checked==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbInternet.Checked ==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbBase.Checked ==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbEasy.Checked==true)
				{
					// Topic buttons are tested first, so the difficulty branches run only when no
					// topic button is checked. QuestionsFilter reads both groups either way.
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbCramped.Checked==true)
				{
					QuestionsFilter(tp.Trim());
				}
				else if(this.rbMiddling.Checked ==true)
				{
					QuestionsFilter(tp.Trim());
				}
			}

		}
		/// <summary>
		/// Reloads the list with the active tab's type code plus the checked difficulty and topic
		/// codes. A tab name that matches no page does nothing.
		/// </summary>
		private void QuestionsFilter(string tpp)
		{
			if(tpp.Trim()==tplSingle.Name.Trim())
			{
				QuestionEntity qe=new QuestionEntity();
				qe=InitializeNYD_TX_ZSD(qe,"1");
				// The returned codes are trimmed. A null grade or topic would throw here before
				// any query runs.
				this.qgSingle.QuestionSelect("1",qe.straitGrade.Trim(),qe.ken.Trim());
                
			}
			else if(tpp.Trim()==tplMany.Name.Trim())
			{
                QuestionEntity qe = new QuestionEntity();
				qe=InitializeNYD_TX_ZSD(qe,"2");
				this.qgSingle.QuestionSelect("2",qe.straitGrade.Trim(),qe.ken.Trim());
			}
			else if(tpp.Trim()==tplJudge.Name.Trim())
			{
                QuestionEntity qe = new QuestionEntity();
				qe=InitializeNYD_TX_ZSD(qe,"3");
				this.qgSingle.QuestionSelect("3",qe.straitGrade.Trim(),qe.ken.Trim());
			}
			else if(tpp.Trim()==tplCalking.Name.Trim())
			{
                QuestionEntity qe = new QuestionEntity();
				qe=InitializeNYD_TX_ZSD(qe,"4");
				this.qgSingle.QuestionSelect("4",qe.straitGrade.Trim(),qe.ken.Trim());
			}
			else if(tpp.Trim()==tplManipulation.Name.Trim())
			{
                // dsss and dre are not rebuilt here, so operation step details still come from the
                // data set loaded when the tab was opened.
                QuestionEntity qe = new QuestionEntity();
				qe=InitializeNYD_TX_ZSD(qe,"5");
				this.qgSingle.QuestionSelect("5",qe.straitGrade.Trim(),qe.ken.Trim());
			}
		}

		/// <summary>
		/// The dialog opens in the QuestionImage folder under the program's startup path. Cancel
		/// leaves the text box unchanged.
		/// </summary>
		private void Browse_Click(object sender, System.EventArgs e)
		{
			this.OpenBrowse.InitialDirectory=Application.StartupPath+"\\QuestionImage\\";
			// The target text box is chosen by the name of the button that was clicked. Any other
			// name does nothing.
			if(((System.Windows.Forms.Button)sender).Name=="Browse")
			{
				if(this.OpenBrowse.ShowDialog()==DialogResult.OK)
					this.txtImage.Text=OpenBrowse.FileName;							
			}				
			else if(((System.Windows.Forms.Button)sender).Name=="BrowseMany")
			{
				if(this.OpenBrowse.ShowDialog()==DialogResult.OK)
					this.txtImageMany.Text=OpenBrowse.FileName;			
			}
			else if(((System.Windows.Forms.Button)sender).Name=="BrowseJudge")
			{
				if(this.OpenBrowse.ShowDialog()==DialogResult.OK)
					this.txtImageJudge.Text=OpenBrowse.FileName;
			}
			else if(((System.Windows.Forms.Button)sender).Name=="BrowseCalking")
			{
				if(this.OpenBrowse.ShowDialog()==DialogResult.OK)
					this.txtImageCalking.Text=OpenBrowse.FileName;	
			}
				
			
		}

		/// <summary>
		/// Entering the list switches to normal mode, so later radio changes made while reading
		/// rows do not refilter.
		/// </summary>
		private void qgSingle_MouseEnter(object sender, System.EventArgs e)
		{
			lbptmode_Click(sender,e);
		}

		private void qgSingle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Not wired: the picker's Copy menu has no items, as copy and cut are QuestionAdmin's.
			if((int)e.Button==(int)MouseButtons.Right)
			{
				if(this.qgSingle.SelectedItems.Count==0)
				{
					Copy.MenuItems[1].Enabled=false;
					Copy.MenuItems[2].Enabled=false;
					this.Copy.Show(this.qgSingle,new Point(e.X,e.Y));
				}
				else
				{
					Copy.MenuItems[1].Enabled=true;
					Copy.MenuItems[2].Enabled=true;
					this.Copy.Show(this.qgSingle,new Point(e.X,e.Y));
				}
			}
		}

		/// <summary>
		/// Shows the search panel in front of the shared controls on the current tab.
		/// </summary>
		private void label2_MouseEnter(object sender, System.EventArgs e)
		{
			plInfo.BringToFront();
			plInfo.Select();
			plInfo.Visible=true;
		}

		private void txtQuestionSelectID_TextChanged(object sender, System.EventArgs e)
		{
			// The filter prefix for the sequence-number search is passed in, and the typed text
			// follows it.
			qgSingle.QuestionsSelectID(this.txtQuestionSelectID.Text.Trim(),"XH like('");
		}

		private void rbQuestionSelectID_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only one search box is usable at a time. The box that becomes active is cleared.
			if(rbQuestionSelectID.Checked==true)
			{
				txtQuestionSelectID.Enabled=true;
				this.txtQuestionSelectID.Text="";										
				txtQuestionSelectName.Enabled=false;
			}													
			else
			{
				txtQuestionSelectID.Enabled=false;									
				txtQuestionSelectName.Enabled=true;
				txtQuestionSelectName.Text="";
			}
		}

		private void txtQuestionSelectName_TextChanged(object sender, System.EventArgs e)
		{
			// Each keystroke reruns the keyword search with the trimmed text.
			qgSingle.QuestionsSelectContent(this.txtQuestionSelectName.Text.Trim());
		}

		/// <summary>
		/// Normal mode disables its own label and enables the filter label, so only one of the two
		/// can be clicked at a time.
		/// </summary>
		private void lbptmode_Click(object sender, System.EventArgs e)
		{
			lbMode.Text="当前的试题显示是普通模式";
			this.lbptmode.Font=new Font("宋体",9,FontStyle.Bold);
			this.lbptmode.Enabled=false;
			this.lbptmode.Font=new Font("宋体",9,FontStyle.Regular);
			this.lbSelectmode.Enabled=true;
			InListView=true;
		}

		/// <summary>
		/// Filter mode sets InListView to false, so the next topic or difficulty change calls
		/// QuestionsFilter.
		/// </summary>
		private void lbSelectmode_Click(object sender, System.EventArgs e)
		{
			lbMode.Text="当前的试题显示是筛选模式";
			this.lbptmode.Font=new Font("宋体",9,FontStyle.Regular);
			this.lbptmode.Enabled=true;
			this.lbptmode.Font=new Font("宋体",9,FontStyle.Bold);
			this.lbSelectmode.Enabled=false;	
			InListView=false;
		}

		/// <summary>
		/// Keeping the 160 and 387 increments identical to the leave handler returns both controls
		/// to their original widths after each hover.
		/// </summary>
		private void rtxtManipulation_MouseEnter(object sender, System.EventArgs e)
		{
				// Widens the panel and text box on hover. The leave handler subtracts the same 160
				// and 387, so the two pairs must stay equal.
				this.gbQuestionInfoManipulation.Width=gbQuestionInfoManipulation.Width+160;
				this.rtxtManipulation.Width=this.rtxtManipulation.Width+387;
		}

		private void rtxtManipulation_MouseLeave(object sender, System.EventArgs e)
		{
			this.gbQuestionInfoManipulation.Width=gbQuestionInfoManipulation.Width-160;
			this.rtxtManipulation.Width=this.rtxtManipulation.Width-387;
		}

		private void plInfo_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Hides the search panel when the mouse comes within 1 pixel of the left edge or 5
			// pixels of the right or bottom edge.
			if(e.X<=1 | e.X>=plInfo.Width-5 | e.Y>=plInfo.Height-5)
				plInfo.Visible=false;
		}

		/// <summary>
		/// Hides the search panel but leaves any filter already applied to the list.
		/// </summary>
		private void btnClosepan_Click(object sender, System.EventArgs e)
		{
			plInfo.Visible=false;
		}

        /// <summary>
        /// Inserts exactly one row per call. GTH and FS go in as numbers, so a non-numeric question
        /// ID or score is stored as NULL.
        /// </summary>
        private void AddQuestion(string PageID, string QuestionType, string QuestionID, string Score)
        {
            LocalDb ld = new LocalDb();
            string sqlstr;
            // Text values are quoted and numbers are inserted unquoted. For example, Score "12.50"
            // becomes 12.50, and "abc" becomes NULL.
            sqlstr = string.Format("insert into KS_SJXQ(SJH,TX,GTH,FS) values('{0}','{1}',{2},{3})", SqlText(PageID), SqlText(QuestionType), SqlNumber(QuestionID), SqlNumber(Score));
            ld.ExecCommand(sqlstr);
        }

        //SQL文本值：单引号转义
        private static string SqlText(string value)
        {
            // A null value becomes an empty string, and each single quote is doubled, so "it's"
            // becomes "it''s".
            return value == null ? "" : value.Replace("'", "''");
        }

        //SQL数值：只接受数字
        private static string SqlNumber(string value)
        {
            // NumberStyles.Number also accepts a sign and thousands separators, so "1,200" becomes
            // 1200.
            decimal number;
            // Invariant culture is used so "3.5" parses the same on every locale. Surrounding
            // spaces are trimmed, so " 3 " becomes 3.
            if (value != null && decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            // Returned unquoted so the statement inserts an SQL NULL rather than text.
            return "NULL";
        }

        //窗体移动及改变大小：参数整数：为系统DLL里的方法,光标 Cursors为控件光标类型：枚举（SizeAll:四个不同方向的箭头）
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            // The cursor is changed before the message is sent and set back to the default after
            // SendMessage returns.
            this.Cursor = currType;     //当前光标类型
            // Mouse capture is released first so the system can take over the drag started by the
            // message below.
            ReleaseCapture();           //释放捕获的鼠标
            SendMessage(this.Handle, 274, sysCom, 0);
            this.Cursor = Cursors.Default;
        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the move code with the four-way arrow cursor.
            formMove_changeSize(0xF012, System.Windows.Forms.Cursors.SizeAll);  //移动窗体
        }
	}
}
