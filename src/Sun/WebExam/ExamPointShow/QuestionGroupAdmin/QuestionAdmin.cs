/*
 * Edits the questions of one question bank, split over five question types, one per tab page. One
 * list control (qgSingle) and a set of group boxes are shared by all pages and are moved onto
 * whichever tab is selected. The selected tab's name is kept in tp, and Exec, the filters and the
 * selection handlers read it to choose the type code. Selecting a single row loads it into the
 * editor fields. btnExec_Click then routes the chosen operation to Exec, which builds a
 * QuestionEntity from the fields and radio buttons and hands it to the list control. Copy, cut and
 * search share one floating panel, deletes run on worker threads behind a progress bar, and
 * practical questions can open an attached file whose process is kept in pr.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.StringHelper;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin
{
	/// <summary>
	/// QuestionAdmin 的摘要说明。
	/// </summary>
	public class QuestionAdmin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so every instance of this form shares it. The constructor stores the raw bank ID
		/// here, Load rewrites "1"/"2" to "SYS"/"USER", and the window title is built from the
		/// result.
		/// </summary>
		public static string questionGroup="";

        ///<summary>模拟移动窗口的行为</summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool ReleaseCapture();
        ///<summary>模拟组件被拉大或缩小的事件</summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);
		/// <summary>
		/// Holds the five pages in this order: single, multiple, fill-in, judge, practical. Its
		/// SelectedIndexChanged handler rebuilds the shared controls on the new page.
		/// </summary>
		private System.Windows.Forms.TabControl tbQuestion;
		private System.Windows.Forms.TabPage tplSingle;
		private System.Windows.Forms.TabPage tplMany;
		private System.Windows.Forms.TabPage tplJudge;
		private System.Windows.Forms.TabPage tplCalking;
		private System.Windows.Forms.TabPage tplManipulation;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The three difficulty buttons map to the codes 0, 1 and 2 through IniStraitGrade. In
		/// filter mode, changing any of them re-queries the list.
		/// </summary>
		private System.Windows.Forms.RadioButton rbEasy;
		private System.Windows.Forms.RadioButton rbMiddling;
		private System.Windows.Forms.RadioButton rbCramped;
		private System.Windows.Forms.TextBox txtPr2;
		private System.Windows.Forms.TextBox txtSingle;
		private System.Windows.Forms.TextBox txtPr3;
		private System.Windows.Forms.TextBox txtPr4;
		private System.Windows.Forms.TextBox txtPr1;
		/// <summary>
		/// The topic buttons map to the ZSD codes through IniKen. On the practical tab they also
		/// choose which kind of question the add dialog creates.
		/// </summary>
		private System.Windows.Forms.RadioButton rbInternet;
		private System.Windows.Forms.RadioButton rbAccess;
		private System.Windows.Forms.RadioButton rbExcel;
		private System.Windows.Forms.RadioButton rbPowerpoint;
		private System.Windows.Forms.RadioButton rbWord;
		private System.Windows.Forms.RadioButton rbWindows;
		private System.Windows.Forms.RadioButton rbAll;
		/// <summary>
		/// The four operation buttons (add, delete, update, query) choose what btnExec_Click does.
		/// Add, update and delete start disabled and are enabled by later choices.
		/// </summary>
		private System.Windows.Forms.RadioButton rbDel;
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
		private System.Windows.Forms.RadioButton rbSelect;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.GroupBox gbKen;
		private System.Windows.Forms.GroupBox gbOperation;
		private System.Windows.Forms.GroupBox gbStraitGrade;
		private System.Windows.Forms.GroupBox gbQuestionInfoSingle;
		private System.Windows.Forms.GroupBox gbQuestionInfoMany;
		private System.Windows.Forms.GroupBox gbQuestionInfoJudge;
		private System.Windows.Forms.GroupBox gbQuestionInfoCalking;
		private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button Browse;
		private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
		
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox txtImage;
		private System.Windows.Forms.RadioButton rbBase;
		private System.Windows.Forms.TextBox txtImageMany;
		private System.Windows.Forms.TextBox txtMany;
		/// <summary>
		/// These check boxes hold the multiple-choice answer letters A to D. Exec turns them into a
		/// letter string, and ReadQuestion sets them back from one.
		/// </summary>
		private System.Windows.Forms.CheckBox cbSolution4;
		private System.Windows.Forms.CheckBox cbSolution3;
		private System.Windows.Forms.CheckBox cbSolution2;
		private System.Windows.Forms.CheckBox cbSolution1;
		private System.Windows.Forms.TextBox txtImageJudge;
		private System.Windows.Forms.TextBox txtJudge;
		private System.Windows.Forms.TextBox txtImageCalking;
		private System.Windows.Forms.TextBox txtCalking;
		private System.Windows.Forms.TextBox txtPr2Many;
		private System.Windows.Forms.TextBox txtPr1Many;
		private System.Windows.Forms.TextBox txtPr3Many;
		private System.Windows.Forms.TextBox txtPr4Many;
		/// <summary>
		/// The four fill-in blanks are stored in the entity's optionA–D fields. A later blank is
		/// enabled only after the blank before it has text.
		/// </summary>
		private System.Windows.Forms.TextBox txtSolutionCalking2;
		private System.Windows.Forms.TextBox txtSolutionCalking3;
		private System.Windows.Forms.TextBox txtSolutionCalking4;
		private System.Windows.Forms.TextBox txtSolutionCalking1;
		private System.Windows.Forms.RadioButton rbUpdate;
		private System.Windows.Forms.Label C;
		private System.Windows.Forms.Label B;
		private System.Windows.Forms.Label D;
		private System.Windows.Forms.Label A;
		private System.Windows.Forms.OpenFileDialog OpenBrowse;
		private System.Windows.Forms.Button BrowseMany;
		private System.Windows.Forms.Button BrowseJudge;
		private System.Windows.Forms.Button BrowseCalking;
		/// <summary>
		/// The list's right-click menu. Load adds its four items, so it is empty until then.
		/// </summary>
		private System.Windows.Forms.ContextMenu Copy;
		/// <summary>
		/// The floating panel holds both the copy/cut box and the search box. Whichever of them was
		/// last brought to front is the one shown.
		/// </summary>
		private System.Windows.Forms.Panel plInfo;
		private System.Windows.Forms.TextBox txtQuestionSelectName;
		private System.Windows.Forms.TextBox txtQuestionSelectID;
		private System.Windows.Forms.RadioButton rbQuestionSelectName;
		private System.Windows.Forms.RadioButton rbQuestionSelectID;
		private System.Windows.Forms.GroupBox gbQuestionSelect;
		private System.Windows.Forms.GroupBox gbCopy;
		private System.Windows.Forms.Button btnCopy;
		/// <summary>
		/// The target banks, listed by display name. btnCopy_Click looks the chosen name up again
		/// to get its code.
		/// </summary>
		private System.Windows.Forms.ComboBox cbCopy;
		private System.Windows.Forms.Label lbCopy;
		private System.Windows.Forms.Label lbptmode;
		private System.Windows.Forms.Label lbSelectmode;
		private System.Windows.Forms.Label lbMode;
		/// <summary>
		/// The name of the selected tab page. It is set in Load and on every tab change, and it is
		/// passed to Exec and QuestionsFilter as the type selector.
		/// </summary>
		private string tp=null;
		/// <summary>
		/// True while "all topics" is selected. It is public, so other code can read it.
		/// </summary>
		public bool IsAll;
		/// <summary>
		/// Set to true when normal mode is entered and false in filter mode. While it is false,
		/// every topic or difficulty change reloads the list with those filters. It starts false,
		/// so filtering is active until normal mode is entered for the first time.
		/// </summary>
		private bool InListView;
	    private System.Windows.Forms.RichTextBox rtxtManipulation;
		private System.Windows.Forms.GroupBox gbQuestionInfoManipulation;
		/// <summary>
		/// The IDs of the selected rows, taken on each selection change. The delete threads use its
		/// length for the progress bar and pass it to the delete call.
		/// </summary>
		private string[] SelectQuestionsIDGroup;
		/// <summary>
		/// The relation from the practical list table to its detail table. It is rebuilt each time
		/// the practical tab is opened.
		/// </summary>
		public DataRelation dre;
		private System.Windows.Forms.CheckBox ckManyS;
		private System.Windows.Forms.Label lbManyInfo;
		/// <summary>
		/// The list control does the querying, adding, updating, deleting, copying and cutting for
		/// the bank whose ID is in its QuestionGroupID.
		/// </summary>
		public QuestionGroupAccess qgSingle;
		private System.Windows.Forms.Label lbManyQuestionID;
		private System.Windows.Forms.Label lbManpulaionQuesitonID;
		private System.Windows.Forms.Label lbJudgeQuestionID;
		private System.Windows.Forms.Label lbCalkingQuestionID;
		private System.Windows.Forms.Label lbSingleQuesiotnID;
		private System.Windows.Forms.Button btclosepanel;

        #region 控件定义
        private RadioButton rbSA;
        private RadioButton rbSB;
        private RadioButton rbSC;
        private RadioButton rbSD;
        private RadioButton rbJuYes;
        private RadioButton rbJuNo;
        private Label label2;
        /// <summary>
        /// The progress panel shown during a delete. Each tab change re-parents it and brings it to
        /// front so it covers the list.
        /// </summary>
        private Panel plpg;
        private Label label3;
        /// <summary>
        /// Its maximum is reset to the number of selected questions before each delete.
        /// </summary>
        private Sun.WebExam.BusinessLogic.Controls.SunProgressBar sPb;
        private ToolTip toolTip1;
        private LinkLabel llbLinkFile;
        private Panel panel2;
	    #endregion
        /// <summary>
        /// The DataSet returned when the practical tab was loaded, with the detail table and the
        /// relation added to it.
        /// </summary>
        public DataSet dsss;
        Point pointllbLinkFile; //保存llbLinkFile的原来的位置
        string[] CopyID; //在复制前先保存题目的ID
        /// <summary>
        /// The last row returned by the list's SelectIndexChange. The update of a practical
        /// question reads its TX, ZSD, TMMS and TH values, and the selection handler reads its ZSD
        /// value.
        /// </summary>
        DataRow dr;
        /// <summary>
        /// The sequence number of the last single selection, as text. The update branch parses it
        /// to reselect the row.
        /// </summary>
        string selectXH;
        Point pointllbLinkFileT;
        /// <summary>
        /// The process of the practice file opened from the link. It is null when no file is open,
        /// and the link, the tab mouse-enter handler and the back button clear it.
        /// </summary>
        Process pr=null;
		/// <summary>
		/// This constructor leaves the static bank ID and the connection string as they are. Load
		/// therefore uses whatever bank ID was set last.
		/// </summary>
		public QuestionAdmin()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Takes the bank ID as the form receives it. Load maps "1" and "2" to their names
		/// afterwards.
		/// </summary>
		public QuestionAdmin(string questionGroupID)
		{
			// The list reads the database through Access.strConnn, so it gets the same connection
			// string as the bank list, as in QuestionAdminEdit.
			Sun.WebExam.DataAccess.Access.strConnn = LocalDb.strConn;
			// Set before InitializeComponent. Load, which runs later, reads it.
			questionGroup = questionGroupID;
			InitializeComponent();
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
			// Disposing this form shows the bank list window (QuestionStoreroom.qs) again, unless
			// it is already disposed.
			base.Dispose( disposing );    
            if (QuestionStoreroom.qs!=null && !QuestionStoreroom.qs.IsDisposed)
            QuestionStoreroom.qs.Visible = true;
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuestionAdmin));
            this.tbQuestion = new System.Windows.Forms.TabControl();
            this.tplSingle = new System.Windows.Forms.TabPage();
            this.plpg = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.sPb = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.gbOperation = new System.Windows.Forms.GroupBox();
            this.rbSelect = new System.Windows.Forms.RadioButton();
            this.btnBack = new System.Windows.Forms.Button();
            this.rbUpdate = new System.Windows.Forms.RadioButton();
            this.rbDel = new System.Windows.Forms.RadioButton();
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
            this.Browse = new System.Windows.Forms.Button();
            this.txtImage = new System.Windows.Forms.TextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.rbSD = new System.Windows.Forms.RadioButton();
            this.rbSC = new System.Windows.Forms.RadioButton();
            this.rbSB = new System.Windows.Forms.RadioButton();
            this.rbSA = new System.Windows.Forms.RadioButton();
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
            this.btclosepanel = new System.Windows.Forms.Button();
            this.gbCopy = new System.Windows.Forms.GroupBox();
            this.btnCopy = new System.Windows.Forms.Button();
            this.cbCopy = new System.Windows.Forms.ComboBox();
            this.lbCopy = new System.Windows.Forms.Label();
            this.gbQuestionSelect = new System.Windows.Forms.GroupBox();
            this.txtQuestionSelectID = new System.Windows.Forms.TextBox();
            this.rbQuestionSelectName = new System.Windows.Forms.RadioButton();
            this.txtQuestionSelectName = new System.Windows.Forms.TextBox();
            this.rbQuestionSelectID = new System.Windows.Forms.RadioButton();
            this.qgSingle = new Sun.WebExam.BusinessLogic.QuestionGroupAdmin.QuestionGroupAccess();
            this.tplMany = new System.Windows.Forms.TabPage();
            this.lbManyQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoMany = new System.Windows.Forms.GroupBox();
            this.BrowseMany = new System.Windows.Forms.Button();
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
            this.tplCalking = new System.Windows.Forms.TabPage();
            this.lbCalkingQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoCalking = new System.Windows.Forms.GroupBox();
            this.ckManyS = new System.Windows.Forms.CheckBox();
            this.lbManyInfo = new System.Windows.Forms.Label();
            this.BrowseCalking = new System.Windows.Forms.Button();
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
            this.tplJudge = new System.Windows.Forms.TabPage();
            this.lbJudgeQuestionID = new System.Windows.Forms.Label();
            this.gbQuestionInfoJudge = new System.Windows.Forms.GroupBox();
            this.rbJuNo = new System.Windows.Forms.RadioButton();
            this.rbJuYes = new System.Windows.Forms.RadioButton();
            this.BrowseJudge = new System.Windows.Forms.Button();
            this.txtImageJudge = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtJudge = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tplManipulation = new System.Windows.Forms.TabPage();
            this.lbManpulaionQuesitonID = new System.Windows.Forms.Label();
            this.gbQuestionInfoManipulation = new System.Windows.Forms.GroupBox();
            this.llbLinkFile = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.rtxtManipulation = new System.Windows.Forms.RichTextBox();
            this.OpenBrowse = new System.Windows.Forms.OpenFileDialog();
            this.Copy = new System.Windows.Forms.ContextMenu();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbQuestion.SuspendLayout();
            this.tplSingle.SuspendLayout();
            this.plpg.SuspendLayout();
            this.gbOperation.SuspendLayout();
            this.gbQuestionInfoSingle.SuspendLayout();
            this.gbKen.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.gbStraitGrade.SuspendLayout();
            this.plInfo.SuspendLayout();
            this.gbCopy.SuspendLayout();
            this.gbQuestionSelect.SuspendLayout();
            this.tplMany.SuspendLayout();
            this.gbQuestionInfoMany.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tplCalking.SuspendLayout();
            this.gbQuestionInfoCalking.SuspendLayout();
            this.tplJudge.SuspendLayout();
            this.gbQuestionInfoJudge.SuspendLayout();
            this.tplManipulation.SuspendLayout();
            this.gbQuestionInfoManipulation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbQuestion
            // 
            this.tbQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbQuestion.Controls.Add(this.tplSingle);
            this.tbQuestion.Controls.Add(this.tplMany);
            this.tbQuestion.Controls.Add(this.tplCalking);
            this.tbQuestion.Controls.Add(this.tplJudge);
            this.tbQuestion.Controls.Add(this.tplManipulation);
            this.tbQuestion.Location = new System.Drawing.Point(0, 40);
            this.tbQuestion.Multiline = true;
            this.tbQuestion.Name = "tbQuestion";
            this.tbQuestion.SelectedIndex = 0;
            this.tbQuestion.Size = new System.Drawing.Size(704, 579);
            this.tbQuestion.TabIndex = 6;
            this.tbQuestion.MouseEnter += new System.EventHandler(this.tplManipulation_MouseEnter);
            this.tbQuestion.SelectedIndexChanged += new System.EventHandler(this.tbQuestion_SelectedIndexChanged);
            // 
            // tplSingle
            // 
            this.tplSingle.Controls.Add(this.plpg);
            this.tplSingle.Controls.Add(this.gbOperation);
            this.tplSingle.Controls.Add(this.gbQuestionInfoSingle);
            this.tplSingle.Controls.Add(this.lbSingleQuesiotnID);
            this.tplSingle.Controls.Add(this.plInfo);
            this.tplSingle.Controls.Add(this.qgSingle);
            this.tplSingle.Location = new System.Drawing.Point(4, 21);
            this.tplSingle.Name = "tplSingle";
            this.tplSingle.Size = new System.Drawing.Size(696, 554);
            this.tplSingle.TabIndex = 0;
            this.tplSingle.Text = "    单    选    题    ";
            // 
            // plpg
            // 
            this.plpg.BackColor = System.Drawing.Color.White;
            this.plpg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plpg.Controls.Add(this.label3);
            this.plpg.Controls.Add(this.sPb);
            this.plpg.Location = new System.Drawing.Point(172, 152);
            this.plpg.Name = "plpg";
            this.plpg.Size = new System.Drawing.Size(392, 76);
            this.plpg.TabIndex = 28;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label3.Location = new System.Drawing.Point(8, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(360, 24);
            this.label3.TabIndex = 28;
            this.label3.Text = "正在处理中……";
            // 
            // sPb
            // 
            this.sPb.BackColor = System.Drawing.Color.White;
            this.sPb.BackColors = System.Drawing.Color.White;
            this.sPb.BroderColor = System.Drawing.Color.Gray;
            this.sPb.Color = System.Drawing.Color.DarkBlue;
            this.sPb.Location = new System.Drawing.Point(4, 36);
            this.sPb.MaxValue = 100;
            this.sPb.MinValue = 0;
            this.sPb.Name = "sPb";
            this.sPb.Size = new System.Drawing.Size(384, 28);
            this.sPb.Step = 0;
            this.sPb.TabIndex = 27;
            this.sPb.Value = 0;
            // 
            // gbOperation
            // 
            this.gbOperation.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gbOperation.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.gbOperation.Controls.Add(this.rbSelect);
            this.gbOperation.Controls.Add(this.btnBack);
            this.gbOperation.Controls.Add(this.rbUpdate);
            this.gbOperation.Controls.Add(this.rbDel);
            this.gbOperation.Controls.Add(this.rbAdd);
            this.gbOperation.Controls.Add(this.btnExec);
            this.gbOperation.Location = new System.Drawing.Point(540, 256);
            this.gbOperation.Name = "gbOperation";
            this.gbOperation.Size = new System.Drawing.Size(152, 296);
            this.gbOperation.TabIndex = 9;
            this.gbOperation.TabStop = false;
            this.gbOperation.Text = "您的操作";
            // 
            // rbSelect
            // 
            this.rbSelect.Checked = true;
            this.rbSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSelect.Location = new System.Drawing.Point(24, 132);
            this.rbSelect.Name = "rbSelect";
            this.rbSelect.Size = new System.Drawing.Size(64, 24);
            this.rbSelect.TabIndex = 11;
            this.rbSelect.TabStop = true;
            this.rbSelect.Text = "查询&R";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnBack.Location = new System.Drawing.Point(24, 228);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(112, 36);
            this.btnBack.TabIndex = 10;
            this.btnBack.Text = "退出题库(Esc)";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // rbUpdate
            // 
            this.rbUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbUpdate.Location = new System.Drawing.Point(24, 96);
            this.rbUpdate.Name = "rbUpdate";
            this.rbUpdate.Size = new System.Drawing.Size(64, 24);
            this.rbUpdate.TabIndex = 9;
            this.rbUpdate.Text = "修改&E";
            // 
            // rbDel
            // 
            this.rbDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbDel.Location = new System.Drawing.Point(24, 60);
            this.rbDel.Name = "rbDel";
            this.rbDel.Size = new System.Drawing.Size(64, 24);
            this.rbDel.TabIndex = 8;
            this.rbDel.Text = "删除&W";
            // 
            // rbAdd
            // 
            this.rbAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbAdd.Location = new System.Drawing.Point(24, 24);
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.Size = new System.Drawing.Size(64, 24);
            this.rbAdd.TabIndex = 7;
            this.rbAdd.Text = "添加&Q";
            this.rbAdd.Click += new System.EventHandler(this.rbAdd_Click);
            // 
            // btnExec
            // 
            this.btnExec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExec.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExec.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnExec.Location = new System.Drawing.Point(24, 168);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new System.Drawing.Size(112, 36);
            this.btnExec.TabIndex = 1;
            this.btnExec.Text = "执行操作&F";
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            // 
            // gbQuestionInfoSingle
            // 
            this.gbQuestionInfoSingle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQuestionInfoSingle.BackColor = System.Drawing.Color.White;
            this.gbQuestionInfoSingle.Controls.Add(this.gbKen);
            this.gbQuestionInfoSingle.Controls.Add(this.Browse);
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
            this.gbQuestionInfoSingle.Location = new System.Drawing.Point(8, 268);
            this.gbQuestionInfoSingle.Name = "gbQuestionInfoSingle";
            this.gbQuestionInfoSingle.Size = new System.Drawing.Size(528, 284);
            this.gbQuestionInfoSingle.TabIndex = 15;
            this.gbQuestionInfoSingle.TabStop = false;
            this.gbQuestionInfoSingle.Text = "单选题题目的信息";
            // 
            // gbKen
            // 
            this.gbKen.Anchor = System.Windows.Forms.AnchorStyles.None;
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
            this.gbKen.Size = new System.Drawing.Size(216, 160);
            this.gbKen.TabIndex = 16;
            this.gbKen.TabStop = false;
            this.gbKen.Text = "知识点范围";
            // 
            // lbSelectmode
            // 
            this.lbSelectmode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbSelectmode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbSelectmode.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.lbSelectmode.Location = new System.Drawing.Point(124, 20);
            this.lbSelectmode.Name = "lbSelectmode";
            this.lbSelectmode.Size = new System.Drawing.Size(72, 16);
            this.lbSelectmode.TabIndex = 20;
            this.lbSelectmode.Text = " 筛选模式";
            this.lbSelectmode.Click += new System.EventHandler(this.lbSelectmode_Click);
            // 
            // lbptmode
            // 
            this.lbptmode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbptmode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbptmode.Enabled = false;
            this.lbptmode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lbptmode.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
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
            // Browse
            // 
            this.Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Browse.Location = new System.Drawing.Point(424, 92);
            this.Browse.Name = "Browse";
            this.Browse.Size = new System.Drawing.Size(92, 24);
            this.Browse.TabIndex = 22;
            this.Browse.Text = "浏览本地图片";
            this.Browse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // txtImage
            // 
            this.txtImage.BackColor = System.Drawing.Color.White;
            this.txtImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtImage.Location = new System.Drawing.Point(68, 92);
            this.txtImage.MaxLength = 200;
            this.txtImage.Name = "txtImage";
            this.txtImage.ReadOnly = true;
            this.txtImage.Size = new System.Drawing.Size(352, 21);
            this.txtImage.TabIndex = 20;
            this.txtImage.Text = "";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.rbSD);
            this.groupBox10.Controls.Add(this.rbSC);
            this.groupBox10.Controls.Add(this.rbSB);
            this.groupBox10.Controls.Add(this.rbSA);
            this.groupBox10.Location = new System.Drawing.Point(16, 108);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(28, 104);
            this.groupBox10.TabIndex = 19;
            this.groupBox10.TabStop = false;
            // 
            // rbSD
            // 
            this.rbSD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSD.Location = new System.Drawing.Point(8, 80);
            this.rbSD.Name = "rbSD";
            this.rbSD.Size = new System.Drawing.Size(16, 20);
            this.rbSD.TabIndex = 4;
            // 
            // rbSC
            // 
            this.rbSC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSC.Location = new System.Drawing.Point(8, 56);
            this.rbSC.Name = "rbSC";
            this.rbSC.Size = new System.Drawing.Size(16, 20);
            this.rbSC.TabIndex = 3;
            // 
            // rbSB
            // 
            this.rbSB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSB.Location = new System.Drawing.Point(8, 32);
            this.rbSB.Name = "rbSB";
            this.rbSB.Size = new System.Drawing.Size(16, 20);
            this.rbSB.TabIndex = 2;
            // 
            // rbSA
            // 
            this.rbSA.Checked = true;
            this.rbSA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSA.Location = new System.Drawing.Point(8, 8);
            this.rbSA.Name = "rbSA";
            this.rbSA.Size = new System.Drawing.Size(16, 20);
            this.rbSA.TabIndex = 1;
            this.rbSA.TabStop = true;
            // 
            // gbStraitGrade
            // 
            this.gbStraitGrade.Anchor = System.Windows.Forms.AnchorStyles.None;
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
            this.rbEasy.Size = new System.Drawing.Size(52, 20);
            this.rbEasy.TabIndex = 2;
            this.rbEasy.TabStop = true;
            this.rbEasy.Text = "容易&D";
            this.rbEasy.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbMiddling
            // 
            this.rbMiddling.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMiddling.Location = new System.Drawing.Point(72, 16);
            this.rbMiddling.Name = "rbMiddling";
            this.rbMiddling.Size = new System.Drawing.Size(56, 20);
            this.rbMiddling.TabIndex = 1;
            this.rbMiddling.Text = "中等&S";
            this.rbMiddling.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbCramped
            // 
            this.rbCramped.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbCramped.Location = new System.Drawing.Point(12, 16);
            this.rbCramped.Name = "rbCramped";
            this.rbCramped.Size = new System.Drawing.Size(56, 20);
            this.rbCramped.TabIndex = 0;
            this.rbCramped.Text = "较难&A";
            this.rbCramped.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // txtPr2
            // 
            this.txtPr2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr2.Enabled = false;
            this.txtPr2.Location = new System.Drawing.Point(68, 140);
            this.txtPr2.MaxLength = 200;
            this.txtPr2.Name = "txtPr2";
            this.txtPr2.Size = new System.Drawing.Size(220, 21);
            this.txtPr2.TabIndex = 4;
            this.txtPr2.Text = "";
            this.txtPr2.TextChanged += new System.EventHandler(this.txtPr3_TextChanged);
            // 
            // txtSingle
            // 
            this.txtSingle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSingle.Location = new System.Drawing.Point(48, 24);
            this.txtSingle.Multiline = true;
            this.txtSingle.Name = "txtSingle";
            this.txtSingle.Size = new System.Drawing.Size(472, 64);
            this.txtSingle.TabIndex = 2;
            this.txtSingle.Text = "";
            // 
            // C
            // 
            this.C.Location = new System.Drawing.Point(44, 168);
            this.C.Name = "C";
            this.C.Size = new System.Drawing.Size(20, 16);
            this.C.TabIndex = 13;
            this.C.Text = "C_";
            // 
            // B
            // 
            this.B.Location = new System.Drawing.Point(44, 144);
            this.B.Name = "B";
            this.B.Size = new System.Drawing.Size(24, 16);
            this.B.TabIndex = 12;
            this.B.Text = "B_";
            // 
            // D
            // 
            this.D.Location = new System.Drawing.Point(44, 188);
            this.D.Name = "D";
            this.D.Size = new System.Drawing.Size(20, 16);
            this.D.TabIndex = 14;
            this.D.Text = "D_";
            // 
            // A
            // 
            this.A.Location = new System.Drawing.Point(44, 120);
            this.A.Name = "A";
            this.A.Size = new System.Drawing.Size(20, 16);
            this.A.TabIndex = 11;
            this.A.Text = "A_";
            // 
            // txtPr3
            // 
            this.txtPr3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr3.Enabled = false;
            this.txtPr3.Location = new System.Drawing.Point(68, 164);
            this.txtPr3.MaxLength = 200;
            this.txtPr3.Name = "txtPr3";
            this.txtPr3.Size = new System.Drawing.Size(220, 21);
            this.txtPr3.TabIndex = 5;
            this.txtPr3.Text = "";
            this.txtPr3.TextChanged += new System.EventHandler(this.txtPr3_TextChanged);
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
            this.txtPr4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr4.Enabled = false;
            this.txtPr4.Location = new System.Drawing.Point(68, 188);
            this.txtPr4.MaxLength = 200;
            this.txtPr4.Name = "txtPr4";
            this.txtPr4.Size = new System.Drawing.Size(220, 21);
            this.txtPr4.TabIndex = 6;
            this.txtPr4.Text = "";
            // 
            // txtPr1
            // 
            this.txtPr1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr1.Location = new System.Drawing.Point(68, 116);
            this.txtPr1.MaxLength = 200;
            this.txtPr1.Name = "txtPr1";
            this.txtPr1.Size = new System.Drawing.Size(220, 21);
            this.txtPr1.TabIndex = 3;
            this.txtPr1.Text = "";
            this.txtPr1.TextChanged += new System.EventHandler(this.txtPr3_TextChanged);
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
            this.lbSingleQuesiotnID.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lbSingleQuesiotnID.Location = new System.Drawing.Point(8, 248);
            this.lbSingleQuesiotnID.Name = "lbSingleQuesiotnID";
            this.lbSingleQuesiotnID.Size = new System.Drawing.Size(528, 20);
            this.lbSingleQuesiotnID.TabIndex = 26;
            // 
            // plInfo
            // 
            this.plInfo.BackColor = System.Drawing.Color.Gainsboro;
            this.plInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plInfo.Controls.Add(this.btclosepanel);
            this.plInfo.Controls.Add(this.gbCopy);
            this.plInfo.Controls.Add(this.gbQuestionSelect);
            this.plInfo.Location = new System.Drawing.Point(196, 256);
            this.plInfo.Name = "plInfo";
            this.plInfo.Size = new System.Drawing.Size(316, 196);
            this.plInfo.TabIndex = 23;
            this.plInfo.VisibleChanged += new System.EventHandler(this.plInfo_VisibleChanged);
            // 
            // btclosepanel
            // 
            this.btclosepanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btclosepanel.Location = new System.Drawing.Point(224, 160);
            this.btclosepanel.Name = "btclosepanel";
            this.btclosepanel.Size = new System.Drawing.Size(76, 24);
            this.btclosepanel.TabIndex = 14;
            this.btclosepanel.Text = "关闭";
            this.btclosepanel.Click += new System.EventHandler(this.btclosepanel_Click);
            // 
            // gbCopy
            // 
            this.gbCopy.Controls.Add(this.btnCopy);
            this.gbCopy.Controls.Add(this.cbCopy);
            this.gbCopy.Controls.Add(this.lbCopy);
            this.gbCopy.Location = new System.Drawing.Point(12, 12);
            this.gbCopy.Name = "gbCopy";
            this.gbCopy.Size = new System.Drawing.Size(292, 144);
            this.gbCopy.TabIndex = 12;
            this.gbCopy.TabStop = false;
            this.gbCopy.Text = "复制剪切目标";
            // 
            // btnCopy
            // 
            this.btnCopy.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.btnCopy.Location = new System.Drawing.Point(160, 88);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(96, 24);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "确  定";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // cbCopy
            // 
            this.cbCopy.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.cbCopy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCopy.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.cbCopy.ForeColor = System.Drawing.SystemColors.InfoText;
            this.cbCopy.Location = new System.Drawing.Point(124, 44);
            this.cbCopy.Name = "cbCopy";
            this.cbCopy.Size = new System.Drawing.Size(140, 21);
            this.cbCopy.TabIndex = 4;
            // 
            // lbCopy
            // 
            this.lbCopy.Location = new System.Drawing.Point(24, 48);
            this.lbCopy.Name = "lbCopy";
            this.lbCopy.Size = new System.Drawing.Size(96, 20);
            this.lbCopy.TabIndex = 3;
            // 
            // gbQuestionSelect
            // 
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
            this.txtQuestionSelectID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQuestionSelectID.Location = new System.Drawing.Point(16, 48);
            this.txtQuestionSelectID.Name = "txtQuestionSelectID";
            this.txtQuestionSelectID.Size = new System.Drawing.Size(252, 21);
            this.txtQuestionSelectID.TabIndex = 10;
            this.txtQuestionSelectID.Text = "";
            this.txtQuestionSelectID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuestionSelectID_KeyPress);
            this.txtQuestionSelectID.TextChanged += new System.EventHandler(this.txtQuestionSelectID_TextChanged);
            // 
            // rbQuestionSelectName
            // 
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
            this.txtQuestionSelectName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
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
            // qgSingle
            // 
            this.qgSingle.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.qgSingle.FullRowSelect = true;
            this.qgSingle.GridLines = true;
            this.qgSingle.HideSelection = false;
            this.qgSingle.Location = new System.Drawing.Point(8, 8);
            this.qgSingle.Name = "qgSingle";
            this.qgSingle.QuestionGroupID = "SYS";
            this.qgSingle.selectQuestionID = null;
            this.qgSingle.Size = new System.Drawing.Size(684, 240);
            this.qgSingle.TabIndex = 25;
            this.qgSingle.View = System.Windows.Forms.View.Details;
            this.qgSingle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.qgSingle_KeyDown);
            this.qgSingle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.qgSingle_MouseDown);
            this.qgSingle.MouseEnter += new System.EventHandler(this.qgSingle_MouseEnter);
            this.qgSingle.SelectedIndexChanged += new System.EventHandler(this.qgSingle_SelectedIndexChanged);
            this.qgSingle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.qgSingle_MouseMove);
            // 
            // tplMany
            // 
            this.tplMany.Controls.Add(this.lbManyQuestionID);
            this.tplMany.Controls.Add(this.gbQuestionInfoMany);
            this.tplMany.Location = new System.Drawing.Point(4, 21);
            this.tplMany.Name = "tplMany";
            this.tplMany.Size = new System.Drawing.Size(696, 554);
            this.tplMany.TabIndex = 1;
            this.tplMany.Text = "    多    选    题    ";
            // 
            // lbManyQuestionID
            // 
            this.lbManyQuestionID.Location = new System.Drawing.Point(8, 248);
            this.lbManyQuestionID.Name = "lbManyQuestionID";
            this.lbManyQuestionID.Size = new System.Drawing.Size(544, 16);
            this.lbManyQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoMany
            // 
            this.gbQuestionInfoMany.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQuestionInfoMany.Controls.Add(this.BrowseMany);
            this.gbQuestionInfoMany.Controls.Add(this.txtImageMany);
            this.gbQuestionInfoMany.Controls.Add(this.label7);
            this.gbQuestionInfoMany.Controls.Add(this.groupBox11);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr2Many);
            this.gbQuestionInfoMany.Controls.Add(this.txtMany);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr3Many);
            this.gbQuestionInfoMany.Controls.Add(this.label12);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr4Many);
            this.gbQuestionInfoMany.Controls.Add(this.txtPr1Many);
            this.gbQuestionInfoMany.Location = new System.Drawing.Point(8, 264);
            this.gbQuestionInfoMany.Name = "gbQuestionInfoMany";
            this.gbQuestionInfoMany.Size = new System.Drawing.Size(552, 288);
            this.gbQuestionInfoMany.TabIndex = 18;
            this.gbQuestionInfoMany.TabStop = false;
            this.gbQuestionInfoMany.Text = "多选题题目的信息";
            // 
            // BrowseMany
            // 
            this.BrowseMany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BrowseMany.Location = new System.Drawing.Point(436, 84);
            this.BrowseMany.Name = "BrowseMany";
            this.BrowseMany.Size = new System.Drawing.Size(92, 24);
            this.BrowseMany.TabIndex = 26;
            this.BrowseMany.Text = "浏览本地图片";
            this.BrowseMany.Click += new System.EventHandler(this.Browse_Click);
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
            this.cbSolution4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution4.Location = new System.Drawing.Point(16, 88);
            this.cbSolution4.Name = "cbSolution4";
            this.cbSolution4.Size = new System.Drawing.Size(48, 24);
            this.cbSolution4.TabIndex = 22;
            this.cbSolution4.Text = "D_";
            // 
            // cbSolution3
            // 
            this.cbSolution3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution3.Location = new System.Drawing.Point(16, 64);
            this.cbSolution3.Name = "cbSolution3";
            this.cbSolution3.Size = new System.Drawing.Size(40, 24);
            this.cbSolution3.TabIndex = 21;
            this.cbSolution3.Text = "C_";
            // 
            // cbSolution2
            // 
            this.cbSolution2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution2.Location = new System.Drawing.Point(16, 40);
            this.cbSolution2.Name = "cbSolution2";
            this.cbSolution2.Size = new System.Drawing.Size(40, 24);
            this.cbSolution2.TabIndex = 20;
            this.cbSolution2.Text = "B_";
            // 
            // cbSolution1
            // 
            this.cbSolution1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSolution1.Location = new System.Drawing.Point(16, 16);
            this.cbSolution1.Name = "cbSolution1";
            this.cbSolution1.Size = new System.Drawing.Size(40, 24);
            this.cbSolution1.TabIndex = 19;
            this.cbSolution1.Text = "A_";
            // 
            // txtPr2Many
            // 
            this.txtPr2Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr2Many.Enabled = false;
            this.txtPr2Many.Location = new System.Drawing.Point(68, 144);
            this.txtPr2Many.Name = "txtPr2Many";
            this.txtPr2Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr2Many.TabIndex = 4;
            this.txtPr2Many.Text = "";
            this.txtPr2Many.TextChanged += new System.EventHandler(this.txtPr3Many_TextChanged);
            // 
            // txtMany
            // 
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
            this.txtPr3Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr3Many.Enabled = false;
            this.txtPr3Many.Location = new System.Drawing.Point(68, 168);
            this.txtPr3Many.Name = "txtPr3Many";
            this.txtPr3Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr3Many.TabIndex = 5;
            this.txtPr3Many.Text = "";
            this.txtPr3Many.TextChanged += new System.EventHandler(this.txtPr3Many_TextChanged);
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
            this.txtPr4Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr4Many.Enabled = false;
            this.txtPr4Many.Location = new System.Drawing.Point(68, 192);
            this.txtPr4Many.Name = "txtPr4Many";
            this.txtPr4Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr4Many.TabIndex = 6;
            this.txtPr4Many.Text = "";
            // 
            // txtPr1Many
            // 
            this.txtPr1Many.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPr1Many.Location = new System.Drawing.Point(68, 120);
            this.txtPr1Many.Name = "txtPr1Many";
            this.txtPr1Many.Size = new System.Drawing.Size(264, 21);
            this.txtPr1Many.TabIndex = 3;
            this.txtPr1Many.Text = "";
            this.txtPr1Many.TextChanged += new System.EventHandler(this.txtPr3Many_TextChanged);
            // 
            // tplCalking
            // 
            this.tplCalking.Controls.Add(this.lbCalkingQuestionID);
            this.tplCalking.Controls.Add(this.gbQuestionInfoCalking);
            this.tplCalking.Location = new System.Drawing.Point(4, 21);
            this.tplCalking.Name = "tplCalking";
            this.tplCalking.Size = new System.Drawing.Size(696, 554);
            this.tplCalking.TabIndex = 3;
            this.tplCalking.Text = "    填    空    题    ";
            // 
            // lbCalkingQuestionID
            // 
            this.lbCalkingQuestionID.Location = new System.Drawing.Point(8, 248);
            this.lbCalkingQuestionID.Name = "lbCalkingQuestionID";
            this.lbCalkingQuestionID.Size = new System.Drawing.Size(532, 16);
            this.lbCalkingQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoCalking
            // 
            this.gbQuestionInfoCalking.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQuestionInfoCalking.Controls.Add(this.ckManyS);
            this.gbQuestionInfoCalking.Controls.Add(this.lbManyInfo);
            this.gbQuestionInfoCalking.Controls.Add(this.BrowseCalking);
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
            this.gbQuestionInfoCalking.Location = new System.Drawing.Point(8, 264);
            this.gbQuestionInfoCalking.Name = "gbQuestionInfoCalking";
            this.gbQuestionInfoCalking.Size = new System.Drawing.Size(536, 288);
            this.gbQuestionInfoCalking.TabIndex = 18;
            this.gbQuestionInfoCalking.TabStop = false;
            this.gbQuestionInfoCalking.Text = "填空题题目的信息";
            // 
            // ckManyS
            // 
            this.ckManyS.Checked = true;
            this.ckManyS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckManyS.Location = new System.Drawing.Point(12, 220);
            this.ckManyS.Name = "ckManyS";
            this.ckManyS.Size = new System.Drawing.Size(132, 20);
            this.ckManyS.TabIndex = 27;
            this.ckManyS.Text = "答案有顺序要求";
            this.ckManyS.CheckedChanged += new System.EventHandler(this.ckManyS_CheckedChanged);
            // 
            // lbManyInfo
            // 
            this.lbManyInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbManyInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.lbManyInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbManyInfo.Location = new System.Drawing.Point(240, 120);
            this.lbManyInfo.Name = "lbManyInfo";
            this.lbManyInfo.Size = new System.Drawing.Size(56, 20);
            this.lbManyInfo.TabIndex = 26;
            this.lbManyInfo.Text = "提示：       如果一空有多种选择，请用逗号隔开！";
            this.lbManyInfo.MouseEnter += new System.EventHandler(this.lbManyInfo_MouseEnter);
            this.lbManyInfo.MouseLeave += new System.EventHandler(this.lbManyInfo_MouseLeave);
            // 
            // BrowseCalking
            // 
            this.BrowseCalking.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BrowseCalking.Location = new System.Drawing.Point(424, 92);
            this.BrowseCalking.Name = "BrowseCalking";
            this.BrowseCalking.Size = new System.Drawing.Size(92, 24);
            this.BrowseCalking.TabIndex = 25;
            this.BrowseCalking.Text = "浏览本地图片";
            this.BrowseCalking.Click += new System.EventHandler(this.Browse_Click);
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
            this.txtSolutionCalking2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking2.Enabled = false;
            this.txtSolutionCalking2.Location = new System.Drawing.Point(72, 144);
            this.txtSolutionCalking2.Name = "txtSolutionCalking2";
            this.txtSolutionCalking2.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking2.TabIndex = 4;
            this.txtSolutionCalking2.Text = "";
            this.txtSolutionCalking2.TextChanged += new System.EventHandler(this.txtSolutionCalking3_TextChanged);
            this.txtSolutionCalking2.Leave += new System.EventHandler(this.txtSolutionCalking3_Leave);
            this.txtSolutionCalking2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSolutionCalking4_KeyUp);
            // 
            // txtCalking
            // 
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
            this.label14.Location = new System.Drawing.Point(12, 168);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 16);
            this.label14.TabIndex = 13;
            this.label14.Text = "第三空：";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(12, 144);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 16);
            this.label15.TabIndex = 12;
            this.label15.Text = "第二空：";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(12, 192);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 16);
            this.label16.TabIndex = 14;
            this.label16.Text = "第四空：";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(12, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 16);
            this.label17.TabIndex = 11;
            this.label17.Text = "第一空：";
            // 
            // txtSolutionCalking3
            // 
            this.txtSolutionCalking3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking3.Enabled = false;
            this.txtSolutionCalking3.Location = new System.Drawing.Point(72, 168);
            this.txtSolutionCalking3.Name = "txtSolutionCalking3";
            this.txtSolutionCalking3.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking3.TabIndex = 5;
            this.txtSolutionCalking3.Text = "";
            this.txtSolutionCalking3.TextChanged += new System.EventHandler(this.txtSolutionCalking3_TextChanged);
            this.txtSolutionCalking3.Leave += new System.EventHandler(this.txtSolutionCalking3_Leave);
            this.txtSolutionCalking3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSolutionCalking4_KeyUp);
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
            this.txtSolutionCalking4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking4.Enabled = false;
            this.txtSolutionCalking4.Location = new System.Drawing.Point(72, 192);
            this.txtSolutionCalking4.Name = "txtSolutionCalking4";
            this.txtSolutionCalking4.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking4.TabIndex = 6;
            this.txtSolutionCalking4.Text = "";
            this.txtSolutionCalking4.Leave += new System.EventHandler(this.txtSolutionCalking3_Leave);
            this.txtSolutionCalking4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSolutionCalking4_KeyUp);
            // 
            // txtSolutionCalking1
            // 
            this.txtSolutionCalking1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSolutionCalking1.Location = new System.Drawing.Point(72, 120);
            this.txtSolutionCalking1.Name = "txtSolutionCalking1";
            this.txtSolutionCalking1.Size = new System.Drawing.Size(164, 21);
            this.txtSolutionCalking1.TabIndex = 3;
            this.txtSolutionCalking1.Text = "";
            this.txtSolutionCalking1.TextChanged += new System.EventHandler(this.txtSolutionCalking3_TextChanged);
            this.txtSolutionCalking1.Leave += new System.EventHandler(this.txtSolutionCalking3_Leave);
            this.txtSolutionCalking1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSolutionCalking4_KeyUp);
            // 
            // tplJudge
            // 
            this.tplJudge.Controls.Add(this.lbJudgeQuestionID);
            this.tplJudge.Controls.Add(this.gbQuestionInfoJudge);
            this.tplJudge.Location = new System.Drawing.Point(4, 21);
            this.tplJudge.Name = "tplJudge";
            this.tplJudge.Size = new System.Drawing.Size(696, 554);
            this.tplJudge.TabIndex = 2;
            this.tplJudge.Text = "    判    断    题    ";
            // 
            // lbJudgeQuestionID
            // 
            this.lbJudgeQuestionID.Location = new System.Drawing.Point(4, 252);
            this.lbJudgeQuestionID.Name = "lbJudgeQuestionID";
            this.lbJudgeQuestionID.Size = new System.Drawing.Size(532, 16);
            this.lbJudgeQuestionID.TabIndex = 27;
            // 
            // gbQuestionInfoJudge
            // 
            this.gbQuestionInfoJudge.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQuestionInfoJudge.Controls.Add(this.rbJuNo);
            this.gbQuestionInfoJudge.Controls.Add(this.rbJuYes);
            this.gbQuestionInfoJudge.Controls.Add(this.BrowseJudge);
            this.gbQuestionInfoJudge.Controls.Add(this.txtImageJudge);
            this.gbQuestionInfoJudge.Controls.Add(this.label8);
            this.gbQuestionInfoJudge.Controls.Add(this.txtJudge);
            this.gbQuestionInfoJudge.Controls.Add(this.label24);
            this.gbQuestionInfoJudge.Location = new System.Drawing.Point(8, 268);
            this.gbQuestionInfoJudge.Name = "gbQuestionInfoJudge";
            this.gbQuestionInfoJudge.Size = new System.Drawing.Size(528, 276);
            this.gbQuestionInfoJudge.TabIndex = 18;
            this.gbQuestionInfoJudge.TabStop = false;
            this.gbQuestionInfoJudge.Text = "判断题题目的信息";
            // 
            // rbJuNo
            // 
            this.rbJuNo.Checked = true;
            this.rbJuNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbJuNo.Location = new System.Drawing.Point(72, 124);
            this.rbJuNo.Name = "rbJuNo";
            this.rbJuNo.Size = new System.Drawing.Size(64, 24);
            this.rbJuNo.TabIndex = 27;
            this.rbJuNo.TabStop = true;
            this.rbJuNo.Text = "错的";
            // 
            // rbJuYes
            // 
            this.rbJuYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbJuYes.Location = new System.Drawing.Point(168, 124);
            this.rbJuYes.Name = "rbJuYes";
            this.rbJuYes.Size = new System.Drawing.Size(64, 24);
            this.rbJuYes.TabIndex = 26;
            this.rbJuYes.Text = "对的";
            // 
            // BrowseJudge
            // 
            this.BrowseJudge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BrowseJudge.Location = new System.Drawing.Point(424, 92);
            this.BrowseJudge.Name = "BrowseJudge";
            this.BrowseJudge.Size = new System.Drawing.Size(92, 24);
            this.BrowseJudge.TabIndex = 25;
            this.BrowseJudge.Text = "浏览本地图片";
            this.BrowseJudge.Click += new System.EventHandler(this.Browse_Click);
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
            // txtJudge
            // 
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
            // tplManipulation
            // 
            this.tplManipulation.Controls.Add(this.lbManpulaionQuesitonID);
            this.tplManipulation.Controls.Add(this.gbQuestionInfoManipulation);
            this.tplManipulation.Location = new System.Drawing.Point(4, 21);
            this.tplManipulation.Name = "tplManipulation";
            this.tplManipulation.Size = new System.Drawing.Size(696, 554);
            this.tplManipulation.TabIndex = 4;
            this.tplManipulation.Text = "   操   作   题   ";
            this.tplManipulation.MouseEnter += new System.EventHandler(this.tplManipulation_MouseEnter);
            // 
            // lbManpulaionQuesitonID
            // 
            this.lbManpulaionQuesitonID.Location = new System.Drawing.Point(4, 252);
            this.lbManpulaionQuesitonID.Name = "lbManpulaionQuesitonID";
            this.lbManpulaionQuesitonID.Size = new System.Drawing.Size(524, 16);
            this.lbManpulaionQuesitonID.TabIndex = 27;
            // 
            // gbQuestionInfoManipulation
            // 
            this.gbQuestionInfoManipulation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                             | System.Windows.Forms.AnchorStyles.Left)
                                                                                            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbQuestionInfoManipulation.Controls.Add(this.llbLinkFile);
            this.gbQuestionInfoManipulation.Controls.Add(this.label2);
            this.gbQuestionInfoManipulation.Controls.Add(this.rtxtManipulation);
            this.gbQuestionInfoManipulation.Location = new System.Drawing.Point(4, 268);
            this.gbQuestionInfoManipulation.Name = "gbQuestionInfoManipulation";
            this.gbQuestionInfoManipulation.Size = new System.Drawing.Size(532, 284);
            this.gbQuestionInfoManipulation.TabIndex = 19;
            this.gbQuestionInfoManipulation.TabStop = false;
            this.gbQuestionInfoManipulation.Text = "操作题题目的信息";
            // 
            // llbLinkFile
            // 
            this.llbLinkFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.llbLinkFile.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.llbLinkFile.Location = new System.Drawing.Point(320, 204);
            this.llbLinkFile.Name = "llbLinkFile";
            this.llbLinkFile.Size = new System.Drawing.Size(188, 20);
            this.llbLinkFile.TabIndex = 28;
            this.llbLinkFile.TabStop = true;
            this.llbLinkFile.Text = "打开这道操作题使用的文件";
            this.llbLinkFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbLinkFile.Visible = false;
            this.llbLinkFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLinkFile_LinkClicked);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(292, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 252);
            this.label2.TabIndex = 27;
            this.label2.Text = "   →    →   →   →   →   →   →   →   ";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // rtxtManipulation
            // 
            this.rtxtManipulation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtxtManipulation.Location = new System.Drawing.Point(8, 16);
            this.rtxtManipulation.Name = "rtxtManipulation";
            this.rtxtManipulation.ReadOnly = true;
            this.rtxtManipulation.Size = new System.Drawing.Size(280, 264);
            this.rtxtManipulation.TabIndex = 26;
            this.rtxtManipulation.Text = "";
            // 
            // OpenBrowse
            // 
            this.OpenBrowse.Filter = "gif图象文件|*.gif|bmp位图文件|*.bmp|jpeg图象|*.jpg|*.*所有文件|*.*";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 20;
            this.toolTip1.ReshowDelay = 20;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(704, 40);
            this.panel2.TabIndex = 53;
            // 
            // QuestionAdmin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btnBack;
            this.ClientSize = new System.Drawing.Size(704, 616);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tbQuestion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "QuestionAdmin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "题库管理";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuestionAdmin_KeyDown);
            this.Load += new System.EventHandler(this.QuestionAdmin_Load);
            this.MouseEnter += new System.EventHandler(this.tplManipulation_MouseEnter);
            this.tbQuestion.ResumeLayout(false);
            this.tplSingle.ResumeLayout(false);
            this.plpg.ResumeLayout(false);
            this.gbOperation.ResumeLayout(false);
            this.gbQuestionInfoSingle.ResumeLayout(false);
            this.gbKen.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.gbStraitGrade.ResumeLayout(false);
            this.plInfo.ResumeLayout(false);
            this.gbCopy.ResumeLayout(false);
            this.gbQuestionSelect.ResumeLayout(false);
            this.tplMany.ResumeLayout(false);
            this.gbQuestionInfoMany.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.tplCalking.ResumeLayout(false);
            this.gbQuestionInfoCalking.ResumeLayout(false);
            this.tplJudge.ResumeLayout(false);
            this.gbQuestionInfoJudge.ResumeLayout(false);
            this.tplManipulation.ResumeLayout(false);
            this.gbQuestionInfoManipulation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region 界面初始化操作相关的以及响应事件
		/// <summary>
		/// Sets up the window, loads the single-choice list, which is the first tab, and builds the
		/// context menu.
		/// </summary>
		private void QuestionAdmin_Load(object sender, System.EventArgs e)
		{
            // On a primary monitor 900 pixels wide or less, the 704×616 form is shown borderless
            // and maximized instead.
            int width = SystemInformation.PrimaryMonitorSize.Width;
		    if (width<=900)
		    {
                this.FormBorderStyle= FormBorderStyle.None;
		        this.WindowState = FormWindowState.Maximized;
		    }

            // The group ID is handed to the list before "1"/"2" are mapped to "SYS"/"USER". So the
            // list keeps the raw ID while the title shows the mapped one.
            qgSingle.QuestionGroupID = questionGroup;
            // Gives the list control a reference back to this form.
            qgSingle.qaShow = this;
            if (questionGroup.Trim() == "1")
                questionGroup = "SYS";
            if (questionGroup.Trim() == "2")
                questionGroup = "USER";
            // SetThisListViewCol clears the list first, so the new headers replace any columns
            // that were there.
            qgSingle.Columns.AddRange(SetThisListViewCol("题号", "序号", "题目描述", "选项A", "选项B", "选项C", "选项D", "答案"));
            // Column 0 holds the question number (TH). It is kept at zero width so code can read
            // it from SubItems[0] while it stays hidden.
            qgSingle.Columns[0].Width = 0;
            qgSingle.Columns[2].Width = 300;
            // Type code "1" loads the single-choice questions, matching the tab that is selected
            // at start-up.
            qgSingle.QuestionSelect("1");
            // Update and delete are enabled by the first row selection. Add is enabled when a
            // single topic is chosen, because "all topics" is selected at start.
            rbAdd.Enabled = false;
            rbUpdate.Enabled = false;
            rbDel.Enabled = false;
            // Exec and the filters have no type to work on until this is set.
            tp = tplSingle.Name;
            // The title shows the mapped bank ID and the bank's name as reported by the list
            // control.
            this.Text = "题库管理-----题库为:ID=" + questionGroup + "; NAME=" + qgSingle.QuestionGroupName.Trim();
            // Menu items 1 and 2 are copy and cut. qgSingle_MouseDown enables them by these
            // indexes, so the separators at 0 and 3 must stay in place.
            MenuItem[] ss = { new MenuItem("-"), new MenuItem("复  制", new EventHandler(CopyGo)), new MenuItem("剪  切", new EventHandler(CutGo)), new MenuItem("-") };
			Copy.MenuItems.AddRange(ss);
			// Both floating panels stay hidden until search, copy, cut or delete shows them.
			plInfo.Visible=false;
            plpg.Visible = false;
            // Remembers the link's designer position. The slide animation and reselection return
            // to it.
            pointllbLinkFile = llbLinkFile.Location;

        }
		/// <summary>
		/// The menu handler for "复  制". The Ctrl+C shortcut calls copy() directly.
		/// </summary>
		private void CopyGo(object sender,System.EventArgs e)
		{ 
			copy();			
		}
		/// <summary>
		/// Opens the floating panel in copy mode with the list of target banks.
		/// </summary>
		private void copy()
		{
			this.lbCopy.Text="复制到:";
			gbCopy.BringToFront();
			plInfo.BringToFront();
			// The target list is rebuilt every time the panel opens, so banks added since the last
			// time appear.
			cbCopy.Items.Clear();
			// Lists every other question bank as a target. Codes "1"/"2" are mapped to
			// "SYS"/"USER" so the current bank is recognised and left out. With no other bank,
			// SelectedIndex=0 throws.
			DataSet ds=QuestionStoreroom.qs.questionGroupAdminSet1.QuestionGroupCheck();
			string dm;
			foreach(DataRow drs in ds.Tables[0].Rows)
			{
			    if (drs[0].ToString().Trim()=="1")
                    dm = "SYS";
			    else if (drs[0].ToString().Trim()=="2")
                    dm = "USER";
			    else
                dm = drs[0].ToString().Trim();
			    // Column 1 holds the bank's display name. Column 0 holds its code, which is
			    // compared with the list's current bank ID to leave that bank out.
			    if(dm!=qgSingle.QuestionGroupID.Trim())
				this.cbCopy.Items.Add(drs[1].ToString());
			}
			this.cbCopy.SelectedIndex=0;
			cbCopy.Select();
			plInfo.Select();
			// The panel's VisibleChanged handler moves focus to the search box, so the combo box
			// is selected again afterwards.
			plInfo.Visible=true;
            // The selected IDs are captured when the panel opens. btnCopy_Click acts on this
            // snapshot even if the selection changes afterwards.
            CopyID=this.qgSingle.GetSelectQuestionIDGroup();
			cbCopy.Select();
		}
		/// <summary>
		/// The menu handler for "剪  切". The Ctrl+X shortcut calls cut() directly.
		/// </summary>
		private void CutGo(object sender,System.EventArgs e)
		{
			cut(); 		
		}

		/// <summary>
		/// Same as copy() except for the label text. btnCopy_Click reads that label to decide
		/// between copy and cut.
		/// </summary>
		private void cut()
		{
			this.lbCopy.Text="剪切到:";
			gbCopy.BringToFront();
			plInfo.BringToFront();
			cbCopy.Items.Clear();
			// The same target-bank list as in copy(), rebuilt on each open.
			DataSet ds=QuestionStoreroom.qs.questionGroupAdminSet1.QuestionGroupCheck();
			string dm;
			foreach(DataRow drs in ds.Tables[0].Rows)
			{if (drs[0].ToString().Trim()=="1")
                    dm = "SYS";
			    else if (drs[0].ToString().Trim()=="2")
                    dm = "USER";
			    else
                dm = drs[0].ToString().Trim();
			    if(dm!=qgSingle.QuestionGroupID.Trim())
				this.cbCopy.Items.Add(drs[1].ToString());
			}
			this.cbCopy.SelectedIndex=0;
			cbCopy.Select();
			plInfo.Select();
			plInfo.Visible=true;
            CopyID=this.qgSingle.GetSelectQuestionIDGroup();
			cbCopy.Select();
		}
		/// <summary>
		/// Maps a tab page name to the question type code used by the data layer: 1 single, 2
		/// multiple, 3 judge, 4 fill-in, 5 practical. Unknown names give "".
		/// </summary>
		private string QuestionTypeSelect(string tpp)
		{
			// Each comparison trims the input, so a name with padding still matches.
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
			else return "";
		}
		/// <summary>
		/// Returns one new header per caption, in the order given. The caller adds them with
		/// Columns.AddRange.
		/// </summary>
		private ColumnHeader[] SetThisListViewCol(params string[] strCol)
		{
             // Clearing the list removes both items and columns, so each tab change rebuilds the
             // headers from scratch.
             qgSingle.Clear();
           
			// One header per caption. With no captions the array is empty.
			ColumnHeader[] cl=new ColumnHeader[strCol.Length];
			for(int i=0;i<cl.Length;i++)
			{
                cl[i] = new ColumnHeader();
				cl[i].Text=strCol[i];
			}
			return cl;
		}

		/// <summary>
		/// Wired to the back button, which is also the form's CancelButton, so Esc takes this path.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
		    // Kills the open practice-file process before leaving so it does not outlive the form.
		    if (pr!=null&&!pr.HasExited)
		    {
		        // Killing the process ends the opened file's program. pr is cleared so the link
		        // shows its open state again.
		        pr.Kill();
              pr=null;
		    }
            // Esc first closes the floating search/copy panel. Only a second press disposes the
            // form.
            if (plInfo.Visible == true)
                plInfo.Visible = false;
            else
                this.Dispose();
		}

		/// <summary>
		/// Sets the position and size and returns the same box, so the call can be passed straight
		/// to Controls.Add. Adding a control to a new parent removes it from the old one.
		/// </summary>
		private GroupBox DeadGroupBoxShare(GroupBox gb2,int left,int top,int width,int heigth)
		{ gb2.Location=new Point(left,top);
			gb2.Width=width;
			gb2.Height=heigth;
		
			return gb2;
			
		}

		/// <summary>
		/// One list, one operation box, one topic box, one difficulty box and both panels are
		/// shared by all tabs. Each tab change moves them onto the selected page with page-specific
		/// geometry and reloads the list for that type.
		/// </summary>
		private void tbQuestion_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
			// Restores the default caption; only the practical tab relabels this button as text
			// entry.
			rbBase.Text="基础试题";
		      
			// Each branch sets tp, rebuilds the columns, reloads the list for the type code, and
			// moves the shared controls onto the page at that page's coordinates.
			if(tbQuestion.SelectedTab==tplSingle)
			{ 
				
				tp=tplSingle.Name;
				// The operation box keeps its current height; only its position and width are
				// page-specific.
				tplSingle.Controls.Add(DeadGroupBoxShare(gbOperation,544,256,136,this.gbOperation.Height));
				// The single-choice layout has eight columns: hidden TH, sequence number,
				// description, four options and the answer.
				qgSingle.Columns.AddRange(SetThisListViewCol("题号","序号","题目描述","选项A","选项B","选项C","选项D","答案"));
                qgSingle.Columns[0].Width = 0;
                qgSingle.Columns[2].Width = 300;
                // Reloads the list unfiltered for type "1", whatever mode was active before.
                qgSingle.QuestionSelect("1");
				// Adding the list to this page takes it off the page it was on.
				tplSingle.Controls.Add(qgSingle);
				tplSingle.Controls.Add(plpg);
                // Keeps the progress panel above the list, which was just added to the same page.
                plpg.BringToFront();
                gbQuestionInfoSingle.Controls.Add(DeadGroupBoxShare(gbKen,308,116,216,this.gbKen.Height));
				gbQuestionInfoSingle.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,212,184,40));
				// The floating panel moves too, so search and copy/cut work on every tab.
				tplSingle.Controls.Add(plInfo);
			}
			else if(tbQuestion.SelectedTab==tplMany)
			{ tp=tplMany.Name;
                // Multiple choice uses the same eight columns as single choice.
                qgSingle.Columns.AddRange(SetThisListViewCol("题号", "序号", "题目描述", "选项A", "选项B", "选项C", "选项D", "答案"));
                qgSingle.Columns[0].Width = 0;
                qgSingle.Columns[2].Width = 300;
                qgSingle.QuestionSelect("2");
				tplMany.Controls.Add(qgSingle);
				tplMany.Controls.Add(plpg);
                plpg.BringToFront();
                // The multiple-choice page is wider, so the operation box sits further right at
                // x=568 and is narrower.
                tplMany.Controls.Add(DeadGroupBoxShare(gbOperation,568,256,112,this.gbOperation.Height));
				gbQuestionInfoMany.Controls.Add(DeadGroupBoxShare(gbKen,344,120,204,this.gbKen.Height));
				gbQuestionInfoMany.Controls.Add(DeadGroupBoxShare(gbStraitGrade,128,244,184,40));
				tplMany.Controls.Add(plInfo);
                

			}
			else if(tbQuestion.SelectedTab==tplJudge)
			{ tp=tplJudge.Name;
                // Judge questions have no options, so only four columns are built.
                qgSingle.Columns.AddRange(SetThisListViewCol("题号", "序号", "题目描述", "答案"));
                qgSingle.Columns[0].Width = 0;
                // The description column takes the space the option columns would use.
                qgSingle.Columns[2].Width = 545;
                qgSingle.QuestionSelect("3");
				tplJudge.Controls.Add(qgSingle);
                tplJudge.Controls.Add(DeadGroupBoxShare(gbOperation, 544, 256, 136, this.gbOperation.Height));
				tplJudge.Controls.Add(plpg);
                plpg.BringToFront();
				gbQuestionInfoJudge.Controls.Add(DeadGroupBoxShare(gbKen,304,114,216,this.gbKen.Height));
				gbQuestionInfoJudge.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,192,184,40));
				tplJudge.Controls.Add(plInfo);
                
			}
			else if(tbQuestion.SelectedTab==tplCalking)
			{ tp=tplCalking.Name;
                // Fill-in shows the same four columns. Its answer column is widened to 100 below.
                qgSingle.Columns.AddRange(SetThisListViewCol("题号", "序号", "题目描述", "答案"));
                qgSingle.Columns[0].Width = 0;

                qgSingle.Columns[2].Width = 520;
                // Column 3 is the answer column.
                qgSingle.Columns[3].Width = 100;
                qgSingle.QuestionSelect("4");
				tplCalking.Controls.Add(qgSingle);
                tplCalking.Controls.Add(DeadGroupBoxShare(gbOperation, 550, 256, 128, this.gbOperation.Height));
                tplCalking.Controls.Add(plpg);
                plpg.BringToFront();
				gbQuestionInfoCalking.Controls.Add(DeadGroupBoxShare(gbKen,304,117,226,160));
				gbQuestionInfoCalking.Controls.Add(DeadGroupBoxShare(gbStraitGrade,104,240,184,40));
				tplCalking.Controls.Add(plInfo);
                
			}
			else if(tbQuestion.SelectedTab==tplManipulation)
			{ tp=tplManipulation.Name;
                // Practical questions show only the hidden TH, the sequence number and the
                // description.
                qgSingle.Columns.AddRange(SetThisListViewCol("题号", "序号", "题目描述"));
                rbBase.Text = "文字录入";
                qgSingle.Columns[0].Width = 0;
                qgSingle.Columns[2].Width = 600;
                // Keeps the returned DataSet so the manipulation detail table and relation can be
                // added to it. Only this tab sets dsss.
                dsss = qgSingle.QuestionSelect("5");                                                     
                // The table is added as a copy because a DataTable can belong to only one DataSet.
                // The relation below looks it up by the name "ManipulationTable".
                dsss.Tables.Add(ManipulationLogicAccess.GetManipulationTable(qgSingle.QuestionGroupID.Trim()).Copy());
                // Links each row of RowFilterTable to its rows in ManipulationTable by TH.
                // SelecedIndexChanged reads the linked descriptions through this relation, so it
                // must exist before a practical question is selected.
                this.dre=new DataRelation("",dsss.Tables["RowFilterTable"].Columns["TH"],dsss.Tables["ManipulationTable"].Columns["TH"]);
                dsss.Relations.Add(dre);
				tplManipulation.Controls.Add(qgSingle);
                // On this page the operation box gets a fixed height of 280 instead of keeping its
                // current one.
                tplManipulation.Controls.Add(DeadGroupBoxShare(gbOperation, 544, 268, 148, 280));
                tplManipulation.Controls.Add(plpg);
                plpg.BringToFront();
				// The topic box moves to the top right of the practical info group, beside the
				// description box.
				gbQuestionInfoManipulation.Controls.Add(DeadGroupBoxShare(gbKen,312,20,212,180));
				gbQuestionInfoManipulation.Controls.Add(DeadGroupBoxShare(gbStraitGrade,308,228,216,46));
				tplManipulation.Controls.Add(plInfo);

			}
			
			// Clears every entry box on all tabs so values from the previous type do not carry
			// over.
			SetTextBoxValue(txtCalking,txtImage,txtImageCalking,txtImageJudge,txtImageMany,txtJudge,txtMany,txtPr1,txtPr1Many,
				txtPr2,txtPr2Many,txtPr3,txtPr3Many,txtPr4,txtPr4Many,txtSingle,txtSolutionCalking1,txtSolutionCalking2,txtSolutionCalking3,txtSolutionCalking4);
		}
        /// <summary>
        /// 根据类型来读取相关试题的信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="QuestionType"></param>
		private void ReadQuestion(DataRow dr,string QuestionType)
		{    
			// DA holds the answer. For single choice it is one letter A–D. For multiple choice it
			// is any combination of those letters. For judge it is 0 (wrong) or 1 (right). For
			// fill-in, "0" means order does not matter and anything else means ordered.
			if(QuestionType=="1")
			{  txtSingle.Text=dr["TMMS"].ToString().Trim();
				// TP is the stored image path. The browse buttons are the only way to change it,
				// because its box is read-only.
				txtImage.Text=dr["TP"].ToString().Trim();
				txtPr1.Text=dr["XX1"].ToString().Trim();
				txtPr2.Text=dr["XX2"].ToString().Trim();
				txtPr3.Text=dr["XX3"].ToString().Trim();
				txtPr4.Text=dr["XX4"].ToString().Trim();
				// A DA value other than A–D leaves the single-choice radio as it was.
				if(dr["DA"].ToString().Trim().ToUpper()=="A")rbSA.Checked=true;
				else if(dr["DA"].ToString().Trim().ToUpper()=="B")rbSB.Checked=true;
				else if(dr["DA"].ToString().Trim().ToUpper()=="C")rbSC.Checked=true;
				else if(dr["DA"].ToString().Trim().ToUpper()=="D")rbSD.Checked=true;
			}
			if(QuestionType=="2")
			{ cbSolution1.Checked=false;cbSolution2.Checked=false;cbSolution3.Checked=false;cbSolution4.Checked=false;
				txtMany.Text=dr["TMMS"].ToString().Trim();
				txtImageMany.Text=dr["TP"].ToString().Trim();
				txtPr1Many.Text=dr["XX1"].ToString().Trim();
				txtPr2Many.Text=dr["XX2"].ToString().Trim();
				txtPr3Many.Text=dr["XX3"].ToString().Trim();
				txtPr4Many.Text=dr["XX4"].ToString().Trim();
				// For example, DA "bd" becomes "BD", which checks cbSolution2 and cbSolution4.
				string ss=dr["DA"].ToString().Trim().ToUpper();
				if(ss.IndexOf("A")>=0)cbSolution1.Checked=true;
				if(ss.IndexOf("B")>=0)cbSolution2.Checked=true;
				if(ss.IndexOf("C")>=0)cbSolution3.Checked=true;
				if(ss.IndexOf("D")>=0)cbSolution4.Checked=true;
				
			}
			if(QuestionType=="3")
			{
				txtJudge.Text=dr["TMMS"].ToString().Trim();
				txtImageJudge.Text=dr["TP"].ToString().Trim();
				// A DA that is not numeric is ignored, and the previous radio choice is left as
				// is.
				try
				{int rt=int.Parse(dr["DA"].ToString().Trim());
					// 0 and 1 are the values Exec writes for wrong and right. Any other number
					// leaves both radios as they were.
					if(rt==0)rbJuNo.Checked=true;
					else if(rt==1)rbJuYes.Checked=true;
				}
				catch
				{}
			}
			if(QuestionType=="4")
			{ 
				txtCalking.Text=dr["TMMS"].ToString().Trim();
				txtImageCalking.Text=dr["TP"].ToString().Trim();
				txtSolutionCalking1.Text=dr["XX1"].ToString().Trim();
				txtSolutionCalking2.Text=dr["XX2"].ToString().Trim();
				txtSolutionCalking3.Text=dr["XX3"].ToString().Trim();
				txtSolutionCalking4.Text=dr["XX4"].ToString().Trim();
				// For example, DA "0" clears ckManyS, and "1" or any other text sets it.
				if(dr["DA"].ToString().Trim()=="0")
					ckManyS.Checked=false;
				else
					ckManyS.Checked=true;
			}
			// Nothing is loaded for practical questions here. Their text comes from the detail
			// rows in SelecedIndexChanged.
			if(QuestionType=="5")
			{
            }
		}
		/// <summary>
		/// 在列表框中选中一个item后发生
		/// </summary>
		private void SelecedIndexChanged()
		{ rbUpdate.Enabled=true;
			// Update and delete are enabled on every selection change, even when the selection is
			// empty.
			rbDel.Enabled=true;
			if(qgSingle.SelectedIndices.Count!=0)
			{dr=qgSingle.SelectIndexChange();
				// Cleared so the descriptions of the previous question do not stay when a
				// non-practical or empty question is selected.
				rtxtManipulation.Text="";
				if(tp==tplManipulation.Name)
				{
					// Finds the selected question's row by its TH, taken from the hidden first
					// column. It then collects that row's child rows through dre. Select(...)[0]
					// assumes exactly one match; if nothing matches, the indexer throws.
					DataRow[] de= dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0].GetChildRows(dre);                                                                      
					for(int ii=0;ii<de.Length;ii++)
					{

						// Each linked description goes on its own line.
						this.rtxtManipulation.Text+=de[ii]["MS"].ToString()+"\n";
					}
					// When ZSD is "0", the question text (TMMS) replaces the joined child
					// descriptions.
					if(dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0]["ZSD"].ToString().Trim()=="0")
						this.rtxtManipulation.Text = dsss.Tables["RowFilterTable"].Select("TH='"+qgSingle.SelectedItems[0].SubItems[0].Text+"'")[0]["TMMS"].ToString().Trim();
                
				}
				// TX is the row's own type code, so the editor fields used are the ones for the
				// row's type.
				ReadQuestion(dr,dr["TX"].ToString().Trim());
				// NYD difficulty codes: 0 easy, 1 medium, 2 hard, the same values IniStraitGrade
				// produces.
				if(dr["NYD"].ToString().Trim()=="0")rbEasy.Checked=true;
				else if(dr["NYD"].ToString().Trim()=="1")rbMiddling.Checked=true;
				else if(dr["NYD"].ToString().Trim()=="2")rbCramped.Checked=true;
				// ZSD topic codes match IniKen, except that "7" selects "all" here while IniKen
				// returns "9" for it.
				if(dr["ZSD"].ToString().Trim()=="0")rbBase.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="1")rbWindows.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="2")rbWord.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="3")rbExcel.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="5")rbAccess.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="4")rbPowerpoint.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="6")rbInternet.Checked=true;
				else if(dr["ZSD"].ToString().Trim()=="7")rbAll.Checked=true;
			}
		}

		private void qgSingle_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
            // A single selection loads the question into the editor. A multiple selection only
            // records the IDs for delete, copy or cut.
            if ((qgSingle.SelectedItems.Count!=0)&(qgSingle.SelectedItems.Count==1))
			{ SelectQuestionsIDGroup=qgSingle.GetSelectQuestionIDGroup();
				// The shared dr is refreshed inside this call, and the link check below reads it.
				SelecedIndexChanged();
			    // The link to the practice file is shown only for ZSD "2" and "3", the only two
			    // kinds whose file can be replaced under update. The link's start position depends
			    // on whether the text box is currently widened.
			    if (dr["ZSD"].ToString().Trim()=="2" || dr["ZSD"].ToString().Trim()=="3")
			    {
			        // After label2_Click has widened the box from 280 to 487, the link uses the
			        // widened-layout position instead of its designer position.
			        if (rtxtManipulation.Width>290)
                        llbLinkFile.Location = pointllbLinkFileT;
			        else
			            llbLinkFile.Location = pointllbLinkFile;
                    llbLinkFile.Visible=true;
			    }
			    else
			        llbLinkFile.Visible = false;

                // Removing the spaces from the tab caption turns "    单    选    题    " into "单选题".
                // All five labels are set, so the label on the current page is always up to date.
                this.lbSingleQuesiotnID.Text = "当前选定的题目为: " + tbQuestion.SelectedTab.Text.Trim().Replace(" ", "") + " 的第 " + this.qgSingle.SelectedItems[0].SubItems[1].Text + " 题";
                this.lbManyQuestionID.Text = "当前选定的题目为: " + tbQuestion.SelectedTab.Text.Trim().Replace(" ", "") + " 的第 " + this.qgSingle.SelectedItems[0].SubItems[1].Text + " 题";
                this.lbJudgeQuestionID.Text = "当前选定的题目为: " + tbQuestion.SelectedTab.Text.Trim().Replace(" ", "") + " 的第 " + this.qgSingle.SelectedItems[0].SubItems[1].Text + " 题";
                this.lbCalkingQuestionID.Text = "当前选定的题目为: " + tbQuestion.SelectedTab.Text.Trim().Replace(" ", "") + " 的第 " + this.qgSingle.SelectedItems[0].SubItems[1].Text + " 题";
                this.lbManpulaionQuesitonID.Text = "当前选定的题目为: " + tbQuestion.SelectedTab.Text.Trim().Replace(" ", "") + " 的第 " + this.qgSingle.SelectedItems[0].SubItems[1].Text + " 题";
			    // Remembers the selected row's sequence number so update can reselect row XH-1
			    // after the list reloads.
			    selectXH = qgSingle.SelectedItems[0].SubItems[1].Text.Trim();
			}
			else if ((qgSingle.SelectedItems.Count != 0) & (qgSingle.SelectedItems.Count > 1))           
			SelectQuestionsIDGroup=qgSingle.GetSelectQuestionIDGroup();
		}
        /// <summary>
        /// 添加时验证试题是否为空,可以继续增加验证
        /// </summary>
        /// <param name="QuetionContent">试题内容</param>
        /// <returns>验证成功返回真</returns>
		private bool ValidateContent(string QuetionContent)
		{ 
			// An empty description is allowed only if the user confirms. Any other text passes.
			if(QuetionContent.Trim()=="") 
				return (MessageBox.Show("您想添加一道没有题目描述的题目吗？","提示",MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Question)==DialogResult.OK); 
            else
                return true;
		}

        /// <summary>
        /// Runs on its own thread. It sizes the progress bar to the number of selected IDs and
        /// starts the delete on another thread. It then advances one step every 90 ms; for example,
        /// 20 questions take about 1.8 s of animation.
        /// </summary>
        private void Thpg()
        {
            // The controls change on the window's thread (Mono's X11 driver is not thread-safe).
            this.Invoke(new MethodInvoker(delegate {
            // The progress panel becomes visible before the delete thread starts.
            plpg.Visible = true;
            sPb.MinValue = 0;
            // One step per selected question. For example, 20 IDs give a maximum of 20 and a step
            // of 1.
            sPb.MaxValue = SelectQuestionsIDGroup.Length;
            sPb.Step = 1; }));
            // The delete thread runs alongside this loop. The loop's timing does not depend on how
            // long the delete takes.
            Thread th = new Thread(new ThreadStart(ThRun));
            th.Start();
            // Runs once per selected ID, whatever the delete thread is doing.
            for (int i = 0; i < SelectQuestionsIDGroup.Length; i++)
            {  try { this.Invoke(new MethodInvoker(sPb.PerformStep)); } catch (InvalidOperationException) { break; }
                Thread.Sleep(90); }
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// Disables the list while deleting, then fills the bar and hides the progress panel.
        /// </summary>
        private void ThRun()
        {
            // The delete runs inside Invoke, so it executes on the window's thread while this
            // worker thread waits for it.
            this.Invoke(new MethodInvoker(delegate {
            qgSingle.Enabled = false;
            // Deletes by the IDs captured at selection time, not by the current selection.
            qgSingle.QuestionsDelete(SelectQuestionsIDGroup);
            // The bar jumps to full when the delete is done, even if the animation is still
            // stepping.
            sPb.Value = sPb.MaxValue;
            qgSingle.Enabled = true;
            plpg.Visible = false; }));
            Thread.CurrentThread.Abort();
        }


		private void Exec(string strCmd,string tpStr)
		{ 
			
			// strCmd picks the operation ("add", "del" or "update"). tpStr is a tab page name that
			// picks the question type.
			if(strCmd.Trim()=="add")
			{if(tpStr==tplSingle.Name)
			 {	 
				 // An empty description goes ahead only if the user confirms.
				 if(ValidateContent(txtSingle.Text.Trim()))
				 {QuestionEntity qe=new QuestionEntity();
				 // Fills in type, difficulty and topic from the radios. Under "all topics" the
				 // topic would be "9", but add is disabled then.
				 qe=InitializeNYD_TX_ZSD(qe,"1");
					 if(qe!=null)
						 {
							 // Single quotes are turned into the full-width ‘ before saving. The
							 // same replacement is applied to every stored text field below.
							 qe.questionContent=   txtSingle.Text.Trim().Replace("'","‘");
							 qe.optionA=txtPr1.Text.Trim().Replace("'","‘");
							 qe.optionB=txtPr2.Text.Trim().Replace("'","‘");
							 qe.optionC=txtPr3.Text.Trim().Replace("'","‘");
							 qe.optionD=txtPr4.Text.Trim().Replace("'","‘");
							 // The image path is stored as chosen, without the quote replacement.
							 qe.imagePath=txtImage.Text.Trim();
							 string strSA="";
							 if(rbSA.Checked)strSA="A";
							 else if(rbSB.Checked)strSA="B";
							 else if(rbSC.Checked)strSA="C";
							 else if(rbSD.Checked)strSA="D";
							 // Stays empty if none of the four radios is checked.
							 qe.solution=strSA;
							 // The list control saves the entity and is expected to refresh its
							 // rows.
							 qgSingle.QuestionAdd(qe);}}
			 }
			else if(tpStr==tplMany.Name)
			{
				if(ValidateContent(txtMany.Text.Trim()))
				{ QuestionEntity qe=new QuestionEntity();
					qe=InitializeNYD_TX_ZSD(qe,"2");
					if(qe!=null)
					{
						qe.questionContent=   txtMany.Text.Trim().Replace("'","‘");
						qe.optionA=txtPr1Many.Text.Trim().Replace("'","‘");
						qe.optionB=txtPr2Many.Text.Trim().Replace("'","‘");
						qe.optionC=txtPr3Many.Text.Trim().Replace("'","‘");
						qe.optionD=txtPr4Many.Text.Trim().Replace("'","‘");
						qe.imagePath=txtImageMany.Text.Trim();
							 
						string strSA="";
						// Answer letters are appended in A–D order, so ticking B and D stores
						// "BD".
						if(cbSolution1.Checked)strSA="A";
						// Each later letter is appended. With only C checked, the stored answer is
						// "C".
						if(cbSolution2.Checked)strSA+="B";
						if(cbSolution3.Checked)strSA+="C";
						if(cbSolution4.Checked)strSA+="D";
						qe.solution=strSA;
						qgSingle.QuestionAdd(qe);
					}
				}
			}
			else if(tpStr==tplJudge.Name)
			{ 
				if(ValidateContent(txtJudge.Text.Trim()))
				{ QuestionEntity qe=new QuestionEntity();
					qe=InitializeNYD_TX_ZSD(qe,"3");
				 if(qe!=null)
				 { qe.optionA="";
				   // Judge questions have no options, so all four are stored empty.
				   qe.optionB="";
				   qe.optionC="";
				   qe.optionD="";
					qe.questionContent=txtJudge.Text.Trim().Replace("'","‘");
					qe.imagePath=txtImageJudge.Text.Trim();
					string strSA="";
					// "0" means wrong and "1" means right, the same values ReadQuestion reads
					// back.
					if(rbJuNo.Checked)strSA="0";
					else if(rbJuYes.Checked)strSA="1";
					qe.solution=strSA;
					qgSingle.QuestionAdd(qe);
				 }
				
				}
			}
			else if(tpStr==tplCalking.Name)
			{
				if(ValidateContent(txtCalking.Text.Trim()))
				{QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"4");
				 if(qe!=null)
				 { qe.optionA=txtSolutionCalking1.Text.Trim().Replace("'","‘");
				   qe.optionB=txtSolutionCalking2.Text.Trim().Replace("'","‘");
				   qe.optionC=txtSolutionCalking3.Text.Trim().Replace("'","‘");
				   qe.optionD=txtSolutionCalking4.Text.Trim().Replace("'","‘");
					qe.questionContent=txtCalking.Text.Trim().Replace("'","‘");
					qe.imagePath=txtImageCalking.Text.Trim();
					 // Fill-in stores only the order flag in solution ("1" ordered, "0" any
					 // order). The four blanks go into optionA–D.
					 int strSA=1;
					// For example, a checked ckManyS stores "1", and an unchecked one stores "0".
					if(ckManyS.Checked)strSA=1;
					else strSA=0;
					qe.solution=strSA.ToString();
					qgSingle.QuestionAdd(qe);
				 }

				}
			}
			else if(tpStr==tplManipulation.Name)
			{

				// Practical questions are added in a separate dialog, keyed by the chosen topic
				// code. With "all" selected, nothing opens.
				if(rbWindows.Checked)StartupManipulationAdmin("1");
				else if(rbWord.Checked)StartupManipulationAdmin("2");
				else if(rbExcel.Checked)StartupManipulationAdmin("3");
				else if(rbPowerpoint.Checked)StartupManipulationAdmin("4");
				else if(rbAccess.Checked)StartupManipulationAdmin("5");
				else if(rbInternet.Checked)StartupManipulationAdmin("6");
                else if(rbBase.Checked)StartupManipulationAdmin("0");
			}
			// Runs after any add branch, including one where ValidateContent was declined. The
			// typed entry is cleared in that case too.
			SetTextBoxValue(txtCalking,txtImage,txtImageCalking,txtImageJudge,txtImageMany,txtJudge,txtMany,txtPr1,txtPr1Many,
				txtPr2,txtPr2Many,txtPr3,txtPr3Many,txtPr4,txtPr4Many,txtSingle,txtSolutionCalking1,txtSolutionCalking2,txtSolutionCalking3,txtSolutionCalking4);
                try
                {
                    // Focus moves to the list so the selection below is visible.
                    qgSingle.Select();
                    // After adding, the last row is selected, assuming the new question is
                    // appended at the end. Errors, for example from an empty list, are ignored.
                    qgSingle.Items[this.qgSingle.Items.Count - 1].Selected = true;
                    // Scrolls the list so the new last row is in view.
                    qgSingle.SelectedItems[0].EnsureVisible();
                }
                catch { }
			}
			else if(strCmd.Trim()=="del")
			{ 
				// Nothing happens unless at least one row is selected.
				if(qgSingle.SelectedIndices.Count!=0)
				{
					
					// Cancelling here leaves the rows and the entry boxes untouched.
					if(MessageBox.Show("请您再次确认是否要删除选定的试题！防止意外删除重要信息！","提示",MessageBoxButtons.OKCancel, 
						MessageBoxIcon.Question)==DialogResult.OK)
					{                                     
                        // The delete runs on a worker thread with a progress bar, and the entry
                        // boxes are cleared right away.
                        Thread th = new Thread(new ThreadStart(Thpg));
                        // Thpg runs on its own thread and starts the delete thread in turn, so
                        // this handler returns at once.
                        th.Start(); 

						SetTextBoxValue(txtCalking,txtImage,txtImageCalking,txtImageJudge,txtImageMany,txtJudge,txtMany,txtPr1,txtPr1Many,
							txtPr2,txtPr2Many,txtPr3,txtPr3Many,txtPr4,txtPr4Many,txtSingle,txtSolutionCalking1,txtSolutionCalking2,txtSolutionCalking3,txtSolutionCalking4);
					}
                    // The practical description box is cleared whether or not the delete was
                    // confirmed.
                    rtxtManipulation.Text = "";
				}
			}
			else if(strCmd=="update")
			{ 
				// Each update branch mirrors the matching add branch. It also sets questionID so
				// the list control knows which row to change.
				if(tpStr==tplSingle.Name)
				{ if(ValidateContent(txtSingle.Text.Trim()))
				  { QuestionEntity qe=new QuestionEntity();
					  // The update uses the ID of the currently selected list row. int.Parse
					  // throws if none is selected, and btnExec_Click reports that.
					  qe.questionID=int.Parse(qgSingle.selectQuestionID.Trim());
					  // The same entity object is returned, so the ID set above is kept.
					  qe=InitializeNYD_TX_ZSD(qe,"1");
					  if(qe!=null)
					  {
						  qe.questionContent=   txtSingle.Text.Trim().Replace("'","‘");
						  qe.optionA=txtPr1.Text.Trim().Replace("'","‘");
						  qe.optionB=txtPr2.Text.Trim().Replace("'","‘");
						  qe.optionC=txtPr3.Text.Trim().Replace("'","‘");
						  qe.optionD=txtPr4.Text.Trim().Replace("'","‘");
						  qe.imagePath=txtImage.Text.Trim();
						  string strSA="";
						  if(rbSA.Checked)strSA="A";
						  else if(rbSB.Checked)strSA="B";
						  else if(rbSC.Checked)strSA="C";
						  else if(rbSD.Checked)strSA="D";
						  qe.solution=strSA;
						  // The list control saves the changes under the ID set above.
						  qgSingle.QuestionUpdate(qe);
						 
					  }
				  }
				}
				else if(tpStr==tplMany.Name)
				{
					if(ValidateContent(txtMany.Text.Trim()))
					{QuestionEntity qe=new QuestionEntity();
						qe.questionID=int.Parse(qgSingle.selectQuestionID.Trim());
						qe=InitializeNYD_TX_ZSD(qe,"2");
						if(qe!=null)
						{
							qe.questionContent=   txtMany.Text.Trim().Replace("'","‘");
							qe.optionA=txtPr1Many.Text.Trim().Replace("'","‘");
							qe.optionB=txtPr2Many.Text.Trim().Replace("'","‘");
							qe.optionC=txtPr3Many.Text.Trim().Replace("'","‘");
							qe.optionD=txtPr4Many.Text.Trim().Replace("'","‘");
							qe.imagePath=txtImageMany.Text.Trim();
							 
							string strSA="";
							if(cbSolution1.Checked)strSA="A";
							if(cbSolution2.Checked)strSA+="B";
							if(cbSolution3.Checked)strSA+="C";
							if(cbSolution4.Checked)strSA+="D";
							qe.solution=strSA;
							qgSingle.QuestionUpdate(qe);
						}
					}
				}
				else if(tpStr==tplJudge.Name)
				{
					if(ValidateContent(txtJudge.Text.Trim()))
					{QuestionEntity qe=new QuestionEntity();
						qe.questionID=int.Parse(qgSingle.selectQuestionID.Trim());
						qe=InitializeNYD_TX_ZSD(qe,"3");
						if(qe!=null)
						{ qe.optionA="";
							qe.optionB="";
							qe.optionC="";
							qe.optionD="";
							qe.questionContent=txtJudge.Text.Trim().Replace("'","‘");
							qe.imagePath=txtImageJudge.Text.Trim();
							string strSA="";
							if(rbJuNo.Checked)strSA="0";
							else if(rbJuYes.Checked)strSA="1";
							qe.solution=strSA;
							qgSingle.QuestionUpdate(qe);
						}
					}
				}
				else if(tpStr==tplCalking.Name)
				{
					if(ValidateContent(txtCalking.Text.Trim()))
					{QuestionEntity qe=new QuestionEntity();
                        qe.questionID = int.Parse(qgSingle.selectQuestionID.Trim());
						qe=InitializeNYD_TX_ZSD(qe,"4");
						if(qe!=null)
						{ qe.optionA=txtSolutionCalking1.Text.Trim().Replace("'","‘");
							qe.optionB=txtSolutionCalking2.Text.Trim().Replace("'","‘");
							qe.optionC=txtSolutionCalking3.Text.Trim().Replace("'","‘");
							qe.optionD=txtSolutionCalking4.Text.Trim().Replace("'","‘");
							qe.questionContent=txtCalking.Text.Trim().Replace("'","‘");
							qe.imagePath=txtImageCalking.Text.Trim();
							int strSA=1;
							if(ckManyS.Checked)strSA=1;
							else strSA=0;
							qe.solution=strSA.ToString();
							qgSingle.QuestionUpdate(qe);
						}

					}
				}
                    
				else if(tpStr==tplManipulation.Name)
                {
				// dr is the row from the last single selection. Only a practical row goes on to
				// the update.
				if (dr["TX"].ToString().Trim()=="5")
				{
					string strSA="";

					QuestionEntity qe=new QuestionEntity();
					qe.questionID=int.Parse(qgSingle.selectQuestionID.Trim());
					// The type is set directly rather than through InitializeNYD_TX_ZSD, so the
					// topic is not sent.
					qe.questionType="5";
					// The difficulty comes from the current radio choice, which can differ from
					// the one loaded with the row.
					qe.straitGrade=this.IniStraitGrade().Trim();
					// Only the type and difficulty are set here. Content, options and answer are
					// not filled in for practical questions.
					qgSingle.QuestionUpdate(qe);

					// ZSD codes for practical questions: 0 base/text entry, 1 Windows, 2 Word, 3
					// Excel, 4 PowerPoint, 5 Access, 6 Internet. Only 2 and 3 allow the attached
					// file to be replaced. The difficulty is saved above for every code.
					switch(dr["ZSD"].ToString().Trim())//0Base 1 Windows 2 Word 3 Excel 4 Powerpoint 5 Access 6 Internet
					{
						// Every branch except 2 and 3 only reports that the file cannot be
						// changed. The difficulty has already been saved.
						case "0":
							strSA="文字录入";
							MessageBox.Show("抱歉!系统不允许添加或修改 "+strSA+" 所包含的文件!但是，其难易度已经改变为当前选定的。");
							break;
						case "1":
							strSA="Windows";
							MessageBox.Show("抱歉!系统不允许添加或修改 "+strSA+" 所包含的文件!但是，其难易度已经改变为当前选定的。");
							break;
						case "2":
                        {
						// The file name the question expects is the text after the last full-width
						// colon in its description. The dialog filter allows only that exact name.
						string ss=StringHelper.GetIndexOfLastString(dr["TMMS"].ToString().Trim(), "：");
						// The prompt names the exact file name required, and "No" skips the file
						// step.
						if (MessageBox.Show("难易度已改变！ 接下来您将为这道Word题目添加或替换它所操作的文件，这样做可能带来该文件与其题目的操作的描述不匹配，您是否继续这样做？添加的文件名必须是：" + ss + "", "操作题修改", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
							OpenFileDialog fileOpen = new OpenFileDialog();
							// The filter's pattern is the exact name itself. For example, a
							// required name report.doc gives "Word标准文挡 report.doc|report.doc", so
							// only that file can be picked.
							fileOpen.Filter = "Word标准文挡 "+ss+"|"+ss;
							if (fileOpen.ShowDialog() == DialogResult.OK)
							{
                                // TH names the question's folder, the same folder the link opens
                                // files from.
                                string TH = dr["TH"].ToString().Trim();
                                // The file is stored at StartupPath\<group ID>\<TH>\<name>. Any
                                // existing file is deleted and the folder is created if missing,
                                // then the copy overwrites the file.
                                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim()))
                                {
                                    System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim());
                                }
                                if (!System.IO.Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH))
                                {
                                    System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH);
                                }
                                string strSour = fileOpen.FileName;
                                // The third argument allows overwriting, in case the file appears
                                // between the delete and the copy.
                                System.IO.File.Copy(strSour, System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim(), true);
							}
							}
							}
						    break;
						// Excel questions follow the same steps as Word: the name after the last
						// full-width colon, a prompt, then the copy into the TH folder.
						case "3":
                        {
                            string ss = StringHelper.GetIndexOfLastString(dr["TMMS"].ToString().Trim(), "：");
						if (MessageBox.Show("难易度已改变！  接下来您将为这道Excel题目添加或替换它所操作的文件，这样做可能带来该文件与其题目的操作的描述不匹配，您是否继续这样做？添加的文件名必须是：" + ss + "", "操作题修改", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
							OpenFileDialog fileOpen = new OpenFileDialog();
							fileOpen.Filter = "Word标准文挡 " + ss + "|" + ss;
							if (fileOpen.ShowDialog() == DialogResult.OK)
							{
                                string TH = dr["TH"].ToString().Trim();
                                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim()))
                                {
                                    System.IO.File.Delete(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim());
                                }
                                if (!System.IO.Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH))
                                {
                                    System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH);
                                }
                                string strSour = fileOpen.FileName;
                                System.IO.File.Copy(strSour, System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + TH + "\\" + ss.Trim(), true);
							}
							}
                        }
				        break;
						case "4":
							strSA="PowerPoint";
							MessageBox.Show("抱歉!系统不允许添加或修改 "+strSA+" 所包含的文件!但是，其难易度已经改变为当前选定的。");
							break;
						case "5":
							strSA="Access";
							MessageBox.Show("抱歉!系统不允许添加或修改 "+strSA+" 所包含的文件!但是，其难易度已经改变为当前选定的。");
							break;
						case "6":
							strSA="Internet";
							MessageBox.Show("抱歉!系统不允许添加或修改 "+strSA+" 所包含的文件!但是，其难易度已经改变为当前选定的。");
							break;
					}
				}
                }
				// Runs after every update branch to bring the edited row back into view.
				try
				{   this.qgSingle.Select();
				  // Reselects by sequence number, assuming row index = XH-1.
				  qgSingle.Items[int.Parse(selectXH)-1].Selected=true; 
					// Scrolls so the reselected row is visible.
					qgSingle.SelectedItems[0].EnsureVisible();
				}
				catch{}
            }
		}

		/// <summary>
		/// Shows the practical-question dialog modally, passing the topic code. Execution continues
		/// only after it closes.
		/// </summary>
		private void StartupManipulationAdmin(string ken)
		{QuestionManipulation qm=new QuestionManipulation(ken);qm.ShowDialog();}

		public string IniStraitGrade()
		{
			// Difficulty codes: 2 hard, 1 medium, 0 easy. null only if no box is checked.
			if (rbCramped.Checked)return "2";
			else if(rbMiddling.Checked)return "1";
			else if(rbEasy.Checked)return "0";
			else return null;
		}
		public string IniKen()
		{
			// Topic codes 0–6 match ZSD. "all" is sent as "9".
			if(rbBase.Checked)return "0";
			else if(rbWindows.Checked)return "1";
			else if(rbWord.Checked)return "2";
			else if(rbExcel.Checked)return "3";
			else if(rbPowerpoint.Checked)return "4";
			else if(rbAccess.Checked)return "5";
			else if(rbInternet.Checked)return "6";
			else if(rbAll.Checked)return "9";
			else return null;
		}

		/// <summary>
		/// Fills type, difficulty and topic from the current radio choices. It returns the same
		/// object, never null.
		/// </summary>
		public QuestionEntity InitializeNYD_TX_ZSD(QuestionEntity qe,string questionType)
		{qe.questionType=questionType.Trim();
			// May be null if no difficulty radio is checked.
			qe.straitGrade=this.IniStraitGrade();
			// "9" stands for all topics and is what the filter queries receive when "all" is
			// chosen.
			qe.ken=this.IniKen();
			return qe;
		}
        /// <summary>
        /// 对当前选定的题目执行执行操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnExec_Click(object sender, System.EventArgs e)
		{try
		 {
			 // tp is passed trimmed. Exec compares it with the page names exactly.
			 if(rbAdd.Checked) Exec("add",tp.Trim());
			 else if(rbDel.Checked)Exec("del",tp.Trim());
			 else if(rbUpdate.Checked)Exec("update",tp.Trim());
			 else if(rbSelect.Checked)
			 {plInfo.Select(); 
                plInfo.BringToFront(); 
                gbQuestionSelect.BringToFront();
				 plInfo.Visible=true;}
		 }
		 catch(Exception ex)
		 { 
			 // Any exception from the branches above, for example int.Parse without a selection,
			 // is shown here and not thrown further.
			 MessageBox.Show(ex.Message,"操作失败");
		 }			
		}

		/// <summary>
		/// Shared handler for every topic and difficulty radio button. With "all topics", add and
		/// update are disabled because a new question needs a single topic. In filter mode
		/// (InListView false) the list is re-queried with the current choices.
		/// </summary>
		private void rbAll_CheckedChanged(object sender, System.EventArgs e)
		{ 
			// The handler is shared by all topic and difficulty radios, so it runs on every change
			// of either group.
			if(rbAll.Checked==true)
			{ IsAll=true;
				// Unchecking them prevents a later Exec add or update while no single topic is
				// chosen.
				rbAdd.Enabled=false; rbUpdate.Enabled=false;
				rbAdd.Checked=false;rbUpdate.Checked=false;
			}
			else
			{IsAll=false;
				// Update is not re-enabled here. It becomes available again with the next row
				// selection.
				if(rbAll.Checked==false)
				rbAdd.Enabled=true;
			}
			// Every branch makes the same call, so in filter mode any radio change reloads the
			// list with the current difficulty and topic.
			if(!InListView)
			{ if(rbAll.Checked)QuestionsFilter(tp.Trim());
			  else if(rbWindows.Checked)QuestionsFilter(tp.Trim());
			  else if(rbWord.Checked)QuestionsFilter(tp.Trim());
			  else if(rbExcel.Checked)QuestionsFilter(tp.Trim());
			  else if(rbPowerpoint.Checked)QuestionsFilter(tp.Trim());
			  else if(rbAccess.Checked)QuestionsFilter(tp.Trim());
			  else if(rbInternet.Checked)QuestionsFilter(tp.Trim());
			  else if(rbBase.Checked)QuestionsFilter(tp.Trim());
			  else if(rbEasy.Checked)QuestionsFilter(tp.Trim());
			  else if(rbCramped.Checked)QuestionsFilter(tp.Trim());
			  else if(rbMiddling.Checked)QuestionsFilter(tp.Trim());
			}
		}

		/// <summary>
		/// Reloads the list for the tab's type, filtered by the chosen difficulty and topic codes.
		/// </summary>
		private void QuestionsFilter(string tpp)
		{ if(tpp.Trim()==tplSingle.Name.Trim())
		  {QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"1");qgSingle.QuestionSelect("1",qe.straitGrade.Trim(),qe.ken.Trim());}
		  else if(tpp.Trim()==tplMany.Name.Trim())
		  {QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"2");qgSingle.QuestionSelect("2",qe.straitGrade.Trim(),qe.ken.Trim());}
		  else if(tpp.Trim()==tplJudge.Name.Trim())
		  {QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"3");qgSingle.QuestionSelect("3",qe.straitGrade.Trim(),qe.ken.Trim());}
		  else if(tpp.Trim()==tplCalking.Name.Trim())
		  {QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"4");qgSingle.QuestionSelect("4",qe.straitGrade.Trim(),qe.ken.Trim());}
		  else if(tpp.Trim()==tplManipulation.Name.Trim())
		  {QuestionEntity qe=new QuestionEntity();qe=InitializeNYD_TX_ZSD(qe,"5");qgSingle.QuestionSelect("5",qe.straitGrade.Trim(),qe.ken.Trim());}
		}
		 

		/// <summary>
		/// One handler serves the four browse buttons, told apart by control name. Renaming a
		/// button in the designer breaks the match.
		/// </summary>
		private void Browse_Click(object sender, System.EventArgs e)
		{this.OpenBrowse.InitialDirectory=Application.StartupPath+"\\QuestionImage\\" ;
			if (((System.Windows.Forms.Button)sender).Name=="Browse")
			{
				// The full path of the chosen file is written into the read-only image box.
				// Cancelling leaves the box as it was.
				if(OpenBrowse.ShowDialog()==DialogResult.OK)
					txtImage.Text=OpenBrowse.FileName;
			}
			else if (((System.Windows.Forms.Button)sender).Name=="BrowseMany")
			{
				if(OpenBrowse.ShowDialog()==DialogResult.OK)
					txtImageMany.Text=OpenBrowse.FileName;
			}
			else if (((System.Windows.Forms.Button)sender).Name=="BrowseJudge")
			{
				if(OpenBrowse.ShowDialog()==DialogResult.OK)
					txtImageJudge.Text=OpenBrowse.FileName;
			}
			else if (((System.Windows.Forms.Button)sender).Name=="BrowseCalking")
			{
				if(OpenBrowse.ShowDialog()==DialogResult.OK)
					txtImageCalking.Text=OpenBrowse.FileName;
			}
		}

        /// <summary>
        /// 添加新题按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void rbAdd_Click(object sender, System.EventArgs e)
		{SetTextBoxValue(txtCalking,txtImage,txtImageCalking,txtImageJudge,txtImageMany,txtJudge,txtMany,txtPr1,txtPr1Many,
			txtPr2,txtPr2Many,txtPr3, txtPr3Many,txtPr4,txtPr4Many,txtSingle,txtSolutionCalking1,txtSolutionCalking2,txtSolutionCalking3,txtSolutionCalking4);}

		/// <summary>
		/// Passes the list as sender, so lbptmode_Click takes the branch that switches to normal
		/// mode without reloading.
		/// </summary>
		private void qgSingle_MouseEnter(object sender, System.EventArgs e)
		{ lbptmode_Click(sender, e); qgSingle.Select();}

		/// <summary>
		/// The copy and cut menu items are greyed out when nothing is selected.
		/// </summary>
		private void qgSingle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{ if (e.Button==System.Windows.Forms.MouseButtons.Right)
		   if(qgSingle.SelectedItems.Count==0)
		   {
		       // Indexes 1 and 2 are the copy and cut items added in Load.
		       Copy.MenuItems[1].Enabled=false;
                Copy.MenuItems[2].Enabled=false;
                // The menu opens at the pointer, in the list's coordinates.
                Copy.Show(qgSingle,new Point(e.X,e.Y));
            }
            else
            {Copy.MenuItems[1].Enabled=true;
              Copy.MenuItems[2].Enabled=true;
                Copy.Show(qgSingle,new Point(e.X,e.Y));
            }
		}

		/// <summary>
		/// An empty lbCopy means no copy or cut is pending, so the search box is put in front.
		/// </summary>
		private void label2_MouseEnter(object sender, System.EventArgs e)
		{plInfo.BringToFront();plInfo.Select();if(lbCopy.Text=="")gbQuestionSelect.BringToFront();plInfo.Visible=true;}

		/// <summary>
		/// Clearing lbCopy means btnCopy_Click matches neither mode until copy() or cut() sets the
		/// label again.
		/// </summary>
		private void plInfo_MouseLeave(object sender, System.EventArgs e)
		{plInfo.Visible=false;this.lbCopy.Text="";}

		private void txtQuestionSelectID_TextChanged(object sender, System.EventArgs e)
		{
            // Re-queries the list on every text change with the typed number and a fixed XH like
            // fragment.
            qgSingle.QuestionsSelectID(txtQuestionSelectID.Text.Trim(), "XH like('");
		}
		private void rbQuestionSelectID_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only one search box is enabled at a time, so a search is either by number or by
			// keyword.
			if(rbQuestionSelectID.Checked)
			{txtQuestionSelectID.Enabled=true;txtQuestionSelectID.Text="";
				txtQuestionSelectName.Enabled=false;}
			else
			{txtQuestionSelectID.Enabled=false;txtQuestionSelectName.Enabled=true;
				txtQuestionSelectName.Text="";}
		}

		/// <summary>
		/// Re-queries on every keystroke with the trimmed keyword text.
		/// </summary>
		private void txtQuestionSelectName_TextChanged(object sender, System.EventArgs e)
		{qgSingle.QuestionsSelectContent(txtQuestionSelectName.Text.Trim());}

		/// <summary>
		/// Entered from the list's MouseEnter (sender not a Label), it only switches to normal
		/// mode. Clicking the label also reloads the unfiltered list for the current tab.
		/// </summary>
		private void lbptmode_Click(object sender, System.EventArgs e)
		{ if(sender.GetType().Name!="Label")
		  {
		      // The two mode labels swap: the active one is bold and disabled, and the other
		      // becomes clickable.
		      lbMode.Text="当前的试题显示是普通模式";
		      lbptmode.Font=new Font("宋体",9,FontStyle.Bold);lbptmode.Enabled=false;
		      lbSelectmode.Font=new Font("宋体",9,FontStyle.Regular);lbSelectmode.Enabled=true;
		      InListView=true;}
		  else
		  { 
		      lbMode.Text="当前的试题显示是普通模式";
		      lbptmode.Font=new Font("宋体",9,FontStyle.Bold);lbptmode.Enabled=false;
		      lbSelectmode.Font=new Font("宋体",9,FontStyle.Regular);lbSelectmode.Enabled=true;
		      InListView=true;
		      // Uses the selected tab's name to get the type code for the unfiltered reload.
		      qgSingle.QuestionSelect(this.QuestionTypeSelect(tbQuestion.SelectedTab.Name));}}

		/// <summary>
		/// Filter mode turns on reloading on every topic or difficulty change, and filters at once.
		/// </summary>
		private void lbSelectmode_Click(object sender, System.EventArgs e)
		{ 
			// Mirrors lbptmode_Click with the fonts and enabled states swapped.
			lbMode.Text="当前的试题显示是筛选模式";
			lbptmode.Font=new Font("宋体",9,FontStyle.Regular);lbptmode.Enabled=true;
			lbSelectmode.Font=new Font("宋体",9,FontStyle.Bold);lbSelectmode.Enabled=false;
			// From now on rbAll_CheckedChanged reloads the list on every radio change.
			InListView=false;
			// Filters at once with the current difficulty and topic, without waiting for a radio
			// change.
			QuestionsFilter(tp.Trim());
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// The bank table is read fresh, so the name-to-code lookup matches what copy() or
			// cut() listed.
			DataSet ds=QuestionStoreroom.qs.questionGroupAdminSet1.QuestionGroupCheck();
			// Looks up the target bank by its display name (MC), doubling quotes for the filter
			// syntax. The first match's DM is used as the target ID.
			DataRow [] drs=ds.Tables[0].Select("MC='"+Convert.ToString(cbCopy.SelectedItem).Replace("'","''")+"'");
			string dm=drs[0]["DM"].ToString().Trim();
			if(lbCopy.Text=="复制到:")
			{
				// Copies the IDs captured when the panel opened into the bank with code dm.
				qgSingle.Copy(CopyID,dm);
				plInfo.Visible=false;}
			else if(lbCopy.Text=="剪切到:")
			{qgSingle.Cut(CopyID,dm);
				plInfo.Visible=false;}
		}
		  
		/// <summary>
		/// Enter widens the box and its group, and leave subtracts the same amounts, so the sizes
		/// return to where they were.
		/// </summary>
		private void rtxtManipulation_MouseEnter(object sender, System.EventArgs e)
		{this.gbQuestionInfoManipulation.Width+=160;this.rtxtManipulation.Width+=387;}
		private void rtxtManipulation_MouseLeave(object sender, System.EventArgs e)
		{this.gbQuestionInfoManipulation.Width-=160;this.rtxtManipulation.Width-=387;}

		private void plInfo_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Hides the panel when the pointer reaches its left, right or bottom edge.
			if(e.X<=1|e.X>=plInfo.Width-5|e.Y>=plInfo.Height-5)
				plInfo.Visible=false;
		
		}

		/// <summary>
		/// Enlarges the hint from 56×20 to 101×70 so the whole text shows, and the leave handler
		/// shrinks it back.
		/// </summary>
		private void lbManyInfo_MouseEnter(object sender, System.EventArgs e)
		{this.lbManyInfo.Width+=45;this.lbManyInfo.Height+=50;}

		private void lbManyInfo_MouseLeave(object sender, System.EventArgs e)
		{this.lbManyInfo.Width-=45;this.lbManyInfo.Height-=50;}

		/// <summary>
		/// Within one blank, comma-separated alternatives must be distinct. The full-width comma is
		/// normalised first, so "a，a" is rejected like "a,a".
		/// </summary>
		private void txtSolutionCalking3_Leave(object sender, System.EventArgs e)
		{string strSA=((System.Windows.Forms.TextBox)sender).Text.Trim();
			// Both comma forms are treated as separators within a blank.
			strSA=strSA.Replace("，",",");
			bool fla=false;
			// For example, "a, b, a" splits into "a", " b" and " a". After trimming, the first and
			// third are equal, so the blank is rejected.
			string[] SplitSA=strSA.Split(new char[]{','});
			for(int i=0;i<SplitSA.Length-1;i++)
			{ int j=i+1;
				for(;j<SplitSA.Length;j++)
				if(SplitSA[i].Trim()==SplitSA[j].Trim())
					fla=true;
			}
		   // On a repeat, focus goes back to the same box so the user can correct it.
		   if(fla)
		   {MessageBox.Show("不允许用逗号分隔相同的内容！谢谢");
			((System.Windows.Forms.TextBox)sender).Select();}
		}

		/// <summary>
		/// Joins the non-empty blanks with commas and checks for any repeated value. A repeat
		/// forces order back on, because unordered answers must be unique.
		/// </summary>
		private void ckManyS_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs whenever ordering is switched, including when this handler or the KeyUp handler
			// turns it back on.
			bool fla=false;
			string strSA="";
			// SetTextBox keeps the blanks filled in order, so an empty blank is only ever followed
			// by empty ones.
			if(this.txtSolutionCalking1.Text.Trim()!="")strSA+=this.txtSolutionCalking1.Text.Trim();
			if(this.txtSolutionCalking2.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking2.Text.Trim();
			if(this.txtSolutionCalking3.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking3.Text.Trim();
			if(this.txtSolutionCalking4.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking4.Text.Trim();
			// Alternatives inside a blank are split too, so "a,b" in one blank and "b" in another
			// count as a repeat.
			string[] SplitSA=strSA.Split(new char[]{','});
			for(int i=0;i<SplitSA.Length-1;i++)
			{ int j=i+1;
				for(;j<SplitSA.Length;j++)
					if(SplitSA[i].Trim()==SplitSA[j].Trim())
						fla=true;
			}
			// A repeat forces ordering back on, because an unordered answer needs distinct values.
			if(fla)
			{ MessageBox.Show("具有重复项的必须是有顺序的题目！");
				this.ckManyS.Checked=true;}
		}

		/// <summary>
		/// Hides the floating panel without touching lbCopy or the captured IDs.
		/// </summary>
		private void btclosepanel_Click(object sender, System.EventArgs e)
		{this.plInfo.Visible=false;}

		private void qgSingle_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{ if (qgSingle.SelectedItems.Count==0)
			qgSingle.SelectedItems.Clear();}

		/// <summary>
		/// Only characters accepted by QuestionGroupCreate.TxtValidate can be typed into the number
		/// search.
		/// </summary>
		private void txtQuestionSelectID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{if(QuestionGroupCreate.TxtValidate(e.KeyChar))
			e.Handled=false;
		 else e.Handled=true;
		}

		/// <summary>
		/// Each time the panel appears, focus goes to the number search box, whichever group is in
		/// front.
		/// </summary>
		private void plInfo_VisibleChanged(object sender, System.EventArgs e)
		{if(plInfo.Visible)txtQuestionSelectID.Select(); }

		/// <summary>
		/// Ctrl shortcuts: A select all, C copy, X cut, W delete, Q add (not under "all topics"), E
		/// update (when enabled), R open search.
		/// </summary>
		private void qgSingle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{ if(e.Control && e.KeyCode==System.Windows.Forms.Keys.A)
		  {for(int i=0;i<qgSingle.Items.Count;i++)
              qgSingle.Items[i].Selected = true;}
			// Copy, cut and delete need a selection. Add and query do not.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.C && qgSingle.SelectedItems.Count!=0)
			this.copy();
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.X && qgSingle.SelectedItems.Count!=0)
			this.cut();
			// Goes straight to Exec, which still asks for confirmation before deleting.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.W && qgSingle.SelectedItems.Count!=0)
			this.Exec("del",tp.Trim());
			// Ctrl+Q adds without rbAdd being checked. It is only blocked while "all topics" is
			// selected.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.Q && !rbAll.Checked)
			this.Exec("add",tp.Trim());
			// Follows the enabled state of the update radio, so it is off under "all topics" until
			// a row is selected.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.E && rbUpdate.Enabled)
			this.Exec("update",tp.Trim());
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.R)
			{plInfo.Select();plInfo.BringToFront(); gbQuestionSelect.BringToFront();plInfo.Visible=true;txtQuestionSelectID.Select();}
		}

		private void QuestionAdmin_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+1..5 switch tabs in page order: single, multiple, fill-in, judge, practical.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.D1) tbQuestion.SelectedIndex=0;
			// KeyPreview is on, so these shortcuts work whichever control has focus.
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.D2) tbQuestion.SelectedIndex=1;
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.D3) tbQuestion.SelectedIndex=2;
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.D4) tbQuestion.SelectedIndex=3;
			if(e.Control && e.KeyCode==System.Windows.Forms.Keys.D5) tbQuestion.SelectedIndex=4;
		}
		/// <summary>
		/// 设置文本
		/// </summary>
		/// <param name="tb">文本框数组</param>
		private void SetTextBox(params TextBox[] tb)
		{
			// Enables the boxes one after another. tb[1] opens only when tb[0] has text, and so
			// on. Emptying an earlier box disables and clears every box after it.
			if(tb[0].Text.Trim()!="")
				tb[1].Enabled=true;
			else
			{
				// For example, clearing option A disables B, C and D and empties them. Each
				// emptied box raises its own TextChanged handler, which runs this check again.
				tb[1].Enabled=false;
				tb[2].Enabled=false;
				tb[3].Enabled=false;
				tb[2].Text="";
				tb[1].Text="";
				tb[3].Text="";
				
			}
			// The same rule one step further: C depends on B.
			if(tb[1].Text.Trim()!="")
				tb[2].Enabled=true;
			else
			{
				tb[2].Enabled=false;
				tb[3].Enabled=false;
				tb[2].Text="";
				tb[3].Text="";
			}
			// D depends on C, and its text is cleared whenever C is empty.
			if(tb[2].Text.Trim()!="")
				tb[3].Enabled=true;
			else
			{
				tb[3].Enabled=false;
				tb[3].Text="";
			}
			
		}

		private void txtPr3_TextChanged(object sender, System.EventArgs e)
		{
			// Boxes in option order A–D, as SetTextBox expects.
			TextBox[] txt={txtPr1,txtPr2,txtPr3,txtPr4};
			SetTextBox(txt);
		}

		/// <summary>
		/// The multiple-choice option boxes, handled in the same order.
		/// </summary>
		private void txtPr3Many_TextChanged(object sender, System.EventArgs e)
		{TextBox[] txt={txtPr1Many,txtPr2Many,txtPr3Many,txtPr4Many};
			SetTextBox(txt);}

		/// <summary>
		/// The four fill-in blanks, in order.
		/// </summary>
		private void txtSolutionCalking3_TextChanged(object sender, System.EventArgs e)
		{TextBox[] txt={txtSolutionCalking1,txtSolutionCalking2,txtSolutionCalking3,txtSolutionCalking4};
			SetTextBox(txt);}
		
		/// <summary>
		/// Runs on a worker thread. It moves the link left one pixel and down two per step, and
		/// stops at X=295. The delay grows by 10 ms per step once X is below 310. The final
		/// position is never stored back into pointllbLinkFileT.
		/// </summary>
		private void SetLinkButtonOpen()
		{
		    // i is the sleep in milliseconds. It starts at 10 and grows by 10 each step once X is
		    // below 310.
		    int i = 10;
            // Starts from the designer position saved in Load, (320, 204).
            int llbLinkFile_X = pointllbLinkFile.X;
            int llbLinkFile_Y = pointllbLinkFile.Y;
		    while (true)
		    {
                Point pt=new Point(llbLinkFile_X,llbLinkFile_Y);
                // The loop also stops as soon as the link is hidden.
                if (llbLinkFile_X>295&&this.llbLinkFile.Visible==true)
                {
                  
                 this.llbLinkFile.Location=new Point(llbLinkFile_X,llbLinkFile_Y);
                 Thread.Sleep(i);
                 // For example, from X=320, steps 320 to 309 sleep 10 ms each. Steps 308 to 296
                 // sleep 20, 30 and so on up to 140 ms, about 1.2 s in total, ending at (296,
                 // 252).
                 if (llbLinkFile_X<310)
                     i += 10;
                 llbLinkFile_Y+=2;
                }
                else
                    break;
                // X moves one pixel left per step, while Y moves two pixels down inside the branch
                // above.
                llbLinkFile_X--;
		    }
		   Thread.MemoryBarrier();
		}
        /// <summary>
        /// Reverse slide: right one and up two per step until X reaches 319. It starts from
        /// pointllbLinkFileT.
        /// </summary>
        private void SetLinkButtonOpenT()
        {
            // Same timing scheme as SetLinkButtonOpen, but the delay grows once X is above 305.
            int i = 10;
            int llbLinkFile_X = pointllbLinkFileT.X;
            int llbLinkFile_Y = pointllbLinkFileT.Y;
            while (true)
            {
                
                Point pt = new Point(llbLinkFile_X, llbLinkFile_Y);
                // Stops at X=319 or when the link is hidden, whichever comes first.
                if (llbLinkFile_X < 319 && this.llbLinkFile.Visible == true)
                {

                    this.llbLinkFile.Location = new Point(llbLinkFile_X, llbLinkFile_Y);
                    Thread.Sleep(i);
                    // Slows down as the link nears its collapsed position.
                    if (llbLinkFile_X > 305)
                        i += 10;
                    llbLinkFile_Y -= 2;
                }
                else
                    break;
                llbLinkFile_X++;
            }
            Thread.MemoryBarrier();
        }

        private void label2_Click(object sender, System.EventArgs e)
        {
            // The arrow text doubles as the state flag. → means collapsed; clicking widens the
            // text box by 207 and places the label just to its right.
            if (this.label2.Text == "   →    →   →   →   →   →   →   →   ")
            {
                // The label gets wider so the longer row of ← arrows fits.
                this.label2.Width += 10;
                // For example, the designer width 280 becomes 487. The selection handler's
                // width>290 check then uses the widened link position.
                this.rtxtManipulation.Width += 207;
                // With a left of 8 and a width of 487, the label moves to x=497, just right of the
                // box. After collapsing it returns to x=290.
                this.label2.Left = this.rtxtManipulation.Width + this.rtxtManipulation.Left + 2;
                this.label2.Text = "   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←   ←    ";
                toolTip1.SetToolTip(this.label2, "点击收拢该项");
                if (this.llbLinkFile.Visible)
                {
                    // The link slides only while it is visible, that is, for a practical question
                    // with a file.
                    Thread th = new Thread(new ThreadStart(SetLinkButtonOpen));
                    th.Start();
                }
            }
            else
            {
                // Exactly undoes the widening above, so repeated clicks keep alternating between
                // the two states.
                this.label2.Width -= 10;
                this.rtxtManipulation.Width -= 207;
                this.label2.Left = this.rtxtManipulation.Width + this.rtxtManipulation.Left + 2;
                this.label2.Text = "   →    →   →   →   →   →   →   →   ";
                toolTip1.SetToolTip(this.label2, "点击展开该项");
                if (this.llbLinkFile.Visible)
                {
                    Thread th = new Thread(new ThreadStart(SetLinkButtonOpenT));
                    th.Start();
                }
            }

        }
		/// <summary>
		/// Empties every box passed in.
		/// </summary>
		private void SetTextBoxValue(params TextBox[] tb)
		{for(int i=0;i<tb.Length;i++)tb[i].Text="";}

        #endregion
													   
		/// <summary>
		/// Only checked when order is not required. A repeated answer across blanks turns order
		/// back on.
		/// </summary>
		private void txtSolutionCalking4_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs on key release in any of the four blanks. The check happens only in unordered
			// mode.
			bool fla=false;
			// With ordering on, repeats are allowed, so nothing is checked.
			if (!ckManyS.Checked)
			{
				string strSA="";
				if(this.txtSolutionCalking1.Text.Trim()!="")strSA+=this.txtSolutionCalking1.Text.Trim();
				if(this.txtSolutionCalking2.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking2.Text.Trim();
				if(this.txtSolutionCalking3.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking3.Text.Trim();
				if(this.txtSolutionCalking4.Text.Trim()!="")strSA=strSA+","+this.txtSolutionCalking4.Text.Trim();
				// The same join and split as in ckManyS_CheckedChanged, so repeats across
				// alternatives are caught too.
				string[] SplitSA=strSA.Split(new char[]{','});
				for(int i=0;i<SplitSA.Length-1;i++)
				{ int j=i+1;
					for(;j<SplitSA.Length;j++)
						if(SplitSA[i].Trim()==SplitSA[j].Trim())
							fla=true;
				}}
			// Turning ordering on also raises ckManyS_CheckedChanged, which repeats the check.
			if(fla&&(!ckManyS.Checked))
			{ MessageBox.Show("具有重复项的必须是有顺序的题目！");
				this.ckManyS.Checked=true;}
		
		}



		/// <summary>
		/// The same link both opens and closes the file. Its caption shows which of the two a click
		/// does.
		/// </summary>
		private void llbLinkFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{

            // Does nothing unless exactly one row is selected.
            if (this.qgSingle.SelectedItems.Count == 1)
            {   
                // pr doubles as the open/close toggle. While a file is open, the link closes it by
                // killing the process. The form stays TopMost until then.
                if (pr == null)
		{
		    // Column 2 holds the question description, which ends with the file name.
		    string filename=this.qgSingle.SelectedItems[0].SubItems[2].Text.Trim();
                    // Takes everything after the first full-width colon in the description column
                    // as the file name. Column 0 (TH) is the folder. This matches the path used
                    // when a file is stored under update.
                    System.Text.RegularExpressions.Match ss = Regex.Match(filename, @"：.*");
                    // For example, "打开文件：a.doc" gives "a.doc". With no full-width colon the match
                    // is empty, and the path then points at the folder, which fails the file check
                    // below.
                    filename = ss.Value.Replace("：", "");
			    // Column 0 is the hidden TH column, used as the folder name.
			    string dir = this.qgSingle.SelectedItems[0].SubItems[0].Text.Trim();
			    string str = System.Windows.Forms.Application.StartupPath + "\\" + qgSingle.QuestionGroupID.Trim() + "\\" + dir + "\\" + filename;
	
			    // If the file is missing, pr stays null and the user is told to add one through
			    // update.
			    if (System.IO.File.Exists(str))
			   {
			    // Opens the file with the program the system associates with it.
			    this.pr=System.Diagnostics.Process.Start(str);
                    // Keeps this form above the opened program until the file is closed.
                    this.TopMost = true;
				    llbLinkFile.Text = "关闭该文件";
			}
			    else MessageBox.Show("该题目暂时还没有相应的文件与之关联，您可以修改它");
			}
			    else
			    {
				// A file the user has closed already has no process left to kill.
				if(!pr.HasExited)
					pr.Kill();
                // The form stops staying on top once the file is closed.
                this.TopMost = false; 
				llbLinkFile.Text = "打开这道操作题使用的文件";
				pr=null;
			    }
            }
		
		}

		/// <summary>
		/// Wired to the tab control, the practical page and the form, so moving the pointer over
		/// any of them resets the link.
		/// </summary>
		private void tplManipulation_MouseEnter(object sender, System.EventArgs e)
		{
			// Catches the case where the user closed the file themselves. pr is cleared so the
			// link can open a file again.
			if(pr!=null && pr.HasExited) { this.TopMost = false; llbLinkFile.Text="打开这道操作题使用的文件"; pr=null;}
			
		}

        /// <summary>
        /// Releases mouse capture and sends the given system command to the form's window, so
        /// dragging a control acts on the whole form.
        /// </summary>
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            // The given cursor is shown only while the command runs and is reset to the default
            // afterwards.
            this.Cursor = currType;
            ReleaseCapture();
            // ReleaseCapture must come first so the window can take the mouse for the command sent
            // here.
            SendMessage(this.Handle, 274, sysCom, 0);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Passes a fixed command value with the move cursor, so pressing the mouse on this panel
        /// drags the whole form.
        /// </summary>
        private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            formMove_changeSize(61458, Cursors.SizeAll);
        }

    }
}
