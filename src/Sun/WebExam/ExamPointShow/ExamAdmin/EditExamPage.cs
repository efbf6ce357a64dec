/*
 * A Windows Forms editor for one exam paper. It turns examPageEntity into a tree of headings and
 * five question sections, and it keeps a Word font setting for each node in Tfec, looked up by the
 * node's text. Selecting a node loads its settings into the Word controls, and the update button
 * writes them back. Export sends Tfec, rebuilt in tree order, to ExamPageAccessLogic on a
 * background thread. Adding a question opens a QuestionAdminEdit window, and deleting one removes
 * it from the entity and from the local database, then rebuilds the tree. tnHead, HeadCount and ab
 * work together so that heading changes rebuild only the front of the tree.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.WordTextFont;
using Sun.WebExam.BusinessLogic.ExamPageAdmLogic;
using Sun.WebExam.BusinessLogic.Drawing;
using Sun.WebExam.BusinessLogic.Controls;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// Summary description for EditExamPage.
	/// </summary>
	public class EditExamPage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private TreeView trExamPageEdit;
        private Button btnDel;
        private Button btnAddQ;
        private Button btnCancel;
        /// <summary>
        /// The question bank window. The constructor creates one for the group, and btnAddQ_Click
        /// replaces it each time it opens a new one. Dispose checks its Visible flag before
        /// allowing the form to close.
        /// </summary>
        private QuestionAdminEdit qae;
        /// <summary>
        /// Public paper data that every section builder reads. btnDel_Click changes it directly, by
        /// removing a question and clearing the page question ids.
        /// </summary>
        public ExamPageFountainEntity examPageEntity;
		/// <summary>
		/// Heading nodes shown above the question sections. Index 0 is the main title, and
		/// subtitles follow in the order they were added. The same TreeNode objects are placed back
		/// into the tree on every rebuild.
		/// </summary>
		private TreeNode[] tnHead;
        private CheckBox checkBox1;
        private ComboBox cbDelQ;
        private GroupBox gbDelQ;
        private Label label1;
        private Label label3;
        /// <summary>
        /// Score for the question about to be added. MaxLength 3 and TxtValidate limit it to three
        /// digits or dots.
        /// </summary>
        public TextBox txtAddQ;
        private CheckBox ckAddQ;
        private GroupBox gbAdd;
        private Label lbPageID;
        private Label lbqCount;
        private Label lbPageMark;
        private Label label4;
        private Label lbCouMark;
        private Label label6;
        private ImageList imageList1;
        private Label label2;
        private System.ComponentModel.IContainer components;
        private Label label5;
        private Label lbmode;
        private Label lbGroup;
        private Label lable6;
        /// <summary>
        /// Trimmed bank group id. It picks the image folder in the section builders and is passed
        /// to each QuestionAdminEdit.
        /// </summary>
        private string QuestionGroupID = "";
        private PictureBox pictureBox1;
        private ImageList imageList2;
        private Panel plpg;
        private SunProgressBar  sunProgressBar1;
        private Label label9;
        private GroupBox gbPrintWord;
        private GroupBox groupBox2;
        private ComboBox cbWordFontColor;
        private ComboBox cbAlignment;
        private TextBox txtNodeText;
        private ComboBox cbWordFontSize;
        private ComboBox cbWordFontName;
        private Button btnUpdate;
        private GroupBox groupBox1;
        private Button btnAddHead;
        private TextBox txtAddHead;
        private Button btnDelHead;
        private Button btnWordAddQu;
        private Button btnPrintWord;
        private string  WordSavePath="";
        /// <summary>
        /// Word font settings for every tree node, indexed by node text. Because text is the key,
        /// two nodes with identical text share one lookup.
        /// </summary>
        private Sun.WebExam.BusinessEntity.WordTextFont.TextFontEntityCollections Tfec=null;
        private Label label7;
        private Label lblQuestionID;
        private Panel panel4;
        /// <summary>
        /// True while a bank window opened by btnAddQ_Click exists.
        /// </summary>
        private bool bb=false;
        /// <summary>
        /// Selects a full rebuild (true) or a heading-only rebuild (false) in RushThisToTree.
        /// </summary>
        private bool ab=true;
        /// <summary>
        /// Number of heading nodes before the latest subtitle change. Only the partial rebuild
        /// reads it.
        /// </summary>
        private int HeadCount=0;

        public EditExamPage(string questionGroupID,ExamPageFountainEntity eeep)
		{
            // The paper starts with the main title as its only heading. SetThisTextFontEntity
            // compares node text with this exact string to give it title styling.
            tnHead = new TreeNode[1];
            tnHead[0] = new TreeNode();
            tnHead[0].Text = "信息技术考试";
            examPageEntity = eeep;
            Tfec = new TextFontEntityCollections();

			// QuestionGroupID must be set before the QuestionAdminEdit below is built from it.
			QuestionGroupID = questionGroupID.Trim();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This initial bank window is not shown here. Until btnAddQ_Click opens one, Dispose
			// normally finds it hidden.
			qae = new QuestionAdminEdit(QuestionGroupID.Trim());
		}
 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Closing is refused while the question bank window is still visible. The user is told
            // and that window is brought forward, so this form is not disposed underneath it.
            if (qae != null)
                if (!qae.Visible)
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
                else
                {
                    MessageBox.Show("未关闭题库！");
                    qae.BringToFront();
                }
            else 
            {
                // Without a bank window, disposal goes ahead directly.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditExamPage));
            this.trExamPageEdit = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAddQ = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.cbDelQ = new System.Windows.Forms.ComboBox();
            this.gbDelQ = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbPageID = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbqCount = new System.Windows.Forms.Label();
            this.txtAddQ = new System.Windows.Forms.TextBox();
            this.ckAddQ = new System.Windows.Forms.CheckBox();
            this.gbAdd = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbPageMark = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbCouMark = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbmode = new System.Windows.Forms.Label();
            this.lbGroup = new System.Windows.Forms.Label();
            this.lable6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.plpg = new System.Windows.Forms.Panel();
            this.sunProgressBar1 = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.label9 = new System.Windows.Forms.Label();
            this.gbPrintWord = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtNodeText = new System.Windows.Forms.TextBox();
            this.cbWordFontColor = new System.Windows.Forms.ComboBox();
            this.cbAlignment = new System.Windows.Forms.ComboBox();
            this.cbWordFontSize = new System.Windows.Forms.ComboBox();
            this.cbWordFontName = new System.Windows.Forms.ComboBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAddHead = new System.Windows.Forms.Button();
            this.txtAddHead = new System.Windows.Forms.TextBox();
            this.btnDelHead = new System.Windows.Forms.Button();
            this.btnWordAddQu = new System.Windows.Forms.Button();
            this.btnPrintWord = new System.Windows.Forms.Button();
            this.lblQuestionID = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gbDelQ.SuspendLayout();
            this.gbAdd.SuspendLayout();
            this.plpg.SuspendLayout();
            this.gbPrintWord.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // trExamPageEdit
            // 
            this.trExamPageEdit.BackColor = System.Drawing.Color.AliceBlue;
            this.trExamPageEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.trExamPageEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.trExamPageEdit.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.trExamPageEdit.FullRowSelect = true;
            this.trExamPageEdit.ImageIndex = 1;
            this.trExamPageEdit.ImageList = this.imageList1;
            this.trExamPageEdit.ItemHeight = 20;
            this.trExamPageEdit.Location = new System.Drawing.Point(12, 104);
            this.trExamPageEdit.Name = "trExamPageEdit";
            this.trExamPageEdit.ShowRootLines = false;
            this.trExamPageEdit.Size = new System.Drawing.Size(620, 568);
            this.trExamPageEdit.TabIndex = 0;
            this.trExamPageEdit.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trExamPageEdit_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnDel
            // 
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.Location = new System.Drawing.Point(152, 48);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(88, 22);
            this.btnDel.TabIndex = 1;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAddQ
            // 
            this.btnAddQ.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddQ.Image = ((System.Drawing.Image)(resources.GetObject("btnAddQ.Image")));
            this.btnAddQ.Location = new System.Drawing.Point(152, 48);
            this.btnAddQ.Name = "btnAddQ";
            this.btnAddQ.Size = new System.Drawing.Size(88, 22);
            this.btnAddQ.TabIndex = 2;
            this.btnAddQ.Click += new System.EventHandler(this.btnAddQ_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(768, 648);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(652, 516);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(88, 20);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "删除试题";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // cbDelQ
            // 
            this.cbDelQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDelQ.Location = new System.Drawing.Point(84, 16);
            this.cbDelQ.Name = "cbDelQ";
            this.cbDelQ.Size = new System.Drawing.Size(156, 20);
            this.cbDelQ.TabIndex = 12;
            // 
            // gbDelQ
            // 
            this.gbDelQ.Controls.Add(this.label7);
            this.gbDelQ.Controls.Add(this.btnDel);
            this.gbDelQ.Controls.Add(this.cbDelQ);
            this.gbDelQ.Location = new System.Drawing.Point(644, 536);
            this.gbDelQ.Name = "gbDelQ";
            this.gbDelQ.Size = new System.Drawing.Size(256, 80);
            this.gbDelQ.TabIndex = 13;
            this.gbDelQ.TabStop = false;
            this.gbDelQ.Text = "删除试题";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 20);
            this.label7.TabIndex = 14;
            this.label7.Text = "选择试题：";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(676, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "试卷编号：";
            // 
            // lbPageID
            // 
            this.lbPageID.Location = new System.Drawing.Point(756, 72);
            this.lbPageID.Name = "lbPageID";
            this.lbPageID.Size = new System.Drawing.Size(132, 16);
            this.lbPageID.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(676, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "拥有题数：";
            // 
            // lbqCount
            // 
            this.lbqCount.Location = new System.Drawing.Point(756, 100);
            this.lbqCount.Name = "lbqCount";
            this.lbqCount.Size = new System.Drawing.Size(132, 16);
            this.lbqCount.TabIndex = 18;
            // 
            // txtAddQ
            // 
            this.txtAddQ.Location = new System.Drawing.Point(84, 20);
            this.txtAddQ.MaxLength = 3;
            this.txtAddQ.Name = "txtAddQ";
            this.txtAddQ.Size = new System.Drawing.Size(156, 21);
            this.txtAddQ.TabIndex = 11;
            this.txtAddQ.Text = "";
            this.txtAddQ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddQ_KeyPress);
            // 
            // ckAddQ
            // 
            this.ckAddQ.Checked = true;
            this.ckAddQ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAddQ.Location = new System.Drawing.Point(652, 408);
            this.ckAddQ.Name = "ckAddQ";
            this.ckAddQ.Size = new System.Drawing.Size(88, 20);
            this.ckAddQ.TabIndex = 19;
            this.ckAddQ.Text = "添加试题";
            this.ckAddQ.CheckedChanged += new System.EventHandler(this.ckAddQ_CheckedChanged);
            // 
            // gbAdd
            // 
            this.gbAdd.Controls.Add(this.btnAddQ);
            this.gbAdd.Controls.Add(this.txtAddQ);
            this.gbAdd.Controls.Add(this.label2);
            this.gbAdd.Location = new System.Drawing.Point(644, 428);
            this.gbAdd.Name = "gbAdd";
            this.gbAdd.Size = new System.Drawing.Size(256, 80);
            this.gbAdd.TabIndex = 20;
            this.gbAdd.TabStop = false;
            this.gbAdd.Text = "添加试题";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 20);
            this.label2.TabIndex = 12;
            this.label2.Text = "该题分数：";
            // 
            // lbPageMark
            // 
            this.lbPageMark.Location = new System.Drawing.Point(756, 124);
            this.lbPageMark.Name = "lbPageMark";
            this.lbPageMark.Size = new System.Drawing.Size(132, 16);
            this.lbPageMark.TabIndex = 22;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(676, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "试卷分数：";
            // 
            // lbCouMark
            // 
            this.lbCouMark.Location = new System.Drawing.Point(756, 148);
            this.lbCouMark.Name = "lbCouMark";
            this.lbCouMark.Size = new System.Drawing.Size(132, 16);
            this.lbCouMark.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(676, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 23;
            this.label6.Text = "未用分数：";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 16);
            this.label5.TabIndex = 26;
            this.label5.Text = "使用模板：";
            // 
            // lbmode
            // 
            this.lbmode.Location = new System.Drawing.Point(80, 68);
            this.lbmode.Name = "lbmode";
            this.lbmode.Size = new System.Drawing.Size(188, 16);
            this.lbmode.TabIndex = 27;
            // 
            // lbGroup
            // 
            this.lbGroup.Location = new System.Drawing.Point(344, 68);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(236, 16);
            this.lbGroup.TabIndex = 29;
            // 
            // lable6
            // 
            this.lable6.Location = new System.Drawing.Point(276, 68);
            this.lable6.Name = "lable6";
            this.lable6.Size = new System.Drawing.Size(72, 16);
            this.lable6.TabIndex = 28;
            this.lable6.Text = "使用题库：";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(584, 52);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 44);
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(43, 43);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // plpg
            // 
            this.plpg.BackColor = System.Drawing.Color.White;
            this.plpg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plpg.Controls.Add(this.sunProgressBar1);
            this.plpg.Controls.Add(this.label9);
            this.plpg.Location = new System.Drawing.Point(208, 280);
            this.plpg.Name = "plpg";
            this.plpg.Size = new System.Drawing.Size(456, 92);
            this.plpg.TabIndex = 35;
            // 
            // sunProgressBar1
            // 
            this.sunProgressBar1.BackColor = System.Drawing.Color.White;
            this.sunProgressBar1.BackColors = System.Drawing.Color.White;
            this.sunProgressBar1.BroderColor = System.Drawing.Color.DarkGray;
            this.sunProgressBar1.Color = System.Drawing.Color.SteelBlue;
            this.sunProgressBar1.Location = new System.Drawing.Point(2, 50);
            this.sunProgressBar1.MaxValue = 100;
            this.sunProgressBar1.MinValue = 0;
            this.sunProgressBar1.Name = "sunProgressBar1";
            this.sunProgressBar1.Size = new System.Drawing.Size(448, 32);
            this.sunProgressBar1.Step = 0;
            this.sunProgressBar1.TabIndex = 1;
            this.sunProgressBar1.Value = 0;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label9.Location = new System.Drawing.Point(8, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(396, 28);
            this.label9.TabIndex = 0;
            this.label9.Text = "正在生成Word文档中，请稍候……";
            // 
            // gbPrintWord
            // 
            this.gbPrintWord.Controls.Add(this.groupBox2);
            this.gbPrintWord.Controls.Add(this.groupBox1);
            this.gbPrintWord.Controls.Add(this.btnWordAddQu);
            this.gbPrintWord.Controls.Add(this.btnPrintWord);
            this.gbPrintWord.Location = new System.Drawing.Point(644, 176);
            this.gbPrintWord.Name = "gbPrintWord";
            this.gbPrintWord.Size = new System.Drawing.Size(256, 228);
            this.gbPrintWord.TabIndex = 36;
            this.gbPrintWord.TabStop = false;
            this.gbPrintWord.Text = "生成Word文档";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtNodeText);
            this.groupBox2.Controls.Add(this.cbWordFontColor);
            this.groupBox2.Controls.Add(this.cbAlignment);
            this.groupBox2.Controls.Add(this.cbWordFontSize);
            this.groupBox2.Controls.Add(this.cbWordFontName);
            this.groupBox2.Controls.Add(this.btnUpdate);
            this.groupBox2.Location = new System.Drawing.Point(6, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(244, 92);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "修改标题或题目描述";
            // 
            // txtNodeText
            // 
            this.txtNodeText.Location = new System.Drawing.Point(8, 16);
            this.txtNodeText.Multiline = true;
            this.txtNodeText.Name = "txtNodeText";
            this.txtNodeText.Size = new System.Drawing.Size(228, 20);
            this.txtNodeText.TabIndex = 6;
            this.txtNodeText.Text = "";
            // 
            // cbWordFontColor
            // 
            this.cbWordFontColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWordFontColor.Items.AddRange(new object[] {
                                                                 "红",
                                                                 "绿",
                                                                 "黄",
                                                                 "蓝",
                                                                 "黑"});
            this.cbWordFontColor.Location = new System.Drawing.Point(172, 36);
            this.cbWordFontColor.Name = "cbWordFontColor";
            this.cbWordFontColor.Size = new System.Drawing.Size(64, 20);
            this.cbWordFontColor.TabIndex = 13;
            // 
            // cbAlignment
            // 
            this.cbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlignment.Items.AddRange(new object[] {
                                                             "居左",
                                                             "居中",
                                                             "居右"});
            this.cbAlignment.Location = new System.Drawing.Point(8, 56);
            this.cbAlignment.Name = "cbAlignment";
            this.cbAlignment.Size = new System.Drawing.Size(96, 20);
            this.cbAlignment.TabIndex = 14;
            // 
            // cbWordFontSize
            // 
            this.cbWordFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWordFontSize.Items.AddRange(new object[] {
                                                                "9",
                                                                "10.5",
                                                                "12",
                                                                "16",
                                                                "24",
                                                                "30"});
            this.cbWordFontSize.Location = new System.Drawing.Point(104, 36);
            this.cbWordFontSize.Name = "cbWordFontSize";
            this.cbWordFontSize.Size = new System.Drawing.Size(68, 20);
            this.cbWordFontSize.TabIndex = 12;
            // 
            // cbWordFontName
            // 
            this.cbWordFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWordFontName.Items.AddRange(new object[] {
                                                                "宋体",
                                                                "隶书",
                                                                "楷体",
                                                                "华文行楷"});
            this.cbWordFontName.Location = new System.Drawing.Point(8, 36);
            this.cbWordFontName.Name = "cbWordFontName";
            this.cbWordFontName.Size = new System.Drawing.Size(96, 20);
            this.cbWordFontName.TabIndex = 11;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnUpdate.Image")));
            this.btnUpdate.Location = new System.Drawing.Point(180, 64);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(48, 22);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAddHead);
            this.groupBox1.Controls.Add(this.txtAddHead);
            this.groupBox1.Controls.Add(this.btnDelHead);
            this.groupBox1.Location = new System.Drawing.Point(6, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 76);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "试卷副标题";
            // 
            // btnAddHead
            // 
            this.btnAddHead.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAddHead.Image = ((System.Drawing.Image)(resources.GetObject("btnAddHead.Image")));
            this.btnAddHead.Location = new System.Drawing.Point(132, 44);
            this.btnAddHead.Name = "btnAddHead";
            this.btnAddHead.Size = new System.Drawing.Size(48, 22);
            this.btnAddHead.TabIndex = 9;
            this.btnAddHead.Click += new System.EventHandler(this.btnAddHead_Click);
            // 
            // txtAddHead
            // 
            this.txtAddHead.Location = new System.Drawing.Point(8, 16);
            this.txtAddHead.Name = "txtAddHead";
            this.txtAddHead.Size = new System.Drawing.Size(228, 21);
            this.txtAddHead.TabIndex = 8;
            this.txtAddHead.Text = "";
            // 
            // btnDelHead
            // 
            this.btnDelHead.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelHead.Image = ((System.Drawing.Image)(resources.GetObject("btnDelHead.Image")));
            this.btnDelHead.Location = new System.Drawing.Point(180, 44);
            this.btnDelHead.Name = "btnDelHead";
            this.btnDelHead.Size = new System.Drawing.Size(48, 22);
            this.btnDelHead.TabIndex = 10;
            this.btnDelHead.Click += new System.EventHandler(this.btnDelHead_Click);
            // 
            // btnWordAddQu
            // 
            this.btnWordAddQu.Location = new System.Drawing.Point(288, 28);
            this.btnWordAddQu.Name = "btnWordAddQu";
            this.btnWordAddQu.Size = new System.Drawing.Size(132, 24);
            this.btnWordAddQu.TabIndex = 15;
            this.btnWordAddQu.Text = "添加中文题目序列";
            // 
            // btnPrintWord
            // 
            this.btnPrintWord.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPrintWord.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintWord.Image")));
            this.btnPrintWord.Location = new System.Drawing.Point(132, 200);
            this.btnPrintWord.Name = "btnPrintWord";
            this.btnPrintWord.Size = new System.Drawing.Size(104, 22);
            this.btnPrintWord.TabIndex = 3;
            this.btnPrintWord.Click += new System.EventHandler(this.btnPrintWord_Click);
            // 
            // lblQuestionID
            // 
            this.lblQuestionID.Location = new System.Drawing.Point(748, 516);
            this.lblQuestionID.Name = "lblQuestionID";
            this.lblQuestionID.Size = new System.Drawing.Size(148, 23);
            this.lblQuestionID.TabIndex = 37;
            this.lblQuestionID.Visible = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(908, 44);
            this.panel4.TabIndex = 54;
            // 
            // EditExamPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(908, 684);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.lblQuestionID);
            this.Controls.Add(this.plpg);
            this.Controls.Add(this.gbPrintWord);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbGroup);
            this.Controls.Add(this.lable6);
            this.Controls.Add(this.lbmode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbCouMark);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbPageMark);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.gbAdd);
            this.Controls.Add(this.ckAddQ);
            this.Controls.Add(this.lbqCount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbPageID);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbDelQ);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.trExamPageEdit);
            this.Controls.Add(this.checkBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditExamPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 试卷编辑";
            this.Load += new System.EventHandler(this.EditExamPage_Load);
            this.gbDelQ.ResumeLayout(false);
            this.gbAdd.ResumeLayout(false);
            this.plpg.ResumeLayout(false);
            this.gbPrintWord.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Builds the font settings for every tree node in two passes. The first pass fills Tfec
        /// keyed by node text. The second pass copies entries into a new collection in tree order,
        /// which then replaces Tfec. Entries edited earlier are lost on each call, because the
        /// first pass rebuilds the defaults.
        /// </summary>
        public void SetThisTextFontEntity()
        {
            // Collects entries in depth-first tree order during the second pass.
            TextFontEntityCollections tfc = new TextFontEntityCollections();
            // First pass: each top-level node gets a fresh default entry, and then its subtree is
            // added by NodesRe.
            for (int i = 0; i < trExamPageEdit.Nodes.Count; i++)
            {
                TextFontEntity tfe = new TextFontEntity();
                tfe.strTextContent = trExamPageEdit.Nodes[i].Text;
                // The main title gets 隶书 24 pt, black and centered. Every other top-level node
                // gets 宋体 16 pt, black and left-aligned.
                if (tfe.strTextContent == "信息技术考试")
                {
                    tfe.fontName = "隶书";
                    tfe.fontSize = 24;
                    tfe.fontColor = "黑";
                    tfe.alignment = "Center";
                }
                else
                {
                    tfe.fontName = "宋体";
                    tfe.fontSize = 16;
                    tfe.fontColor = "黑";
                    tfe.alignment = "Left";
                }
                Tfec.Add(tfe);
                // Children are added with the three-space indent described in NodesRe.
                NodesRe(trExamPageEdit.Nodes[i]);
            }

            // Second pass: the same pre-order walk as the first, so tfc lists entries exactly as
            // the tree shows them.
            for (int i = 0; i < trExamPageEdit.Nodes.Count; i++)
            {
                // Top-level entries are looked up by plain node text, and NodeRee then adds that
                // node's descendants.
                tfc.Add(Tfec[trExamPageEdit.Nodes[i].Text]);
                NodeRee(tfc, trExamPageEdit.Nodes[i]);
            }
            Tfec = new TextFontEntityCollections();
            // From here on, Tfec holds only the ordered collection.
            Tfec = tfc;
        }
        /// <summary>
        /// Walks the subtree depth-first, adding one default entry per descendant before visiting
        /// that descendant's own children.
        /// </summary>
        private void NodesRe(TreeNode tn)
        {
            // Leaf nodes end the recursion.
            if (tn.Nodes.Count != 0)
            {
                for (int i = 0; i < tn.Nodes.Count; i++)
                {
                    TextFontEntity tfe = new TextFontEntity();
                    // Question header nodes ("第…题： (… 分)") start with 第 and end with ')', and they
                    // get 12 pt. Other child nodes keep the entity's default size. The Trim() !=
                    // "" check comes first so that Substring is never called on an empty string.
                    if (tn.Nodes[i].Text.Trim() != "" && tn.Nodes[i].Text.Trim().Substring(0, 1) == "第" &
                        tn.Nodes[i].Text.Trim().Substring(tn.Nodes[i].Text.Trim().Length - 1, 1) == ")")
                        tfe.fontSize = 12;
                    // Child entries are stored with a three-space indent in front of the node
                    // text.
                    tfe.strTextContent = "   " + tn.Nodes[i].Text;
                    Tfec.Add(tfe);
                    // Recursion comes right after the node's own entry, which gives pre-order: a
                    // question header, then its description, then its options.
                    NodesRe(tn.Nodes[i]);
                }
            }
        }
        /// <summary>
        /// Mirrors the NodesRe walk, copying each descendant's entry from Tfec into TfeCC in tree
        /// order.
        /// </summary>
        private void NodeRee(TextFontEntityCollections TfeCC, TreeNode tn)
        {
            if (tn.Nodes.Count != 0)
            {
                for (int i = 0; i < tn.Nodes.Count; i++)
                {
                    TextFontEntity tfe = new TextFontEntity();
                    tfe = Tfec[tn.Nodes[i].Text];
                    TfeCC.Add(tfe);
                    NodeRee(TfeCC, tn.Nodes[i]);
                }
            }
        }
        public void RushThisToTree()
        {
            // BeginUpdate and EndUpdate hold back redrawing while the nodes are cleared and
            // re-added.
            trExamPageEdit.BeginUpdate();
            // ab is true for a full rebuild from examPageEntity. It is false only right after a
            // subtitle was added or removed, and it is set back to true once the partial rebuild
            // is done.
            if (ab)
            {
                trExamPageEdit.Nodes.Clear();
                // Headings always come first, so the section nodes start at index tnHead.Length.
                trExamPageEdit.Nodes.AddRange(this.GetHeadNode());
                // The five sections are always added in the same order: single choice, multiple
                // choice, true or false, fill in the blank, and operation.
                trExamPageEdit.Nodes.Add(this.GetSingleNode());
                trExamPageEdit.Nodes.Add(this.GetManyNode());
                trExamPageEdit.Nodes.Add(this.GetJudgeNode());
                trExamPageEdit.Nodes.Add(this.GetCalkingNode());
                trExamPageEdit.Nodes.Add(this.GetManpulationNode());
                lbPageID.Text = examPageEntity.ExamPageID.Trim();
                // Question count, e.g. 25 questions shows "25 道".
                lbqCount.Text = examPageEntity.Questions.Count.ToString() + " 道";
                lbPageMark.Text = examPageEntity.ExamPageMark.Trim() + " 分";
                // Unused score is the paper total minus the already used score, e.g. "100" and
                // "85" show "15 分". btnAddQ_Click parses this label text back, so the " 分" suffix
                // format matters.
                lbCouMark.Text = (Convert.ToDouble(examPageEntity.ExamPageMark.Trim()) - Convert.ToDouble(examPageEntity.ExamPageCouMark.Trim())).ToString() + " 分";
                // Font settings must be rebuilt after the tree changes, because they are taken
                // from the current node texts.
                SetThisTextFontEntity();
                // After the fonts: Mono's ExpandAll may select a node, whose AfterSelect reads Tfec.
                trExamPageEdit.ExpandAll();
            }
            else
            {
                // Partial rebuild after a subtitle change keeps the existing question section
                // nodes and only swaps the heading nodes in front of them. HeadCount must hold the
                // heading count from before the change. For example, with 2 old headings and 7
                // top-level nodes, the last 5 nodes are kept and re-added after the new headings.
                TreeNode[] tn = new TreeNode[trExamPageEdit.Nodes.Count - HeadCount];
                // Copies every node from index HeadCount to the end, which are the section nodes
                // that survive the rebuild.
                for (int i = 0, j = HeadCount; j < trExamPageEdit.Nodes.Count; j++, i++) tn[i] = trExamPageEdit.Nodes[j];
                trExamPageEdit.Nodes.Clear();
                trExamPageEdit.Nodes.AddRange(this.GetHeadNode());
                // The kept section nodes are re-added unchanged, so their expansion and any edited
                // text stay as they were.
                for (int i = 0; i < tn.Length; i++) trExamPageEdit.Nodes.Add(tn[i]);
                // The next call does a full rebuild again unless a heading handler clears ab
                // first.
                ab = true;
                SetThisTextFontEntity();
            }
            trExamPageEdit.EndUpdate();
        }
		/// <summary>
		/// Returns the live tnHead array, not a copy, so the tree holds the same heading objects
		/// that the heading buttons edit.
		/// </summary>
		private TreeNode[] GetHeadNode()
		{
			return tnHead;
		}
		/// <summary>
		/// Builds the single-choice section. Each question becomes a header "第N题： (M 分)", for
		/// example PageQuestionID "3" with mark 2 gives "第3题： (2 分)". Under it comes a description
		/// node, and under that an optional image node and options A–D. The header and the
		/// description both carry PageQuestionID in Tag, so AfterSelect can fill the delete box
		/// from either one.
		/// </summary>
		private TreeNode GetSingleNode()
		{
			TreeNode tnsingle = new TreeNode();
			tnsingle.Text = "一、单选题";
			tnsingle.ImageIndex = 0;
			// The questions for this section come from ConstitutesExamPagePoint.SelectSingle, and
			// the loop keeps the order it returns.
			ExamPageFountainQuestionEntity [] eepqs=ConstitutesExamPagePoint.SelectSingle(ref examPageEntity);
			for(int i=0;i<eepqs.Length;i++)
			{
				TreeNode tn=new TreeNode();
				tn.Text ="第"+eepqs[i].PageQuestionID.Trim()+"题： ("+eepqs[i].QuestionMark+" 分)";
				tn.Tag =eepqs[i].PageQuestionID.Trim();
				TreeNode tnMs=new TreeNode();
				tnMs.Text =eepqs[i].QuestionMS.Trim()+"答案：(   )";
                tnMs.Tag = eepqs[i].PageQuestionID.Trim();
				tn.Nodes.Add(tnMs);
                if (eepqs[i].QuestionImagePath.Trim() != "")
                {
                    string OutPutPath = "";
                    // Image folder: group "1" maps to SYS, group "2" maps to USER, and any other
                    // group uses its own id. The full path is wrapped in brackets, which
                    // TextEntityToControl uses to recognise image nodes.
                    if (QuestionGroupID.Trim() == "1")
                        OutPutPath = "SYS";
                    else if (QuestionGroupID.Trim() == "2")
                        OutPutPath = "USER";
                    else
                        OutPutPath = QuestionGroupID.Trim();
                    // Example: group "1", GroupQuestionID "57" and image "a.png" give
                    // "[<StartupPath>\SYS\57\a.png]".
                    TreeNode tnp = new TreeNode("[" + Application.StartupPath + "\\" + OutPutPath + "\\" + eepqs[i].GroupQuestionID + "\\" + eepqs[i].QuestionImagePath.Trim()+ "]");
                    tnMs.Nodes.Add(tnp);
                }
				TreeNode tnXX1=new TreeNode("选项A:"+eepqs[i].QuestionXX1.Trim());
				tnMs.Nodes.Add(tnXX1);

				TreeNode tnXX2=new TreeNode("选项B:"+eepqs[i].QuestionXX2.Trim());
				tnMs.Nodes.Add(tnXX2);

				TreeNode tnXX3=new TreeNode("选项C:"+eepqs[i].QuestionXX3.Trim());
				tnMs.Nodes.Add(tnXX3);

				// The trailing newline becomes part of option D's text, and so part of its key in
				// Tfec.
				TreeNode tnXX4=new TreeNode("选项D:"+eepqs[i].QuestionXX4.Trim()+"\n");
				tnMs.Nodes.Add(tnXX4);

				tnsingle.Nodes.Add(tn);
			}
			return tnsingle;
		}
		/// <summary>
		/// Builds the multiple-choice section with the same node layout as the single-choice
		/// section, using the questions from SelectMany.
		/// </summary>
		private TreeNode GetManyNode()
		{
			TreeNode tnMany=new TreeNode();
			tnMany.Text ="二、多选题";
			tnMany.ImageIndex =0;
			ExamPageFountainQuestionEntity[] eepqs=ConstitutesExamPagePoint.SelectMany(ref examPageEntity);
			for(int i=0;i<eepqs.Length;i++)
			{
				TreeNode tn=new TreeNode();
				tn.Text ="第"+eepqs[i].PageQuestionID.Trim()+"题： ("+eepqs[i].QuestionMark+" 分)";
				tn.Tag =eepqs[i].PageQuestionID.Trim();
				TreeNode tnMs=new TreeNode();
                tnMs.Tag = eepqs[i].PageQuestionID.Trim();
				tnMs.Text=eepqs[i].QuestionMS.Trim()+"答案：(   )";
				tn.Nodes.Add(tnMs);
                if (eepqs[i].QuestionImagePath.Trim() != "")
                {
                    string OutPutPath = "";
                    if (QuestionGroupID.Trim() == "1")
                        OutPutPath = "SYS";
                    else if (QuestionGroupID.Trim() == "2")
                        OutPutPath = "USER";
                    else
                        OutPutPath = QuestionGroupID.Trim();
                    TreeNode tnp = new TreeNode("[" + Application.StartupPath + "\\" + OutPutPath + "\\" + eepqs[i].GroupQuestionID + "\\" + eepqs[i].QuestionImagePath.Trim() + "]");
                    tnMs.Nodes.Add(tnp);
                }
				TreeNode tnXX1=new TreeNode("选项A:"+eepqs[i].QuestionXX1.Trim());
				tnMs.Nodes.Add(tnXX1);

				TreeNode tnXX2=new TreeNode("选项B:"+eepqs[i].QuestionXX2.Trim());
				tnMs.Nodes.Add(tnXX2);

				TreeNode tnXX3=new TreeNode("选项C:"+eepqs[i].QuestionXX3.Trim());
				tnMs.Nodes.Add(tnXX3);

				TreeNode tnXX4=new TreeNode("选项D:"+eepqs[i].QuestionXX4.Trim()+"\n");
				tnMs.Nodes.Add(tnXX4);

				tnMany.Nodes.Add(tn);
			}
			return tnMany;
		}
		/// <summary>
		/// Builds the true or false section. It has no option nodes, and the description is
		/// attached to the header only after the optional image is added.
		/// </summary>
		private TreeNode GetJudgeNode()
		{
			TreeNode tnJudge=new TreeNode();
			tnJudge.Text ="三、判断题";
			tnJudge.ImageIndex =0;
			ExamPageFountainQuestionEntity[] eepqs=ConstitutesExamPagePoint.SelectJudge(ref examPageEntity);
			for(int i=0;i<eepqs.Length;i++)
			{
				TreeNode tn=new TreeNode();
				tn.Text ="第"+eepqs[i].PageQuestionID.Trim()+"题： ("+eepqs[i].QuestionMark+" 分)";
				tn.Tag =eepqs[i].PageQuestionID.Trim();
				TreeNode tnMs=new TreeNode();
                tnMs.Tag = eepqs[i].PageQuestionID.Trim();
				tnMs.Text=eepqs[i].QuestionMS.Trim()+"答案：(   )";
                if (eepqs[i].QuestionImagePath.Trim() != "")
                {
                    string OutPutPath = "";
                    if (QuestionGroupID.Trim() == "1")
                        OutPutPath = "SYS";
                    else if (QuestionGroupID.Trim() == "2")
                        OutPutPath = "USER";
                    else
                        OutPutPath = QuestionGroupID.Trim();
                    TreeNode tnp = new TreeNode("[" + Application.StartupPath + "\\" + OutPutPath + "\\" + eepqs[i].GroupQuestionID + "\\" + eepqs[i].QuestionImagePath.Trim() + "]");
                    tnMs.Nodes.Add(tnp);
                }
                else 
                    tnMs.Text = eepqs[i].QuestionMS.Trim() + "答案：(   ) \n";
				tn.Nodes.Add(tnMs);
				tnJudge.Nodes.Add(tn);
			}
			return tnJudge;
		}
		/// <summary>
		/// Builds the fill-in-the-blank section. The description has no answer marker, and it ends
		/// with " \n" only when there is no image node.
		/// </summary>
		private TreeNode GetCalkingNode()
		{
			TreeNode tnCalking=new TreeNode();
			tnCalking.Text="四、填空题";
			tnCalking.ImageIndex =0;

			ExamPageFountainQuestionEntity [] eepqs=ConstitutesExamPagePoint.SelectCalking(ref examPageEntity);

			for(int i=0;i<eepqs.Length;i++)
			{
				TreeNode tn=new TreeNode();
				tn.Text ="第"+eepqs[i].PageQuestionID.Trim()+"题： ("+eepqs[i].QuestionMark+" 分)";
				tn.Tag =eepqs[i].PageQuestionID.Trim();
				TreeNode tnMs=new TreeNode();
				tnMs.Text=eepqs[i].QuestionMS.Trim();
                tnMs.Tag = eepqs[i].PageQuestionID.Trim();
                
				if(eepqs[i].QuestionImagePath.Trim()!="")
                {
                    string OutPutPath = "";
                    if (QuestionGroupID.Trim() == "1")
                        OutPutPath = "SYS";
                    else if (QuestionGroupID.Trim() == "2")
                        OutPutPath = "USER";
                    else
                        OutPutPath = QuestionGroupID.Trim();
                    TreeNode tnp = new TreeNode("[" + Application.StartupPath + "\\" + OutPutPath + "\\" + eepqs[i].GroupQuestionID + "\\" + eepqs[i].QuestionImagePath.Trim() + "]");
                    tnMs.Nodes.Add(tnp);
                }
                else 
                    tnMs.Text = eepqs[i].QuestionMS.Trim() + " \n";
				tn.Nodes.Add(tnMs);
				tnCalking.Nodes.Add(tn);
			}
			return tnCalking;
		}
		/// <summary>
		/// Builds the operation section. Each question's description gets one child per non-empty
		/// step string in Pr, and there is no image or option handling here.
		/// </summary>
		private TreeNode GetManpulationNode()
		{
			TreeNode tnManipulate=new TreeNode();
			tnManipulate.Text ="五、操作题";
			tnManipulate.ImageIndex =0;
			ExamPageFountainQuestionEntity [] eepqs=ConstitutesExamPagePoint.SelectManipulation(ref examPageEntity);
            for (int i = 0; i < eepqs.Length; i++)
            {
                TreeNode tn = new TreeNode();
                tn.Text = "第" + eepqs[i].PageQuestionID.Trim() + "题： (" + eepqs[i].QuestionMark + " 分)";
                tn.Tag = eepqs[i].PageQuestionID.Trim();
                TreeNode tnMs = new TreeNode();
                // [br] markers in the description are shown as spaces. Empty step lines are
                // skipped below.
                tnMs.Text = eepqs[i].QuestionMS.Trim().Replace("[br]", " ");
                tnMs.Tag = eepqs[i].PageQuestionID.Trim();
				// Steps are trimmed and added in array order. A question with an empty Pr gets a
				// description with no children.
				for(int j=0;j<eepqs[i].Pr.Length;j++)
				{
                    TreeNode tr = new TreeNode();
                    tr.Text = eepqs[i].Pr[j].Trim();
                    if (tr.Text.Trim() != "") tnMs.Nodes.Add(tr);
				}
				tn.Nodes.Add(tnMs);
				tnManipulate.Nodes.Add(tn); 
			}
			return tnManipulate;
		}

        /// <summary>
        /// Checks the entered score against the unused score, then opens or reuses the bank window
        /// where the question is picked.
        /// </summary>
        private void btnAddQ_Click(object sender, System.EventArgs e)
		{    
            // An empty field or a value of zero is rejected before the remaining-score check.
            if (txtAddQ.Text.Trim() == "" || Double.Parse(txtAddQ.Text.Trim()) == 0)
            {
                MessageBox.Show("请填写分数");
            }
            else 
            {
                // A question can only be added if its score fits in the unused score. For example,
                // 15 unused allows 10 but rejects 20. A result of exactly 0 is still allowed.
                if (Double.Parse(lbCouMark.Text.Trim().Replace("分", "")) - Double.Parse(txtAddQ.Text.Trim()) >= 0)
                {
                    // bb keeps only one question bank window open. It is cleared by qae_Disposed
                    // when that window goes away.
                    if (!bb)
                    {
                        // The new window gets both the group id and the paper id shown in
                        // lbPageID.
                        qae = new QuestionAdminEdit(QuestionGroupID.Trim(), lbPageID.Text.Trim());
					    // Hands this form to the bank window through its edp field.
					    qae.edp =this ;
                        qae.Show();
                        // The Disposed handler clears bb, which allows a later click to open a
                        // fresh window.
                        qae.Disposed += new EventHandler(qae_Disposed);
                        bb = true;
                    }
                    else 
                    {
                        MessageBox.Show("题库已经打开！");
                        // When a window is already open, it is shown and brought forward instead
                        // of creating a second one.
                        qae.Show();
                        qae.BringToFront();
                    }
                }
                else
                    MessageBox.Show("总分超出！");
            }
		}
        private void qae_Disposed(object sender, EventArgs e)
        {
            bb = false;
        }

        private void EditExamPage_Load(object sender, System.EventArgs e)
        {
            // The tree must be built before the delete list is bound. Unchecking both boxes
            // afterwards fires their handlers, which disables the add and delete groups at
            // startup.
            this.RushThisToTree();
            this.SelectEntityCheckbox();
            checkBox1.Checked = false;
            ckAddQ.Checked = false;
            // Runs again after the full rebuild in RushThisToTree has already built Tfec once.
            this.SetThisTextFontEntity();
            // The progress panel stays hidden until an export starts.
            plpg.Visible = false;
            lbmode.Text = examPageEntity.ModeID.Trim();
            lbGroup.Text = examPageEntity.QuestionGroupID.Trim();
            // The header picture is the first image of imageList2, passed through
            // BitMapColorChange.SetMapColor with the system control color.
            pictureBox1.Image = BitMapColorChange.SetMapColor((Bitmap)imageList2.Images[0], 700,SystemColors.Control);
        }

        /// <summary>
        /// Adds the trimmed text as the last subtitle. Empty input does nothing.
        /// </summary>
        private void btnAddHead_Click(object sender, System.EventArgs e)
        {
            if (txtAddHead.Text.Trim() != "")
            {
                // HeadCount is taken before the heading array grows, so the partial rebuild knows
                // how many old heading nodes to skip.
                HeadCount = tnHead.Length;
                // Example: one heading gives HeadCount 1 and a new array of 2, with the old title
                // at index 0 and the new subtitle at index 1.
                TreeNode[] tnG = new TreeNode[tnHead.Length + 1];
                for (int i = 0; i < tnG.Length - 1; i++)
                    tnG[i] = tnHead[i];
                tnG[tnG.Length - 1] = new TreeNode(txtAddHead.Text.Trim());
                tnHead = tnG;
                txtAddHead.Text = "";
                // Clearing ab makes the next RushThisToTree call keep the section nodes and
                // replace only the headings.
                ab = false;
                RushThisToTree();
                trExamPageEdit.Nodes[0].Checked = true;
            }
        }

        /// <summary>
        /// Removes the most recent subtitle and rebuilds only the headings.
        /// </summary>
        private void btnDelHead_Click(object sender, System.EventArgs e)
        {
            // Example: 3 headings give HeadCount 3. The array shrinks to its first 2 entries, and
            // the rebuild keeps nodes from index 3 onward.
            HeadCount = tnHead.Length;
            // The main title is never removed. Only the last added subtitle is dropped.
            if (tnHead.Length != 1)
            {
                TreeNode[] tnG = new TreeNode[tnHead.Length - 1];
                for (int i = 0; i < tnG.Length; i++)
                    tnG[i] = tnHead[i];
                tnHead = tnG;
                ab = false;
                RushThisToTree();
            }
        }

         
        /// <summary>
        /// Loads the selected node's Word settings into the edit controls and expands the node.
        /// </summary>
        private void trExamPageEdit_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (trExamPageEdit.SelectedNode != null)
            {
                btnUpdate.Enabled = true;
                // Font settings are looked up by the node's current text, so a node's text acts as
                // its key in Tfec.
                TextEntityToControl(Tfec[trExamPageEdit.SelectedNode.Text]);
                // Header and description nodes carry the PageQuestionID in Tag. That id matches
                // the display text used for cbDelQ in SelectEntityCheckbox, so it selects the
                // question for deletion.
                if (checkBox1.Checked && e.Node.Tag != null)
                    cbDelQ.Text = e.Node.Tag.ToString().Trim();
            }
            trExamPageEdit.SelectedNode.Expand();
        }
        /// <summary>
        /// Copies an entry's text, alignment, font, color and size into the edit controls, and also
        /// writes the text back onto the selected node.
        /// </summary>
        private void TextEntityToControl(TextFontEntity tE)
        {
            // Nodes whose text starts with '[' are image path nodes. They have no editable font,
            // so the Word settings group is disabled instead.
            if (tE.strTextContent.Trim().Substring(0, 1) != "[")
            {
                string aligment = tE.alignment;
                string font = tE.fontName;
                string Cofont = tE.fontColor;
                string Sifont = tE.fontSize.ToString();
                string nodetext = tE.strTextContent;

                // Stored alignment uses English words, and the combo box shows the Chinese labels,
                // so the value is translated before lookup.
                if (aligment == "Left") aligment = "居左";
                else if (aligment == "Right") aligment = "居右";
                else if (aligment == "Center") aligment = "居中";

                txtNodeText.Text = nodetext;
                // The selected node takes the entry's text. After an edit in ControlToTextEntity,
                // this keeps the node text equal to its new key in Tfec.
                trExamPageEdit.SelectedNode.Text = nodetext;
                // IndexOf returns -1 for a value that is not in the list, which leaves the combo
                // box with no selection.
                cbAlignment.SelectedIndex = cbAlignment.Items.IndexOf(aligment);
                cbWordFontName.SelectedIndex = cbWordFontName.Items.IndexOf(font);
                cbWordFontColor.SelectedIndex = cbWordFontColor.Items.IndexOf(Cofont);
                // Sizes are matched as strings. For example, 10.5 becomes "10.5" and 16 becomes
                // "16", both of which are list items.
                cbWordFontSize.SelectedIndex = cbWordFontSize.Items.IndexOf(Sifont);
            }
            else
                gbPrintWord.Enabled = false;
        }
        /// <summary>
        /// Builds a new entry from the edit controls and swaps it into Tfec in place of tE, then
        /// shows it again through TextEntityToControl.
        /// </summary>
        private void ControlToTextEntity(TextFontEntity tE)
        {
            TextFontEntity tfe = new TextFontEntity();
            tfe.strTextContent = txtNodeText.Text;

            // The Chinese alignment labels are turned back into the English words that the stored
            // entries use.
            string aligment = cbAlignment.SelectedItem as string;
            if (aligment == "居左") aligment = "Left";
            else if (aligment == "居右") aligment = "Right";
            else if (aligment == "居中") aligment = "Center";

            tfe.alignment = aligment;
            tfe.fontColor = cbWordFontColor.SelectedItem as string;
            tfe.fontName = cbWordFontName.SelectedItem as string;
            // With no size selected, SelectedItem is null, and Convert.ToSingle returns 0.
            tfe.fontSize = Convert.ToSingle(cbWordFontSize.SelectedItem as string);

            // The old entry is removed under its previous text and re-added under the edited text,
            // because the collection is keyed by text.
            Tfec.RemoveAt(tE.strTextContent);
            Tfec.Add(tfe);

            // Refreshes the controls and renames the selected node to the edited text.
            TextEntityToControl(tfe);
        }
        /// <summary>
        /// With text present, the selected node's entry is replaced. With empty text, the node may
        /// be removed instead.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)//修改
        {
            if (txtNodeText.Text.Trim() != "")
            {
                if (trExamPageEdit.SelectedNode != null)
                    ControlToTextEntity(Tfec[trExamPageEdit.SelectedNode.Text]);
            }
            else
            {
                // Empty text deletes the selected node, but only when there are no subtitles and
                // the node is not the first top-level node.
                if (tnHead.Length == 1 && trExamPageEdit.Nodes.IndexOf(trExamPageEdit.SelectedNode) != 0)
                    trExamPageEdit.SelectedNode.Remove();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Goes through the overridden Dispose, so an open bank window keeps this form open.
            this.Dispose();
        }
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Delete controls follow the delete checkbox. ckAddQ does the same for the add group.
            cbDelQ.Enabled = checkBox1.Checked;
            btnDel.Enabled = checkBox1.Checked;
        }

        /// <summary>
        /// Binds the delete combo box to the current questions. Each item shows PageQuestionID as
        /// its text and carries GroupQuestionID as its value.
        /// </summary>
        public void SelectEntityCheckbox()
        {
            ArrayList labl = new ArrayList();
            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                MyListItem ass = new MyListItem();
                ass.TextField = examPageEntity.Questions[i].PageQuestionID.Trim();
                ass.ValueField = examPageEntity.Questions[i].GroupQuestionID.Trim();
                labl.Add(ass);
            }
            cbDelQ.DisplayMember = "TextField";
            cbDelQ.ValueMember = "ValueField";
            // A new list is bound on every call, so the items match examPageEntity after each
            // delete.
            cbDelQ.DataSource = labl;
            cbDelQ.Enabled = checkBox1.Checked;
            btnDel.Enabled = checkBox1.Checked;
        }

        /// <summary>
        /// Deletes the question chosen in cbDelQ from the paper entity and the database, then
        /// rebuilds the tree, the delete list and the font settings.
        /// </summary>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (cbDelQ.Text.Trim() != "")
            {
                try
                {
                    // The chosen question is removed by its page question id. All remaining
                    // PageQuestionIDs are then cleared, so the rebuild in RushThisToTree can
                    // renumber them.
                    examPageEntity.Questions.RemoveAt(cbDelQ.Text.Trim());
                    for (int i = 0; i < examPageEntity.Questions.Count; i++)
                        examPageEntity.Questions[i].PageQuestionID = "";
                    //删除的试题从试卷中删除，然后将数据传回控件重建树形结构
                    DelQuestion(lbPageID.Text.Trim(), cbDelQ.SelectedValue.ToString().Trim());
                    // A full rebuild, because ab is true outside the heading handlers.
                    RushThisToTree();
                    SelectEntityCheckbox();
                    SetThisTextFontEntity();

                }
                catch(Exception  Err)
                { MessageBox.Show(Err.ToString()); }
                finally
                {
                    // The selection is cleared whether the delete succeeded or failed.
                    cbDelQ.Text = lblQuestionID.Text = "";
                }
            }
        }

        private void btnPrintWord_Click(object sender, System.EventArgs e)
        {
           // The export runs on its own thread. Thprintword locks this form, so a second click
           // waits for the first export to finish.
           thword = new Thread(new ThreadStart(Thprintword));
            // The save dialog shown on this thread needs a single-threaded apartment.
            thword.SetApartmentState(ApartmentState.STA);
            thword.Start();
        }
        /// <summary>
        /// Export thread started by btnPrintWord_Click.
        /// </summary>
        Thread thword;
        /// <summary>
        /// Progress animation thread started during an export.
        /// </summary>
        Thread thspb;
        /// <summary>
        /// Asks for a target .doc path. It then writes the paper with ExamPageAccessLogic while the
        /// form is disabled and the progress bar runs, and finally opens the saved file.
        /// </summary>
        private void Thprintword()
        {
            lock (this)
            {

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "*.doc Word标准文档|*.doc";

                sfd.DefaultExt = "doc";
                sfd.CreatePrompt = false;
                // OverwritePrompt is off, so choosing an existing file replaces it without asking.
                sfd.OverwritePrompt = false;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is also kept in WordSavePath.
                    WordSavePath = sfd.FileName;

                    ExamPageAccessLogic epal = new ExamPageAccessLogic();
                    // The export logic gets a reference to this form through eppShow.
                    epal.eppShow = this;

                    // The form is disabled while the Word file is written, and the progress panel
                    // is shown above it.
                    this.Enabled = false;
                    plpg.Visible = true;
                    // The progress thread only animates the bar: 100 steps with a 120 ms wait
                    // each, about 12 seconds. It is not tied to the real export progress. When the
                    // export finishes, the bar is set to its maximum, and the thread is stopped if
                    // it is still running.
                    thspb = new Thread(new ThreadStart(pb));
                    // The bar is reset to its minimum before the animation thread starts.
                    sunProgressBar1.Value = sunProgressBar1.MinValue;
                    thspb.Start();

                    // The font list is rebuilt from the current tree right before export, so the
                    // document follows the current node order.
                    this.SetThisTextFontEntity();
                    // Runs on the export thread, so the steps after it wait until the file is
                    // written.
                    epal.ExamPagePrintWord(WordSavePath, Tfec);
                    sunProgressBar1.Value = sunProgressBar1.MaxValue;
                    if (thspb.ThreadState == ThreadState.Running) thspb.Abort();
                    this.Enabled = true;
                    plpg.Visible = false;
                    // Mono 6.8 hands no document to xdg-open by itself (it throws), so it is named there.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        System.Diagnostics.Process.Start("xdg-open", "\"" + sfd.FileName + "\"");
                    else
                        System.Diagnostics.Process.Start(sfd.FileName);
                    // After the file is opened, this form is kept above other windows.
                    this.TopMost = true;
                }
                thword.Abort();
            }
        }
        /// <summary>
        /// Runs on thspb and steps the bar from 0 toward MaxValue, one unit per loop.
        /// </summary>
        private void pb()
        {
            sunProgressBar1.Step = 1;
            for (int i = 0; i < sunProgressBar1.MaxValue; i++)
            {
                sunProgressBar1.PerformStep();
                // Join on the thread that is running it never finishes early, so each call works
                // as a 120 ms pause.
                thspb.Join(120);
            }
            thspb.Abort();
        }

        
        private void SequenceEntityCollections()
        {

        }

        /// <summary>
        /// Setting Handled to true drops the key, so only keys that TxtValidate accepts reach the
        /// box.
        /// </summary>
        private void txtAddQ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!TxtValidate(e.KeyChar))
                e.Handled = true;
            else
                e.Handled = false;
        }
        public static bool TxtValidate(char ch)
        {
            // Allowed keys are digits, backspace (8) and the decimal point (46). Together with
            // MaxLength 3, this keeps the score short and numeric.
            if (!((ch >= 48 && ch <= 57) || ch == 8 || ch == 46))
                return false;
            else
                return true;
        }

        private void ckAddQ_CheckedChanged(object sender, EventArgs e)
        {
            gbAdd.Enabled = ckAddQ.Checked;
        }

        private void txtNodeText_MouseEnter(object sender, EventArgs e)
        {
            // Long text temporarily enlarges the box and its group on hover. MouseLeave shrinks
            // them by the same amounts, 200 and 230, and the Height > 24 check keeps it from
            // shrinking twice.
            if (txtNodeText.Text.Trim().Length > 20)
            {
                txtNodeText.Width += 10;
                txtNodeText.Height += 200;
                gbPrintWord.Height += 230;
                txtNodeText.BorderStyle = BorderStyle.FixedSingle;
                gbPrintWord.BringToFront();
            }
        }
        private void txtNodeText_MouseLeave(object sender, EventArgs e)
        {
            if (txtNodeText.Height > 24)
            {
                txtNodeText.Width -= 10;
                txtNodeText.Height -= 200;
                gbPrintWord.Height -= 230;
                txtNodeText.BorderStyle = BorderStyle.Fixed3D;
            }
        }
        private void txtNodeText_Leave(object sender, EventArgs e)
        {
            // Leaving the text box applies the edit the same way the update button does.
            this.btnUpdate_Click(sender, e);
        }

        private void DelQuestion(string PageID,string QuestionID)
        {
            // Both ids must be all digits before they are joined into the SQL text; null, empty or
            // any other character returns without touching the database.
            if (!Regex.IsMatch(PageID ?? "", "^[0-9]+$") || !Regex.IsMatch(QuestionID ?? "", "^[0-9]+$"))
                return;
            // Example: ids "12" and "57" produce "delete from KS_SJXQ where SJH=12 and GTH=57",
            // which LocalDb runs.
            LocalDb lo = new LocalDb();
            string strsql = "delete from KS_SJXQ where SJH=" + PageID + " and GTH=" + QuestionID;
            lo.ExecCommand(strsql);
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            this.Cursor = currType;
            ReleaseCapture();
            SendMessage(this.Handle, 0x0112, sysCom, 0);   //sc_Move
            this.Cursor = Cursors.Default;
        }

        private void panel3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            formMove_changeSize(0XF012, Cursors.SizeAll);
        }
	}
}
