/*
 * Runs a dialog where the user picks an exam-paper template, generates a chosen number of papers
 * from it on a background thread, then views, deletes or saves them. The constructors load every
 * template row into DsModeEntity, the Load handler fills the combo from it, and each template
 * change runs RushModeInfo, which fills epEntity, examPageEntity and the list with that template's
 * stored papers. E starts a thread that runs CreatePage, which hands each piece of UI work back to
 * the UI thread with Invoke and, once, calls Constitutes to replace examPageEntity with the new
 * papers. T numbers every paper's questions by type through the five Select helpers, stores each
 * paper, and reloads the template. Buttons, double-click and the KeyUp shortcuts all route into
 * the same E, R, T, Y and U methods.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;
using Sun.WebExam.BusinessLogic.ExamPageAdmLogic;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using System.Threading; 

namespace Sun.WebExam.ExamPointShow.ExamAdmin
{
	/// <summary>
    /// 组成
	/// </summary>
	public class ConstitutesExamPagePoint : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbModeInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar pbStart;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbInfoE;
        private System.Windows.Forms.ComboBox cbMode;
        /// <summary>
        /// Template shown right now, replaced wholesale by RushModeInfo; E reads its PageParams,
        /// Constitutes its ModeID and Y its QuestionGroupID, so those only see a real template
        /// after one has been chosen.
        /// </summary>
        private ExamPageModeEntity epEntity;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtPageCount;
        private System.Windows.Forms.ListView lvPage;
        private System.Windows.Forms.ColumnHeader clPageID;
        private System.Windows.Forms.Button btnSelPage;
        private System.Windows.Forms.Button btnDelPage;
        private System.Windows.Forms.Label lbPageInfo;
        /// <summary>
        /// Template access object built from LocalDb.strConn in both constructors; RushModeInfo
        /// reads template detail and difficulty codes through it.
        /// </summary>
        private IExamPageModeLogic epLogic;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.PictureBox picHelp;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// When non-blank, the Load handler offers only this one template and selects it; when
        /// blank, every template row is listed.
        /// </summary>
        private string ModeName = "";
        /// <summary>
        /// 组卷画面数据集
        /// </summary>
        private DataSet DsModeEntity = null;
        /// <summary>
        /// 试卷固化实体数组
        /// </summary>
        public ExamPageFountainEntity[] examPageEntity = null;
        /// <summary>
        /// Paper store used by DeleteThisExamPageEntity to remove a paper and by T to add one.
        /// </summary>
        public ExamPageAccessLogic examPageLogic = null;
        /// <summary>
        /// 线程
        /// </summary>
        private Thread Pressthread = null;
        private System.Windows.Forms.Panel panel2;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);
		/// <summary>
		/// 构造方法
		/// </summary>
		public ConstitutesExamPagePoint(string modename)
		{
            // Stored before the form loads because ConstitutesExamPage_Load decides from it what
            // the combo offers.
            this.ModeName = modename;

            // Starts as an empty entity so fields read before a template is chosen are not on a
            // null reference.
            this.epEntity = new ExamPageModeEntity();
			this.InitializeComponent();
            this.epLogic = new ExamPageModeAccessLogic(LocalDb.strConn);

            // Templates are read once per form instance; RushModeInfo looks names up in this
            // snapshot, so templates created after opening do not appear until the form is
            // reopened.
            this.DsModeEntity = this.epLogic.ExamPageModeSelect();
            // Takes its connection string from the static ExamPageModeAccessLogic.ConnectionString
            // rather than from LocalDb.strConn.
            this.examPageLogic = new ExamPageAccessLogic(ExamPageModeAccessLogic.ConnectionString);
		}

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose(bool disposing)
		{
			// Only on an explicit Dispose are the designer components released; base.Dispose runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> Required method for Designer support - do not modify 
		/// the contents of this method with the code editor. </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConstitutesExamPagePoint));
            this.label1 = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.pbStart = new System.Windows.Forms.ProgressBar();
            this.btnStart = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPageCount = new System.Windows.Forms.TextBox();
            this.lbModeInfo = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbInfoE = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvPage = new System.Windows.Forms.ListView();
            this.clPageID = new System.Windows.Forms.ColumnHeader();
            this.btnSelPage = new System.Windows.Forms.Button();
            this.btnDelPage = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lbPageInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(20, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "请选择模板：";
            // 
            // cbMode
            // 
            this.cbMode.BackColor = System.Drawing.Color.White;
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbMode.ForeColor = System.Drawing.Color.Black;
            this.cbMode.Location = new System.Drawing.Point(100, 60);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(148, 21);
            this.cbMode.TabIndex = 4;
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // pbStart
            // 
            this.pbStart.Location = new System.Drawing.Point(16, 400);
            this.pbStart.Name = "pbStart";
            this.pbStart.Size = new System.Drawing.Size(320, 24);
            this.pbStart.TabIndex = 6;
            // 
            // btnStart
            // 
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
            this.btnStart.Location = new System.Drawing.Point(12, 440);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(88, 32);
            this.btnStart.TabIndex = 7;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCancel.Image = ((System.Drawing.Image)(resources.GetObject("btCancel.Image")));
            this.btCancel.Location = new System.Drawing.Point(108, 440);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 32);
            this.btCancel.TabIndex = 8;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 288);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 16);
            this.label5.TabIndex = 14;
            this.label5.Text = "试卷份数：";
            // 
            // txtPageCount
            // 
            this.txtPageCount.Location = new System.Drawing.Point(92, 284);
            this.txtPageCount.MaxLength = 5;
            this.txtPageCount.Name = "txtPageCount";
            this.txtPageCount.TabIndex = 15;
            this.txtPageCount.Text = "0";
            this.txtPageCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // lbModeInfo
            // 
            this.lbModeInfo.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbModeInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbModeInfo.Location = new System.Drawing.Point(8, 16);
            this.lbModeInfo.Name = "lbModeInfo";
            this.lbModeInfo.Size = new System.Drawing.Size(312, 160);
            this.lbModeInfo.TabIndex = 16;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbInfoE);
            this.groupBox1.Location = new System.Drawing.Point(12, 320);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 68);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "提示信息：";
            // 
            // lbInfoE
            // 
            this.lbInfoE.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbInfoE.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbInfoE.Location = new System.Drawing.Point(8, 20);
            this.lbInfoE.Name = "lbInfoE";
            this.lbInfoE.Size = new System.Drawing.Size(312, 39);
            this.lbInfoE.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbModeInfo);
            this.groupBox2.Location = new System.Drawing.Point(12, 92);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(328, 180);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "模板信息：";
            // 
            // lvPage
            // 
            this.lvPage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clPageID});
            this.lvPage.FullRowSelect = true;
            this.lvPage.GridLines = true;
            this.lvPage.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvPage.Location = new System.Drawing.Point(352, 92);
            this.lvPage.Name = "lvPage";
            this.lvPage.Size = new System.Drawing.Size(232, 328);
            this.lvPage.TabIndex = 19;
            this.lvPage.View = System.Windows.Forms.View.Details;
            this.lvPage.DoubleClick += new System.EventHandler(this.lvPage_DoubleClick);
            this.lvPage.SelectedIndexChanged += new System.EventHandler(this.lvPage_SelectedIndexChanged);
            // 
            // clPageID
            // 
            this.clPageID.Text = "试卷编号";
            this.clPageID.Width = 223;
            // 
            // btnSelPage
            // 
            this.btnSelPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelPage.Image = ((System.Drawing.Image)(resources.GetObject("btnSelPage.Image")));
            this.btnSelPage.Location = new System.Drawing.Point(392, 440);
            this.btnSelPage.Name = "btnSelPage";
            this.btnSelPage.Size = new System.Drawing.Size(92, 32);
            this.btnSelPage.TabIndex = 20;
            this.btnSelPage.Click += new System.EventHandler(this.btnSelPage_Click);
            // 
            // btnDelPage
            // 
            this.btnDelPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelPage.Image = ((System.Drawing.Image)(resources.GetObject("btnDelPage.Image")));
            this.btnDelPage.Location = new System.Drawing.Point(496, 440);
            this.btnDelPage.Name = "btnDelPage";
            this.btnDelPage.Size = new System.Drawing.Size(92, 32);
            this.btnDelPage.TabIndex = 21;
            this.btnDelPage.Click += new System.EventHandler(this.btnDelPage_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(192, 440);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(188, 32);
            this.btnSave.TabIndex = 22;
            this.btnSave.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbPageInfo
            // 
            this.lbPageInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPageInfo.Location = new System.Drawing.Point(352, 60);
            this.lbPageInfo.Name = "lbPageInfo";
            this.lbPageInfo.Size = new System.Drawing.Size(228, 20);
            this.lbPageInfo.TabIndex = 23;
            this.lbPageInfo.Text = "现有的试卷：";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(-4, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(620, 44);
            this.panel1.TabIndex = 24;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.picHelp);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(620, 44);
            this.panel2.TabIndex = 50;
            // 
            // picHelp
            // 
            this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picHelp.BackColor = System.Drawing.Color.Transparent;
            this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(516, 4);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(32, 32);
            this.picHelp.TabIndex = 10;
            this.picHelp.TabStop = false;
            this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(556, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 16);
            this.label9.TabIndex = 13;
            this.label9.Text = "帮助";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(256, 50);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.Control;
            // 
            // ConstitutesExamPagePoint
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(594, 484);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbPageInfo);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelPage);
            this.Controls.Add(this.btnSelPage);
            this.Controls.Add(this.lvPage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtPageCount);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.pbStart);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ConstitutesExamPagePoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " 自动组卷";
            this.Load += new System.EventHandler(this.ConstitutesExamPage_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ConstitutesExamPagePoint_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region 控件事件

        // 画面加载时
        private void ConstitutesExamPage_Load(object sender, System.EventArgs e)
        {
            //初始化各按钮
            this.btnDelPage.Enabled = false;
            // View, delete and save stay off until a list selection or a generation run turns them
            // on.
            this.btnSelPage.Enabled = false;
            this.btnSave.Enabled = false;

            // Shows the label captions with empty values until a template has been chosen.
            string strMSG = "\n模板编号：\n" + "模板名称：\n" + "模板来源题库名称：\n" + "包含试卷数量： \n" + "模板分数： \n" +
                "模板包含知识点范围：\n" + "模板包含难易度范围：\n";

            this.lbModeInfo.Text = strMSG;


            #region 初始载入模板名称

            // With no preset name, every row's MBMC goes into the combo and nothing is selected,
            // so no template detail loads until the user picks one.
            if (this.ModeName.Trim() == "")
            {
                for (int i = 0; i < this.DsModeEntity.Tables[0].Rows.Count; i++)
                {
                    this.cbMode.Items.Add(this.DsModeEntity.Tables[0].Rows[i]["MBMC"]);
                }
            }
            else
            {
                this.cbMode.Items.Add(this.ModeName.Trim());
                // Setting SelectedIndex to 0 also raises SelectedIndexChanged, whose handler calls
                // RushModeInfo.
                this.cbMode.SelectedIndex = 0;
                this.RushModeInfo();
            }


            #endregion
        }

        #endregion

        /// <summary>
        /// Same setup as the other constructor but leaves ModeName blank, so the Load handler lists
        /// every template.
        /// </summary>
        public ConstitutesExamPagePoint()
        {
            this.epEntity = new ExamPageModeEntity();
            this.InitializeComponent();
            this.epLogic = new ExamPageModeAccessLogic(LocalDb.strConn);

            this.DsModeEntity = this.epLogic.ExamPageModeSelect();
            this.examPageLogic = new ExamPageAccessLogic(ExamPageModeAccessLogic.ConnectionString);
        }

        #region 组成的换页事件

        // 选择模板换页
        private void cbMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.RushModeInfo();
        }

        // 页面换部分信息
        private void RushModeInfo()
        {
            #region 显示模板数据

            // Finds the row whose MBMC equals the combo text, doubling single quotes so the filter
            // stays well formed (a name a'b becomes MBMC='a''b'), and takes MBID from the first
            // match; a name with no matching row makes the [0] index throw.
            string strModeId = this.DsModeEntity.Tables[0].Select("MBMC='" + this.cbMode.Text.Trim().Replace("'", "''") + "'")[0]["MBID"].ToString().Trim();

            // Loads the table that maps the template's QuestionGroupID (column DM) to the name
            // shown (column MC); that lookup below also throws if no row matches.
            DataSet dsQgType = Sun.WebExam.BusinessLogic.QuestionGroupAdmin.QuestionGroupAdminAccess.QuestionGroupCheckd(ExamPageModeAccessLogic.ConnectionString);

            this.epEntity = this.epLogic.GetExamPageMode(strModeId);

            // The difficulty range arrives as comma-separated codes; codes 0, 1 and 2 each become
            // a word and any other code is skipped, so "0,2" yields " 容易  较难 ".
            string strGrades = this.epLogic.GetModeStraitGrade(strModeId);
            string[] strSg = strGrades.Split(',');
            string strInfoMCE = "";

            //解析显示数据
            for (int i = 0; i < strSg.Length; i++)
            {
                if (strSg[i].Trim() == "0")
                {
                    strInfoMCE += " 容易 ";
                }
                else if (strSg[i].Trim() == "1")
                {
                    strInfoMCE += " 中等 ";
                }
                else if (strSg[i].Trim() == "2")
                {
                    strInfoMCE += " 较难 ";
                }
            }
            string strInfo = "\n模板编号：" + this.epEntity.ModeID.Trim() + "\n模板名称：" + this.epEntity.ModeName.Trim()
                + "\n模板来源题库名称：" + dsQgType.Tables[0].Select("DM='" + this.epEntity.QuestionGroupID.Trim() + "'")[0]["MC"].ToString()
                + "\n包含试卷数量：" + this.epEntity.PageList.Count + "份 \n模板分数：" + this.epEntity.PageMark.Trim() + "分 \n模板包含知识点范围："
                + this.epEntity.ModeKens.Trim() + "\n模板包含难易度范围：" + strInfoMCE;

            #endregion

            #region 显示现有试卷数量

            // Rebuilds examPageEntity from the template's stored papers in the same order as the
            // list rows, which lets Y and U map a list row back to its entity by ExamPageID.
            this.examPageEntity = new ExamPageFountainEntity[this.epEntity.PageList.Count];
            this.lvPage.Items.Clear();

            for (int i = 0; i < this.epEntity.PageList.Count; i++)
            {
                System.Windows.Forms.ListViewItem itemK = new System.Windows.Forms.ListViewItem();
                // SubItems[0] is the item's own text, so the only column shows the paper ID.
                itemK.SubItems[0].Text = this.epEntity.PageList[i].ExamPageID;
                this.examPageEntity[i] = this.epEntity.PageList[i];

                this.lvPage.Items.Add(itemK);
            }
            #endregion

            #region 现实收到挺信息

            this.lbModeInfo.Text = strInfo;

            #endregion

            // Restores the header that E changes to the freshly generated caption.
            this.lbPageInfo.Text = "现有的试卷";
        }

        #endregion

        #region 控件的事件代理

        // 取消按钮点击事件
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            this.R();
        }
        /// <summary>
        /// Stops a running generation thread before disposing the form; both the cancel button and
        /// the Escape shortcut come through here.
        /// </summary>
        public void R()
        {
            if (this.Pressthread != null && this.Pressthread.IsAlive) { this.Pressthread.Abort(); }
            this.Dispose();
        }

        #region 数据验证

        /// <summary>
        /// 输入验证
        /// </summary>
        /// <param name="ch">输入字符</param>
        /// <returns>验证结果</returns>
        public static bool TxtValidate(char ch)
        {
            // Accepts only the ASCII digits 0 to 9 and backspace; every other character is
            // rejected.
            if ((ch >= '0') & (ch <= '9'))
            {
                
                return true;       //判断按下的键是0~9则接受 
            }
            else if (ch == 0x8)
            {
                return true;       //判断按下的键是backspace则接受
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 输入数据时,输入0-9且允许删除键
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key handled discards it, so typed input into txtPageCount can only be
            // digits, and with MaxLength 5 the largest value is 99999.
            if (!TxtValidate(e.KeyChar))
                e.Handled = true;
            else
                e.Handled = false;
 
        }


        #endregion

        // 开始组成按钮点击事件
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // Any exception from E is discarded here.
            try { this.E(); }
            catch { }
        }

        public void E()
        {
            #region 异常捕获

            // Checks run in order: a template is chosen, the count parses and is above zero, and
            // the template has parameters; a blank, non-numeric or zero count does nothing and
            // shows no message.
            if (this.cbMode.Text.Trim() != "")
            {
                int iPageCount;
                if (int.TryParse(this.txtPageCount.Text.Trim(), out iPageCount) && iPageCount > 0)
                {
                    if (this.epEntity.PageParams.Count != 0)
                    {
                        // The thread itself touches no controls directly; CreatePage sends each UI
                        // step back to the UI thread through Invoke.
                        this.Pressthread = new Thread(new ThreadStart(this.pbStartThread));
                        this.Pressthread.Start();
                        this.lbPageInfo.Text = "刚组成的试卷：";
                        // Save is enabled as soon as generation starts, not when it finishes.
                        this.btnSave.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("本模板没有任何参数！不能生成试卷.");
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("您没有选择模板！不能生成试卷.");
            }

            #endregion
        }

        #region 试卷生成过渡部分方法

        /// <summary>
        /// 组成试卷方法
        /// </summary>
        public void Constitutes()
        {
            // Runs on the UI thread because CreatePage calls it from inside Invoke, so clearing
            // the list here is allowed.
            this.lvPage.Items.Clear();
            ConstitutesExamPageAccessLogic cepLogic = new ConstitutesExamPageAccessLogic(ExamPageModeAccessLogic.ConnectionString,this.epEntity.ModeID.Trim());
            // Gives the generation logic a reference to this form.
            cepLogic.cepShow = this;
            // Generates as many papers as the text box asks for; E has already checked that the
            // text parses and is above zero.
            ExamPageModeListEntityCollections examModeEntity = cepLogic.ConstitutesExamPage(int.Parse(this.txtPageCount.Text));
            
            // The array now holds only the new papers, so a later save stores these and not the
            // template's existing papers.
            this.examPageEntity = new ExamPageFountainEntity[examModeEntity.Count];

            for (int i = 0; i < examModeEntity.Count; i++)
            {
                this.examPageEntity[i] = examModeEntity[i];
                ListViewItem itemK = new ListViewItem();
                itemK.SubItems[0].Text = this.examPageEntity[i].ExamPageID.Trim();
                this.lvPage.Items.Add(itemK);
            }
        }

        // 挑出，单选
        public static ExamPageFountainQuestionEntity[] SelectSingle(ref ExamPageFountainEntity examPageEntity)
        {
            #region 统计各类题型数量

            // iSigID counts questions that already carry a non-blank PageQuestionID, and new
            // numbers continue after it: with 3 already numbered and two type "1" questions, those
            // two get "4" and "5".
            int iSingle = 0;
            int iSigID = 0;

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                if (examPageEntity.Questions[i].QuestionType.Trim() == "1")
                {
                    iSingle += 1;
                }

                if (examPageEntity.Questions[i].PageQuestionID.Trim() != "")
                {
                    iSigID += 1;
                }
            }

            #endregion

            ExamPageFountainQuestionEntity[] singleQuestion = new ExamPageFountainQuestionEntity[iSingle];

            #region 分配新编号：PageQuestionID

            //每个单选项的ID号从(iSigID + i + 1)开始

            int Index = -1;
            // Each slot rescans from the start but takes the first type "1" question past Index,
            // so questions are taken once each, in list order.
            for (int n = 0; n < singleQuestion.Length; n++)
            {
                for (int i = 0; i < examPageEntity.Questions.Count; i++)
                {
                    if (examPageEntity.Questions[i].QuestionType.Trim() == "1")
                    {
                        if (i > Index)
                        {
                            singleQuestion[n] = new ExamPageFountainQuestionEntity();
                            singleQuestion[n].GroupQuestionID = examPageEntity.Questions[i].GroupQuestionID.Trim();
                            singleQuestion[n].PageQuestionID = (iSigID + n + 1).ToString();

                            // Writing the number back into the paper's own question is what T
                            // relies on; T ignores the returned array.
                            examPageEntity.Questions[i].PageQuestionID = singleQuestion[n].PageQuestionID.Trim();

                            singleQuestion[n].QuestionKen = examPageEntity.Questions[i].QuestionKen.Trim();
                            singleQuestion[n].QuestionMark = examPageEntity.Questions[i].QuestionMark.Trim();
                            singleQuestion[n].QuestionMS = examPageEntity.Questions[i].QuestionMS.Trim();
                            singleQuestion[n].QuestionStraitGrade = examPageEntity.Questions[i].QuestionStraitGrade.Trim();
                            singleQuestion[n].QuestionType = examPageEntity.Questions[i].QuestionType.Trim();
                            singleQuestion[n].QuestionXX1 = examPageEntity.Questions[i].QuestionXX1.Trim();
                            singleQuestion[n].QuestionXX2 = examPageEntity.Questions[i].QuestionXX2.Trim();
                            singleQuestion[n].QuestionXX3 = examPageEntity.Questions[i].QuestionXX3.Trim();
                            singleQuestion[n].QuestionXX4 = examPageEntity.Questions[i].QuestionXX4.Trim();
                            singleQuestion[n].QuestionImagePath = examPageEntity.Questions[i].QuestionImagePath;

                            Index = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            return singleQuestion;
        }

        // 多选
        public static ExamPageFountainQuestionEntity[] SelectMany(ref ExamPageFountainEntity examPageEntity)
        {
            #region 统计各类题型数量

            // Same scheme for type "2"; T runs SelectSingle first, so iSigID already includes the
            // single-choice numbers, e.g. 2 single and 3 multiple questions with none numbered
            // before give the multiple ones "3", "4" and "5".
            int iMany = 0;
            int iSigID = 0;
            int Index = -1;

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                if (examPageEntity.Questions[i].QuestionType.Trim() == "2")
                {
                    iMany += 1;
                }
                if (examPageEntity.Questions[i].PageQuestionID.Trim() != "")
                {
                    iSigID += 1;
                }
            }

            #endregion


            ExamPageFountainQuestionEntity[] manyQuestion = new ExamPageFountainQuestionEntity[iMany];

            #region 分配新编号

            for (int n = 0; n < manyQuestion.Length; n++)
            {
                for (int i = 0; i < examPageEntity.Questions.Count; i++)
                {
                    if (examPageEntity.Questions[i].QuestionType.Trim() == "2")
                    {
                        if (i > Index)
                        {
                            manyQuestion[n] = new ExamPageFountainQuestionEntity();
                            manyQuestion[n].GroupQuestionID = examPageEntity.Questions[i].GroupQuestionID.Trim();
                            manyQuestion[n].PageQuestionID = (iSigID + n + 1).ToString();

                            examPageEntity.Questions[i].PageQuestionID = manyQuestion[n].PageQuestionID.Trim();
                            manyQuestion[n].QuestionKen = examPageEntity.Questions[i].QuestionKen.Trim();


                            manyQuestion[n].QuestionMark = examPageEntity.Questions[i].QuestionMark.Trim();
                            manyQuestion[n].QuestionMS = examPageEntity.Questions[i].QuestionMS.Trim();
                            manyQuestion[n].QuestionStraitGrade = examPageEntity.Questions[i].QuestionStraitGrade.Trim();
                            manyQuestion[n].QuestionType = examPageEntity.Questions[i].QuestionType.Trim();
                            manyQuestion[n].QuestionXX1 = examPageEntity.Questions[i].QuestionXX1.Trim();
                            manyQuestion[n].QuestionXX2 = examPageEntity.Questions[i].QuestionXX2.Trim();
                            manyQuestion[n].QuestionXX3 = examPageEntity.Questions[i].QuestionXX3.Trim();
                            manyQuestion[n].QuestionXX4 = examPageEntity.Questions[i].QuestionXX4.Trim();
                            manyQuestion[n].QuestionImagePath = examPageEntity.Questions[i].QuestionImagePath;

                            Index = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            return manyQuestion;
        }

        // 填空
        public static ExamPageFountainQuestionEntity[] SelectJudge(ref ExamPageFountainEntity examPageEntity)
        {

            #region 统计各类题型数量

            // Same scheme for type "3"; unlike the choice types, the four XX option fields are not
            // copied.
            int iJudge = 0;
            int iSigID = 0;
            int Index = -1;

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                if (examPageEntity.Questions[i].QuestionType.Trim() == "3")
                {
                    iJudge += 1;
                }
                if (examPageEntity.Questions[i].PageQuestionID.Trim() != "")
                {
                    iSigID += 1;
                }
            }

            #endregion


            ExamPageFountainQuestionEntity[] judgeQuestion = new ExamPageFountainQuestionEntity[iJudge];

            #region 分配新编号

            for (int n = 0; n < judgeQuestion.Length; n++)
            {
                for (int i = 0; i < examPageEntity.Questions.Count; i++)
                {
                    if (examPageEntity.Questions[i].QuestionType.Trim() == "3")
                    {
                        if (i > Index)
                        {
                            judgeQuestion[n] = new ExamPageFountainQuestionEntity();
                            judgeQuestion[n].GroupQuestionID = examPageEntity.Questions[i].GroupQuestionID.Trim();
                            judgeQuestion[n].PageQuestionID = (iSigID + n + 1).ToString();

                            examPageEntity.Questions[i].PageQuestionID = judgeQuestion[n].PageQuestionID.Trim();
                            judgeQuestion[n].QuestionKen = examPageEntity.Questions[i].QuestionKen.Trim();


                            judgeQuestion[n].QuestionMark = examPageEntity.Questions[i].QuestionMark.Trim();
                            judgeQuestion[n].QuestionMS = examPageEntity.Questions[i].QuestionMS.Trim();
                            judgeQuestion[n].QuestionStraitGrade = examPageEntity.Questions[i].QuestionStraitGrade.Trim();
                            judgeQuestion[n].QuestionType = examPageEntity.Questions[i].QuestionType.Trim();
                            judgeQuestion[n].QuestionImagePath = examPageEntity.Questions[i].QuestionImagePath;

                            Index = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            return judgeQuestion;
        }

        // 问答
        public static ExamPageFountainQuestionEntity[] SelectCalking(ref ExamPageFountainEntity examPageEntity)
        {

            #region 统计各类题型数量

            // Same scheme for type "4", again without the XX option fields.
            int iCalking = 0;
            int iSigID = 0;
            int Index = -1;

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                if (examPageEntity.Questions[i].QuestionType.Trim() == "4")
                {
                    iCalking += 1;
                }
                if (examPageEntity.Questions[i].PageQuestionID.Trim() != "")
                {
                    iSigID += 1;
                }
            }

            #endregion


            ExamPageFountainQuestionEntity[] calkingQuestion = new ExamPageFountainQuestionEntity[iCalking];

            #region 分配新编号

            for (int n = 0; n < calkingQuestion.Length; n++)
            {
                for (int i = 0; i < examPageEntity.Questions.Count; i++)
                {
                    if (examPageEntity.Questions[i].QuestionType.Trim() == "4")
                    {
                        if (i > Index)
                        {
                            calkingQuestion[n] = new ExamPageFountainQuestionEntity();
                            calkingQuestion[n].GroupQuestionID = examPageEntity.Questions[i].GroupQuestionID.Trim();
                            calkingQuestion[n].PageQuestionID = (iSigID + n + 1).ToString();

                            examPageEntity.Questions[i].PageQuestionID = calkingQuestion[n].PageQuestionID.Trim();
                            calkingQuestion[n].QuestionKen = examPageEntity.Questions[i].QuestionKen.Trim();

                            calkingQuestion[n].QuestionMark = examPageEntity.Questions[i].QuestionMark.Trim();
                            calkingQuestion[n].QuestionMS = examPageEntity.Questions[i].QuestionMS.Trim();
                            calkingQuestion[n].QuestionStraitGrade = examPageEntity.Questions[i].QuestionStraitGrade.Trim();
                            calkingQuestion[n].QuestionType = examPageEntity.Questions[i].QuestionType.Trim();
                            calkingQuestion[n].QuestionImagePath = examPageEntity.Questions[i].QuestionImagePath;

                            Index = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            return calkingQuestion;
        }

        // 操作
        public static ExamPageFountainQuestionEntity[] SelectManipulation(ref ExamPageFountainEntity examPageEntity)
        {

            #region 统计各类题型数量

            // Same scheme for type "5"; here Pr is copied instead of QuestionImagePath.
            int iManipulation = 0;
            int iSigID = 0;
            int Index = -1;

            for (int i = 0; i < examPageEntity.Questions.Count; i++)
            {
                if (examPageEntity.Questions[i].QuestionType.Trim() == "5")
                {
                    iManipulation += 1;
                }
                if (examPageEntity.Questions[i].PageQuestionID.Trim() != "")
                {
                    iSigID += 1;
                }
            }

            #endregion


            ExamPageFountainQuestionEntity[] manipulationQuestion = new ExamPageFountainQuestionEntity[iManipulation];

            #region 分配新编号

            for (int n = 0; n < manipulationQuestion.Length; n++)
            {
                for (int i = 0; i < examPageEntity.Questions.Count; i++)
                {
                    if (examPageEntity.Questions[i].QuestionType.Trim() == "5")
                    {
                        if (i > Index)
                        {
                            manipulationQuestion[n] = new ExamPageFountainQuestionEntity();
                            manipulationQuestion[n].GroupQuestionID = examPageEntity.Questions[i].GroupQuestionID.Trim();
                            manipulationQuestion[n].PageQuestionID = (iSigID + n + 1).ToString();

                            examPageEntity.Questions[i].PageQuestionID = manipulationQuestion[n].PageQuestionID.Trim();
                            manipulationQuestion[n].QuestionKen = examPageEntity.Questions[i].QuestionKen.Trim();

                            manipulationQuestion[n].QuestionMark = examPageEntity.Questions[i].QuestionMark.Trim();
                            manipulationQuestion[n].QuestionMS = examPageEntity.Questions[i].QuestionMS.Trim();
                            manipulationQuestion[n].QuestionStraitGrade = examPageEntity.Questions[i].QuestionStraitGrade.Trim();
                            manipulationQuestion[n].QuestionType = examPageEntity.Questions[i].QuestionType.Trim();
                            manipulationQuestion[n].Pr = examPageEntity.Questions[i].Pr;

                            Index = i;
                            break;
                        }
                    }
                }
            }

            #endregion

            return manipulationQuestion;
        }

        // 验证
        private bool validatePageID(DataSet ds, int Rdint)
        {
            bool flog = false;
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                if (ds.Tables[i].TableName.Trim() == Rdint.ToString().Trim())
                {
                    flog = true;
                }
            }

            return flog;
        }
        #endregion

        // 线程调用方法
        public void pbStartThread()
        {
            // Runs on the background thread; an exception raised while the form is closing or
            // already disposed ends the work quietly, while any other exception is rethrown.
            try
            {
                this.CreatePage();
            }
            catch (Exception)
            {
                // Closing the form while papers are being built ends the work here.
                if (!this.IsDisposed && !this.Disposing) throw;
            }
            this.Pressthread.Abort();
        }
       
        // 产生试卷动作
        private void CreatePage()
        {
            // Set inside the first Invoke; Invoke waits until the delegate has run on the UI
            // thread, so the loop below sees the final value.
            int iCk = 0;
            this.Invoke((MethodInvoker)delegate
            {
            this.pbStart.Value = 0;
            this.lbInfoE.Text = "正在生成试卷，请等待...";

            #region 进度条步长计算

            int iPageCount = int.Parse(this.txtPageCount.Text.Trim());

            // The step works out to 100 divided by the count squared: 5 papers give 100/25 = 4, so
            // step 4 and 25 ticks; 3 papers give 11.1, rounded to 11, so 9 ticks; 1 paper gives
            // 100, so step 100 and one tick.
            double iCCC = 100.0 / iPageCount;
            double iPPP = 1.0 / iPageCount;
            double iMyStep = (iPPP * iCCC);

            // Steps under 1 (more than 10 papers) are raised to 1 so the tick count below is never
            // a division by zero; 20 papers then give 100 ticks.
            if (iMyStep > 0 && iMyStep < 1)
            {
                this.pbStart.Step = 1;
            }
            else
            {
                this.pbStart.Step = Convert.ToInt32(iMyStep);
            }


            // The list stays disabled while the run is in progress so it cannot be clicked
            // mid-run.
            this.lvPage.Enabled = false;
            iCk = 100 / this.pbStart.Step;
            });

            // Only the first tick generates papers; the remaining ticks just advance the bar, each
            // paced by the pause below.
            for (int i = 0; i < iCk; i++)
            {
                this.Invoke((MethodInvoker)delegate
                {
                if (i == 0)
                {
                    // Shows a little progress before Constitutes, which blocks the UI thread while
                    // it runs.
                    this.pbStart.Value = 1;
                    this.Constitutes();
                }

                this.pbStart.PerformStep();
                });

                // Pressthread is the current thread, so a timed Join on it simply waits out the
                // 100 ms.
                this.Pressthread.Join(100);

            }

            this.Invoke((MethodInvoker)delegate
            {
            this.lvPage.Enabled = true;
            this.lbInfoE.Text = "试卷生成完毕";
            this.pbStart.Value = 0;
            });


            #endregion

        }

        // 试卷选择动作
        private void lvPage_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            #region 操作元素控制


            // The buttons are only turned on here; clearing the selection leaves them as they are.
            if (this.lvPage.SelectedItems.Count != 0)
            {
                this.btnSelPage.Enabled = true;
                this.btnDelPage.Enabled = true;
            }

            #endregion
        }

        // 试卷查看动作
        private void btnSelPage_Click(object sender, System.EventArgs e)
        {
            this.Y();
        }
        public void Y()
        {
            #region 异常捕获

            ExamPageFountainEntity epfEntity = null;

            if (this.lvPage.SelectedItems.Count != 0)
            {
                #region 选择了列表试卷进行查看

                // Only the first selected row is viewed; if several entities share its ID, the
                // last one wins.
                string strSeledString = this.lvPage.SelectedItems[0].Text;

                for (int i = 0; i < this.examPageEntity.Length; i++)
                {
                    if (this.examPageEntity[i].ExamPageID.Trim() == strSeledString.Trim())
                    {
                        epfEntity = this.examPageEntity[i];
                    }
                }

                // If no entity has the selected ID, epfEntity is still null and this loop throws.
                for (int i = 0; i < epfEntity.Questions.Count; i++)
                {
                    // Blanks every question number on the shared entity, so the numbering in T
                    // starts from 1 again for this paper.
                    epfEntity.Questions[i].PageQuestionID = "";
                }

                // Opens the editor without waiting, passing the same entity object that
                // examPageEntity holds, so edits are seen by a later save.
                EditExamPage editEP = new EditExamPage(this.epEntity.QuestionGroupID.Trim(), epfEntity);
                editEP.Show();
                #endregion
            }

            #endregion
        }

        // 试卷删除动作
        private void btnDelPage_Click(object sender, System.EventArgs e)
        {
            try { this.U(); }
            catch { }
        }
        public void U()
        {
            #region 异常判断

            if (this.lvPage.SelectedItems.Count != 0)
            {
                // The count is taken first because each removal shrinks SelectedItems; every pass
                // handles SelectedItems[0], so the next selected row moves into position 0.
                int iSelT = this.lvPage.SelectedItems.Count;

                for (int i = 0; i < iSelT; i++)
                {
                    for (int n = 0; n < this.examPageEntity.Length; n++)
                    {
                        if (this.examPageEntity[n].ExamPageID.Trim() == this.lvPage.SelectedItems[0].Text.Trim())
                        {
                            // Removes the paper from storage and from examPageEntity; the matching
                            // list row is removed just after.
                            this.DeleteThisExamPageEntity(examPageEntity[n]);
                        }
                    }

                    this.lvPage.Items.Remove(this.lvPage.SelectedItems[0]);
                }
            }

            #endregion
        }

        // 删除选定的试卷
        private void DeleteThisExamPageEntity(ExamPageFountainEntity eppp)
        {
            // The new array is one shorter, so exactly one entity is expected to match eppp.
            ExamPageFountainEntity[] newExamPageEntity = new ExamPageFountainEntity[this.examPageEntity.Length - 1];

            #region 删除

            // n falls back by one at the match so later entries close the gap: deleting B from A,
            // B, C keeps A at 0, deletes B and resets n to 0, then C lands at 1, giving A, C.
            for (int i = 0, n = 0; i < this.examPageEntity.Length; i++, n++)
            {
                if (this.examPageEntity[i].ExamPageID.Trim() == eppp.ExamPageID.Trim())
                {
                    //删除该试卷，重设对象个数
                    this.examPageLogic.ExamPageDelect(this.examPageEntity[i].ExamPageID);
                    n -= 1;
                }
                else
                {
                    newExamPageEntity[n] = new ExamPageFountainEntity();
                    newExamPageEntity[n] = this.examPageEntity[i];
                }
            }

            #endregion

            // Replaces the field with a fresh array holding the survivors in their original order.
            this.examPageEntity = new ExamPageFountainEntity[newExamPageEntity.Length];
            newExamPageEntity.CopyTo(this.examPageEntity, 0);
        }

        // 保存点击
        private void button1_Click(object sender, System.EventArgs e)
        {
            try { this.T(); }
            catch (Exception ex) { MessageBox.Show("保存试卷失败：" + ex.Message); }
        }

        public void T()
        {
            // Checking the button lets the R shortcut save only when the save button itself could
            // be clicked.
            if (this.btnSave.Enabled)
            {
                #region 保存数据动作

                // Per paper, numbering runs by type in order 1 to 5, so numbers on the paper come
                // out grouped by type before it is stored.
                for (int i = 0; i < this.examPageEntity.Length; i++)
                {
                    ConstitutesExamPagePoint.SelectSingle(ref this.examPageEntity[i]);
                    ConstitutesExamPagePoint.SelectMany(ref this.examPageEntity[i]);
                    ConstitutesExamPagePoint.SelectJudge(ref this.examPageEntity[i]);
                    ConstitutesExamPagePoint.SelectCalking(ref this.examPageEntity[i]);
                    ConstitutesExamPagePoint.SelectManipulation(ref this.examPageEntity[i]);

                    this.examPageLogic.ExamPageAdmAdd(this.examPageEntity[i]);
                }

                // Reloads the template so the list and examPageEntity show what is now stored, and
                // the caption goes back to the existing-papers caption.
                this.RushModeInfo();
                this.btnSave.Enabled = false;

                #endregion
            }
        }

        // 快捷键按下
        private void ConstitutesExamPagePoint_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            #region 异常捕获

            try
            {
                // KeyData text includes modifiers, e.g. Shift+Q gives "Q, Shift", so only
                // unmodified keys match; KeyPreview, set in InitializeComponent, lets the form see
                // keys before the focused control.
                switch (e.KeyData.ToString())
                {
                    // Q and W move focus to the template combo and the count box.
                    case "Q":
                        this.cbMode.Select();
                        break;
                    case "W":
                        this.txtPageCount.Select();
                        break;
                    // E, Escape, R, T and Y call the same methods as generate, cancel, save, view
                    // and delete; any exception from them is swallowed below.
                    case "E":
                        this.E();
                        break;
                    case "Escape":
                        this.R();
                        break;
                    case "R":
                        this.T();
                        break;
                    case "T":
                        this.Y();
                        break;
                    case "Y":
                        this.U();
                        break;
                    case "S":
                        // S selects the first paper, which also enables view and delete, then
                        // focuses the list.
                        if (this.lvPage.Items.Count != 0) { this.lvPage.Items[0].Selected = true; }
                        this.lvPage.Select();
                        break;
                }
            }
            catch { }

            #endregion
        }

        #endregion

        //帮助
        private void picHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the compiled help file at the topic for this dialog.
            System.Windows.Forms.Help.ShowHelp(this, "help.chm", "5.2.3组卷.htm");
        }

        //双击
        private void lvPage_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking a row views the selected paper, just like the view button.
            this.Y();
        }

        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            this.Cursor = currType;
            ReleaseCapture();
            SendMessage(this.Handle, 0x112, sysCom, 0);
            this.Cursor = Cursors.Default;
        }
        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            formMove_changeSize(0xF012, Cursors.SizeAll);
        }

    }
}
