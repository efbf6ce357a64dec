/*
 * Edits exam-paper templates: a top list shows saved templates, and the area below holds the name,
 * source bank, total score, subject checkboxes and parameter rows (type, difficulty, subject,
 * count, score) of one template. Picking a template starts th1, which hands ssee to the window's
 * thread; ssee runs a progress thread th and loads the template through selectlV. Exec saves,
 * deletes or updates by whichever operation radio button is checked, always through the static
 * ExamPageModeLogic. Parameter rows show display text but are switched to numeric codes around
 * every read into an entity. The fields strAdmin, ea, SelectLabel and ThisSelectID carry state
 * between handlers and are read in the order those handlers set them.
 */
using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Threading; 
using System.Data; 
using Sun.WebExam.BusinessEntity; 
using Sun.WebExam.BusinessEntity.ExamPageModeEntity; 
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic; 
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin; 
using Sun.WebExam.DataAccess; 
using System.Runtime.InteropServices; 
namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// "界面"：试卷模板编辑界面
	/// </summary>
	public class ExamPageModePoint : System.Windows.Forms.Form
	{
		#region 全局变量声明区

        /// <summary>
        /// 获取知识点字符串
        /// </summary>
		private string GetKenString="";
        /// <summary>
        /// 知识点字符串
        /// </summary>
		private string strKen="";
        /// <summary>
        /// 参数列表中已分配的分数
        /// </summary>
		private double Marka=0;
        /// <summary>
        /// 触发操作的控件名
        /// </summary>
		private string strAdmin="";
        /// <summary>
        /// 与当前模板名称同名的模板数
        /// </summary>
		private int isModeOver;
		//进度条线程
		private System.Threading.Thread th;
		//模板选择操作线程
		private System.Threading.Thread th1;
        /// <summary>
        /// 进度条每步等待的毫秒数
        /// </summary>
		private int se=0;
        /// <summary>
        /// 修改前的模板名称
        /// </summary>
		private string SelectLabel="";
        /// <summary>
        /// 当前选中模板的ID
        /// </summary>
		private string ThisSelectID="";        
        /// <summary>
        /// 实体卷面模式类
        /// </summary>
		//选中模式之后的实体
		private ExamPageModeEntity ExamPageModeE;
		/// <summary>
		/// Supplies the icon that every row of lvPageMode uses through ImageIndex 0.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		//模板名称编辑的参数
		private LabelEditEventArgs ea = null; 
        /// <summary>
        /// 模板列表
        /// </summary>
		private System.Windows.Forms.ListView lvPageMode;
		/// <summary>
		/// Refilled by GetQueCount from the selected bank each time the bank, type, difficulty or
		/// subject changes, and only its first table is filtered for counting.
		/// </summary>
		private DataSet dsQue=null;// 题目数据集
		/// <summary>
		/// Static and shared by every instance of the form; the constructor, Exec and GetQueCount
		/// all read it.
		/// </summary>
		public static string ConnectionString=LocalDb.strConn;    //数据库连接
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
        /// <summary>
        /// 功能选项分组框
        /// </summary>
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Holds the whole editing area: operation choice, name, bank, total, subject group and
		/// parameter group.
		/// </summary>
		private System.Windows.Forms.Panel plRandomMode;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton rbRandomDel;
		private System.Windows.Forms.RadioButton rbRandomUpdate;
		private System.Windows.Forms.RadioButton rbRandomCreate;
        /// <summary>
        /// 模式参数列表视图
        /// </summary>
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
		/// <summary>
		/// Shows the selected template's paper count from selectlV and is reset to "0" when the
		/// editing area is cleared.
		/// </summary>
		private System.Windows.Forms.Label lbRandomPageCount;
		/// <summary>
		/// Enabled only while exactly one template is selected, and opens the paper-generation
		/// window for it.
		/// </summary>
		private System.Windows.Forms.Button btnConstitutesExamPage;
        /// <summary>
        /// 知识点范围分组框
        /// </summary>
		private System.Windows.Forms.GroupBox gbRandomKen;
		/// <summary>
		/// The seven subject checkboxes in gbRandomKen all share ckWord_CheckedChanged; their Text
		/// values are what is stored in ModeKens and mapped to ZSD codes in GetQueCount.
		/// </summary>
		private System.Windows.Forms.CheckBox ckInternet;
		private System.Windows.Forms.CheckBox ckAccess;
		private System.Windows.Forms.CheckBox ckPowerPoint;
		private System.Windows.Forms.CheckBox ckExcel;
		private System.Windows.Forms.CheckBox ckWord;
		private System.Windows.Forms.CheckBox ckWindows;
        /// <summary>
        /// 总分数
        /// </summary>
		private System.Windows.Forms.TextBox txtRandomOverallMark;
        /// <summary>
        /// 来源题库下拉框
        /// </summary>
		private System.Windows.Forms.ComboBox cbRandomQuestionGroup; 
        /// <summary>
        /// 模板名称
        /// </summary>
		private System.Windows.Forms.TextBox txtRandomModeName;
		/// <summary>
		/// Its index, 0 to 2, is stored as the difficulty code and used as the NYD filter value.
		/// </summary>
		private System.Windows.Forms.ComboBox cbRandomQuestionStrait;
		/// <summary>
		/// Its index plus one, 1 to 5, is stored as the question type code and used as the TX
		/// filter value.
		/// </summary>
		private System.Windows.Forms.ComboBox cbRandomQuestionType;
		/// <summary>
		/// MaxLength 2 keeps a single row's question count to at most two digits.
		/// </summary>
		private System.Windows.Forms.TextBox txtRandomQuestionCount;
		private System.Windows.Forms.TextBox txtRandomQuestionMark;
		private System.Windows.Forms.Label label12;
        /// <summary>
        /// 剩余分数
        /// </summary>
		private System.Windows.Forms.Label lbSMark;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
        /// <summary>
        /// 试题参数分组框
        /// </summary>
		private System.Windows.Forms.GroupBox gbQuestionMMc;
		private System.Windows.Forms.Label label1;
        /// <summary>
        /// 包含的难易度
        /// </summary>
		private System.Windows.Forms.Label lbStraitGrade;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Holds either "随机抽取" alone, when no subject is checked, or "不指定" followed by each checked
		/// subject; ckWord_CheckedChanged rebuilds it.
		/// </summary>
		private System.Windows.Forms.ComboBox cbKens;
		private System.Windows.Forms.CheckBox ckbese;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label15;
		/// <summary>
		/// Number of questions in the bank matching the current type, difficulty and subject; a "0"
		/// here makes adding a row ask for confirmation first.
		/// </summary>
		private System.Windows.Forms.Label lbQuecount;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label9;
		/// <summary>
		/// Covers the form while a template loads, and is shown and hidden by ssee.
		/// </summary>
		private System.Windows.Forms.Panel plpg;
		private Sun.WebExam.BusinessLogic.Controls.SunProgressBar sunProgressBar1;
		private System.Windows.Forms.PictureBox picHelp;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		/// <summary>
		/// Sum of the question counts of all parameter rows, filled by GetQuestionOutCount.
		/// </summary>
		private System.Windows.Forms.Label lbQueOutCount;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion 全局变量声明区
		///卷面模式接口，用来操作卷面模式
		public static IExamPageModeLogic ExamPageModeLogic;
		#region 构造函数
		//题库数据集
		private System.Data.DataSet ds;
        /// <summary>
        /// 构造函数
        /// </summary>
		public ExamPageModePoint()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			ds=Sun.WebExam.BusinessLogic.QuestionGroupAdmin.QuestionGroupAdminAccess.QuestionGroupCheckd(ConnectionString);
			// An empty entity is created up front so ExamPageModeE already exists before any
			// template has been selected.
			ExamPageModeE=new ExamPageModeEntity();
			// Controls are built after ds is loaded, and ds is then read whenever the bank combo
			// is filled or a bank name is turned into its code.
			InitializeComponent();
			// The static logic object is replaced for each new form and is then given a reference
			// to this form through empShow.
			ExamPageModeLogic=new ExamPageModeAccessLogic(ConnectionString);
			((ExamPageModeAccessLogic)ExamPageModeLogic).empShow=this;
		}
		#endregion 构造函数
		#region 类实现方法定义
		
		/// <summary>
		/// 题库管理窗体是否已打开
		/// </summary>
		public static bool IsQuestionGroupShow = false;
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
            // Closing this form always shows the main window again, whatever the disposing flag
            // is.
            FmMain.TheMain.Visible = true;
			// The base form's own cleanup runs last, after the main window has been made visible
			// again.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExamPageModePoint));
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
			this.label17 = new System.Windows.Forms.Label();
			this.lbQueOutCount = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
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
			this.panel2 = new System.Windows.Forms.Panel();
			this.picHelp = new System.Windows.Forms.PictureBox();
			this.label16 = new System.Windows.Forms.Label();
			this.plpg = new System.Windows.Forms.Panel();
			this.label9 = new System.Windows.Forms.Label();
			this.sunProgressBar1 = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.plRandomMode.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.gbRandomKen.SuspendLayout();
			this.gbQuestionMMc.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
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
			this.lvPageMode.Location = new System.Drawing.Point(8, 52);
			this.lvPageMode.MultiSelect = false;
			this.lvPageMode.Name = "lvPageMode";
			this.lvPageMode.Size = new System.Drawing.Size(742, 104);
			this.lvPageMode.TabIndex = 30;
			this.lvPageMode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvPageMode_KeyDown);
			this.lvPageMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lvPageMode_KeyPress);
			this.lvPageMode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvPageMode_KeyDown);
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
			this.groupBox1.Location = new System.Drawing.Point(5, 178);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(744, 368);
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
			this.plRandomMode.Size = new System.Drawing.Size(736, 340);
			this.plRandomMode.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.Location = new System.Drawing.Point(640, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 50;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbStraitGrade
			// 
			this.lbStraitGrade.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbStraitGrade.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.lbStraitGrade.Location = new System.Drawing.Point(84, 192);
			this.lbStraitGrade.Name = "lbStraitGrade";
			this.lbStraitGrade.Size = new System.Drawing.Size(176, 16);
			this.lbStraitGrade.TabIndex = 48;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 192);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 16);
			this.label1.TabIndex = 46;
			this.label1.Text = "包含难易度：";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(124, 164);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(68, 16);
			this.label14.TabIndex = 43;
			this.label14.Text = "份";
			// 
			// btnConstitutesExamPage
			// 
			this.btnConstitutesExamPage.Enabled = false;
			this.btnConstitutesExamPage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnConstitutesExamPage.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnConstitutesExamPage.Image = ((System.Drawing.Image)(resources.GetObject("btnConstitutesExamPage.Image")));
			this.btnConstitutesExamPage.Location = new System.Drawing.Point(296, 312);
			this.btnConstitutesExamPage.Name = "btnConstitutesExamPage";
			this.btnConstitutesExamPage.Size = new System.Drawing.Size(128, 24);
			this.btnConstitutesExamPage.TabIndex = 39;
			this.btnConstitutesExamPage.Click += new System.EventHandler(this.btnConstitutesExamPage_Click);
			// 
			// lbRandomPageCount
			// 
			this.lbRandomPageCount.Location = new System.Drawing.Point(88, 164);
			this.lbRandomPageCount.Name = "lbRandomPageCount";
			this.lbRandomPageCount.Size = new System.Drawing.Size(156, 16);
			this.lbRandomPageCount.TabIndex = 38;
			this.lbRandomPageCount.Text = "0";
			// 
			// lbRandomExamPage
			// 
			this.lbRandomExamPage.Location = new System.Drawing.Point(16, 164);
			this.lbRandomExamPage.Name = "lbRandomExamPage";
			this.lbRandomExamPage.Size = new System.Drawing.Size(68, 16);
			this.lbRandomExamPage.TabIndex = 37;
			this.lbRandomExamPage.Text = "现有试卷：";
			// 
			// btnRandomExec
			// 
			this.btnRandomExec.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRandomExec.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnRandomExec.Image = ((System.Drawing.Image)(resources.GetObject("btnRandomExec.Image")));
			this.btnRandomExec.Location = new System.Drawing.Point(536, 312);
			this.btnRandomExec.Name = "btnRandomExec";
			this.btnRandomExec.Size = new System.Drawing.Size(88, 24);
			this.btnRandomExec.TabIndex = 36;
			this.btnRandomExec.Text = "保存模板&I";
			this.btnRandomExec.Click += new System.EventHandler(this.btnRandomExec_Click);
			// 
			// txtRandomOverallMark
			// 
			this.txtRandomOverallMark.Location = new System.Drawing.Point(84, 128);
			this.txtRandomOverallMark.MaxLength = 3;
			this.txtRandomOverallMark.Name = "txtRandomOverallMark";
			this.txtRandomOverallMark.Size = new System.Drawing.Size(172, 21);
			this.txtRandomOverallMark.TabIndex = 20;
			this.txtRandomOverallMark.Text = "0";
			this.txtRandomOverallMark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRandomOverallMark_KeyPress);
			this.txtRandomOverallMark.TextChanged += new System.EventHandler(this.txtRandomOverallMark_TextChanged);
			this.txtRandomOverallMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRandomQuestionMark_KeyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(28, 132);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 19;
			this.label4.Text = "总分数：";
			// 
			// cbRandomQuestionGroup
			// 
			this.cbRandomQuestionGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbRandomQuestionGroup.Location = new System.Drawing.Point(84, 96);
			this.cbRandomQuestionGroup.Name = "cbRandomQuestionGroup";
			this.cbRandomQuestionGroup.Size = new System.Drawing.Size(176, 20);
			this.cbRandomQuestionGroup.TabIndex = 18;
			this.cbRandomQuestionGroup.SelectedIndexChanged += new System.EventHandler(this.cbRandomQuestionGroup_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 16);
			this.label5.TabIndex = 17;
			this.label5.Text = "来源题库：";
			// 
			// txtRandomModeName
			// 
			this.txtRandomModeName.Location = new System.Drawing.Point(84, 64);
			this.txtRandomModeName.Name = "txtRandomModeName";
			this.txtRandomModeName.Size = new System.Drawing.Size(176, 21);
			this.txtRandomModeName.TabIndex = 16;
			this.txtRandomModeName.Text = "";
			this.txtRandomModeName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRandomModeName_KeyPress);
			this.txtRandomModeName.TextChanged += new System.EventHandler(this.txtRandomOverallMark_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 68);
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
			this.groupBox4.Location = new System.Drawing.Point(20, 4);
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
			this.rbRandomDel.CheckedChanged += new System.EventHandler(this.rbRandomDel_CheckedChanged);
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
			this.gbRandomKen.Location = new System.Drawing.Point(8, 220);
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
			this.ckbese.CheckedChanged += new System.EventHandler(this.ckWord_CheckedChanged);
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
			this.gbQuestionMMc.Controls.Add(this.label17);
			this.gbQuestionMMc.Controls.Add(this.lbQueOutCount);
			this.gbQuestionMMc.Controls.Add(this.label19);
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
			this.gbQuestionMMc.Size = new System.Drawing.Size(456, 300);
			this.gbQuestionMMc.TabIndex = 45;
			this.gbQuestionMMc.TabStop = false;
			this.gbQuestionMMc.Text = "试题参数";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(408, 236);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(16, 12);
			this.label17.TabIndex = 57;
			this.label17.Text = "题";
			// 
			// lbQueOutCount
			// 
			this.lbQueOutCount.Location = new System.Drawing.Point(372, 236);
			this.lbQueOutCount.Name = "lbQueOutCount";
			this.lbQueOutCount.Size = new System.Drawing.Size(36, 16);
			this.lbQueOutCount.TabIndex = 56;
			this.lbQueOutCount.Text = "0";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(308, 236);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(68, 16);
			this.label19.TabIndex = 55;
			this.label19.Text = "总共已出：";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(408, 212);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(16, 12);
			this.label3.TabIndex = 54;
			this.label3.Text = "题";
			// 
			// lbQuecount
			// 
			this.lbQuecount.Location = new System.Drawing.Point(372, 212);
			this.lbQuecount.Name = "lbQuecount";
			this.lbQuecount.Size = new System.Drawing.Size(36, 16);
			this.lbQuecount.TabIndex = 53;
			this.lbQuecount.Text = "0";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(332, 212);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(44, 16);
			this.label15.TabIndex = 52;
			this.label15.Text = "现有：";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(260, 236);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(16, 12);
			this.label13.TabIndex = 42;
			this.label13.Text = "分";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(236, 188);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 50;
			this.label2.Text = "知识点：";
			// 
			// cbKens
			// 
			this.cbKens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKens.Items.AddRange(new object[] {
														"随机抽取"});
			this.cbKens.Location = new System.Drawing.Point(296, 184);
			this.cbKens.Name = "cbKens";
			this.cbKens.Size = new System.Drawing.Size(84, 20);
			this.cbKens.TabIndex = 51;
			this.cbKens.SelectedIndexChanged += new System.EventHandler(this.cbKens_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(24, 188);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 16);
			this.label7.TabIndex = 23;
			this.label7.Text = "题型：";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(12, 212);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.TabIndex = 24;
			this.label8.Text = "难易度：";
			// 
			// lbSMark
			// 
			this.lbSMark.Location = new System.Drawing.Point(224, 236);
			this.lbSMark.Name = "lbSMark";
			this.lbSMark.Size = new System.Drawing.Size(64, 16);
			this.lbSMark.TabIndex = 41;
			this.lbSMark.Text = "1";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(156, 236);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(68, 16);
			this.label12.TabIndex = 40;
			this.label12.Text = "剩余分数：";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(12, 236);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(68, 16);
			this.label11.TabIndex = 32;
			this.label11.Text = "每题分数：";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(224, 212);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(68, 16);
			this.label10.TabIndex = 31;
			this.label10.Text = "题目数目：";
			// 
			// txtRandomQuestionMark
			// 
			this.txtRandomQuestionMark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.txtRandomQuestionMark.Location = new System.Drawing.Point(84, 232);
			this.txtRandomQuestionMark.MaxLength = 4;
			this.txtRandomQuestionMark.Name = "txtRandomQuestionMark";
			this.txtRandomQuestionMark.Size = new System.Drawing.Size(64, 21);
			this.txtRandomQuestionMark.TabIndex = 30;
			this.txtRandomQuestionMark.Text = "0";
			this.txtRandomQuestionMark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRandomOverallMark_KeyPress);
			this.txtRandomQuestionMark.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRandomQuestionMark_KeyUp);
			// 
			// txtRandomQuestionCount
			// 
			this.txtRandomQuestionCount.Location = new System.Drawing.Point(296, 208);
			this.txtRandomQuestionCount.MaxLength = 2;
			this.txtRandomQuestionCount.Name = "txtRandomQuestionCount";
			this.txtRandomQuestionCount.Size = new System.Drawing.Size(28, 21);
			this.txtRandomQuestionCount.TabIndex = 29;
			this.txtRandomQuestionCount.Text = "0";
			this.txtRandomQuestionCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRandomOverallMark_KeyPress);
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
			this.cbRandomQuestionType.Location = new System.Drawing.Point(72, 184);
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
			this.cbRandomQuestionStrait.Location = new System.Drawing.Point(72, 208);
			this.cbRandomQuestionStrait.Name = "cbRandomQuestionStrait";
			this.cbRandomQuestionStrait.Size = new System.Drawing.Size(96, 20);
			this.cbRandomQuestionStrait.TabIndex = 27;
			this.cbRandomQuestionStrait.SelectedIndexChanged += new System.EventHandler(this.cbRandomQuestionStrait_SelectedIndexChanged);
			// 
			// btnRandomParamAdd
			// 
			this.btnRandomParamAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRandomParamAdd.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnRandomParamAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnRandomParamAdd.Image")));
			this.btnRandomParamAdd.Location = new System.Drawing.Point(108, 264);
			this.btnRandomParamAdd.Name = "btnRandomParamAdd";
			this.btnRandomParamAdd.Size = new System.Drawing.Size(92, 24);
			this.btnRandomParamAdd.TabIndex = 34;
			this.btnRandomParamAdd.Click += new System.EventHandler(this.btnRandomParamAdd_Click);
			// 
			// btnRandomParamDel
			// 
			this.btnRandomParamDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnRandomParamDel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.btnRandomParamDel.Image = ((System.Drawing.Image)(resources.GetObject("btnRandomParamDel.Image")));
			this.btnRandomParamDel.Location = new System.Drawing.Point(264, 264);
			this.btnRandomParamDel.Name = "btnRandomParamDel";
			this.btnRandomParamDel.Size = new System.Drawing.Size(92, 24);
			this.btnRandomParamDel.TabIndex = 35;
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
			this.lvRandomParam.Location = new System.Drawing.Point(12, 16);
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
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(754, 40);
			this.panel1.TabIndex = 33;
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.picHelp);
			this.panel2.Controls.Add(this.label16);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(754, 40);
			this.panel2.TabIndex = 51;
			// 
			// picHelp
			// 
			this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.picHelp.BackColor = System.Drawing.Color.Transparent;
			this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
			this.picHelp.Location = new System.Drawing.Point(664, 8);
			this.picHelp.Name = "picHelp";
			this.picHelp.Size = new System.Drawing.Size(32, 32);
			this.picHelp.TabIndex = 12;
			this.picHelp.TabStop = false;
			this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label16.Location = new System.Drawing.Point(712, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(32, 16);
			this.label16.TabIndex = 16;
			this.label16.Text = "帮助";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// plpg
			// 
			this.plpg.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.plpg.BackColor = System.Drawing.Color.White;
			this.plpg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plpg.Controls.Add(this.label9);
			this.plpg.Controls.Add(this.sunProgressBar1);
			this.plpg.Location = new System.Drawing.Point(146, 98);
			this.plpg.Name = "plpg";
			this.plpg.Size = new System.Drawing.Size(452, 72);
			this.plpg.TabIndex = 34;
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
			// sunProgressBar1
			// 
			this.sunProgressBar1.BackColor = System.Drawing.Color.White;
			this.sunProgressBar1.BackColors = System.Drawing.Color.White;
			this.sunProgressBar1.BroderColor = System.Drawing.Color.Gray;
			this.sunProgressBar1.Color = System.Drawing.Color.SteelBlue;
			this.sunProgressBar1.Location = new System.Drawing.Point(4, 32);
			this.sunProgressBar1.MaxValue = 100;
			this.sunProgressBar1.MinValue = 0;
			this.sunProgressBar1.Name = "sunProgressBar1";
			this.sunProgressBar1.Size = new System.Drawing.Size(440, 32);
			this.sunProgressBar1.Step = 0;
			this.sunProgressBar1.TabIndex = 1;
			this.sunProgressBar1.Value = 0;
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 50000;
			this.toolTip1.InitialDelay = 5;
			this.toolTip1.ReshowDelay = 5;
			// 
			// ExamPageModePoint
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(754, 556);
			this.Controls.Add(this.plpg);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lvPageMode);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ExamPageModePoint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 试卷模板编辑";
			this.Load += new System.EventHandler(this.ExamPageMode_Load);
			this.groupBox1.ResumeLayout(false);
			this.plRandomMode.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.gbRandomKen.ResumeLayout(false);
			this.gbQuestionMMc.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.plpg.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows 窗体设计器生成的代码
		/// <summary>
		/// 窗体加载事件
		/// </summary>
		private void ExamPageMode_Load(object sender, System.EventArgs e)
		{
			
			// Setting the index fires the count refresh before the rest of the form is set up.
			this.cbKens.SelectedIndex=0;
			// At load the create radio button is still unchecked, so checking it here raises
			// rbRandomCreate_CheckedChanged, which fills the bank combo and resets the editing
			// area; the template list is then loaded.
			ControlStartChanger();
			// At load the name is empty, so this leaves the subject and parameter groups and the
			// save button disabled.
			SetThisPanel();
		}
		#region 开始控件状态配置

		/// <summary>
		/// 开始控件配置
		/// </summary>
		private void ControlStartChanger()
		{
			// When Exec runs on behalf of a parameter deletion (strAdmin is the add button's
			// name), the form stays in its current mode. In every other case it falls back to
			// create mode.
			if (strAdmin != "btnRandomParamAdd")
				this.rbRandomCreate.Checked = true;

			// Save stays off until a row is added, a focused name or total is edited with rows
			// present, or delete is chosen with a selection.
			this.btnRandomExec.Enabled = false;

			// The template list is reloaded only outside the parameter-deletion path, so the
			// current selection and ThisSelectID stay put there.
			if (strAdmin != "btnRandomParamAdd")
				listViewInite();
		}
		/// <summary>
		/// 将控件恢复到初始状态
		/// </summary>
		private void ControlStartChangera()
		{
			// Any failure in these resets, such as selecting index 0 when no bank was loaded, is
			// shown as the full exception text and stops the resets that follow it.
			try
			{
				// The bank combo is rebuilt from ds each time, so its items follow ds row order
				// and index 0 is the first bank.
				SetQuestionGroupToCb();
				// Changing the difficulty or type index raises its handler, which recounts the
				// matching questions.
				this.cbRandomQuestionStrait.SelectedIndex=0;
				this.cbRandomQuestionType.SelectedIndex=0;
				this.plpg.Visible=false;

				// Items.Clear left the index at -1, so this always raises
				// cbRandomQuestionGroup_SelectedIndexChanged, which recounts and re-evaluates the
				// panel.
				this.cbRandomQuestionGroup.SelectedIndex=0;
				// Clearing a non-empty name raises the shared TextChanged handler, which disables
				// the subject and parameter groups through SetThisPanel.
				this.txtRandomModeName.Text="";

				this.txtRandomOverallMark.Text="0";
				this.txtRandomQuestionCount.Text="0";
				this.txtRandomQuestionMark.Text="0";
				this.lbRandomPageCount.Text="0";
				this.lbStraitGrade.Text="";
				
				// Each box that actually changes raises ckWord_CheckedChanged, so cbKens ends up
				// holding only "随机抽取".
				SetThisCheckBoxKen(false);
				lvRandomParam.Items.Clear();
				// When this runs from rbRandomCreate_CheckedChanged the button is already checked,
				// so no event fires and there is no recursion.
				rbRandomCreate.Checked = true;
				this.btnRandomExec.Enabled = false;
			}
			catch(Exception ee)
			{
				// The message shows the full exception, stack included, and the form stays open.
				MessageBox.Show(ee.ToString());
			}
		}
		#endregion
        
		/// <summary>
		/// 设置所有知识点复选框的选中状态
		/// </summary>
		private void SetThisCheckBoxKen(bool b)
		{
			// Every child of gbRandomKen is cast to CheckBox. A control of any other type placed
			// in that group box would make the cast yield null and throw here.
			for(int i=0;i<this.gbRandomKen.Controls.Count;i++)
				(this.gbRandomKen.Controls[i] as CheckBox).Checked = b;
		}
		#region 生成题库下拉框

		/// <summary>
		/// 生成题库下拉框
		/// </summary>
		private void SetQuestionGroupToCb()
		{
			// Bank display names come from the MC column; each lookup that maps a name back to its
			// DM code takes the first matching row.
			this.cbRandomQuestionGroup.Items.Clear();
			for(int i=0;i<this.ds.Tables[0].Rows.Count;i++)
			{
				this.cbRandomQuestionGroup.Items.Add(ds.Tables[0].Rows[i]["MC"]);
			}
		}


		#endregion
		#region 更新ListView

		/// <summary>
		/// 更新listview
		/// </summary>
		private void listViewInite()
		{
			// Clearing and reloading the list drops the current selection, so callers must
			// reselect by ID or by position afterwards.
			this.lvPageMode.Items.Clear();

			// Each row's subitems are, in order: name (MBMC), ID (MBID), bank (TKH), total (ZFS),
			// type (MBLX). Other methods read them by these positions.
			DataSet s = ExamPageModeLogic.ExamPageModeSelect();
			// One row is added per template returned by the query, in the query's order.
			for(int i=0;i<s.Tables[0].Rows.Count;i++)
			{
				ListViewItem lv = new ListViewItem();
				// Every template uses the same icon, image 0 of imageList1.
				lv.ImageIndex = 0;
				lv.SubItems[0].Text = s.Tables[0].Rows[i]["MBMC"].ToString().Trim();
				lv.SubItems.Add(s.Tables[0].Rows[i]["MBID"].ToString().Trim());
				lv.SubItems.Add(s.Tables[0].Rows[i]["TKH"].ToString().Trim());
				lv.SubItems.Add(s.Tables[0].Rows[i]["ZFS"].ToString().Trim());
				lv.SubItems.Add(s.Tables[0].Rows[i]["MBLX"].ToString().Trim());
				this.lvPageMode.Items.Add(lv);
			}

		}


		#endregion
        
		#region 知识点的获取

		/// <summary>
		/// 获取知识点
		/// </summary>
		private void GetKen(CheckBox cb)
		{
			// Null entries from the as-cast and unchecked boxes add nothing; each checked box
			// appends its Text and a comma.
			if(cb!=null&& cb.Checked)
			    GetKenString=GetKenString+cb.Text+",";
		}
        
		/// <summary>
		/// 获取知识点字符串
		/// </summary>
		private string GetKenStr()
		{
			// The shared buffer is reset on each call, because GetKen only appends to it.
			GetKenString="";
			// The order follows the group box's child order (基础试题, Word, Internet, Access,
			// PowerPoint, Excel, Windows), not the visual layout, so checking Windows and Word
			// gives "Word,Windows".
			for (int i=0;i < this.gbRandomKen.Controls.Count;i++)
				GetKen(this.gbRandomKen.Controls[i] as CheckBox);
			// This drops the trailing comma added by GetKen, so "Windows,Word," becomes
			// "Windows,Word". With nothing checked the result is an empty string.
			if(GetKenString!="")
			    return GetKenString.Substring(0,GetKenString.Length - 1);
			else 
				return "";
		}

		#endregion	

		#region 知识点的确定

		/// <summary>
		/// 知识点的确定
		/// </summary>
		private void btnOKKen_Click(object sender, System.EventArgs e)
		{
			// Stores the current subject list in strKen and hides the subject group.
			this.strKen="";
			strKen=GetKenStr();
			this.gbRandomKen.Visible=false;
		}
		#endregion
		#region 键值判断

		/// <summary>
		/// 键值判断
		/// </summary>
		public static bool ValidateNumber(string strKeyCode)
		{
			// Key names are compared as strings, so Keys.D5 arrives as "D5" and Keys.NumPad5 as
			// "NumPad5"; the non-digit names are tested again on every pass, which does not change
			// the result.
			bool ValidateFlag=false;
			
			// The check accepts digit keys on the main row and the keypad, Back, OemPeriod and
			// Decimal.
			for(int i=0;i<10;i++)
				if (strKeyCode=="D"+i.ToString() || 
					strKeyCode=="NumPad"+i.ToString() || 
					strKeyCode=="Back" || strKeyCode=="OemPeriod" ||
					strKeyCode==System.Windows.Forms.Keys.Decimal.ToString().Trim())
					ValidateFlag=true;
			
			// The flag is set when any pass matched and is returned unchanged.
			if (!ValidateFlag) 
				return false;
			else 
				return true;
		}
		#endregion

		#region TextBox的判断输入

		/// <summary>
		/// TextBox的判断输入
		/// </summary>
		public static bool TxtValidate(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// A rejected key resets the sending box to "0"; the sender is expected to be a
			// TextBox.
			if (!ValidateNumber(e.KeyCode.ToString()))
			{
				((sender as TextBox)).Text = "0";
				// False tells the caller the key was not a digit, a period or Back.
				return false;
			}
			return true;
		}
		#endregion

		#region 获取ListView的分数
		/// <summary>
		/// 添加参数捕获键盘事件
		/// </summary>
		private void txtRandomQuestionMark_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Blank boxes become "0" so that the parse below has a number, and so that the "0"
			// checks in btnRandomParamAdd_Click treat a blank as not filled in.
			if(this.txtRandomQuestionMark.Text.Trim()=="")
				this.txtRandomQuestionMark.Text="0";
			if(this.txtRandomOverallMark.Text.Trim()=="")
				this.txtRandomOverallMark.Text="0";
			if(this.txtRandomQuestionCount.Text.Trim()=="")
				this.txtRandomQuestionCount.Text="0";
			
			// Any parse failure, such as text with two periods, is swallowed and lbSMark keeps its
			// old value.
			try
			{
				// Remaining score is the total, minus what the listed rows already use, minus the
				// pending row's mark times count. For example, a total of 100 with rows using 40
				// and a pending 2 points × 10 questions leaves 40. Parse failures leave the label
				// unchanged.
				this.lbSMark.Text=(	System.Convert.ToDouble(this.txtRandomOverallMark.Text.Trim())
					-(this.GetListViewMark())-
					double.Parse(this.txtRandomQuestionMark.Text.Trim())*double.Parse(this.txtRandomQuestionCount.Text.Trim())).ToString();
			}
			catch
			{}
}
		/// <summary>
		/// 获取参数列表中已分配的分数
		/// </summary>
		private double GetListViewMark()
		{
			// Column 4 of each row holds that row's total, mark × count, so rows of 20 and 15 give
			// 35; a non-numeric cell throws to the caller.
			double mark=0;
			for(int i=0;i<lvRandomParam.Items.Count;i++)
				mark+=System.Convert.ToDouble(lvRandomParam.Items[i].SubItems[4].Text.Trim());
			return mark;
		}

		#endregion

		#region 试题列表的ColumnClick事件

		/// <summary>
		/// 试题列表的ColumnClick事件
		/// </summary>
		private void lvRandomParam_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicks cycle None, then Ascending, then alternate between Descending and Ascending;
			// ListView sorts by item text, which is the first column, whichever column was
			// clicked.
			if(lvRandomParam.Sorting==SortOrder.None)
				lvRandomParam.Sorting=SortOrder.Ascending;
			else if(lvRandomParam.Sorting == SortOrder.Ascending)
				lvRandomParam.Sorting=SortOrder.Descending;
			else if (lvRandomParam.Sorting == SortOrder.Descending)
				lvRandomParam.Sorting=SortOrder.Ascending;
		}
		#endregion

		#region 参数的增加Method

		/// <summary>
		/// 要增加的参数
		/// </summary>
		private void ParamsAdd()
		{
			// Both boxes are compared as text, so a row is added only when neither the count nor
			// the mark is exactly "0".
			if(this.txtRandomQuestionCount.Text.Trim()!="0"&&this.txtRandomQuestionMark.Text.Trim()!="0")
			{
				// Read before the row is built because the "不指定" case needs every checked subject.
				string str = this.GetKenStr();
				ListViewItem lv = new ListViewItem();
				
				// The parameter list holds codes when a row is first added: question type is the
				// combo index plus one (1 to 5) and difficulty is the raw index (0 to 2).
				// RushListViewJust turns these into display text straight after.
				lv.SubItems[0].Text = (cbRandomQuestionType.SelectedIndex+1).ToString().Trim();
				lv.SubItems.Add(cbRandomQuestionStrait.SelectedIndex.ToString().Trim());
				// "不指定" records every checked subject joined with "/". Otherwise only the chosen
				// subject is recorded.
				if (this.cbKens.Text.Trim() == "不指定")
					lv.SubItems.Add(str.Replace(",","/"));
				else
					lv.SubItems.Add(this.cbKens.Text.Trim());
				// The count is stored as typed and later summed by GetQuestionOutCount with
				// int.Parse.
				lv.SubItems.Add(this.txtRandomQuestionCount.Text.Trim());
				// The row's score column stores mark × count, and GetListViewMark sums that
				// column. A mark of 2 with 5 questions stores 10.
				lv.SubItems.Add((double.Parse(this.txtRandomQuestionMark.Text.Trim())*double.Parse(this.txtRandomQuestionCount.Text.Trim())).ToString());
				
				// The row is added while it still holds codes and is converted to display text on
				// the next line.
				this.lvRandomParam.Items.Add(lv);
				
				RushListViewJust();
				// Count and mark go back to "0" for the next row; these assignments do not raise
				// KeyUp, so lbSMark keeps the figure computed while typing.
				this.txtRandomQuestionCount.Text = "0";
				this.txtRandomQuestionMark.Text = "0";
			}
		}
		#endregion

		#region 参数的删除、选择及释放资源

		/// <summary>
		/// 参数的删除
		/// </summary>
		private void btnRandomParamDel_Click(object sender, System.EventArgs e)
		{
			 // The count is taken before any removal because SelectedItems shrinks as rows go.
			 int itemCount = this.lvRandomParam.SelectedItems.Count;
			if(this.lvRandomParam.SelectedIndices.Count !=0)
			{
				// Each pass removes whichever row is now first in the selection; with rows 1 and 3
				// selected, row 1 goes first, the old row 3 becomes index 2 and is removed next.
				for(int i=0;i<itemCount;i++)
				this.lvRandomParam.Items.RemoveAt(this.lvRandomParam.SelectedIndices[0]);
				// A match between the name box and a listed template means an existing template is
				// open, so the shortened list is saved at once; in create mode with a new name,
				// the rows are only removed from the screen.
				CheckMode();
				if(isModeOver>0)
				{
					// This recomputation has no try, so all three boxes must hold numbers when
					// rows are deleted.
					this.lbSMark.Text=(	System.Convert.ToDouble(this.txtRandomOverallMark.Text.Trim())
						-(this.GetListViewMark())-
						double.Parse(this.txtRandomQuestionMark.Text.Trim())*double.Parse(this.txtRandomQuestionCount.Text.Trim())).ToString();
					
					// strAdmin is set only around this Exec call. It makes ControlStartChanger
					// keep the current operation radio button and skip reloading the template
					// list, and it is cleared right after.
					strAdmin = this.btnRandomParamAdd.Name.Trim();
					// Exec runs in whichever mode is checked, normally update after a template has
					// been loaded.
					Exec();
					strAdmin = "";
					// Reloading from the store shows the saved rows and refreshes lbSMark from the
					// stored totals.
					selectlV(ThisSelectID);
					this.lbQueOutCount.Text = GetQuestionOutCount();
				}
			}
		}
		#region 参数的添加 其中的判断是否已经存在
		/// <summary>
		/// 添加模式的参数
		/// </summary>
		private void btnRandomParamAdd_Click(object sender, System.EventArgs e)
		{
			// Adding to an existing template needs a selected ID and edit mode. Create mode takes
			// the next branch.
			if(ThisSelectID.Trim() != "" & !rbRandomCreate.Checked)
			{
				// A row is accepted only while the remaining score is not negative. A blank count
				// or mark, or one of zero, is refused.
				if(double.Parse(this.lbSMark.Text.Trim())>=0)
				{
					// A count or mark of "0", which also covers boxes blanked and reset by KeyUp,
					// stops the add with a message.
					if(this.txtRandomQuestionCount.Text.Trim()=="0" ||this.txtRandomQuestionMark.Text.Trim()=="0")
						MessageBox.Show("您未填写题目的数量或分数");
					else if(this.lbQuecount.Text.Trim()!="0")
					{
						// A non-zero lbQuecount means the bank holds matching questions, so the
						// row is added without asking.
						ParamsAdd();
						this.btnRandomExec.Enabled=true;
					}
					else
					{
						// With no matching question in the bank, the row is added only when the
						// user confirms.
						if(MessageBox.Show("题库中没有一道相应的题目，您是否继续添加该参数？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						{
							ParamsAdd();
							this.btnRandomExec.Enabled=true;
						}
					}
				}
				else
					MessageBox.Show("分数已经不够用！");
			}
					   
			else if(this.rbRandomCreate.Checked)
			{
				// Create mode applies the same remaining-score, zero and question-count checks as
				// the edit branch but needs no selected ID.
				if(double.Parse(this.lbSMark.Text.Trim())>=0)
				{
					if(this.txtRandomQuestionCount.Text.Trim()=="0" ||this.txtRandomQuestionMark.Text.Trim()=="0")
						MessageBox.Show("您未填写题目的数量或分数");
					else if(this.lbQuecount.Text.Trim()!="0")
					{
						ParamsAdd();
						this.btnRandomExec.Enabled=true;
					}
					else
					{
						if(MessageBox.Show("题库中没有一道相应的题目，您是否继续添加该参数？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						{
							ParamsAdd();
							this.btnRandomExec.Enabled=true;
						}
					}
				}
				else
					MessageBox.Show("分数已经不够用！");
			}
			else
				MessageBox.Show("您未选择要添加参数的模板。");

			// The issued-question total is refreshed after every outcome, including refused adds.
			this.lbQueOutCount.Text = GetQuestionOutCount();
			
		}
		#endregion
		#endregion 

		#region 设置areaExamPageRandomCreate的Enabled状态
		/// <summary>
		/// 设置areaExamPageRandomCreate的Enabled状态
		/// </summary>
		private void SetThisPanel()
		{
			// The subject and parameter groups stay disabled until there is both a name and a
			// non-zero total.
			if(this.txtRandomModeName.Text.Trim()==""||this.txtRandomOverallMark.Text.Trim()=="0" )
			{
				// With either field missing, saving is also turned off, so a half-filled template
				// cannot be stored.
				this.gbRandomKen.Enabled=false;
				this.gbQuestionMMc.Enabled=false;
				this.btnRandomExec.Enabled=false;
			}
			else
			{
				// Save is not enabled here; it still needs a row to be added or a focused edit to
				// be made.
				this.gbRandomKen.Enabled=true;
				this.gbQuestionMMc.Enabled=true;
			}
		}
		
		#endregion

		#region 判断两个ListView是否和现有侧板模式重名了from

		/// <summary>
		/// 统计与当前模板名称同名的模板数
		/// </summary>
		private void CheckMode()
		{
			// Counts rows whose trimmed first column equals the trimmed name box, as an exact,
			// case-sensitive comparison.
			isModeOver=0;
			for(int i=0;i<lvPageMode.Items.Count;i++)
			{
				if(lvPageMode.Items[i].SubItems[0].Text.Trim()==this.txtRandomModeName.Text.Trim())
					isModeOver++;
			}
		}

		#endregion

		#region Excute函数段体 

		/// <summary>
		/// 根据所选操作新建、删除或修改模板
		/// </summary>
		private void Exec()
		{
			// isModeOver is refreshed first because both the create and the update branches decide
			// on it.
			CheckMode();
			if(this.rbRandomCreate.Checked)
			{
				if(isModeOver>0)
				{
					MessageBox.Show("不能与现有模板重名！");
					// Focus returns to the name box so the user can change the duplicate name.
					this.txtRandomModeName.Select();
				}
				else
				{
					// ToEntity fills the name, total, bank code and rows but leaves ModeKens for
					// the next step.
					ToEntity();
					DataSet s = ExamPageModeLogic.ExamPageModeSelect();
					// The name is checked again against a fresh query, in addition to the
					// on-screen list check, before the insert is made.
					if(s.Tables[0].Select("MBMC='"+ExamPageModeE.ModeName.Trim()+"'").Length==0)
					{
						// The subjects come from the checkboxes at save time, in group box order.
						ExamPageModeE.ModeKens=GetKenStr();
						// Insertion happens only after both the screen-list check and the
						// fresh-query check found no template with this name.
						ExamPageModeLogic.ExamPageModeAdd(ExamPageModeE);
						this.rbRandomCreate.Checked=true;
					}
					else
						MessageBox.Show("您已经创建过该模板！模板名称冲突");
					// With strAdmin empty this keeps create mode and reloads the template list
					// from the store.
					ControlStartChanger();
					// After the reload, the last row is selected as the new template. This relies
					// on the query returning the new row last.
					lvPageMode.Items[lvPageMode.Items.Count-1].Selected=true;
				}
			}
			else if(this.rbRandomDel.Checked)
			{
				// Deletion needs a selected template; without one this branch only resets the
				// controls below.
				if(lvPageMode.SelectedItems.Count!=0)
				{
					string modeID=ThisSelectID.Trim();
					// The active exam list is fetched so that templates in use can be warned about
					// before deletion.
					Sun.WebExam.BusinessLogic.ExamInfoLogic.ExamInfoAccessLogic examInfo=new Sun.WebExam.BusinessLogic.ExamInfoLogic.ExamInfoAccessLogic(ConnectionString);
					DataSet dsExam=examInfo.ExamInfoSelectActive();
					// An empty page count is treated as zero, so the warning depends only on real
					// pages or active exams.
					if(ExamPageModeE.ModeExamPageCount.Trim()=="")
						ExamPageModeE.ModeExamPageCount="0";
					// Counts active exams whose MBID equals the selected template's ID.
					int examCount=dsExam.Tables[0].Select("MBID='"+modeID+"'").Length;
					// Deletion asks for confirmation when the template already has generated
					// papers or is used by an active exam. Otherwise it deletes straight away.
					if(ExamPageModeE.ModeExamPageCount.Trim()!="0" || examCount!=0)
					{
						if(MessageBox.Show("这个模板已经被应用于其他考试，或已经包含了试卷，您是否继续删除？\n 应用于'"+examCount+"' 场考试。\n 包含了'"+ExamPageModeE.ModeExamPageCount.Trim()+"'份试卷","警告！",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==DialogResult.OK)
							ExamPageModeLogic.ExamPageModeDelete(modeID);
					}
					else
						ExamPageModeLogic.ExamPageModeDelete(modeID);
					// The selection ID is cleared after a delete attempt, whether or not the user
					// confirmed.
					ThisSelectID="";
				}
				// Keeping delete checked here lets the next line set the button text before
				// ControlStartChanger switches to create.
				this.rbRandomDel.Checked=true;
				this.btnRandomExec.Text="保存数据&I";
				// Checking create raises rbRandomCreate_CheckedChanged, which clears the editing
				// area, and the template list is then reloaded without the deleted row.
				ControlStartChanger();
			}
			else if(this.rbRandomUpdate.Checked)
			{
				// A missing name or a zero total stops the update before any name check.
				if(this.txtRandomModeName.Text.Trim()=="" || this.txtRandomOverallMark.Text.Trim()=="0")
				{
					MessageBox.Show("您的模板信息不完整！请填写完整");
					// Returning here skips the final line, so the save button keeps its enabled
					// state.
					return;
				}
				// The selected template's own entry is counted in isModeOver, so a name conflict
				// during an update needs more than one match.
				if(isModeOver>1)
				{
					// The user is told about the duplicate before the name is put back.
					MessageBox.Show("不能与现有模板重名！");
					if(lvPageMode.SelectedItems.Count==1)
					{
						// On a name conflict the list label and the name box are put back to the
						// name held before the edit, and the pending label edit is cancelled
						// through ea. ea is therefore expected to be set before Exec runs in
						// update mode.
						lvPageMode.SelectedItems[0].SubItems[0].Text=SelectLabel;
						this.txtRandomModeName.Text=SelectLabel;
						ea.CancelEdit=true;
					}
				}
				else if(ThisSelectID.Trim()!="")
				{
					// ToEntityUpdate builds a fresh entity that carries ThisSelectID as its
					// ModeID.
					ToEntityUpdate();
					ExamPageModeE.ModeKens=GetKenStr();
					// The stored template is replaced with the edited name, total, bank, subjects
					// and rows.
					ExamPageModeLogic.ExamPageModeUpdate(ExamPageModeE);
					// The list label is updated to match, so no reload is needed after a
					// successful rename.
					if(lvPageMode.SelectedItems.Count==1)
						lvPageMode.SelectedItems[0].SubItems[0].Text=this.txtRandomModeName.Text.Trim();
				}
			}
			// Save is disabled after every Exec outcome, including rejected ones.
			this.btnRandomExec.Enabled=false;
		}

		/// <summary>
		/// 将参数列表中的代码转换为显示文字
		/// </summary>
		private void RushListViewJust()
		{
			// Only columns 0 and 1 are converted; text that is not a known code passes unchanged,
			// so running this twice is harmless. A row "3","1" becomes "判断题","中".
			for(int i=0;i<lvRandomParam.Items.Count;i++)
			{
				for(int j=0;j<lvRandomParam.Columns.Count;j++)
				{
					if(j==0)
					{
						ListViewItem.ListViewSubItem sub=lvRandomParam.Items[i].SubItems[j];
						string text=sub.Text.Trim();
						if(text=="1")
							sub.Text="单选题";
						else if(text=="2")
							sub.Text="多选题";
						else if(text=="3")
							sub.Text="判断题";
						else if(text=="4")
							sub.Text="填空题";
						else if(text=="5")
							sub.Text="操作题";
					}
					// Difficulty codes 0, 1 and 2 become 易, 中 and 难, matching the order of
					// cbRandomQuestionStrait.
					if(j==1)
					{
						ListViewItem.ListViewSubItem sub=lvRandomParam.Items[i].SubItems[j];
						string text=sub.Text.Trim();
						if(text=="2")
							sub.Text="难";
						else if(text=="1")
							sub.Text="中";
						else if(text=="0")
							sub.Text="易";
					}
				}
			}
		}

		/// <summary>
		/// 将参数列表中的显示文字转换回代码
		/// </summary>
		private void RushListViewConverse()
		{
			// Mirrors RushListViewJust, so "判断题","中" becomes "3","1"; codes already in a row pass
			// unchanged.
			for(int i=0;i<lvRandomParam.Items.Count;i++)
			{
				for(int j=0;j<lvRandomParam.Columns.Count;j++)
				{
					if(j==0)
					{
						ListViewItem.ListViewSubItem sub=lvRandomParam.Items[i].SubItems[j];
						string text=sub.Text.Trim();
						if(text=="单选题")
							sub.Text="1";
						else if(text=="多选题")
							sub.Text="2";
						else if(text=="判断题")
							sub.Text="3";
						else if(text=="填空题")
							sub.Text="4";
						else if(text=="操作题")
							sub.Text="5";
					}
					// Difficulty text is turned back into the same 0 to 2 codes used by the
					// difficulty combo's index.
					if(j==1)
					{
						ListViewItem.ListViewSubItem sub=lvRandomParam.Items[i].SubItems[j];
						string text=sub.Text.Trim();
						if(text=="难")
							sub.Text="2";
						else if(text=="中")
							sub.Text="1";
						else if(text=="易")
							sub.Text="0";
					}
				}
			}
		}

		/// <summary>
		/// 将界面数据传到新建模板的实体
		/// </summary>
		private void ToEntity()
		{
			// A new entity is created each time, so PageParams never holds rows left over from an
			// earlier save.
			ExamPageModeE=new ExamPageModeEntity();
			ExamPageModeE.ModeName=this.txtRandomModeName.Text.Trim();
			// Every template saved from this form is given type "0".
			ExamPageModeE.ModeType="0";
			ExamPageModeE.PageMark=this.txtRandomOverallMark.Text.Trim();
			// The bank code is looked up by display name, and a name containing a quote would
			// break this filter.
			ExamPageModeE.QuestionGroupID=ds.Tables[0].Select("MC='"+cbRandomQuestionGroup.SelectedItem+"'")[0]["DM"].ToString().Trim();
			// Rows are turned back into codes before they are read into the entity and turned into
			// text again afterwards. Both calls must stay paired, or the list is left showing
			// codes.
			RushListViewConverse();
			// One parameter entity is made per row, in on-screen order, with each column read by
			// its position.
			for(int i=0;i<lvRandomParam.Items.Count;i++)
			{
				ExamPageModeParamEntity param=new ExamPageModeParamEntity();
				param.QuestionType=lvRandomParam.Items[i].SubItems[0].Text.Trim();
				param.StraitGrade=lvRandomParam.Items[i].SubItems[1].Text.Trim();
				param.Ken=lvRandomParam.Items[i].SubItems[2].Text.Trim();
				param.QuestionCount=lvRandomParam.Items[i].SubItems[3].Text.Trim();
				param.QuestionMark=lvRandomParam.Items[i].SubItems[4].Text.Trim();
				ExamPageModeE.PageParams.Add(param);
			}
			RushListViewJust();
		}

		/// <summary>
		/// 将界面数据传到要修改模板的实体
		/// </summary>
		private void ToEntityUpdate()
		{
			// The update entity is built fresh, like in ToEntity, with the selected template's ID
			// added.
			ExamPageModeE=new ExamPageModeEntity();
			ExamPageModeE.ModeID=ThisSelectID.Trim();
			ExamPageModeE.ModeName=this.txtRandomModeName.Text.Trim();
			ExamPageModeE.ModeType="0";
			ExamPageModeE.PageMark=this.txtRandomOverallMark.Text.Trim();
			// The bank code is found by the selected display name, the same lookup ToEntity uses.
			ExamPageModeE.QuestionGroupID=ds.Tables[0].Select("MC='"+cbRandomQuestionGroup.SelectedItem+"'")[0]["DM"].ToString().Trim();
			// Same pairing as in ToEntity: convert to codes, copy the rows, then restore the
			// display text.
			RushListViewConverse();
			// Rows are copied by column position while they hold codes, as in ToEntity.
			for(int i=0;i<lvRandomParam.Items.Count;i++)
			{
				ExamPageModeParamEntity param=new ExamPageModeParamEntity();
				param.QuestionType=lvRandomParam.Items[i].SubItems[0].Text.Trim();
				param.StraitGrade=lvRandomParam.Items[i].SubItems[1].Text.Trim();
				param.Ken=lvRandomParam.Items[i].SubItems[2].Text.Trim();
				param.QuestionCount=lvRandomParam.Items[i].SubItems[3].Text.Trim();
				param.QuestionMark=lvRandomParam.Items[i].SubItems[4].Text.Trim();
				ExamPageModeE.PageParams.Add(param);
			}
			RushListViewJust();
		}

		/// <summary>
		/// 推进进度条
		/// </summary>
		public void select()
		{
			// Step 1 across MaxValue iterations fills the bar once. The loop stops advancing once
			// th is null.
			this.sunProgressBar1.Step = 1;
			
			// b becomes true once th is found null, and then the final abort is skipped.
			bool b = false;//是否执行完毕
			// One pass per bar unit, so MaxValue 100 gives up to 100 steps.
			for(int i=0;i<this.sunProgressBar1.MaxValue;i++)
				if(th!=null)
				{
					// Each step is marshalled to the bar's thread; once the form's handle is gone,
					// Invoke throws and the loop ends.
					try{this.sunProgressBar1.Invoke(new MethodInvoker(this.sunProgressBar1.PerformStep));}
					catch(InvalidOperationException){break;}
					// Join with a timeout acts as a sleep of up to se milliseconds. It returns
					// early only if th finishes.
					this.th.Join(se);
				}
				else
					b = true;
			// th is the thread that ssee started to run this method, so when th was still set
			// throughout, the loop ends by aborting th.
			if(!b)
			    this.th.Abort();
		}

		#region 选择lvPageMode的项目执行的函数体

		/// <summary>
		/// Loads the template selected in lvPageMode into the editing area, offering first to save
		/// any unsaved rows.
		/// </summary>
		public void ssee()
		{
			// The template is loaded on the window's thread (Mono's X11 driver is not thread-safe); th1 hands it over and ends.
			if(this.InvokeRequired)
			{
				// Invoke re-enters this method on the window's thread; if the window is already
				// gone, the error is ignored.
				try{this.Invoke(new ThreadStart(ssee));}
				catch(InvalidOperationException){}
				// The calling background thread returns here, so all the work below runs only on
				// the window's thread.
				return;
			}
			// The selection can change between the click and this call, so it is checked again.
			if(lvPageMode.SelectedIndices.Count!=0)//再次筛选
			{
				lock(this.lvPageMode.SelectedItems[0])
				{
					// Loading goes ahead only when there are no unsaved rows, which the enabled
					// save button marks.
					if(!this.btnRandomExec.Enabled)
					{
						lock(this)
						{
							try
							{
								// The editing area and the list are disabled while loading so no
								// second selection or edit starts midway.
								this.groupBox1.Enabled = false;
								this.lvPageMode.Enabled=false;
								this.lvPageMode.Capture = false;
								this.plpg.Visible=true;
								this.sunProgressBar1.Value=0;

								// The progress thread waits se milliseconds per step. At 100 ms
								// over MaxValue 100 steps, a full run takes about 10 seconds
								// unless it is aborted first.
								se = 100;
								// The progress thread runs select, which steps the bar on this
								// thread through Invoke.
								th = new Thread(new ThreadStart(select));
								th.Start();
								// SubItems[1] holds MBID, following the column order used in
								// listViewInite.
								ThisSelectID=lvPageMode.SelectedItems[0].SubItems[1].Text.Trim();
								// The database read and the filling of every field run here on the
								// window's thread.
								selectlV(this.lvPageMode.SelectedItems[0].SubItems[1].Text.Trim());
								SetThisPanel();

								// The bar is jumped to full once loading has finished, however far
								// th had stepped it.
								this.sunProgressBar1.Value=this.sunProgressBar1.MaxValue;
								this.plpg.Visible=false;
								this.lbQueOutCount.Text = GetQuestionOutCount();
								if(th.ThreadState != ThreadState.Aborted | th.ThreadState != ThreadState.Stopped | th.ThreadState != ThreadState.StopRequested)
								{
									// The progress thread is aborted and the editing area and list
									// become usable again.
									th.Abort();
									this.groupBox1.Enabled = true;
									this.lvPageMode.Enabled=true;
									this.lvPageMode.Capture = true;
								}
							}
							catch(Exception)
							{
								// Any loading failure, such as a bank code missing from ds or a
								// non-numeric row score, ends up here.
								if(th.ThreadState != ThreadState.Aborted | th.ThreadState != ThreadState.Stopped | th.ThreadState != ThreadState.StopRequested)
								{
									th.Abort();
									this.groupBox1.Enabled = true;
									this.lvPageMode.Enabled=true;
									this.lvPageMode.Capture = true;
								}
								
								// After a failed load the editing area is reset to its empty
								// create state.
								ControlStartChangera();
							}
						}
					}
					else
						if(MessageBox.Show("您刚才添加的模板参数还未保存，是否保存？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1,MessageBoxOptions.DefaultDesktopOnly)==DialogResult.Yes)
						{
							// The unsaved rows are saved in the current mode before the newly
							// selected template is loaded.
							Exec();
							this.btnRandomExec.Enabled=false;
							// Save is disabled before the recursive call, so the second pass takes
							// the loading branch and does not ask again.
							ssee();
						}
						else
						{
							// Declining discards the unsaved state by turning save off, and the
							// template is then loaded.
							btnRandomExec.Enabled=false;
							ssee();
						}
				}
			}
		}

		#endregion

		#region lvPageMode的SelectedIndexChanged

		/// <summary>
		/// lvPageMode的SelectedIndexChanged
		/// </summary>
		private void lvPageMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A bank-admin window opened from this form is closed whenever the template selection
			// changes.
			if(qa!=null&&(!base.IsDisposed))
				qa.Dispose();
			// Save is turned off as soon as the selection changes; the unsaved check below reads
			// it afterwards.
			this.btnRandomExec.Enabled=false;
			this.btnRandomExec.Text="保存数据&I";
			// Only a single selected template starts a load; no selection falls to the reset
			// branch.
			if(this.lvPageMode.SelectedItems.Count==1)
			{
				// Loading the chosen template runs on its own thread so that the progress bar
				// thread can be started and joined.
				this.th1=new Thread(new ThreadStart(ssee));
				// The loading thread only hands ssee back to the window's thread, so this handler
				// returns at once.
				th1.Start();
				
				// Paper generation is offered as soon as a single template is selected, before
				// loading has finished.
				this.btnConstitutesExamPage.Enabled=true;
			}
			else
			{
				// Paper generation needs a selected template, so it is disabled here.
				this.btnConstitutesExamPage.Enabled=false;
				// Save was turned off above, so this test finds it disabled and the save prompt is
				// not shown from this branch.
				if(btnRandomExec.Enabled)
					if(MessageBox.Show("您刚才添加的模板参数还未保存，是否保存？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1,MessageBoxOptions.DefaultDesktopOnly)==DialogResult.Yes)
					   Exec();
				// Save is turned off again before the reset in case Exec changed it.
				this.btnRandomExec.Enabled=false;
				// With no single selection, the editing area is reset after any unsaved rows have
				// been offered for saving.
				ControlStartChangera();
      	    }
		}

		#endregion
		#region 选择模式的ListView的Select，并将数据传到实体

		/// <summary>
		/// 选择模式的ListView的Select，并将数据传到实体
		/// </summary>
		private void selectlV(string ID)
		{
			string s=ID;
			// Reads the full template, with its rows and subjects, from the store by ID.
			ExamPageModeEntity ee=ExamPageModeLogic.GetExamPageMode(s.Trim(),false);
			this.txtRandomModeName.Text=ee.ModeName.Trim();
			// This expects the template's bank code to exist in ds. If there is no match, indexing
			// [0] throws.
			this.cbRandomQuestionGroup.SelectedItem=ds.Tables[0].Select("DM='"+ee.QuestionGroupID+"'")[0]["MC"].ToString().Trim();
			// Setting the total may raise the shared TextChanged handler, which re-enables the
			// groups through SetThisPanel.
			this.txtRandomOverallMark.Text=ee.PageMark.Trim();
			// The paper count comes from the entity; the delete branch of Exec reads the same
			// value through ExamPageModeE.
			this.lbRandomPageCount.Text=ee.ModeExamPageCount.Trim();
			
			// Subject checkboxes are set from the stored ModeKens list, and each change rebuilds
			// cbKens.
			this.KenToCheckBox(ee.ModeKens.Trim());
			// The difficulty codes used by this template come back comma-separated; "0,2" builds "
			// 容易    较难  " and then loses one trailing space.
			string[] str=ExamPageModeLogic.GetModeStraitGrade(s).Split(',');

			// Codes other than 0, 1 and 2 add nothing to the label.
			string tstr="";
			for(int i=0;i<str.Length;i++)
				if(str[i] == "0")
					tstr+=" 容易  ";
				else if(str[i] == "1")
					tstr+="  中等  ";
				else if(str[i] == "2")
					tstr+="  较难  ";
			// When none of the codes 0, 1 or 2 comes back, the label shows "无".
			if(tstr.Trim()=="")
				tstr="无,";
			// The last character is cut off. For "无," that leaves "无". For the level words it
			// trims one of the trailing padding spaces.
			lbStraitGrade.Text=tstr.Substring(0,tstr.Length - 1);

			// Rows are filled from the entity and lbSMark is recomputed from the stored totals.
			listViewRandomIni(ee);
			// Checking update unchecks create and delete; rbRandomCreate_CheckedChanged then sees
			// Checked false and does nothing.
			this.rbRandomUpdate.Checked=true;
			// The loaded entity is kept so that a delete can read its paper count.
			this.ExamPageModeE=ee;
		}

		#endregion    

		/// <summary>
		/// 显示知识点范围
		/// </summary>
		private void KenToCheckBox(string Kens)
		{
			// Clearing every box first means subjects missing from the list end up unchecked; each
			// change raises ckWord_CheckedChanged.
			int i=0;
			for(;i<this.gbRandomKen.Controls.Count;i++)
				(this.gbRandomKen.Controls[i] as CheckBox).Checked=false;	
			// Names are matched after Trim, so "Word, Excel" checks both boxes; unknown names are
			// ignored.
			string[] cui=Kens.Split(',');
			for(int ii=0;ii<cui.Length;ii++)
			{
				// Each known name checks its matching box, and a name repeated in the list just
				// checks it again.
				if(cui[ii].Trim()=="Windows")
					ckWindows.Checked=true;
				if(cui[ii].Trim()=="Word")
					ckWord.Checked=true;
				if(cui[ii].Trim()=="Excel")
					ckExcel.Checked=true;
				if(cui[ii].Trim()=="Access")
					ckAccess.Checked=true;
				if(cui[ii].Trim()=="PowerPoint")
					ckPowerPoint.Checked=true;
				if(cui[ii].Trim()=="Internet")
					ckInternet.Checked=true;
				if(cui[ii].Trim()=="基础试题")
					ckbese.Checked=true;

			}
			
		}

		/// <summary>
		/// 返回知识点Lable字段
		/// </summary>
		public static string GetKenStringToLabel(string[] sKen)
		{
			// Flattens entries joined with "/" into one comma list and then removes duplicates,
			// keeping each name once with a trailing comma. {"Word/Excel","Word"} gives
			// "Word,Excel,".
			string sKenTowLable="";
			// Every entry except the last gets a trailing comma, and "/" inside an entry becomes a
			// comma too.
			for(int i=0;i<sKen.Length;i++)
				if(sKen[i].IndexOf("/")!=-1)
				{
					if (i != sKen.Length - 1)
						sKenTowLable = sKenTowLable + sKen[i].Replace("/", ",") + ",";
					else
						sKenTowLable+=sKen[i].Replace("/",",");
				}
				else
				{
					if (i != sKen.Length - 1)
						sKenTowLable = sKenTowLable + sKen[i] + ",";
					else
						sKenTowLable+=sKen[i];
				}
			// An empty input array splits into one empty name and returns ",".
			string[] str=sKenTowLable.Split(',');
			// The builder is reused to hold the deduplicated list.
			sKenTowLable="";
			for(int i=0;i<str.Length;i++)
			{
				// Reset for each candidate name before the scan.
				bool IsAreadyOver=false;
				
				// The first name is seeded before the duplicate scan, which then finds it and does
				// not add it a second time.
				if(i==0)
					sKenTowLable=sKenTowLable+str[i]+",";
				// The growing list is split again on every pass, and its trailing comma yields an
				// empty last element.
				for (int p=0;p<sKenTowLable.Split(',').Length;p++)
					if(str[i].Trim()==sKenTowLable.Split(',')[p].Trim())
					{
						IsAreadyOver=true;
						break;
					}
				if(!IsAreadyOver)
					sKenTowLable=sKenTowLable+str[i].Trim()+",";
			}
			return sKenTowLable;
		}

		/// <summary>
		/// 显示模板参数列表
		/// </summary>
		private void listViewRandomIni(ExamPageModeEntity ee)
		{
			// Marka is rebuilt from zero so that totals from a previously loaded template are not
			// carried over.
			Marka=0;
			this.lvRandomParam.Items.Clear();
			// Rows are shown in the entity's order, still holding the type and difficulty codes.
			for(int i=0;i<ee.PageParams.Count;i++)
			{
				ListViewItem lv = new ListViewItem();
				lv.SubItems[0].Text=((ExamPageModeParamEntity)((ee.PageParams[i]))).QuestionType.Trim();
				lv.SubItems.Add(((ExamPageModeParamEntity)((ee.PageParams[i]))).StraitGrade.Trim());
				lv.SubItems.Add(((ExamPageModeParamEntity)((ee.PageParams[i]))).Ken.Trim());
				lv.SubItems.Add(((ExamPageModeParamEntity)((ee.PageParams[i]))).QuestionCount.Trim());
				lv.SubItems.Add(((ExamPageModeParamEntity)((ee.PageParams[i]))).QuestionMark.Trim());
				// QuestionMark is already the row total of mark × count, so it is summed directly;
				// a non-numeric value throws to ssee.
				Marka+=double.Parse(((ExamPageModeParamEntity)((ee.PageParams[i]))).QuestionMark.Trim());
				this.lvRandomParam.Items.Add(lv);
			}
			// Remaining score after loading is the total minus the sum of row scores, with no
			// pending row counted. A total of 100 with rows of 30 and 20 shows 50.
			this.lbSMark.Text=(double.Parse(this.txtRandomOverallMark.Text.Trim())-Marka).ToString();
			// Codes are turned into display text only after all rows have been added.
			RushListViewJust();
		}
		#endregion

        #region 事件
		/// <summary>
		/// 模板名称编辑完成事件
		/// </summary>
		private void lvPageMode_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// The event is stored so that Exec can cancel this edit if the new name clashes.
			this.ea = e;
			// Label is null when the edit ended without a change, and then nothing happens.
			if(e.Label != null)
			{
				if(lvPageMode.SelectedItems.Count == 1)
				{
						if(e.Label.Trim()!="")
						{
							// The new name is copied into the name box because Exec reads the name
							// from there.
							this.txtRandomModeName.Text = e.Label.Trim();

							// The old name is kept before the label is overwritten, so a conflict
							// can restore it.
							SelectLabel = lvPageMode.SelectedItems[0].SubItems[0].Text.Trim();
							lvPageMode.SelectedItems[0].SubItems[0].Text = e.Label.Trim();

							// Exec runs in whichever mode is checked; after a template is loaded
							// that is update, so the rename is saved at once.
							this.Exec();
						}
						else
						{
							MessageBox.Show("模板名称不能为空！");
							// An empty name is refused and the label goes back to its previous
							// text.
							ea.CancelEdit = true;
						}
					}
				

			}
		}

		/// <summary>
		/// rbRandomCreate
		/// </summary>
		private void rbRandomCreate_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the transition to checked resets the form; losing the check does nothing.
			if(this.rbRandomCreate.Checked)
			{
				this.btnRandomExec.Text="保存数据&I";
				btnRandomExec.Enabled=false;
				// The editing area is cleared before the list selection is dropped.
				ControlStartChangera();
				// Clearing the selection raises lvPageMode_SelectedIndexChanged, whose
				// no-selection branch clears the editing area again.
				this.lvPageMode.SelectedItems.Clear();
			}
		}
		#endregion

		#region btnConstitutesExamPage_Click
		/// <summary>
		/// 生成考场按钮
		/// </summary>
		private void btnConstitutesExamPage_Click(object sender, System.EventArgs e)
		{
			if(lvPageMode.SelectedItems.Count>0)
			{
				// The generation window receives the template's name from the item text, not its
				// ID.
				ConstitutesExamPagePoint ceps = new ConstitutesExamPagePoint(lvPageMode.SelectedItems[0].Text.Trim());
				// Shown without blocking, so this form stays usable.
				ceps.Show();
			}
		}
		#endregion

		#region btnRandomExec_Click  模式的生成
		/// <summary>
		/// 保存或删除模板
		/// </summary>
		private void btnRandomExec_Click(object sender, System.EventArgs e)
		{
			// Deletion skips the name, total and score checks and shows a message on any failure.
			if(this.rbRandomDel.Checked)
			{
				try
				{
					// Errors from the delete or the exam lookup are reported as a failed save.
					Exec();
				}
				catch
				{
					MessageBox.Show("模板保存失败！");
				}
			}
			else if(this.txtRandomModeName.Text.Trim()=="" || this.txtRandomOverallMark.Text.Trim()=="0")
				MessageBox.Show("您的模板信息不完整！请填写完整");
			else if(double.Parse(this.lbSMark.Text.Trim())>=0)
			{
				// With a template selected, the list label is renamed to the name box before Exec
				// checks for a clash.
				if(lvPageMode.SelectedItems.Count==1)
				{
					// ea is built here so that Exec's rename-conflict branch has an edit to cancel
					// when a save comes from the button rather than from in-place editing.
					SelectLabel=lvPageMode.SelectedItems[0].Text;
					// The label is changed first so that the update branch of Exec can put it back
					// to SelectLabel on a conflict.
					lvPageMode.SelectedItems[0].Text=this.txtRandomModeName.Text.Trim();
					ea=new LabelEditEventArgs(lvPageMode.SelectedItems[0].Index,this.txtRandomModeName.Text.Trim());
				}
				// With no selection, Exec runs in create mode, or in update mode without a
				// selected ID, which saves nothing.
				Exec();
			}
			else
				MessageBox.Show("分数不够用！");
		}
        /// <summary>
        /// 知识点选择的判断
        /// </summary>
		private void ckKen_CheckedChanged(object sender, System.EventArgs e)
		{

		}
        /// <summary>
        /// 取消按钮
        /// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Only a thread that never started is aborted here. Both references are then dropped
			// before the form is disposed.
			if(th!=null)
			{
				// A thread that has already started is left running; only the references are
				// dropped.
				if(th.ThreadState==ThreadState.Unstarted)
					th.Abort();
				th = null;
			}
			// The loading thread is handled the same way as the progress thread.
			if(th1!=null)
			{
				if(th1.ThreadState==ThreadState.Unstarted)
					th1.Abort();
				th1 = null;
			}
			// Disposing the form also makes the main window visible again through the Dispose
			// override.
			Dispose();
		}

		#endregion

		#region 复选框的状态变化(当用多选题时知识点的选择)

		/// <summary>
		/// 复选框的状态变化(当用多选题时知识点的选择)
		/// </summary>
		private void ckWord_CheckedChanged(object sender, System.EventArgs e)
		{
			// The local strKen hides the field of the same name, which this handler does not
			// change.
			string strKen=this.GetKenStr();
			// Splitting an empty string gives one empty element, which is how "no subject checked"
			// is detected here.
			if(strKen.Split(',')[0].Trim()!="")
			{
				// The list is rebuilt so that it matches exactly the boxes now checked.
				this.cbKens.Items.Clear();
				cbKens.Items.Add("不指定");
				// GetKenStr is called again on every pass, which gives the same list each time.
				for(int i=0;i<this.GetKenStr().Split(',').Length;i++)
				{
					if(GetKenStr().Split(',')[i].Trim()!="")
						this.cbKens.Items.Add(GetKenStr().Split(',')[i]);
				}
			}
			else
			{
				// With nothing checked, the only choice is random selection across all subjects.
				this.cbKens.Items.Clear();
				cbKens.Items.Add("随机抽取");
			}
			// Resetting the index also fires cbKens_SelectedIndexChanged, which recounts the
			// questions.
			cbKens.SelectedIndex = 0;
		}
		#endregion

		#region 得到当前题库下共有的题目

		/// <summary>
		/// 题库下拉框的SelectedIndexChanged
		/// </summary>
		private void cbRandomQuestionGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The count of matching questions is refreshed for the newly chosen bank.
			this.GetQueCount();
			// The combo is passed as sender, so save is enabled only when the combo has focus and
			// rows exist.
			txtRandomOverallMark_TextChanged(sender,e);
		}
		/// <summary>
		/// 获取参数列表中已出题目的总数
		/// </summary>
		private string GetQuestionOutCount(){
			
			// An empty parameter list gives "0" without parsing anything.
			if(this.lvRandomParam.Items.Count == 0)
				return "0";
			else
			{
				// Counts from every row are added up; rows of 10 and 5 give "15".
				int countQue = 0;
				foreach(ListViewItem item in this.lvRandomParam.Items)
				{

					// Column 3 holds the question count. A non-numeric value there throws.
					countQue += int.Parse(item.SubItems[3].Text);
				}
				return countQue.ToString();
			}
		}
		/// <summary>
		/// 获取当前题库下的总题目数
		/// </summary>
		private void GetQueCount(){
			// With no bank selected, as at load before the bank combo is filled, nothing is
			// counted.
			if(cbRandomQuestionGroup.SelectedItem != null)
			{
				// The selected bank's name is turned into its DM code, and that bank's questions
				// are fetched.
				dsQue=QuestionGroupAccess.QuestionSelect(ds.Tables[0].Select("MC='"+(cbRandomQuestionGroup.SelectedItem as string).Trim()+"'")[0]["DM"].ToString().Trim(),ConnectionString.Trim());
				DataTable dtQue = dsQue.Tables[0].Clone();
				string kenstr="";
				string shuxstr="";
				string abstr="";// 最终形成的查询语句

				// The type index gives the TX code one higher, matching the codes stored in the
				// rows.
				if(this.cbRandomQuestionType.SelectedIndex == 0)
					shuxstr = "TX='1'";
				else if(this.cbRandomQuestionType.SelectedIndex == 1)
					shuxstr = "TX='2'";
				else if(this.cbRandomQuestionType.SelectedIndex == 2)
					shuxstr = "TX='3'";
				else if(this.cbRandomQuestionType.SelectedIndex == 3)
					shuxstr = "TX='4'";
				else if(this.cbRandomQuestionType.SelectedIndex == 4)
					shuxstr = "TX='5'";

				// The difficulty index is used as the NYD code directly.
				if(this.cbRandomQuestionStrait.SelectedIndex == 2)
					shuxstr += " and NYD='2'";
				else if(this.cbRandomQuestionStrait.SelectedIndex == 1)
					shuxstr += " and NYD='1'";
				else if(this.cbRandomQuestionStrait.SelectedIndex == 0)
					shuxstr += " and NYD='0'";

				// Index 0 is "随机抽取" when no subject is checked, and "不指定" otherwise. Both cases
				// build an OR filter over subjects.
				if (this.cbKens.SelectedIndex == 0)
				{
					// The checked subjects, in group box order, supply the OR terms below.
					string[] ken = this.GetKenStr().Split(',');
					// With no subject checked, every subject code from 0 to 6 is accepted.
					if(cbKens.SelectedItem.ToString().Trim()=="随机抽取")
						kenstr="ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' or ZSD='0'";
					else
					{
					  // Each known subject adds one ZSD term, and names the code does not map add
					  // nothing.
					  for(int i=0;i<ken.Length;i++)
					  {
						// The first term has no leading " or ".
						if (i == 0)
						{
							if (ken[i].ToString() == "Windows")
								kenstr += "ZSD='1'";
							else if (ken[i].ToString() == "Word")
								kenstr += "ZSD='2'";
							else if (ken[i].ToString() == "Excel")
								kenstr += "ZSD='3'";
							else if (ken[i].ToString() == "PowerPoint")
								kenstr += "ZSD='4'";
							else if (ken[i].ToString() == "Access")
								kenstr += "ZSD='5'";
							else if (ken[i].ToString() == "Internet")
								kenstr += "ZSD='6'";
							else if (ken[i].ToString() == "基础试题")
								kenstr += "ZSD='0'";
						}
						else
						{
							if (ken[i].ToString() == "Windows")
								kenstr += " or ZSD='1'";
							else if (ken[i].ToString() == "Word")
								kenstr += " or ZSD='2'";
							else if (ken[i].ToString() == "Excel")
								kenstr += " or ZSD='3'";
							else if (ken[i].ToString() == "PowerPoint")
								kenstr += " or ZSD='4'";
							else if (ken[i].ToString() == "Access")
								kenstr += " or ZSD='5'";
							else if (ken[i].ToString() == "Internet")
								kenstr += " or ZSD='6'";
							else if (ken[i].ToString() == "基础试题")
								kenstr += " or ZSD='0'";
						}
					  }
					}
					// With Word and Excel checked, type 单选题 and difficulty 易, this gives
					// "((ZSD='2' or ZSD='3') and TX='1' and NYD='0')".
					abstr = "((" + kenstr + ") and " + shuxstr + ")";
				}
				else
				{
					// A specific subject narrows the filter to that single ZSD code.
					if (this.cbKens.SelectedIndex != -1)
					{
						if (this.cbKens.SelectedItem.ToString() == "Windows")
							shuxstr += " and ZSD='1'";
						else if (this.cbKens.SelectedItem.ToString() == "Word")
							shuxstr += " and ZSD='2'";
						else if (this.cbKens.SelectedItem.ToString() == "Excel")
							shuxstr += " and ZSD='3'";
						else if (this.cbKens.SelectedItem.ToString() == "PowerPoint")
							shuxstr += " and ZSD='4'";
						else if (this.cbKens.SelectedItem.ToString() == "Access")
							shuxstr += " and ZSD='5'";
						else if (this.cbKens.SelectedItem.ToString() == "Internet")
							shuxstr += " and ZSD='6'";
						else if (this.cbKens.SelectedItem.ToString() == "基础试题")
							shuxstr += " and ZSD='0'";
					}
					// With Word chosen, type 单选题 and difficulty 易, this gives "TX='1' and NYD='0'
					// and ZSD='2'".
					abstr = shuxstr;
				}
				try
				{
					// An invalid filter is swallowed, and the label keeps its previous count.
					int count=dsQue.Tables[0].Select(abstr).Length;
					// The label shows how many questions in the bank match every condition.
					this.lbQuecount.Text=count.ToString();
				}
				catch{}
			}
		}
		#endregion
		#region 题型或者难易度变化

		/// <summary>
		/// 题型下拉框的SelectedIndexChanged
		/// </summary>
		private void cbRandomQuestionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the type recounts the matching questions.
			GetQueCount();
		}

		/// <summary>
		/// 知识点点拉框的值变化
		/// </summary>
		private void cbKens_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the subject choice recounts, and so does resetting cbKens to index 0 after
			// any checkbox change.
			GetQueCount();
		}

		/// <summary>
		/// 难易度下拉框的值变化
		/// </summary>
		private void cbRandomQuestionStrait_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the difficulty recounts the matching questions.
			GetQueCount();
		}
		#endregion

		/// <summary>
		/// 模式名称变化
		/// </summary>
		private void txtRandomModeName_TextChanged(object sender, EventArgs e)
		{
			// Keeps the groups' enabled state in step with the name box.
			SetThisPanel();
		}
		/// <summary>
		/// ListViewIndex
		/// </summary>
		private void lvRandomParam_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selecting a row copies its type and difficulty back into the two combos, which
			// recount the matching questions.
			if(this.lvRandomParam.SelectedItems.Count!=0)
			{
				// IndexOf matches display text, so it works only after RushListViewJust has
				// converted the row. A code left in the row gives -1.
				this.cbRandomQuestionType.SelectedIndex=this.cbRandomQuestionType.Items.IndexOf(this.lvRandomParam.SelectedItems[0].SubItems[0].Text.Trim());
				// The difficulty text 易, 中 or 难 is matched against the combo's items in the same
				// order as the codes.
				this.cbRandomQuestionStrait.SelectedIndex=this.cbRandomQuestionStrait.Items.IndexOf(this.lvRandomParam.SelectedItems[0].SubItems[1].Text.Trim());
			}
		}
		/// <summary>
		/// 点击删除模板
		/// </summary>

		private void rbRandomDel_CheckedChanged(object sender, System.EventArgs e)
		{
			// Delete mode enables the button only when a template is selected; otherwise it stays
			// off.
			if(this.lvPageMode.SelectedItems.Count!=0 &&this.rbRandomDel.Checked)
			{
				// The button label switches to delete so the user can see which action it will
				// run.
				this.btnRandomExec.Text="删除模板&I";
				this.btnRandomExec.Enabled=true;
			}
		}

		/// <summary>
		/// 总分数或模板名称变化
		/// </summary>
		private void txtRandomOverallMark_TextChanged(object sender, System.EventArgs e)
		{
			// Name and total both use this handler, so either one re-evaluates the panel state.
			SetThisPanel();
			// Only user edits on a focused box with existing rows enable saving, so programmatic
			// text changes leave it off.
			if(((Control)sender).Focused && lvRandomParam.Items.Count!=0)
				this.btnRandomExec.Enabled=true;
		}

		/// <summary>
		/// 帮助按钮
		/// </summary>
		private void picHelp_Click(object sender, System.EventArgs e)
		{
			// Opens the help file, resolved against the current directory, at this window's topic.
			System.Windows.Forms.Help.ShowHelp(this,"help.chm",@"5.2.2试卷模板.htm");
		}
		
		/// <summary>
		/// 屏蔽键盘操作
		/// </summary>
		private void lvPageMode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Both KeyDown and KeyUp of the template list are routed here, so keys do nothing in
			// that list.
			e.Handled = true;
		}

		/// <summary>
		/// 屏蔽键盘操作
		/// </summary>
		private void lvPageMode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character input to the template list is swallowed as well.
			e.Handled = true;
		}

		/// <summary>
		/// 为空判断
		/// </summary>
		private void txtRandomModeName_Leave(object sender, System.EventArgs e)
		{
			// An empty name is refused; a selected template's name is put back, and focus returns
			// to the box.
			if(this.txtRandomModeName.Text.Trim()=="")
			{
				MessageBox.Show("模板名称不能为空！");
				if(lvPageMode.SelectedItems.Count==1)
					this.txtRandomModeName.Text=lvPageMode.SelectedItems[0].SubItems[0].Text.Trim();
				this.txtRandomModeName.Select();
			}
		}
		#endregion

		#region 题库管理
		/// <summary>
		/// 返回当前题库ID
		/// </summary>
		/// <returns></returns>
		private string GetQuestionGroupID(){
			// The bank is looked up by the combo's current text rather than by its selected item.
			return ds.Tables[0].Select("MC='"+this.cbRandomQuestionGroup.Text.Trim()+"'")[0]["DM"].ToString().Trim();
		}
		/// <summary>
		/// 进入题库管理配置
		/// </summary>
		private void btnToQuestionGroup_Click(object sender, System.EventArgs e)
		{
			// The static flag allows a single bank-admin window at a time across every instance of
			// this form.
			if(!IsQuestionGroupShow){
				qa = new QuestionGroupAdmin.QuestionAdmin(GetQuestionGroupID());
				qa.Disposed+=new EventHandler(qa_Disposed);
				qa.Show();
				IsQuestionGroupShow = true;
			}
			else{
				MessageBox.Show("题库已经打开！");
			}
		}
		/// <summary>
		/// Holds the bank-admin window opened from here, which lvPageMode_SelectedIndexChanged
		/// disposes.
		/// </summary>
		QuestionGroupAdmin.QuestionAdmin  qa ;
		private void qa_Disposed(object sender, EventArgs e)
		{
			// Clearing the flag when the bank window is disposed lets a new one be opened.
			IsQuestionGroupShow = false;
		}
		#endregion

		/// <summary>
		/// Every other character is let through, so only the single quote is blocked.
		/// </summary>
		private void txtRandomModeName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Single quotes are blocked because names are put between single quotes in
			// DataTable.Select filter strings.
			if(e.KeyChar =='\'')
				e.Handled = true;
			else
				e.Handled = false;
		}

		/// <summary>
		/// 用来控制只能输入0-9 , 'Delete'键 以及'.'
		/// </summary>
		private void txtRandomOverallMark_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			
			// Only digits, '.', backspace (8) and 127 pass through. Any other key press is
			// swallowed.
			if(  (e.KeyChar>='0'&&e.KeyChar<='9')||e.KeyChar=='.'||e.KeyChar==127||e.KeyChar==8)
				e.Handled=false;
			else
				e.Handled=true;
		}

	    //导入dll 用于无边框窗体移动  

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		/// <summary>
		/// Declared here so that formMove_changeSize can pass a system command to this window.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd,int wMsg,int wParm,int lParam);

		/// <summary>
		/// The cursor is swapped for the duration of the call and set back to the default
		/// afterwards.
		/// </summary>
		private void formMove_changeSize(int sysCom,Cursor currType)
		{
			this.Cursor=currType;
			// Mouse capture is released before the message is sent, so the window can take over
			// the mouse.
			ReleaseCapture();
			// The given system command value is sent to this form's own handle.
			SendMessage(this.Handle,0x0112,sysCom,0);
			this.Cursor=Cursors.Default;
		}

		/// <summary>
		/// Passes its fixed system command value and the size-all cursor to formMove_changeSize.
		/// </summary>
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			formMove_changeSize(61458,Cursors.SizeAll);
		}
	}
}
