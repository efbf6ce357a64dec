/*
 * Shows an exam paper entity as an editable tree and exports it to a Word document with per-line
 * text formats. RushThisToTree fills the tree with the header titles held in tnHead, followed by
 * five section nodes built from examPageEntity. SetThisTextFontEntity then rebuilds Tfec, the list
 * of text formats looked up by node text, in tree order. Selecting a node copies its format into
 * the editing controls, and Update writes them back. Deleting a question changes examPageEntity
 * and rebuilds the tree. Export runs ExamPagePrintWord with Tfec on the form's thread while a
 * second thread steps the progress bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;

using Sun.WebExam.DataAccess;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessLogic.Controls;
using Sun.WebExam.BusinessLogic.Drawing;
using Sun.WebExam.BusinessEntity;
using Sun.WebExam.BusinessEntity.ExamEntity;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.LoginEntity;
using Sun.WebExam.BusinessLogic.ExamPageAdmLogic;
using Sun.WebExam.BusinessEntity.WordTextFont;
namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
	/// EditExamPage 的摘要说明。
	/// </summary>
	public class EditExamPage : System.Windows.Forms.Form
    {
        #region Fileds for designer
        /// <summary>
        /// Top-level nodes are the header titles from tnHead first, followed by the single-choice,
        /// multiple-choice, judge, fill-in and operation section nodes.
        /// </summary>
        private System.Windows.Forms.TreeView trExamPageEdit;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAddQ;
        private System.Windows.Forms.Button btnPrintWord;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtNodeText;
        private System.Windows.Forms.Button btnUpdate;

        /// <summary>
        /// The question-bank window. The constructor creates one, btnAddQ_Click replaces it, and
        /// Dispose will not close this form while it is visible.
        /// </summary>
        private QuestionAdminEdit qae;
        /// <summary>
        /// Each section builder passes this by ref to a ConstitutesExamPagePoint selection call,
        /// and btnDel_Click removes questions from it.
        /// </summary>
        public ExamPageFountainEntity examPageEntity;

        private System.Windows.Forms.Button btnAddHead;
        private System.Windows.Forms.TextBox txtAddHead;
        private System.Windows.Forms.Button btnDelHead;
        /// <summary>
        /// Header title nodes kept above the sections. The array starts with one fixed title, and
        /// btnDelHead_Click never shrinks it below one node.
        /// </summary>
        private System.Windows.Forms.TreeNode[] tnHead;
        private System.Windows.Forms.CheckBox checkBox1;

        private System.Windows.Forms.ComboBox cbDelQ;
        private System.Windows.Forms.GroupBox gbDelQ;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Mark for a new question. MaxLength 3 plus the KeyPress filter allow only up to three
        /// digits.
        /// </summary>
        public System.Windows.Forms.TextBox txtAddQ;
        private System.Windows.Forms.CheckBox ckAddQ;
        private System.Windows.Forms.GroupBox gbAdd;
        private System.Windows.Forms.Label lbPageID;
        private System.Windows.Forms.Label lbqCount;
        private System.Windows.Forms.Label lbPageMark;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbCouMark;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox gbPrintWord;
        private System.Windows.Forms.CheckBox ckPrintWord;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbWordFontSize;
        private System.Windows.Forms.ComboBox cbWordFontColor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cbWordFontName;
        private System.Windows.Forms.ComboBox cbAlignment;
        private System.Windows.Forms.Button btnWordAddQu;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbmode;
        private System.Windows.Forms.Label lbGroup;
        private System.Windows.Forms.Label lable6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ImageList imageList2;
        private Panel plpg;
        private SunProgressBar sunProgressBar1;
        private Label label9;
        /// <summary>
        /// Runs Thprintword, which re-posts itself to the form's thread.
        /// </summary>
        private Thread thword;
        /// <summary>
        /// Runs pb, which steps the progress bar while the export works.
        /// </summary>
        private Thread thspb;

        #endregion

        /// <summary>
        /// Trimmed group ID. The value "1" maps images to the SYS folder, "2" to USER, and any
        /// other value is used as the folder name itself.
        /// </summary>
        private string QuestionGroupID = "";

        private string WordSavePath = "";

        /// <summary>
        /// Text formats indexed by a node's text string. SetThisTextFontEntity rebuilds it,
        /// ControlToTextEntity edits it, and the Word export reads it.
        /// </summary>
        private TextFontEntityCollections Tfec = null;

		public EditExamPage(string questionGroupID,ExamPageFountainEntity eeep)
		{
            // Starts with a single fixed title. SetThisTextFontEntity recognises it by its exact
            // text and gives it title formatting.
            tnHead = new System.Windows.Forms.TreeNode[1];

            tnHead[0] = new System.Windows.Forms.TreeNode();

            tnHead[0].Text = "信息技术考试";

            examPageEntity = eeep;
            Tfec = new TextFontEntityCollections();
            this.QuestionGroupID = questionGroupID.Trim();

            // Must run before qae is created and before any method touches the tree or the combo
            // boxes.
            InitializeComponent();

            qae = new QuestionAdminEdit(this.QuestionGroupID.Trim());
		}
        // 设置此树中试卷编辑所对应之常量对象集合。
        public void SetThisTextFontEntity()
        {
            // The first loop appends a default format for every node, with descendants added
            // through NodesRe. The second loop reads the entries back through Tfec in tree order,
            // so the final list follows the tree. Tfec is not cleared before the first loop, so
            // formats set earlier remain in it alongside the new defaults.
            TextFontEntityCollections newTfec = new TextFontEntityCollections();
            for (int i = 0; i < trExamPageEdit.Nodes.Count; i++)
            {
                TextFontEntity tfe = new TextFontEntity();
                tfe.strTextContent = trExamPageEdit.Nodes[i].Text;
                // Only the exact fixed title gets 隶书 at 24 pt centred. Added headers and the five
                // section nodes all get 宋体 at 16 pt aligned left.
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
                NodesRe(trExamPageEdit.Nodes[i]);
            }
            for (int i = 0; i < trExamPageEdit.Nodes.Count; i++)
            {
                // Each top-level node is looked up by its text, then NodeRee appends its
                // descendants, so the output order is a pre-order walk of the tree.
                newTfec.Add(Tfec[trExamPageEdit.Nodes[i].Text]);
                NodeRee(newTfec, trExamPageEdit.Nodes[i]);
            }
            // Tfec is swapped for the ordered list, so later lookups and the export see the tree's
            // order.
            Tfec = new TextFontEntityCollections();
            Tfec = newTfec;
        }
        /// <summary>
        /// 试卷编辑树中树节点的递归方法。
        /// </summary>
        /// <param name="tn">树节点对象。</param>
        private void NodesRe(TreeNode tn)
        {
            // Walks the children in pre-order. Each child gets an entry whose content is its text
            // with three leading spaces; other fields keep TextFontEntity's defaults.
            if (tn.Nodes.Count != 0)
            {
                for (int i = 0; i < tn.Nodes.Count; i++)
                {
                    TextFontEntity tfe = new TextFontEntity();
                    // The empty check guards the Substring calls below, which would throw on an
                    // empty string. The single & evaluates both sides, so this guard is needed.
                    if (tn.Nodes[i].Text.Trim() != "")
                    {
                        // Matches question header lines such as "第3题： (5 分)", which start with 第
                        // and end with ")". Those lines get 12 pt.
                        if ((tn.Nodes[i].Text.Trim().Substring(0, 1) == "第") & (tn.Nodes[i].Text.Trim().Substring(tn.Nodes[i].Text.Trim().Length - 1, 1) == ")"))
                            tfe.fontSize = 12;
                    }
                    tfe.strTextContent = "   " + tn.Nodes[i].Text;
                    Tfec.Add(tfe);
                    NodesRe(tn.Nodes[i]);
                }
            }
        }
        /// <summary>
        /// 试卷编辑树中树节点的递归方法。
        /// </summary>
        /// <param name="tn">树节点对象。</param>
        private void NodeRee(TextFontEntityCollections TfeCC,TreeNode tn)
        {
            // Follows the same pre-order as NodesRe, appending each child's Tfec entry to TfeCC,
            // so the collection order matches the tree.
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
        
		/// <summary>
		/// 重新生成试卷树根节点，树分标题节点和试题节点两种对象，标题节点放在试题节点上方。
		/// </summary>
        private bool bb=false;
        /// <summary>
        /// The bb field above is true while a question-bank window opened by btnAddQ_Click exists,
        /// and qae_Disposed resets it. When ab is true, the next RushThisToTree rebuilds everything
        /// from examPageEntity. When it is false, only the headers are replaced and the section
        /// nodes already in the tree are kept.
        /// </summary>
        private bool ab=true;
        /// <summary>
        /// Number of header nodes at the top of the tree before the latest header change. The
        /// partial rebuild skips exactly this many nodes.
        /// </summary>
        private int HeadCount=0;
		public void RushThisToTree()
		{
            System.Windows.Forms.TreeNode[] ts;
            // Full rebuild: header nodes, then the five sections built freshly from
            // examPageEntity, which discards any text edits made to section nodes.
            if (ab == true)
            {
                trExamPageEdit.Nodes.Clear();

                trExamPageEdit.Nodes.AddRange(GetHeadNode());

                trExamPageEdit.Nodes.Add(GetSingleNode());

                trExamPageEdit.Nodes.Add(GetManyNode());

                trExamPageEdit.Nodes.Add(GetJudgeNode());

                trExamPageEdit.Nodes.Add(GetCalkingNode());

                trExamPageEdit.Nodes.Add(GetManpulationNode());

                lbPageID.Text = examPageEntity.ExamPageID.Trim();

                lbqCount.Text = examPageEntity.Questions.Count.ToString() + " 道";

                lbPageMark.Text = examPageEntity.ExamPageMark.Trim() + " 分";

                lbCouMark.Text = (Convert.ToDouble(examPageEntity.ExamPageMark.Trim()) - Convert.ToDouble(examPageEntity.ExamPageCouMark.Trim())).ToString() + " 分";

                trExamPageEdit.ExpandAll();
                // Runs after the tree is complete, so the format list covers every node.
                SetThisTextFontEntity();
            }
            else
            {
                // Partial rebuild: copies the nodes after the old headers, clears the tree, adds
                // the current tnHead and re-attaches the copies, so section edits survive. For
                // example, HeadCount 1 with 6 top-level nodes gives 5 kept nodes.
                ts = new TreeNode[trExamPageEdit.Nodes.Count - HeadCount];
                int m = 0;
                for (int i = HeadCount; i < trExamPageEdit.Nodes.Count; i++, m++)
                    ts[m] = trExamPageEdit.Nodes[i];
                trExamPageEdit.Nodes.Clear();
                trExamPageEdit.Nodes.AddRange(GetHeadNode());
                for (int i = 0; i < ts.Length; i++)
                    trExamPageEdit.Nodes.Add(ts[i]);
                // Restores the default, so the next call without a header change rebuilds fully.
                ab = true;
                SetThisTextFontEntity();
            }
		}

		/// <summary>
		/// 构造标题节点
		/// </summary>
		/// <returns>标题节点数组</returns>
		private TreeNode[] GetHeadNode()
		{
            // Returns the field itself, so the same header node objects are re-added after each
            // Clear.
            return tnHead;
		}

		/// <summary>
		/// 构造单选题节点
		/// </summary>
		/// <returns>单选题节点</returns>
		private TreeNode GetSingleNode()
		{
			// Layout: section → "第n题： (m 分)" → question text with an answer bracket → optional
			// image path, then options A to D. Option D ends with a newline.
			TreeNode myNode = new TreeNode();

			myNode.Text = "一、单选题";
            myNode.ImageIndex = 0;
            ExamPageFountainQuestionEntity[] epfqeSingle = ConstitutesExamPagePoint.SelectSingle(ref examPageEntity);//从examPageEntity中选出单选题
            for (int i = 0; i < epfqeSingle.Length; i++)
			{
				TreeNode myNodeN = new TreeNode();

                // PageQuestionID "3" with mark 2 gives "第3题： (2 分)". SetThisTextFontEntity sizes
                // exactly these lines at 12 pt.
                myNodeN.Text = "第" + epfqeSingle[i].PageQuestionID.Trim() + "题： (" + epfqeSingle[i].QuestionMark + " 分)";

                TreeNode myNodeNN = new TreeNode();

                myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim() + "答案：(   )";
                myNodeN.Nodes.Add(myNodeNN);
                if (epfqeSingle[i].QuestionImagePath.Trim() != "")
                {
                    string strImage = "";
                    if (QuestionGroupID.Trim() == "1") strImage = "SYS";
                    else if (QuestionGroupID.Trim() == "2") strImage = "USER";
                    else strImage = QuestionGroupID.Trim();
                    // For group "1", GroupQuestionID 12 and image a.jpg, the text is
                    // "[<StartupPath>\SYS\12\a.jpg]". The leading "[" makes TextEntityToControl
                    // disable format editing for this node.
                    TreeNode myNodeI = new TreeNode("[" + Application.StartupPath + "\\" + strImage + "\\" + epfqeSingle[i].GroupQuestionID + "\\" + epfqeSingle[i].QuestionImagePath.Trim() + "]");
                    myNodeNN.Nodes.Add(myNodeI);
                }
                TreeNode myNodeA = new TreeNode("选项A:" + epfqeSingle[i].QuestionXX1.Trim());
                myNodeNN.Nodes.Add(myNodeA);
                TreeNode myNodeB = new TreeNode("选项B:" + epfqeSingle[i].QuestionXX2.Trim());
                myNodeNN.Nodes.Add(myNodeB);
                TreeNode myNodeC = new TreeNode("选项C:" + epfqeSingle[i].QuestionXX3.Trim());
                myNodeNN.Nodes.Add(myNodeC);
                TreeNode myNodeD = new TreeNode("选项D:" + epfqeSingle[i].QuestionXX4.Trim() + "\n");
                myNodeNN.Nodes.Add(myNodeD);
                myNode.Nodes.Add(myNodeN);
			}
			return myNode;
		}
        
		
		/// <summary>
		/// 构造多选题节点
		/// </summary>
		/// <returns>多选题节点</returns>
		private TreeNode GetManyNode()
		{
			// Same node layout as GetSingleNode, filled from the multiple-choice selection.
			TreeNode myNode = new TreeNode();

			myNode.Text = "二、多选题";
            myNode.ImageIndex = 0;
            ExamPageFountainQuestionEntity[] epfqeSingle = ConstitutesExamPagePoint.SelectMany(ref examPageEntity);//从examPageEntity中选出多选题

            for (int i = 0; i < epfqeSingle.Length; i++)
			{
				TreeNode myNodeN = new TreeNode();

                myNodeN.Text = "第" + epfqeSingle[i].PageQuestionID.Trim() + "题： (" + epfqeSingle[i].QuestionMark + " 分)";

                TreeNode myNodeNN = new TreeNode();

                myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim() + "答案：(   )";
                myNodeN.Nodes.Add(myNodeNN);
                if (epfqeSingle[i].QuestionImagePath.Trim() != "")
                {
                    string strImage = "";
                    if (QuestionGroupID.Trim() == "1") strImage = "SYS";
                    else if (QuestionGroupID.Trim() == "2") strImage = "USER";
                    else strImage = QuestionGroupID.Trim();
                    TreeNode myNodeI = new TreeNode("[" + Application.StartupPath + "\\" + strImage + "\\" + epfqeSingle[i].GroupQuestionID + "\\" + epfqeSingle[i].QuestionImagePath.Trim() + "]");
                    myNodeNN.Nodes.Add(myNodeI);
                }
                TreeNode myNodeA = new TreeNode("选项A:" + epfqeSingle[i].QuestionXX1.Trim());
                myNodeNN.Nodes.Add(myNodeA);
                TreeNode myNodeB = new TreeNode("选项B:" + epfqeSingle[i].QuestionXX2.Trim());
                myNodeNN.Nodes.Add(myNodeB);
                TreeNode myNodeC = new TreeNode("选项C:" + epfqeSingle[i].QuestionXX3.Trim());
                myNodeNN.Nodes.Add(myNodeC);
                TreeNode myNodeD = new TreeNode("选项D:" + epfqeSingle[i].QuestionXX4.Trim() + "\n");
                myNodeNN.Nodes.Add(myNodeD);
                myNode.Nodes.Add(myNodeN);
			}
			return myNode;
		}

		/// <summary>
		/// 构造判断题节点
		/// </summary>
		/// <returns>判断题节点</returns>
		private TreeNode GetJudgeNode()
		{
			// Judge questions have no option nodes; only the question text and an optional image
			// path sit under the header.
			TreeNode myNode = new TreeNode();

			myNode.Text = "三、判断题";
            myNode.ImageIndex = 0;
            ExamPageFountainQuestionEntity[] epfqeSingle = ConstitutesExamPagePoint.SelectJudge(ref examPageEntity);//从examPageEntity中选出判断题

            for (int i = 0; i < epfqeSingle.Length; i++)
			{
				TreeNode myNodeN = new TreeNode();

                myNodeN.Text = "第" + epfqeSingle[i].PageQuestionID.Trim() + "题： (" + epfqeSingle[i].QuestionMark + " 分)";

                TreeNode myNodeNN = new TreeNode();

                myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim() + "答案：(   )";
                if (epfqeSingle[i].QuestionImagePath.Trim() != "")
                {
                    string strImage = "";
                    if (QuestionGroupID.Trim() == "1") strImage = "SYS";
                    else if (QuestionGroupID.Trim() == "2") strImage = "USER";
                    else strImage = QuestionGroupID.Trim();
                    TreeNode myNodeI = new TreeNode("[" + Application.StartupPath + "\\" + strImage + "\\" + epfqeSingle[i].GroupQuestionID + "\\" + epfqeSingle[i].QuestionImagePath.Trim() + "]");
                    myNodeNN.Nodes.Add(myNodeI);
                }
                else
                    myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim() + "答案：(   ) \n";
                myNodeN.Nodes.Add(myNodeNN);
                myNode.Nodes.Add(myNodeN);
			}
			return myNode;
		}

        private TreeNode GetCalkingNode()
        {
            TreeNode myNode = new TreeNode();

            myNode.Text = "四、填空题";
            myNode.ImageIndex = 0;
            ExamPageFountainQuestionEntity[] epfqeSingle = ConstitutesExamPagePoint.SelectCalking(ref examPageEntity);//从examPageEntity中选出填空题

            for (int i = 0; i < epfqeSingle.Length; i++)
            {
                TreeNode myNodeN = new TreeNode();

                myNodeN.Text = "第" + epfqeSingle[i].PageQuestionID.Trim() + "题： (" + epfqeSingle[i].QuestionMark + " 分)";

                TreeNode myNodeNN = new TreeNode();

                // Fill-in text has no answer bracket. A newline is appended only when there is no
                // image node, as in GetJudgeNode.
                myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim();
                if (epfqeSingle[i].QuestionImagePath.Trim() != "")
                {
                    string strImage = "";
                    if (QuestionGroupID.Trim() == "1") strImage = "SYS";
                    else if (QuestionGroupID.Trim() == "2") strImage = "USER";
                    else strImage = QuestionGroupID.Trim();
                    TreeNode myNodeI = new TreeNode("[" + Application.StartupPath + "\\" + strImage + "\\" + epfqeSingle[i].GroupQuestionID + "\\" + epfqeSingle[i].QuestionImagePath.Trim() + "]");
                    myNodeNN.Nodes.Add(myNodeI);
                }
                else
                    myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim() + " \n";
                myNodeN.Nodes.Add(myNodeNN);
                myNode.Nodes.Add(myNodeN);
            }
            return myNode;
        }
        private TreeNode GetManpulationNode()
        {
            TreeNode myNode = new TreeNode();

            myNode.Text = "五、操作题";
            myNode.ImageIndex = 0;
            ExamPageFountainQuestionEntity[] epfqeSingle = ConstitutesExamPagePoint.SelectManipulation(ref examPageEntity);//从examPageEntity中选出操作题

            for (int i = 0; i < epfqeSingle.Length; i++)
            {
                TreeNode myNodeN = new TreeNode();

                myNodeN.Text = "第" + epfqeSingle[i].PageQuestionID.Trim() + "题： (" + epfqeSingle[i].QuestionMark + " 分)";

                TreeNode myNodeNN = new TreeNode();

                // "[br]" markers in the description become spaces, keeping the node text on one
                // line.
                myNodeNN.Text = epfqeSingle[i].QuestionMS.Trim().Replace("[br]", " ");
                // Each non-blank Pr entry becomes a child line under the description; blank
                // entries are skipped.
                for (int h = 0; h < epfqeSingle[i].Pr.Length; h++)
                {
                    TreeNode myNodeI = new TreeNode();
                    myNodeI.Text = epfqeSingle[i].Pr[h].Trim();
                    if (myNodeI.Text.Trim() != "")
                        myNodeNN.Nodes.Add(myNodeI);

                }
                myNodeN.Nodes.Add(myNodeNN);
                myNode.Nodes.Add(myNodeN);
            }
            return myNode;
        }

        #region 设计器代码

        #region 设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // While the question-bank window is visible, the form shows a message, brings that
            // window forward and skips base.Dispose, so it stays open.
            if (qae != null)
            {
                if (qae.Visible == true)
                {
                    MessageBox.Show("未关闭题库！");
                    qae.BringToFront();
                }
                else
                {
                    if (disposing && components != null)
                    {
                        components.Dispose();
                    }
                    base.Dispose(disposing);
                }
                
            }
            else
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditExamPage));
            this.trExamPageEdit = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAddQ = new System.Windows.Forms.Button();
            this.btnPrintWord = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtNodeText = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnAddHead = new System.Windows.Forms.Button();
            this.txtAddHead = new System.Windows.Forms.TextBox();
            this.btnDelHead = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.cbDelQ = new System.Windows.Forms.ComboBox();
            this.gbDelQ = new System.Windows.Forms.GroupBox();
            this.gbPrintWord = new System.Windows.Forms.GroupBox();
            this.btnWordAddQu = new System.Windows.Forms.Button();
            this.cbAlignment = new System.Windows.Forms.ComboBox();
            this.cbWordFontColor = new System.Windows.Forms.ComboBox();
            this.cbWordFontSize = new System.Windows.Forms.ComboBox();
            this.cbWordFontName = new System.Windows.Forms.ComboBox();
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
            this.ckPrintWord = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lbmode = new System.Windows.Forms.Label();
            this.lbGroup = new System.Windows.Forms.Label();
            this.lable6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.plpg = new System.Windows.Forms.Panel();
            this.sunProgressBar1 = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.label9 = new System.Windows.Forms.Label();
            this.gbDelQ.SuspendLayout();
            this.gbPrintWord.SuspendLayout();
            this.gbAdd.SuspendLayout();
            this.plpg.SuspendLayout();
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
            this.trExamPageEdit.Location = new System.Drawing.Point(12, 44);
            this.trExamPageEdit.Name = "trExamPageEdit";
            this.trExamPageEdit.ShowRootLines = false;
            this.trExamPageEdit.Size = new System.Drawing.Size(652, 568);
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
            this.btnDel.Location = new System.Drawing.Point(80, 48);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(112, 28);
            this.btnDel.TabIndex = 1;
            this.btnDel.Text = "删除试题";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAddQ
            // 
            this.btnAddQ.Location = new System.Drawing.Point(112, 68);
            this.btnAddQ.Name = "btnAddQ";
            this.btnAddQ.Size = new System.Drawing.Size(84, 28);
            this.btnAddQ.TabIndex = 2;
            this.btnAddQ.Text = "添加试题";
            this.btnAddQ.Click += new System.EventHandler(this.btnAddQ_Click);
            // 
            // btnPrintWord
            // 
            this.btnPrintWord.Location = new System.Drawing.Point(12, 168);
            this.btnPrintWord.Name = "btnPrintWord";
            this.btnPrintWord.Size = new System.Drawing.Size(104, 24);
            this.btnPrintWord.TabIndex = 3;
            this.btnPrintWord.Text = "生成Word文档";
            this.btnPrintWord.Click += new System.EventHandler(this.btnPrintWord_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(772, 584);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "退出试卷编辑(Esc)";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtNodeText
            // 
            this.txtNodeText.Location = new System.Drawing.Point(4, 84);
            this.txtNodeText.Multiline = true;
            this.txtNodeText.Name = "txtNodeText";
            this.txtNodeText.Size = new System.Drawing.Size(216, 20);
            this.txtNodeText.TabIndex = 6;
            this.txtNodeText.Text = "";
            this.txtNodeText.MouseEnter += new System.EventHandler(this.txtNodeText_MouseEnter);
            this.txtNodeText.MouseLeave += new System.EventHandler(this.txtNodeText_MouseLeave);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(136, 168);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(92, 24);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "修改";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnAddHead
            // 
            this.btnAddHead.Location = new System.Drawing.Point(20, 56);
            this.btnAddHead.Name = "btnAddHead";
            this.btnAddHead.TabIndex = 9;
            this.btnAddHead.Text = "添加标题";
            this.btnAddHead.Click += new System.EventHandler(this.btnAddHead_Click);
            // 
            // txtAddHead
            // 
            this.txtAddHead.Location = new System.Drawing.Point(4, 24);
            this.txtAddHead.Name = "txtAddHead";
            this.txtAddHead.Size = new System.Drawing.Size(212, 21);
            this.txtAddHead.TabIndex = 8;
            this.txtAddHead.Text = "";
            // 
            // btnDelHead
            // 
            this.btnDelHead.Location = new System.Drawing.Point(132, 56);
            this.btnDelHead.Name = "btnDelHead";
            this.btnDelHead.TabIndex = 10;
            this.btnDelHead.Text = "删除标题";
            this.btnDelHead.Click += new System.EventHandler(this.btnDelHead_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(676, 472);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(88, 20);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "删除试题";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // cbDelQ
            // 
            this.cbDelQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDelQ.Location = new System.Drawing.Point(96, 12);
            this.cbDelQ.Name = "cbDelQ";
            this.cbDelQ.Size = new System.Drawing.Size(96, 20);
            this.cbDelQ.TabIndex = 12;
            // 
            // gbDelQ
            // 
            this.gbDelQ.Controls.Add(this.btnDel);
            this.gbDelQ.Controls.Add(this.cbDelQ);
            this.gbDelQ.Location = new System.Drawing.Point(676, 488);
            this.gbDelQ.Name = "gbDelQ";
            this.gbDelQ.Size = new System.Drawing.Size(212, 84);
            this.gbDelQ.TabIndex = 13;
            this.gbDelQ.TabStop = false;
            this.gbDelQ.Text = "删除试题";
            // 
            // gbPrintWord
            // 
            this.gbPrintWord.Controls.Add(this.btnWordAddQu);
            this.gbPrintWord.Controls.Add(this.txtNodeText);
            this.gbPrintWord.Controls.Add(this.btnAddHead);
            this.gbPrintWord.Controls.Add(this.txtAddHead);
            this.gbPrintWord.Controls.Add(this.btnDelHead);
            this.gbPrintWord.Controls.Add(this.cbAlignment);
            this.gbPrintWord.Controls.Add(this.cbWordFontColor);
            this.gbPrintWord.Controls.Add(this.cbWordFontSize);
            this.gbPrintWord.Controls.Add(this.cbWordFontName);
            this.gbPrintWord.Controls.Add(this.btnUpdate);
            this.gbPrintWord.Controls.Add(this.btnPrintWord);
            this.gbPrintWord.Location = new System.Drawing.Point(672, 144);
            this.gbPrintWord.Name = "gbPrintWord";
            this.gbPrintWord.Size = new System.Drawing.Size(236, 200);
            this.gbPrintWord.TabIndex = 14;
            this.gbPrintWord.TabStop = false;
            this.gbPrintWord.Text = "生成文字帮助";
            // 
            // btnWordAddQu
            // 
            this.btnWordAddQu.Location = new System.Drawing.Point(288, 28);
            this.btnWordAddQu.Name = "btnWordAddQu";
            this.btnWordAddQu.Size = new System.Drawing.Size(132, 24);
            this.btnWordAddQu.TabIndex = 15;
            this.btnWordAddQu.Text = "添加中文题目序列";
            // 
            // cbAlignment
            // 
            this.cbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlignment.Items.AddRange(new object[] {
            "居左",
            "居中",
            "居右"});
            this.cbAlignment.Location = new System.Drawing.Point(4, 144);
            this.cbAlignment.Name = "cbAlignment";
            this.cbAlignment.Size = new System.Drawing.Size(88, 20);
            this.cbAlignment.TabIndex = 14;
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
            this.cbWordFontColor.Location = new System.Drawing.Point(184, 120);
            this.cbWordFontColor.Name = "cbWordFontColor";
            this.cbWordFontColor.Size = new System.Drawing.Size(48, 20);
            this.cbWordFontColor.TabIndex = 13;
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
            this.cbWordFontSize.Location = new System.Drawing.Point(96, 120);
            this.cbWordFontSize.Name = "cbWordFontSize";
            this.cbWordFontSize.Size = new System.Drawing.Size(88, 20);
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
            this.cbWordFontName.Location = new System.Drawing.Point(4, 120);
            this.cbWordFontName.Name = "cbWordFontName";
            this.cbWordFontName.Size = new System.Drawing.Size(88, 20);
            this.cbWordFontName.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(672, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "试卷编号：";
            // 
            // lbPageID
            // 
            this.lbPageID.Location = new System.Drawing.Point(752, 24);
            this.lbPageID.Name = "lbPageID";
            this.lbPageID.Size = new System.Drawing.Size(132, 16);
            this.lbPageID.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(672, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 16);
            this.label3.TabIndex = 17;
            this.label3.Text = "拥有题数：";
            // 
            // lbqCount
            // 
            this.lbqCount.Location = new System.Drawing.Point(752, 52);
            this.lbqCount.Name = "lbqCount";
            this.lbqCount.Size = new System.Drawing.Size(132, 16);
            this.lbqCount.TabIndex = 18;
            // 
            // txtAddQ
            // 
            this.txtAddQ.Location = new System.Drawing.Point(84, 28);
            this.txtAddQ.MaxLength = 3;
            this.txtAddQ.Name = "txtAddQ";
            this.txtAddQ.Size = new System.Drawing.Size(112, 21);
            this.txtAddQ.TabIndex = 11;
            this.txtAddQ.Text = "";
            this.txtAddQ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddQ_KeyPress);
            // 
            // ckAddQ
            // 
            this.ckAddQ.Checked = true;
            this.ckAddQ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAddQ.Location = new System.Drawing.Point(676, 348);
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
            this.gbAdd.Location = new System.Drawing.Point(676, 368);
            this.gbAdd.Name = "gbAdd";
            this.gbAdd.Size = new System.Drawing.Size(216, 104);
            this.gbAdd.TabIndex = 20;
            this.gbAdd.TabStop = false;
            this.gbAdd.Text = "添加试题";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 20);
            this.label2.TabIndex = 12;
            this.label2.Text = "该题分数：";
            // 
            // lbPageMark
            // 
            this.lbPageMark.Location = new System.Drawing.Point(752, 76);
            this.lbPageMark.Name = "lbPageMark";
            this.lbPageMark.Size = new System.Drawing.Size(132, 16);
            this.lbPageMark.TabIndex = 22;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(672, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "试卷分数：";
            // 
            // lbCouMark
            // 
            this.lbCouMark.Location = new System.Drawing.Point(752, 100);
            this.lbCouMark.Name = "lbCouMark";
            this.lbCouMark.Size = new System.Drawing.Size(132, 16);
            this.lbCouMark.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(672, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 16);
            this.label6.TabIndex = 23;
            this.label6.Text = "未用分数：";
            // 
            // ckPrintWord
            // 
            this.ckPrintWord.Location = new System.Drawing.Point(668, 120);
            this.ckPrintWord.Name = "ckPrintWord";
            this.ckPrintWord.Size = new System.Drawing.Size(88, 20);
            this.ckPrintWord.TabIndex = 25;
            this.ckPrintWord.Text = "文字的生成";
            this.ckPrintWord.CheckedChanged += new System.EventHandler(this.ckPrintWord_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 16);
            this.label5.TabIndex = 26;
            this.label5.Text = "使用模板：";
            // 
            // lbmode
            // 
            this.lbmode.Location = new System.Drawing.Point(80, 16);
            this.lbmode.Name = "lbmode";
            this.lbmode.Size = new System.Drawing.Size(188, 16);
            this.lbmode.TabIndex = 27;
            // 
            // lbGroup
            // 
            this.lbGroup.Location = new System.Drawing.Point(344, 16);
            this.lbGroup.Name = "lbGroup";
            this.lbGroup.Size = new System.Drawing.Size(236, 16);
            this.lbGroup.TabIndex = 29;
            // 
            // lable6
            // 
            this.lable6.Location = new System.Drawing.Point(276, 16);
            this.lable6.Name = "lable6";
            this.lable6.Size = new System.Drawing.Size(72, 16);
            this.lable6.TabIndex = 28;
            this.lable6.Text = "使用题库：";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(584, 0);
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
            this.plpg.Location = new System.Drawing.Point(232, 212);
            this.plpg.Name = "plpg";
            this.plpg.Size = new System.Drawing.Size(456, 96);
            this.plpg.TabIndex = 35;
            // 
            // sunProgressBar1
            // 
            this.sunProgressBar1.BackColor = System.Drawing.Color.White;
            this.sunProgressBar1.BackColors = System.Drawing.Color.White;
            this.sunProgressBar1.BroderColor = System.Drawing.Color.Black;
            this.sunProgressBar1.Color = System.Drawing.Color.Black;
            this.sunProgressBar1.Location = new System.Drawing.Point(2, 50);
            this.sunProgressBar1.MaxValue = 100;
            this.sunProgressBar1.MinValue = 0;
            this.sunProgressBar1.Name = "sunProgressBar1";
            this.sunProgressBar1.Size = new System.Drawing.Size(448, 40);
            this.sunProgressBar1.Step = 0;
            this.sunProgressBar1.TabIndex = 1;
            this.sunProgressBar1.Value = 0;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("华文中宋", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            this.label9.Location = new System.Drawing.Point(12, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(396, 28);
            this.label9.TabIndex = 0;
            this.label9.Text = "正在生成Word文档中，请稍候……";
            // 
            // EditExamPage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(908, 621);
            this.Controls.Add(this.plpg);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbGroup);
            this.Controls.Add(this.lable6);
            this.Controls.Add(this.lbmode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ckPrintWord);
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
            this.Controls.Add(this.gbPrintWord);
            this.Controls.Add(this.gbDelQ);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.trExamPageEdit);
            this.Controls.Add(this.checkBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditExamPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "试卷编辑";
            this.Load += new System.EventHandler(this.EditExamPage_Load);
            this.gbDelQ.ResumeLayout(false);
            this.gbPrintWord.ResumeLayout(false);
            this.gbAdd.ResumeLayout(false);
            this.plpg.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion 

        /// <summary>
        /// 按钮，添加题目
        /// </summary>
        private void btnAddQ_Click(object sender, System.EventArgs e)
        {
            // A mark is required before the question bank can be opened.
            if (txtAddQ.Text.Trim() == "")
            {
                MessageBox.Show("请填写分数");
                return;
            }
            // Opens a new window only if none is live. It is given this form as edp, and its
            // Disposed event clears bb so the button works again.
            if (bb == false)
            {
                qae = new QuestionAdminEdit(this.QuestionGroupID.Trim());
                qae.edp = this;
                qae.Show();
                qae.Disposed += new System.EventHandler(qae_Disposed);
                bb = true;
            }
            else
            {
                MessageBox.Show("题库已经打开！");
                qae.Show();
                qae.BringToFront();
            }
        }

        private void qae_Disposed(object sender, System.EventArgs e)
        {
            this.bb = false;
        }

        private void EditExamPage_Load(object sender, System.EventArgs e)
        {
            // Order matters here. The tree and format list must exist first. Unchecking checkBox1,
            // which starts checked, raises CheckedChanged, which fills cbDelQ and disables delete.
            // Unchecking ckAddQ disables the add panel.
            RushThisToTree();
            this.checkBox1.Checked = false;
            this.ckAddQ.Checked = false;
            SetThisTextFontEntity();
            ckPrintWord.Checked = false;
            plpg.Visible = false;
            lbmode.Text = examPageEntity.ModeID.Trim();
            lbGroup.Text = examPageEntity.QuestionGroupID.Trim();
            // The header picture is the first image of imageList2, passed through
            // BitMapColorChange.SetMapColor.
            pictureBox1.Image = BitMapColorChange.SetMapColor((Bitmap)imageList2.Images[0], 700, System.Drawing.SystemColors.Control);
        }
        /// <summary>
        /// 添加标题
        /// </summary>
        private void btnAddHead_Click(object sender, System.EventArgs e)
        {
            // Blank titles are ignored.
            if (txtAddHead.Text.Trim() != "")
            {
                // Records the old header count so RushThisToTree skips exactly those nodes. For
                // example, one header gives HeadCount 1 and a new array of 2.
                HeadCount =  tnHead.Length ;
                System.Windows.Forms.TreeNode[] ts = new TreeNode[tnHead.Length+1];
                for (int i = 0; i < ts.Length - 1; i++)
                    ts[i] = tnHead[i];
                
                ts[ts.Length - 1] = new System.Windows.Forms.TreeNode(txtAddHead.Text.Trim());

                tnHead = ts;
                txtAddHead.Text = "";
                // Requests the partial rebuild, which keeps section nodes and their edited text.
                this.ab = false;
                this.RushThisToTree();
                ckPrintWord.Checked = false;
                this.trExamPageEdit.Nodes[0].Checked = true;
            }
        }
        /// <summary>
        /// 删除标题
        /// </summary>
        private void btnDelHead_Click(object sender, System.EventArgs e)
        {
            // HeadCount must be the count still in the tree, before tnHead shrinks. For example, 3
            // headers set HeadCount 3 and tnHead becomes the first 2.
            HeadCount = tnHead .Length ;
            // The last header is dropped, but a single remaining header is never removed; the tree
            // is still rebuilt with it.
            if (tnHead.Length != 1)
            {
                System.Windows.Forms.TreeNode[] ts = new TreeNode[tnHead.Length - 1];
                for (int i = 0; i < ts.Length; i++)
                    ts[i] = tnHead[i];
                tnHead = ts;
            }
            this.ab = false;
            this.RushThisToTree();
        }
        /// <summary>
        /// 点击树
        /// </summary>
        private void trExamPageEdit_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // The format is looked up by the selected node's text, which ControlToTextEntity keeps
            // in step with the Tfec entry.
            if (this.trExamPageEdit.SelectedNode != null)
                this.TextEntityToControl(this.Tfec[this.trExamPageEdit.SelectedNode.Text]);
            this.trExamPageEdit.SelectedNode.Expand();
        }
        /// <summary>
        /// 文字格式赋值由文字格式至控件
        /// </summary>
        private void TextEntityToControl(TextFontEntity tE)
        {
            // Entries whose trimmed text starts with "[" are image path lines and cannot be
            // formatted. Trim also removes the three spaces NodesRe adds.
            if (tE.strTextContent.Trim().Substring(0, 1) != "[")
            {
                // Enabling follows ckPrintWord, so selecting a text node does not unlock the panel
                // while that box is unchecked.
                this.gbPrintWord.Enabled = this.ckPrintWord.Checked;
                string strAlignment = tE.alignment;
                string strFontName = tE.fontName;
                string strFontColor = tE.fontColor;
                string strFontSize = tE.fontSize.ToString();
                string strEdit = tE.strTextContent;
                if (strAlignment == "Left") strAlignment = "居左";
                else if (strAlignment == "Right") strAlignment = "居右";
                else if (strAlignment == "Center") strAlignment = "居中";
                txtNodeText.Text = strEdit;
                // Writes the entry's text back onto the node. After an edit, this renames the node
                // to match its new Tfec key.
                trExamPageEdit.SelectedNode.Text = strEdit;
                // IndexOf returns -1 for values not in the list, which leaves the combo with no
                // selection.
                cbAlignment.SelectedIndex = cbAlignment.Items.IndexOf(strAlignment);
                cbWordFontName.SelectedIndex = cbWordFontName.Items.IndexOf(strFontName);
                cbWordFontColor.SelectedIndex = cbWordFontColor.Items.IndexOf(strFontColor);
                // The float's string form must match an item. For example, 10.5 gives "10.5" and
                // 16 gives "16".
                cbWordFontSize.SelectedIndex = cbWordFontSize.Items.IndexOf((string)strFontSize);
            }
            else
            {
                this.gbPrintWord.Enabled = false;
            }
        }
        /// <summary>
        /// 文字格式赋值由控件至文字格式
        /// </summary>
        private void ControlToTextEntity(TextFontEntity tE)
        {
            // Builds a replacement from the controls, removes the old entry by its old text,
            // appends the new one, then renames the node through TextEntityToControl. The removal
            // must use tE's text before the node is renamed.
            TextFontEntity tFE = new TextFontEntity();
            tFE.strTextContent = txtNodeText.Text;
            string strAlignment = cbAlignment.SelectedItem as string;
            if (strAlignment == "居左") strAlignment = "Left";
            else if (strAlignment == "居右") strAlignment = "Right";
            else if (strAlignment == "居中") strAlignment = "Center";
            tFE.alignment = strAlignment;
            tFE.fontColor = cbWordFontColor.SelectedItem as string;
            tFE.fontName = cbWordFontName.SelectedItem as string;
            // With no size selected, Convert.ToSingle receives null and gives 0.
            tFE.fontSize = Convert.ToSingle(cbWordFontSize.SelectedItem as string);
            Tfec.RemoveAt(tE.strTextContent);
            // The new entry goes to the end of Tfec; SetThisTextFontEntity restores tree order
            // before export.
            Tfec.Add(tFE);
            TextEntityToControl(tFE);
        }
        /// <summary>
        /// 修改树中相应的具体节点
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Non-blank text applies the edit. Clearing the text box and pressing Update removes
            // the selected node from the tree.
            if (txtNodeText.Text.Trim() != "")
            {
                if (this.trExamPageEdit.SelectedNode != null)
                    ControlToTextEntity(Tfec[this.trExamPageEdit.SelectedNode.Text]);
            }
            else 
            {
                this.trExamPageEdit.SelectedNode.Remove();
            }
        }
        /// <summary>
        /// 退出试卷编辑
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Goes through the Dispose override, so exit is blocked while the question bank is
            // visible.
            this.Dispose();
        }

        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SelectEntityCheckbox();
        }
        /// <summary>
        /// 删除试题时显示的下拉框选择项
        /// </summary>
        public void SelectEntityCheckbox()
        {
            // Lists every question's PageQuestionID. Sorted orders them as strings, so "10" comes
            // before "2".
            this.cbDelQ.Items.Clear();

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                this.cbDelQ.Items.Add(examPageEntity.Questions[i].PageQuestionID.Trim());
            }
            this.cbDelQ.Sorted = true;
            // The delete controls are usable only while checkBox1 is checked.
            this.cbDelQ.Enabled = this.checkBox1.Checked;
            this.btnDel.Enabled = this.checkBox1.Checked;

        }
        /// <summary>
        /// 删除指定题目
        /// </summary>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            // Removes the question whose PageQuestionID equals the chosen text.
            examPageEntity.Questions.RemoveAt(this.cbDelQ.Text.Trim());
            // Every remaining PageQuestionID is set empty before the tree is rebuilt. The rebuild
            // passes examPageEntity by ref to the selection calls and reads the IDs back into the
            // headers.
            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                examPageEntity.Questions[i].PageQuestionID = "";
            }
            // ab is true here, so this is a full rebuild from the changed entity, followed by a
            // refreshed delete list and format list.
            RushThisToTree();
            SelectEntityCheckbox();
            SetThisTextFontEntity();
        }
        /// <summary>
        /// 打印Word文档
        /// </summary>
        private void btnPrintWord_Click(object sender, System.EventArgs e)
        {
            // The export is started on a separate thread, which hands the dialog and the export
            // back to the form's thread.
            thword=new Thread(new ThreadStart(Thprintword));
            thword.Start();
        }
        private void Thprintword()
        {
            // When called off the form's thread, this posts itself back and returns, so the dialog
            // and the export run on the form's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(Thprintword));
                return;
            }
            // The lock is held on the form object for the dialog and the whole export.
            lock (this)
            {
                SaveFileDialog strSaveDialog;

                ExamPageAccessLogic epal;
                strSaveDialog = new SaveFileDialog();
                strSaveDialog.Filter = "*.doc Word标准文档|*.doc";
                strSaveDialog.DefaultExt = "doc";
                strSaveDialog.CreatePrompt = false;
                // An existing file can be chosen without a confirmation prompt.
                strSaveDialog.OverwritePrompt = false;
                if (strSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    WordSavePath = strSaveDialog.FileName;
                    epal = new ExamPageAccessLogic();
                    epal.eppShow = this;

                    // The form is disabled and the progress panel shown while the synchronous
                    // export runs.
                    this.Enabled = false;
                    plpg.Visible = true;
                    // The progress thread starts before the export, so the bar moves while
                    // ExamPagePrintWord blocks this thread.
                    thspb = new Thread(new ThreadStart(pb));
                    sunProgressBar1.Value = sunProgressBar1.MinValue;
                    thspb.Start();
                    // Rebuilds Tfec in tree order just before export, so Word receives the lines
                    // in the order the tree shows them.
                    SetThisTextFontEntity();
                    epal.ExamPagePrintWord(WordSavePath, Tfec);
                    // The bar is forced to the maximum once the export returns, however far the
                    // timed steps got.
                    sunProgressBar1.Value = sunProgressBar1.MaxValue;
                    if (thspb.ThreadState == ThreadState.Running)
                        thspb.Abort();
                    this.Enabled = true;
                    plpg.Visible = false;

                }
                thword.Abort();
            }
        }
        private void pb()
        {
            // Steps by 1 up to MaxValue (100). The thread joining itself with a timeout acts as a
            // 120 ms pause, so a full run takes about 12 seconds.
            sunProgressBar1.Step = 1;
            for (int i = 0; i < sunProgressBar1.MaxValue; i++)
            {
                sunProgressBar1.PerformStep();
                thspb.Join(120);
            }
            thspb.Abort();
        }
        private void txtAddQ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (TxtValidate(e.KeyChar) == false)
            {
                e.Handled = true;
            }
            else e.Handled = false;
        }
        public static bool TxtValidate(char ch)  //文本框输入限制
        {
            // Accepts only '0' to '9' (codes 48 to 57) and backspace (8). For example, '7' (55)
            // passes and '.' is rejected, so marks are whole numbers.
            if (!((ch >= 48 && ch <= 57) || ch == 8))
            {
                return (false);
            }
            return (true);
        }

        private void ckAddQ_CheckedChanged(object sender, System.EventArgs e)
        {
            this.gbAdd.Enabled = this.ckAddQ.Checked;
        }

        private void ckPrintWord_CheckedChanged(object sender, System.EventArgs e)
        {
            this.gbPrintWord.Enabled = this.ckPrintWord.Checked;
        }

        private void txtNodeText_MouseEnter(object sender, System.EventArgs e)
        {
            // Text over 20 characters enlarges the box by 50×200 and its group by 230, so long
            // lines can be read.
            if (txtNodeText.Text.Trim().Length > 20)
            {
                txtNodeText.Width=txtNodeText.Width+50;
                txtNodeText.Height = txtNodeText.Height + 200;
                this.gbPrintWord.Height = this.gbPrintWord.Height + 230;
                this.txtNodeText.BorderStyle = BorderStyle.FixedSingle;
                gbPrintWord.BringToFront();
            }
            
        }

        private void txtNodeText_MouseLeave(object sender, System.EventArgs e)
        {
            // The designer height is 20, so only a box enlarged by MouseEnter passes this check
            // and shrinks back by the same amounts.
            if (txtNodeText.Height > 24)
            {
                txtNodeText.Width = txtNodeText.Width - 50;
                txtNodeText.Height = txtNodeText.Height - 200;
                this.gbPrintWord.Height = this.gbPrintWord.Height - 230;
                this.txtNodeText.BorderStyle = BorderStyle.Fixed3D;
            }
            
        }

        private void SequenceEntityCollections()
        {

        }
	}
	#endregion
}
