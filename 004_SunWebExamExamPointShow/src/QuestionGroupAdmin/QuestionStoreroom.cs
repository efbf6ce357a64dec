/*
 * Manages question banks: the form loads every bank from questionGroupAdminSet1, shows each as a
 * QuestionGroupEntity icon, and lets the user create, rename, delete, enter, import, export and
 * rearrange banks. Load builds the shared regions r1 and r2 first, because AddQuestionGroup clones
 * r1 for every icon it adds. Clicking an icon runs pb_Click, which fills the edit panel and
 * enables the buttons; those buttons then act on questionGroupAdminSet1.SelectID, SelectName and
 * SelectQuestionGroupEntity. Some handlers reach the form through the static qs, which Main
 * assigns. After most changes, rushLbQuestionGroup rebuilds the text list of bank names.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.Drawing;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.Controls;
using Sun.WebExam.ExamPointApplication;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin
{
	/// <summary>
	/// Main window of the program. It holds the bank icons, the edit panel, the action buttons and
	/// the progress bar.
	/// </summary>
	public class QuestionStoreroom : System.Windows.Forms.Form
	{
		#region 变量声明
		public System.Windows.Forms.GroupBox grpOperate;
		private System.Windows.Forms.Button btnQuestionGroupCreate;
		public System.Windows.Forms.Button btnQuestionGroupDel;
		public System.Windows.Forms.Button btnQuestionGroupEnter;
		public System.Windows.Forms.Button btnQuestionGroupOut;
		private System.Windows.Forms.Button btnQuestionGroupIn;
		private System.Windows.Forms.Button btnRecombine;		
		public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Panel plQuestionGroupUpdate;
        public System.Windows.Forms.TextBox txtQuestionGroupName;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btnQuestionGroupUpdate;
        public System.Windows.Forms.TextBox txtQuestionGroupID;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Hosts the bank icons, tracks the selection and performs the bank data operations; its
        /// ServerPath comes from LocalDb.strConn.
        /// </summary>
        public QuestionGroupAdminAccess questionGroupAdminSet1;
        private Label lbInfo;
        private System.ComponentModel.IContainer components;
		private RichTextBox lbQuestionGroupName;
		//QuestionGroupCreate的实例
		public QuestionGroupCreate qgc;
		private Button btnDispose;
		private Button btnJoinQue;
        private ImageList imageList1;//资源图片集
		public Label lbinfoi;
		private Panel panel1;
		public SunProgressBar pb;//进度条
        /// <summary>
        /// Assigned in Main before Application.Run, so handlers that go through qs see the running
        /// window.
        /// </summary>
        public static QuestionStoreroom qs;//主窗体实例

		/// <summary>
		/// 当前有的题库
		/// </summary>
		public string QuestionGroup;
        /// <summary>
        /// Both regions are built in Load from 68x68 images; consumers receive clones, so each icon
        /// owns its own Region.
        /// </summary>
        private Region r1;//所有的都用一个
        private Region r2;

        #endregion
        public string ConnectionString = LocalDb.strConn;
        public QuestionAdmin qa;
		public QuestionStoreroom()
		{	
            string conn = LocalDb.strConn;					
            InitializeComponent();
            // Must follow InitializeComponent, which creates the control and sets ServerPath to an
            // empty string.
            this.questionGroupAdminSet1.ServerPath = conn.Trim();
            // Registers this form in a static on QuestionGroupAdminAccess, where other code can
            // reach it.
            QuestionGroupAdminAccess.Tform = this;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed dispose path releases the designer's component container.
			if( disposing )
            {
                if (components != null)
                    components.Dispose();
            }
			base.Dispose( disposing );
			//强制垃圾回收
			System.GC.Collect();  
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(QuestionStoreroom));
            this.grpOperate = new System.Windows.Forms.GroupBox();
            this.btnJoinQue = new System.Windows.Forms.Button();
            this.btnDispose = new System.Windows.Forms.Button();
            this.btnRecombine = new System.Windows.Forms.Button();
            this.btnQuestionGroupIn = new System.Windows.Forms.Button();
            this.btnQuestionGroupOut = new System.Windows.Forms.Button();
            this.btnQuestionGroupEnter = new System.Windows.Forms.Button();
            this.btnQuestionGroupDel = new System.Windows.Forms.Button();
            this.btnQuestionGroupCreate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.questionGroupAdminSet1 = new Sun.WebExam.BusinessLogic.QuestionGroupAdmin.QuestionGroupAdminAccess();
            this.plQuestionGroupUpdate = new System.Windows.Forms.Panel();
            this.lbQuestionGroupName = new System.Windows.Forms.RichTextBox();
            this.lbInfo = new System.Windows.Forms.Label();
            this.txtQuestionGroupName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnQuestionGroupUpdate = new System.Windows.Forms.Button();
            this.txtQuestionGroupID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbinfoi = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pb = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.grpOperate.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.plQuestionGroupUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpOperate
            // 
            this.grpOperate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOperate.Controls.Add(this.btnJoinQue);
            this.grpOperate.Controls.Add(this.btnDispose);
            this.grpOperate.Controls.Add(this.btnRecombine);
            this.grpOperate.Controls.Add(this.btnQuestionGroupIn);
            this.grpOperate.Controls.Add(this.btnQuestionGroupOut);
            this.grpOperate.Controls.Add(this.btnQuestionGroupEnter);
            this.grpOperate.Controls.Add(this.btnQuestionGroupDel);
            this.grpOperate.Controls.Add(this.btnQuestionGroupCreate);
            this.grpOperate.Location = new System.Drawing.Point(12, 68);
            this.grpOperate.Name = "grpOperate";
            this.grpOperate.Size = new System.Drawing.Size(728, 64);
            this.grpOperate.TabIndex = 0;
            this.grpOperate.TabStop = false;
            this.grpOperate.Text = "操作控制台";
            // 
            // btnJoinQue
            // 
            this.btnJoinQue.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnJoinQue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnJoinQue.Location = new System.Drawing.Point(544, 20);
            this.btnJoinQue.Name = "btnJoinQue";
            this.btnJoinQue.Size = new System.Drawing.Size(78, 28);
            this.btnJoinQue.TabIndex = 7;
            this.btnJoinQue.Text = "导入题目&Q";
            this.btnJoinQue.Click += new System.EventHandler(this.btnJoinQue_Click);
            // 
            // btnDispose
            // 
            this.btnDispose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnDispose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDispose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDispose.Location = new System.Drawing.Point(632, 20);
            this.btnDispose.Name = "btnDispose";
            this.btnDispose.Size = new System.Drawing.Size(78, 28);
            this.btnDispose.TabIndex = 6;
            this.btnDispose.Text = "退出(Esc)";
            this.btnDispose.Click += new System.EventHandler(this.btnDispose_Click);
            // 
            // btnRecombine
            // 
            this.btnRecombine.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnRecombine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecombine.Location = new System.Drawing.Point(280, 20);
            this.btnRecombine.Name = "btnRecombine";
            this.btnRecombine.Size = new System.Drawing.Size(78, 28);
            this.btnRecombine.TabIndex = 5;
            this.btnRecombine.Text = "重新排列&R";
            this.btnRecombine.Click += new System.EventHandler(this.btnRecombine_Click);
            // 
            // btnQuestionGroupIn
            // 
            this.btnQuestionGroupIn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnQuestionGroupIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestionGroupIn.Location = new System.Drawing.Point(456, 20);
            this.btnQuestionGroupIn.Name = "btnQuestionGroupIn";
            this.btnQuestionGroupIn.Size = new System.Drawing.Size(78, 28);
            this.btnQuestionGroupIn.TabIndex = 4;
            this.btnQuestionGroupIn.Text = "导入题库&J";
            this.btnQuestionGroupIn.Click += new System.EventHandler(this.btnQuestionGroupIn_Click);
            // 
            // btnQuestionGroupOut
            // 
            this.btnQuestionGroupOut.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnQuestionGroupOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestionGroupOut.Location = new System.Drawing.Point(368, 20);
            this.btnQuestionGroupOut.Name = "btnQuestionGroupOut";
            this.btnQuestionGroupOut.Size = new System.Drawing.Size(78, 28);
            this.btnQuestionGroupOut.TabIndex = 3;
            this.btnQuestionGroupOut.Text = "导出题库&C";
            this.btnQuestionGroupOut.Click += new System.EventHandler(this.btnQuestionGroupOut_Click);
            // 
            // btnQuestionGroupEnter
            // 
            this.btnQuestionGroupEnter.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnQuestionGroupEnter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestionGroupEnter.Location = new System.Drawing.Point(192, 20);
            this.btnQuestionGroupEnter.Name = "btnQuestionGroupEnter";
            this.btnQuestionGroupEnter.Size = new System.Drawing.Size(78, 28);
            this.btnQuestionGroupEnter.TabIndex = 2;
            this.btnQuestionGroupEnter.Text = "进入题库&I";
            this.btnQuestionGroupEnter.Click += new System.EventHandler(this.btnQuestionGroupEnter_Click);
            // 
            // btnQuestionGroupDel
            // 
            this.btnQuestionGroupDel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnQuestionGroupDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestionGroupDel.Location = new System.Drawing.Point(104, 20);
            this.btnQuestionGroupDel.Name = "btnQuestionGroupDel";
            this.btnQuestionGroupDel.Size = new System.Drawing.Size(78, 28);
            this.btnQuestionGroupDel.TabIndex = 1;
            this.btnQuestionGroupDel.Text = "删除题库&D";
            this.btnQuestionGroupDel.Click += new System.EventHandler(this.btnQuestionGroupDel_Click);
            // 
            // btnQuestionGroupCreate
            // 
            this.btnQuestionGroupCreate.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnQuestionGroupCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuestionGroupCreate.Location = new System.Drawing.Point(16, 20);
            this.btnQuestionGroupCreate.Name = "btnQuestionGroupCreate";
            this.btnQuestionGroupCreate.Size = new System.Drawing.Size(78, 28);
            this.btnQuestionGroupCreate.TabIndex = 0;
            this.btnQuestionGroupCreate.Text = "新建题库&G";
            this.btnQuestionGroupCreate.Click += new System.EventHandler(this.btnQuestionGroupCreate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.questionGroupAdminSet1);
            this.groupBox1.Controls.Add(this.plQuestionGroupUpdate);
            this.groupBox1.Location = new System.Drawing.Point(16, 160);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(728, 380);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "题库控制台";
            // 
            // questionGroupAdminSet1
            // 
            this.questionGroupAdminSet1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.questionGroupAdminSet1.BackColor = System.Drawing.SystemColors.Control;
            this.questionGroupAdminSet1.IsShow = false;
            this.questionGroupAdminSet1.Location = new System.Drawing.Point(8, 16);
            this.questionGroupAdminSet1.Name = "questionGroupAdminSet1";
            this.questionGroupAdminSet1.SelectName = null;
            this.questionGroupAdminSet1.ServerPath = "";
            this.questionGroupAdminSet1.Size = new System.Drawing.Size(496, 356);
            this.questionGroupAdminSet1.TabIndex = 7;
            // 
            // plQuestionGroupUpdate
            // 
            this.plQuestionGroupUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.plQuestionGroupUpdate.Controls.Add(this.lbQuestionGroupName);
            this.plQuestionGroupUpdate.Controls.Add(this.lbInfo);
            this.plQuestionGroupUpdate.Controls.Add(this.txtQuestionGroupName);
            this.plQuestionGroupUpdate.Controls.Add(this.label2);
            this.plQuestionGroupUpdate.Controls.Add(this.btnQuestionGroupUpdate);
            this.plQuestionGroupUpdate.Controls.Add(this.txtQuestionGroupID);
            this.plQuestionGroupUpdate.Controls.Add(this.label1);
            this.plQuestionGroupUpdate.Enabled = false;
            this.plQuestionGroupUpdate.Location = new System.Drawing.Point(512, 16);
            this.plQuestionGroupUpdate.Name = "plQuestionGroupUpdate";
            this.plQuestionGroupUpdate.Size = new System.Drawing.Size(208, 352);
            this.plQuestionGroupUpdate.TabIndex = 6;
            // 
            // lbQuestionGroupName
            // 
            this.lbQuestionGroupName.BackColor = System.Drawing.SystemColors.Control;
            this.lbQuestionGroupName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbQuestionGroupName.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lbQuestionGroupName.Location = new System.Drawing.Point(8, 176);
            this.lbQuestionGroupName.Name = "lbQuestionGroupName";
            this.lbQuestionGroupName.ReadOnly = true;
            this.lbQuestionGroupName.Size = new System.Drawing.Size(192, 168);
            this.lbQuestionGroupName.TabIndex = 8;
            this.lbQuestionGroupName.Text = "";
            // 
            // lbInfo
            // 
            this.lbInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbInfo.Location = new System.Drawing.Point(8, 120);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(192, 48);
            this.lbInfo.TabIndex = 6;
            this.lbInfo.Text = "小提示：\n    强烈建议您不要将题库名称修改成与其他题库名称相同，避免识别错误！ 现存的题库有：";
            // 
            // txtQuestionGroupName
            // 
            this.txtQuestionGroupName.BackColor = System.Drawing.SystemColors.Control;
            this.txtQuestionGroupName.Location = new System.Drawing.Point(8, 64);
            this.txtQuestionGroupName.Name = "txtQuestionGroupName";
            this.txtQuestionGroupName.Size = new System.Drawing.Size(184, 21);
            this.txtQuestionGroupName.TabIndex = 4;
            this.txtQuestionGroupName.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "您选择的题库名称：";
            // 
            // btnQuestionGroupUpdate
            // 
            this.btnQuestionGroupUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnQuestionGroupUpdate.Location = new System.Drawing.Point(96, 88);
            this.btnQuestionGroupUpdate.Name = "btnQuestionGroupUpdate";
            this.btnQuestionGroupUpdate.Size = new System.Drawing.Size(96, 24);
            this.btnQuestionGroupUpdate.TabIndex = 5;
            this.btnQuestionGroupUpdate.Text = "修改题库内容";
            this.btnQuestionGroupUpdate.Click += new System.EventHandler(this.btnQuestionGroupUpdate_Click);
            // 
            // txtQuestionGroupID
            // 
            this.txtQuestionGroupID.BackColor = System.Drawing.SystemColors.Control;
            this.txtQuestionGroupID.Location = new System.Drawing.Point(8, 24);
            this.txtQuestionGroupID.Name = "txtQuestionGroupID";
            this.txtQuestionGroupID.Size = new System.Drawing.Size(184, 21);
            this.txtQuestionGroupID.TabIndex = 2;
            this.txtQuestionGroupID.Text = "";
            this.txtQuestionGroupID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuestionGroupID_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "您选择的题库编号：";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(45, 45);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.Control;
            // 
            // lbinfoi
            // 
            this.lbinfoi.Location = new System.Drawing.Point(16, 140);
            this.lbinfoi.Name = "lbinfoi";
            this.lbinfoi.Size = new System.Drawing.Size(216, 16);
            this.lbinfoi.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 64);
            this.panel1.TabIndex = 6;
            // 
            // pb
            // 
            this.pb.BackColor = System.Drawing.SystemColors.Control;
            this.pb.BackColors = System.Drawing.SystemColors.Control;
            this.pb.BroderColor = System.Drawing.Color.Silver;
            this.pb.Color = System.Drawing.Color.DarkBlue;
            this.pb.Location = new System.Drawing.Point(252, 136);
            this.pb.MaxValue = 100;
            this.pb.MinValue = 0;
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(488, 24);
            this.pb.Step = 0;
            this.pb.TabIndex = 7;
            this.pb.Value = 0;
            // 
            // QuestionStoreroom
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnDispose;
            this.ClientSize = new System.Drawing.Size(752, 553);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lbinfoi);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpOperate);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "QuestionStoreroom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例信息技术网络考试系统--考点端（V2.0）";
            this.Load += new System.EventHandler(this.QuestionStoreroom_Load);
            this.grpOperate.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.plQuestionGroupUpdate.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		/// <summary>
		/// WinForms requires a single-threaded apartment for the UI thread.
		/// </summary>
		[STAThread]
		static void Main(string[] aa)
		{
            // qs is set before Run, so pb_Click and the delete handler can use it from the first
            // event onward.
            qs = new QuestionStoreroom();
            Application.Run(qs);
		}
        #region 使用方法
        /// <summary>
        /// 窗体加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void QuestionStoreroom_Load(object sender, System.EventArgs e)
		{			
			// Both images are scaled to 68x68, the same size AddQuestionGroup gives each icon, so
			// the regions fit the icons.
			r1= BitMapColorChange.SetControl(new Bitmap(imageList1.Images[1],68,68),730);
			r2= BitMapColorChange.SetControl(new Bitmap(imageList1.Images[0],68,68),730);
			// regB comes from image 0 and regC from image 1, each cloned so the control owns its
			// copies.
			questionGroupAdminSet1.regB=r2.Clone() as Region;
			questionGroupAdminSet1.regC=r1.Clone() as Region;
            pb.Visible = false;			
			// Column 0 of each row is the bank ID and column 1 is its name; both are trimmed
			// before the icon is built.
			DataSet ds = questionGroupAdminSet1.QuestionGroupCheck();
			foreach(DataRow dr in ds.Tables[0].Rows)
			{this.AddQuestionGroup(dr[0].ToString().Trim(),dr[1].ToString().Trim());}
			// Nothing is selected right after loading, so every button that needs a selection
			// starts disabled.
			btnQuestionGroupDel.Enabled = false;
			btnQuestionGroupEnter.Enabled = false;
			btnQuestionGroupOut.Enabled = false;
			this.btnJoinQue.Enabled = false;
			rushLbQuestionGroup();
        }
        /// <summary>
        /// 思想好简单，只管创建就可以了
        /// </summary>
        /// <param name="questionGroupID"></param>
        /// <param name="questionGroupName"></param>
        /// <returns></returns>
		public bool AddQuestionGroup(string questionGroupID,string questionGroupName)
		{
			// int.Parse of the ID and the use of r1 sit inside this try. Any exception ends in the
			// catch, which shows the "enter digits" message with the exception details and returns
			// false.
			try
			{
				QuestionGroupEntity q = new QuestionGroupEntity();
				q.Width=68;
				q.Height=68;
                q.Image = new Bitmap(imageList1.Images[0], q.Width, q.Height);
                q.BackgroundImage = new Bitmap(imageList1.Images[1], q.Width, q.Height);
                // r1 is set only in Load, so icons can be added only after the form has loaded.
                q.Region = r1.Clone() as Region;
				q.Name="Question:"+questionGroupID;
				q.Cursor=Cursors.Hand;
				q.questionGroupID=int.Parse(questionGroupID);
				q.questionGroupName=questionGroupName;
				// Double-clicking an icon does the same as the enter button.
				q.DoubleClick+=new EventHandler(this.btnQuestionGroupEnter_Click);
				q.BackColor=Color.Transparent;
				q.Click+=new EventHandler(this.pb_Click);
				q.Paint+=new PaintEventHandler(this.pb_Paint);				
				// Hands the icon to the control with its size and four layout numbers. Only on
				// success is the name list refreshed; either way the selection buttons are
				// disabled.
				if(questionGroupAdminSet1.QuestionGroupAdd(q,q.Width,q.Height,35,30,10,10))
				{
					btnQuestionGroupDel.Enabled = false;
					btnQuestionGroupEnter.Enabled = false;
					btnQuestionGroupOut.Enabled = false;
					rushLbQuestionGroup();
					return true;
				}
				else
				{
					btnQuestionGroupDel.Enabled = false;
					btnQuestionGroupEnter.Enabled = false;
					btnQuestionGroupOut.Enabled = false;
					return false;
				}
			}
			catch(System.Exception ae)
			{
				MessageBox.Show("编号请输入数字!"+ae.Message+"\n"+ae.StackTrace);
				return false;
			}
		}
        /// <summary>
        /// 题库的名称太长时无法适应图标框框的大小，
        /// 所以绘制宽度超过图标框框时截取字符并加上省略号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Font font = new System.Drawing.Font("宋体", 9);
            string st = ((QuestionGroupEntity)sender).questionGroupName.Trim();
            string sb = "";
            bool istrue = false;
            int testlen = 0;
            int stlen = st.Length;
            // Measures width in units: a char above 255 counts 2 and any other counts 1. A char is
            // kept only while the running total stays at or below 6. "题库管理" gives 2, 4, 6, 8 and
            // is drawn as "题库管..."; a name of exactly 6 units is drawn whole.
            for (int i = 0; i < stlen; i++)
            {
                char b = st[i];
                if (b > 255)
                { testlen += 2; }
                else
                { testlen += 1; }
                if (testlen <= 6)
                { sb = sb + b.ToString(); }
                else
                { istrue = true; }
            }
            if (istrue)
            {
                st = sb + "...";
            }
            // The name is drawn at offset (5,4) inside the icon, over its images.
            e.Graphics.DrawString(st, font, System.Drawing.Brushes.Black, 5, 4);

        }
        /// <summary>
        /// 题库被选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Click(object sender, System.EventArgs e)
        {

            // The buttons are enabled first so the reserved-name check below can turn them off
            // again.
            qs.txtQuestionGroupName.Enabled = true;
            qs.btnQuestionGroupUpdate.Enabled = true;
            qs.btnQuestionGroupDel.Enabled = true;
            // The handlers that follow work on the bank selected here through
            // questionGroupAdminSet1.
            QuestionGroupEntity q = (sender as QuestionGroupEntity);
            qs.questionGroupAdminSet1.Select(q);
            qs.plQuestionGroupUpdate.Enabled = true;
            qs.txtQuestionGroupID.Text = q.questionGroupID.ToString();
            // The ID box is shown but locked, so a rename sends the selected bank's own ID.
            qs.txtQuestionGroupID.Enabled = false;
            this.btnJoinQue.Enabled = true;
            //将选中题库的名称显示出来
            qs.txtQuestionGroupName.Text = q.questionGroupName.ToString();
            //如果是系统题库就不能修改  
            if (qs.txtQuestionGroupName.Text == "系统题库" | qs.txtQuestionGroupName.Text == "用户题库")
            {
                // The banks named "系统题库" and "用户题库" cannot be renamed or deleted from this panel.
                qs.txtQuestionGroupName.Enabled = false;
                qs.btnQuestionGroupUpdate.Enabled = false;
                qs.btnQuestionGroupDel.Enabled = false;
            }
            // Entering and exporting stay available for every bank, reserved ones included.
            qs.btnQuestionGroupEnter.Enabled = true;
            qs.btnQuestionGroupOut.Enabled = true;
        }
        /// <summary>
        /// 刷新现存题库名称的列表
        /// </summary>
        public void rushLbQuestionGroup()
        {    	
			// The list is rebuilt from a fresh query each time instead of being updated in place.
			QuestionGroup = "";
			DataSet ds = questionGroupAdminSet1.QuestionGroupCheck();
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				QuestionGroup+=ds.Tables[0].Rows[i][1].ToString().Trim()+".";
				// A newline follows the names at index 0, 3, 6 and so on. A, B, C, D, E becomes
				// "A.\nB.C.D.\nE.", so the first line has one name and the later lines three.
				if(i%3==0)
					QuestionGroup+="\n";
			}
			lbQuestionGroupName.Text=QuestionGroup;
        }
        /// <summary>
        /// 创建题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnQuestionGroupCreate_Click(object sender, System.EventArgs e)
		{	
			// The selection buttons are disabled before the modal create dialog blocks this form.
			btnQuestionGroupDel.Enabled = false;
			btnQuestionGroupEnter.Enabled = false;
			btnQuestionGroupOut.Enabled = false;
			this.btnJoinQue.Enabled = false;
			//操作新建题库内容的窗体
			qgc = new QuestionGroupCreate();
			qgc.ShowDialog();
        }
        /// <summary>
        /// 删除题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnQuestionGroupDel_Click(object sender, System.EventArgs e)
		{
            // The confirmation shows the selected ID; cancelling skips every step inside the
            // block.
            if (MessageBox.Show(string.Concat("您确认要删除编号为:", questionGroupAdminSet1.SelectID, " 的题库吗?"), "请确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                // SelectID must parse as an int, or the delete throws.
                questionGroupAdminSet1.QuestionGroupDel(int.Parse(questionGroupAdminSet1.SelectID));
                this.btnQuestionGroupDel.Enabled = false;
                this.btnQuestionGroupEnter.Enabled = false;
                this.btnQuestionGroupOut.Enabled = false;
                this.txtQuestionGroupID.Text = "";
                this.txtQuestionGroupName.Text = "";
                this.plQuestionGroupUpdate.Enabled = false;
                // After the database delete, a folder under the startup path named after SelectID
                // is removed with all its contents, if it exists.
                if (Directory.Exists(Application.StartupPath + @"\" + this.questionGroupAdminSet1.SelectID))
                {
                    Directory.Delete(Application.StartupPath + @"\" + questionGroupAdminSet1.SelectID, true);
                }
            }
			// The list is refreshed whether or not the delete was confirmed.
			qs.rushLbQuestionGroup();
		}
        /// <summary>
        /// 重新排列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecombine_Click(object sender, System.EventArgs e)
		{
			// Rearranges the icons; btnJoinQue is disabled and the name list refreshed.
			this.questionGroupAdminSet1.Recombine();
			this.btnJoinQue.Enabled = false;
			rushLbQuestionGroup();
        }
        /// <summary>
        /// 修改题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupUpdate_Click(object sender, System.EventArgs e)
        {
            // A false return is reported as an ID conflict. On true, if the ID and name still
            // equal the selection, the user is told nothing changed; otherwise the panel is
            // cleared and the list refreshed.
            if (this.questionGroupAdminSet1.QuestionGroupUpdate(this.txtQuestionGroupID.Text.Trim(), this.txtQuestionGroupName.Text.Trim()))
            {
                if (this.txtQuestionGroupID.Text.Trim() == this.questionGroupAdminSet1.SelectID.Trim() && this.txtQuestionGroupName.Text.Trim() == this.questionGroupAdminSet1.SelectName.Trim())
                {
                    MessageBox.Show("您并未修改题库的内容");
                }
                else
                {
                    MessageBox.Show("修改成功！");
                    this.txtQuestionGroupID.Text = "";
                    this.txtQuestionGroupName.Text = "";
                    this.plQuestionGroupUpdate.Enabled = false;
                    this.btnJoinQue.Enabled = false;
                    rushLbQuestionGroup();
                }
            }
            else
            {
                MessageBox.Show("修改错误！编号与其它题库冲突！");
                this.txtQuestionGroupID.Text = "";
                this.txtQuestionGroupName.Text = "";
                this.plQuestionGroupUpdate.Enabled = false;
            }
        }
        /// <summary>
        /// 进入题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnQuestionGroupEnter_Click(object sender, System.EventArgs e)
        {
            // This window is hidden while the QuestionAdmin window for the selected bank is open.
            // That window is shown modeless, so this method returns at once.
            this.Visible = false;
            this.btnJoinQue.Enabled = false;
            //操作题库内容的窗体
            qa = new QuestionAdmin(questionGroupAdminSet1.SelectID.Trim());
            qa.Show();
        }
        /// <summary>
        /// 导入题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupIn_Click(object sender, System.EventArgs e)
		{
			//操作新建题库内容的窗体 这样才可以导入相关的信息
			qgc = new QuestionGroupCreate();	
			// The dialog is modeless; act is set to "Join" just after Show returns, on the UI
			// thread, before the user can work in the dialog.
			qgc.Text="请输入您要导入的题库信息";
			qgc.Show();
			qgc.act="Join";
        }

        /// <summary>
        /// 导出题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupOut_Click(object sender, System.EventArgs e)
        {
            this.Educe();
        }
        /// <summary>
        /// 题库导出
        /// </summary>
        private void Educe()
        {
            try
            {
                // Exports the selected bank entity; any exception appears only as a message box.
                questionGroupAdminSet1.QuestionGroupEduce(this.questionGroupAdminSet1.SelectQuestionGroupEntity);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 控制输入框的输入，只接受数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuestionGroupID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // A char rejected by TxtValidate is marked handled, so it never reaches the text box.
            if (!QuestionGroupCreate.TxtValidate(e.KeyChar))
            {
                e.Handled = true;
                System.Windows.Forms.MessageBox.Show("请输入数字，谢谢");
            }
        }
        /// <summary>
        /// 退出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDispose_Click(object sender, System.EventArgs e)
		{
			// btnDispose is also the form's CancelButton, so Esc lands here as well.
			this.Dispose();
		}
        /// <summary>
        /// 导入题目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnJoinQue_Click(object sender, System.EventArgs e)
		{
			string  db = "";
			// Selected IDs "1" and "2" map to "SYS" and "USER"; any other ID is passed as the
			// target string itself, along with the selected name.
			if(questionGroupAdminSet1.SelectID.Trim()=="1")	db = "SYS";
			else if(questionGroupAdminSet1.SelectID.Trim()=="2")db = "USER";
			else db = questionGroupAdminSet1.SelectID.Trim();
			this.questionGroupAdminSet1.QuestionGroupJoin(db,this.questionGroupAdminSet1.SelectName.Trim());	
			btnJoinQue.Enabled = false;
        }
        #endregion
    }
}
