/*
 * Shows question banks as clickable tiles and lets the user create, rename, delete, open, export
 * and join them. All bank data goes through the embedded questionGroupAdminSet1 control. The
 * constructor gives that control its server path, and Load builds two tile-shape regions and adds
 * one tile per bank row through AddQuestionGroup. Clicking a tile selects it in the control and
 * fills the edit panel, and the buttons then act on that selection. Most of these actions finish
 * by calling rushLbQuestionGroup to rebuild the name list. Load must run before any tile is added,
 * because tiles copy the region built there, and the static qs field must refer to this form
 * before a tile is clicked or a delete runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Sun.WebExam.BusinessLogic.Controls;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.Drawing;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using System.Runtime.InteropServices;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin
{
	/// <summary>
	/// Store 的摘要说明。
	/// </summary>
    public class QuestionStoreroom :Form
    {
        public GroupBox grpOperate;

        #region 声明控件
        private Button btnQuestionGroupCreate;

        public Button btnQuestionGroupDel;

        public Button btnQuestionGroupEnter;

        public Button btnQuestionGroupOut;

        private Button btnQuestionGroupIn;

        private Button btnRecombine;

        public GroupBox groupBox1;

        public Panel plQuestionGroupUpdate;

        public TextBox txtQuestionGroupName;

        private Label label2;

        public Button btnQuestionGroupUpdate;

        public TextBox txtQuestionGroupID;

        private Label label1;

        /// <summary>
        /// Holds the tiles and the current selection. Every database action in this form calls this
        /// control, and SelectID, SelectName and SelectQuestionGroupEntity are read back from it.
        /// </summary>
        public QuestionGroupAdminAccess questionGroupAdminSet1;

        private Label lbInfo;

        private System.ComponentModel.IContainer components;

        private RichTextBox lbQuestionGroupName;

        /// <summary>
        /// pb_Click and btnQuestionGroupDel_Click reach the form through this field, but this class
        /// never assigns it.
        /// </summary>
        public static QuestionStoreroom qs;

        /// <summary>
        /// Read once from LocalDb.strConn when the form is built. Only the template check in
        /// btnQuestionGroupDel_Click uses it.
        /// </summary>
        public string ConnectionString = LocalDb.strConn;

        /// <summary>
        /// Holds the text that rushLbQuestionGroup builds and then copies into lbQuestionGroupName.
        /// </summary>
        public string QuestionGroup;

        /// <summary>
        /// Points to the last dialog opened by the create or import button. Each click replaces it
        /// with a new dialog.
        /// </summary>
        public QuestionGroupCreate qgc;

        private Button btnDispose;

        private Button btnJoinQue;

        /// <summary>
        /// Both are built in QuestionStoreroom_Load. r1 is cloned into every tile and into regC,
        /// and r2 is cloned into regB.
        /// </summary>
        private Region r1, r2;

        /// <summary>
        /// Image 0 is used as a tile's foreground and image 1 as its background. Both are scaled
        /// from the 90x90 list size down to 80x73.
        /// </summary>
        private ImageList imageList1;

        public Label lbinfoi;

        private Panel panel1;

        public SunProgressBar pb;

        private Label label10; 

        private PictureBox picHelp;

        private Panel panel2;

        /// <summary>
        /// Replaced by a new editor each time a bank is opened.
        /// </summary>
        public QuestionAdmin qa;
        #endregion
         
        #region 移动窗体
        //移动窗体的三个函数

        private const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// Both user32 imports are used only by formMove_changeSize.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);

        /// <summary>
        /// Sets the given cursor, then sends sysCom as the wParam of WM_SYSCOMMAND to this window.
        /// SendMessage does not return until the window has handled the command, so the cursor is
        /// reset to the default only after that.
        /// </summary>
        private void formMove_changeSize(int sysCom, Cursor currType)
        {
            this.Cursor = currType;
            // Capture is released before the system command is sent, so the window's own move loop
            // receives the mouse drag.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, sysCom, 0);
            this.Cursor = Cursors.Default;

        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // Hands the press to formMove_changeSize with the SizeAll cursor, so a mouse-down on
            // the panel drags the whole window.
            formMove_changeSize(0xF012, Cursors.SizeAll);
        }
        #endregion

        public QuestionStoreroom()
        {
            // The connection string is read before InitializeComponent, but it is applied only
            // after the designer has set up the control.
            string strConn = LocalDb.strConn;
            InitializeComponent();
            // ServerPath is set after InitializeComponent because the designer code resets it to
            // "".
            this.questionGroupAdminSet1.ServerPath = strConn.Trim();
            // A static back-reference lets the access control reach this form.
            QuestionGroupAdminAccess.Tform = this;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Designer-owned components such as imageList1 are released only when disposing is
                // true.
                if (components != null) components.Dispose();
            }
            // The main window is shown again on every dispose, including the path where disposing
            // is false. Hiding this form to open a bank does not bring the main window back.
            FmMain.TheMain.Visible = true;
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.pb = new Sun.WebExam.BusinessLogic.Controls.SunProgressBar();
            this.grpOperate.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.plQuestionGroupUpdate.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpOperate
            // 
            this.grpOperate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOperate.Controls.Add(this.btnJoinQue);
            this.grpOperate.Controls.Add(this.btnDispose);
            this.grpOperate.Controls.Add(this.btnRecombine);
            this.grpOperate.Controls.Add(this.btnQuestionGroupIn);
            this.grpOperate.Controls.Add(this.btnQuestionGroupOut);
            this.grpOperate.Controls.Add(this.btnQuestionGroupEnter);
            this.grpOperate.Controls.Add(this.btnQuestionGroupDel);
            this.grpOperate.Controls.Add(this.btnQuestionGroupCreate);
            this.grpOperate.Location = new System.Drawing.Point(12, 56);
            this.grpOperate.Name = "grpOperate";
            this.grpOperate.Size = new System.Drawing.Size(728, 64);
            this.grpOperate.TabIndex = 0;
            this.grpOperate.TabStop = false;
            this.grpOperate.Text = "操作控制台";
            // 
            // btnJoinQue
            // 
            this.btnJoinQue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnJoinQue.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnJoinQue.Image = ((System.Drawing.Image)(resources.GetObject("btnJoinQue.Image")));
            this.btnJoinQue.Location = new System.Drawing.Point(523, 20);
            this.btnJoinQue.Name = "btnJoinQue";
            this.btnJoinQue.Size = new System.Drawing.Size(86, 28);
            this.btnJoinQue.TabIndex = 7;
            this.btnJoinQue.Click += new System.EventHandler(this.btnJoinQue_Click);
            // 
            // btnDispose
            // 
            this.btnDispose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnDispose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDispose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDispose.Image = ((System.Drawing.Image)(resources.GetObject("btnDispose.Image")));
            this.btnDispose.Location = new System.Drawing.Point(627, 20);
            this.btnDispose.Name = "btnDispose";
            this.btnDispose.Size = new System.Drawing.Size(86, 28);
            this.btnDispose.TabIndex = 6;
            this.btnDispose.Click += new System.EventHandler(this.btnDispose_Click);
            // 
            // btnRecombine
            // 
            this.btnRecombine.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnRecombine.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRecombine.Image = ((System.Drawing.Image)(resources.GetObject("btnRecombine.Image")));
            this.btnRecombine.Location = new System.Drawing.Point(319, 20);
            this.btnRecombine.Name = "btnRecombine";
            this.btnRecombine.Size = new System.Drawing.Size(86, 28);
            this.btnRecombine.TabIndex = 5;
            this.btnRecombine.Click += new System.EventHandler(this.btnRecombine_Click);
            // 
            // btnQuestionGroupIn
            // 
            this.btnQuestionGroupIn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuestionGroupIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnQuestionGroupIn.Location = new System.Drawing.Point(708, 24);
            this.btnQuestionGroupIn.Name = "btnQuestionGroupIn";
            this.btnQuestionGroupIn.Size = new System.Drawing.Size(24, 28);
            this.btnQuestionGroupIn.TabIndex = 4;
            this.btnQuestionGroupIn.Text = "导入题库&J";
            this.btnQuestionGroupIn.Visible = false;
            this.btnQuestionGroupIn.Click += new System.EventHandler(this.btnQuestionGroupIn_Click);
            // 
            // btnQuestionGroupOut
            // 
            this.btnQuestionGroupOut.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuestionGroupOut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuestionGroupOut.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionGroupOut.Image")));
            this.btnQuestionGroupOut.Location = new System.Drawing.Point(423, 20);
            this.btnQuestionGroupOut.Name = "btnQuestionGroupOut";
            this.btnQuestionGroupOut.Size = new System.Drawing.Size(86, 28);
            this.btnQuestionGroupOut.TabIndex = 3;
            this.btnQuestionGroupOut.Click += new System.EventHandler(this.btnQuestionGroupOut_Click);
            // 
            // btnQuestionGroupEnter
            // 
            this.btnQuestionGroupEnter.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuestionGroupEnter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuestionGroupEnter.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionGroupEnter.Image")));
            this.btnQuestionGroupEnter.Location = new System.Drawing.Point(219, 20);
            this.btnQuestionGroupEnter.Name = "btnQuestionGroupEnter";
            this.btnQuestionGroupEnter.Size = new System.Drawing.Size(86, 28);
            this.btnQuestionGroupEnter.TabIndex = 2;
            this.btnQuestionGroupEnter.Click += new System.EventHandler(this.btnQuestionGroupEnter_Click);
            // 
            // btnQuestionGroupDel
            // 
            this.btnQuestionGroupDel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuestionGroupDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuestionGroupDel.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionGroupDel.Image")));
            this.btnQuestionGroupDel.Location = new System.Drawing.Point(115, 20);
            this.btnQuestionGroupDel.Name = "btnQuestionGroupDel";
            this.btnQuestionGroupDel.Size = new System.Drawing.Size(86, 28);
            this.btnQuestionGroupDel.TabIndex = 1;
            this.btnQuestionGroupDel.Click += new System.EventHandler(this.btnQuestionGroupDel_Click);
            // 
            // btnQuestionGroupCreate
            // 
            this.btnQuestionGroupCreate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnQuestionGroupCreate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuestionGroupCreate.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionGroupCreate.Image")));
            this.btnQuestionGroupCreate.Location = new System.Drawing.Point(15, 20);
            this.btnQuestionGroupCreate.Name = "btnQuestionGroupCreate";
            this.btnQuestionGroupCreate.Size = new System.Drawing.Size(86, 28);
            this.btnQuestionGroupCreate.TabIndex = 0;
            this.btnQuestionGroupCreate.Click += new System.EventHandler(this.btnQuestionGroupCreate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.questionGroupAdminSet1);
            this.groupBox1.Controls.Add(this.plQuestionGroupUpdate);
            this.groupBox1.Location = new System.Drawing.Point(16, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(728, 400);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "题库控制台";
            // 
            // questionGroupAdminSet1
            // 
            this.questionGroupAdminSet1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.questionGroupAdminSet1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.questionGroupAdminSet1.IsShow = false;
            this.questionGroupAdminSet1.Location = new System.Drawing.Point(8, 16);
            this.questionGroupAdminSet1.Name = "questionGroupAdminSet1";
            this.questionGroupAdminSet1.SelectName = null;
            this.questionGroupAdminSet1.ServerPath = "";
            this.questionGroupAdminSet1.Size = new System.Drawing.Size(496, 376);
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
            this.plQuestionGroupUpdate.Size = new System.Drawing.Size(208, 372);
            this.plQuestionGroupUpdate.TabIndex = 6;
            // 
            // lbQuestionGroupName
            // 
            this.lbQuestionGroupName.BackColor = System.Drawing.SystemColors.ControlLightLight;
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
            this.txtQuestionGroupName.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtQuestionGroupName.Location = new System.Drawing.Point(8, 64);
            this.txtQuestionGroupName.MaxLength = 60;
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
            this.btnQuestionGroupUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnQuestionGroupUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionGroupUpdate.Image")));
            this.btnQuestionGroupUpdate.Location = new System.Drawing.Point(96, 88);
            this.btnQuestionGroupUpdate.Name = "btnQuestionGroupUpdate";
            this.btnQuestionGroupUpdate.Size = new System.Drawing.Size(88, 24);
            this.btnQuestionGroupUpdate.TabIndex = 5;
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
            this.imageList1.ImageSize = new System.Drawing.Size(90, 90);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.SystemColors.Control;
            // 
            // lbinfoi
            // 
            this.lbinfoi.Location = new System.Drawing.Point(16, 128);
            this.lbinfoi.Name = "lbinfoi";
            this.lbinfoi.Size = new System.Drawing.Size(232, 16);
            this.lbinfoi.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 44);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.picHelp);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(752, 44);
            this.panel2.TabIndex = 59;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(704, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 16);
            this.label10.TabIndex = 17;
            this.label10.Text = "帮助";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picHelp
            // 
            this.picHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHelp.BackColor = System.Drawing.Color.Transparent;
            this.picHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(664, 4);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(32, 32);
            this.picHelp.TabIndex = 16;
            this.picHelp.TabStop = false;
            this.picHelp.Click += new System.EventHandler(this.picHelp_Click);
            // 
            // pb
            // 
            this.pb.BackColor = System.Drawing.SystemColors.Control;
            this.pb.BackColors = System.Drawing.SystemColors.Control;
            this.pb.BroderColor = System.Drawing.Color.DarkGray;
            this.pb.Color = System.Drawing.Color.DarkBlue;
            this.pb.Location = new System.Drawing.Point(252, 124);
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
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.btnDispose;
            this.ClientSize = new System.Drawing.Size(752, 560);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lbinfoi);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpOperate);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "QuestionStoreroom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 题库管理";
            this.Load += new System.EventHandler(this.QuestionStoreroom_Load);
            this.grpOperate.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.plQuestionGroupUpdate.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void QuestionStoreroom_Load(object sender, System.EventArgs e)
        {
            // Both regions are built at 80x73, the same size given to every tile in
            // AddQuestionGroup. r1 comes from image 1 and r2 from image 0.
            r1 = BitMapColorChange.SetControl(new Bitmap(imageList1.Images[1], new Size(80, 73)), (int)(720), 0);
            r2 = BitMapColorChange.SetControl(new Bitmap(imageList1.Images[0], new Size(80, 73)), (int)(720), 0);
            //将r1,r2相应赋值给QuestionGroupAdminAccess类属性中的对象变量
            this.questionGroupAdminSet1.regB = r2.Clone();
            // The regions are cloned so that the control and each tile hold their own Region
            // instances.
            this.questionGroupAdminSet1.regC = r1.Clone();

            // The progress bar starts hidden, and nothing in this class shows it again.
            this.pb.Visible = false;

            DataSet ds;
            // Each row supplies the bank ID in column 0 and the name in column 1.
            ds = this.questionGroupAdminSet1.QuestionGroupCheck();
            // Each row goes through AddQuestionGroup, which calls rushLbQuestionGroup after every
            // successful add, and one more refresh follows the loop. With 5 banks,
            // QuestionGroupCheck therefore runs 1 + 5 + 1 = 7 times.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                AddQuestionGroup(dr[0].ToString().Trim(), dr[1].ToString().Trim());
            }
            // No tile is selected after loading, so the actions that need a selection start
            // disabled.
            btnQuestionGroupDel.Enabled = false;
            btnQuestionGroupEnter.Enabled = false;
            btnQuestionGroupOut.Enabled = false;   
            btnJoinQue.Enabled = false;
            this.rushLbQuestionGroup();
        }

        /// <summary>
        /// 添加题库集合项，以及相应的题库处理
        /// </summary>
        /// <param name="questionGroupID"></param>
        /// <param name="questionGroupName"></param>
        /// <returns>返回是否成功</returns>
        public bool AddQuestionGroup(string questionGroupID, string questionGroupName)
        {
            // The try covers QuestionGroupAdd as well as the parse. Any exception from either is
            // reported with the digits-only text, followed by the exception's message and stack
            // trace.
            try
            {
                QuestionGroupEntity p = new QuestionGroupEntity();

                p.Width = 80;
                p.Height = 73;
                // Both bitmaps are scaled to the tile's own 80x73 size, so they line up with the
                // cloned region.
                p.Image = new Bitmap(imageList1.Images[0], new Size(p.Width, p.Height));
                p.BackgroundImage = new Bitmap(imageList1.Images[1], new Size(p.Width, p.Height));
                // Each tile gets its own copy of r1. r1 must already be built, so this only works
                // after Load has run.
                p.Region = r1.Clone();

                // The control name carries the bank ID, so ID "7" gives "Question:7".
                p.Name = "Question:" + questionGroupID;
                p.Cursor = Cursors.Hand;
                // A non-numeric ID throws here and lands in the catch below. That catch shows the
                // digits-only message and returns false.
                p.questionGroupID = int.Parse(questionGroupID);
                p.questionGroupName = questionGroupName;

                //添加事件变量
                p.DoubleClick += new EventHandler(this.btnQuestionGroupEnter_Click);

                //题库集合项事件处理
                p.BackColor = Color.Transparent;
                // A click fills the edit panel, and painting draws the shortened bank name on top
                // of the tile image.
                p.Click += new EventHandler(pb_Click);
                p.Paint += new PaintEventHandler(pb_Paint);
                // Whether the add succeeds or fails, the selection-dependent buttons are disabled,
                // because the new tile is not selected. Only a success refreshes the name list.
                bool bAdd = this.questionGroupAdminSet1.QuestionGroupAdd(p, p.Width, p.Height, 35, 30, 10, 10);
                if (bAdd == true)
                {
                    btnQuestionGroupDel.Enabled = false;
                    btnQuestionGroupEnter.Enabled = false;
                    btnQuestionGroupOut.Enabled = false;
                    btnJoinQue.Enabled = false;

                    this.rushLbQuestionGroup();
                    return true;
                }
                else
                {
                    btnQuestionGroupDel.Enabled = false;
                    btnQuestionGroupEnter.Enabled = false;
                    btnQuestionGroupOut.Enabled = false;
                    btnJoinQue.Enabled = false;

                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("编号请输入数字!" + e.Message + "\n" + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 绘制题库名称（显示存储过的题库名称）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Paint(object sender, PaintEventArgs e)
        {
            // Names are clipped by display width, not by character count. A character above 255
            // counts as 2 and any other as 1, and the total may not exceed 8. For example,
            // "题库ABCD" scores 2+2+1+1+1+1 = 8 and is drawn whole. "题库管理系统" scores 2,4,6,8,10, so
            // it is drawn as "题库管理...". Once the limit is passed the running total only grows, so
            // no later character is kept.
            Font aFont = new Font("宋体", 10);

            // The sender is cast to a tile, so this handler should stay attached only to
            // QuestionGroupEntity controls.
            string name = ((QuestionGroupEntity)(sender)).questionGroupName.Trim();
            string temp = "";
            bool Ignore = false;
            int I = 0;

            //控制标签的字符显示不超过8位，否则为...
            int nL = name.Length;
            for (int i = 0; i < nL; i++)
            {
                char c = name[i];
                if (c > 255)
                    I += 2;
                else
                    I += 1;

                if (I <= 8)
                {
                    temp = temp + c.ToString();
                }
                else
                {
                    Ignore = true;
                }
            }
            // The "..." is added only when at least one character was dropped. A name that fits is
            // drawn exactly as trimmed.
            if (Ignore) name = temp + "...";
            // The text is drawn at offset (7, 6) inside the tile with a 10-point font.
            e.Graphics.DrawString(name, aFont, Brushes.Black, new PointF(7, 6));
        }

        /// <summary>
        /// 题库信息的获取和显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Click(object sender, EventArgs e)
        {
            // This handler works through the static qs rather than this, so qs must point at the
            // live form before any tile is clicked. btnJoinQue is the only control set on this
            // directly.
            qs.txtQuestionGroupName.Enabled = true;
            qs.btnQuestionGroupUpdate.Enabled = true;
            qs.btnQuestionGroupDel.Enabled = true;

            QuestionGroupEntity p;
            // The tile is passed to the control's Select. The remaining lines then copy its ID and
            // name into the edit panel.
            p = sender as QuestionGroupEntity;
            qs.questionGroupAdminSet1.Select(p);

            qs.plQuestionGroupUpdate.Enabled = true;
            qs.txtQuestionGroupID.Text = p.questionGroupID.ToString();
            // The ID box is disabled, so a rename can change only the name and not the ID taken
            // from the tile.
            qs.txtQuestionGroupID.Enabled = false;
            btnJoinQue.Enabled = true;
            qs.txtQuestionGroupName.Text = p.questionGroupName.ToString();
            // The two built-in banks, "系统题库" and "用户题库", may be opened, exported and joined, but
            // they can never be renamed or deleted from here.
            if (qs.txtQuestionGroupName.Text == "系统题库" | qs.txtQuestionGroupName.Text == "用户题库")
            {
                qs.txtQuestionGroupName.Enabled = false;
                qs.btnQuestionGroupUpdate.Enabled = false;
                qs.btnQuestionGroupDel.Enabled = false;
            }

            // Open and export are enabled for every tile, the built-in banks included.
            qs.btnQuestionGroupEnter.Enabled = true;
            qs.btnQuestionGroupOut.Enabled = true;
        }

        /// <summary>
        /// 该方法检测已经保有的题库，从而将题库的记录显示
        /// </summary>
        /// <returns></returns>
        public void rushLbQuestionGroup()
        {
            // The text is cleared first, so each call replaces the list rather than appending to
            // it. When the table has no rows, the box ends up empty.
            this.QuestionGroup = "";
            DataSet ds = this.questionGroupAdminSet1.QuestionGroupCheck();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // A line break follows the name at index 0, 3, 6 and so on. The first line
                // therefore holds one name and each later line holds three. For example, A, B, C,
                // D, E gives "A.\nB.C.D.\nE.".
                this.QuestionGroup = this.QuestionGroup + ds.Tables[0].Rows[i][1].ToString().Trim() + ".";
                //控制每三个题库名换行
                if (i % 3 == 0)
                    this.QuestionGroup = this.QuestionGroup + "\n";
            }
            lbQuestionGroupName.Text = this.QuestionGroup;
        }

        /// <summary>
        /// 创建新的题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupCreate_Click(object sender, System.EventArgs e)
        {
            // The selection-dependent buttons are turned off before the create dialog opens. The
            // user has to click a tile again to re-enable them.
            btnQuestionGroupDel.Enabled = false;
            btnQuestionGroupEnter.Enabled = false;
            btnQuestionGroupOut.Enabled = false;        
            btnJoinQue.Enabled = false;

            // The dialog is modal, so nothing on this form changes until it closes.
            qgc = new QuestionGroupCreate();
            qgc.ShowDialog();
            return;
        }

        /// <summary>
        /// 删除题库信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupDel_Click(object sender, System.EventArgs e)
        {
            // The confirmation shows the control's SelectID, while the check and the delete below
            // use the ID text box. pb_Click fills that box from the clicked tile.
            if (MessageBox.Show("您确认要删除编号为:" + this.questionGroupAdminSet1.SelectID + " 的题库吗?",
                  "请确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {

                #region 验证该题库是否被模版引用，是则不允许删除
                ExamPageModeAccessLogic exampagemodesysaccessset = new ExamPageModeAccessLogic(ConnectionString);
                DataSet ds = exampagemodesysaccessset.ExamPageModeSelect();
                //有模版
                string str = "TKH='" + this.txtQuestionGroupID.Text.Trim().Replace("'", "''") + "'";
                DataRow[] drMode = ds.Tables[0].Select(str);
                // Deletion goes ahead only when no template row has this bank in TKH. Otherwise
                // the name in MBMC of the first matching template is reported.
                if (drMode.Length == 0)
                {
                    try
                    {
                        // The record is deleted first. If parsing the ID or the delete throws, the
                        // catch shows the message, and the buttons, folder and text boxes are left
                        // as they were.
                        this.questionGroupAdminSet1.QuestionGroupDel(int.Parse(this.txtQuestionGroupID.Text.Trim()));
                        btnQuestionGroupDel.Enabled = false;
                        btnQuestionGroupEnter.Enabled = false;
                        btnQuestionGroupOut.Enabled = false;
                        this.plQuestionGroupUpdate.Enabled = false;
                        btnJoinQue.Enabled = false;

                        // Each bank also keeps a folder under the startup path named by its ID.
                        // That folder is removed recursively together with the record.
                        if (Directory.Exists(Application.StartupPath + "\\" + this.txtQuestionGroupID.Text.Trim()))
                        {
                            Directory.Delete(Application.StartupPath + "\\" + this.txtQuestionGroupID.Text.Trim(), true);
                        }


                        // The ID and name boxes are cleared only after the record and its folder
                        // are gone.
                        this.txtQuestionGroupID.Text = "";
                        this.txtQuestionGroupName.Text = "";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                    MessageBox.Show("该题库已经被模板引用，您无法直接删除它，请先删除引用它的模板！\n  模板名：“" + drMode[0]["MBMC"].ToString() + "”", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);



                #endregion

            }
            // The name list is refreshed whether or not the delete was confirmed or succeeded.
            qs.rushLbQuestionGroup();
        }

        /// <summary>
        /// 重构题库对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecombine_Click(object sender, System.EventArgs e)
        {
            // Recombine runs on the control, the join button is turned off, and the name list is
            // rebuilt afterwards.
            this.questionGroupAdminSet1.Recombine();
            btnJoinQue.Enabled = false;
            this.rushLbQuestionGroup();
        }

        /// <summary>
        /// 修改题库名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupUpdate_Click(object sender, System.EventArgs e)
        {
            // Both values are trimmed before they are sent. A false result is reported as an ID
            // conflict with another bank.
            bool bl = this.questionGroupAdminSet1.QuestionGroupUpdate(this.txtQuestionGroupID.Text.Trim(), this.txtQuestionGroupName.Text.Trim());
            if (bl)
            {    
                // The rename has already been written by this point. When ID and name both equal
                // the current selection, it is reported as unchanged instead.
                if((this.txtQuestionGroupID.Text.Trim()==this.questionGroupAdminSet1.SelectID.Trim())&&(this.txtQuestionGroupName.Text.Trim()==this.questionGroupAdminSet1.SelectName.Trim()))
                    MessageBox.Show("您并未修改题库的名称");
                else
                {
                    MessageBox.Show("修改成功！");
                    // On a real rename the panel is cleared and disabled, so the user has to click
                    // a tile again before making another edit.
                    this.txtQuestionGroupID.Text = "";
                    this.txtQuestionGroupName.Text = "";
                    this.plQuestionGroupUpdate.Enabled = false;
                    btnJoinQue.Enabled = false;
                    this.rushLbQuestionGroup();
                }
            }
            else
            {
                // On failure the panel is cleared and disabled, but delete, open and export keep
                // whatever state they had.
                MessageBox.Show("修改错误！编号与其它题库冲突！");
                this.txtQuestionGroupID.Text = "";
                this.txtQuestionGroupName.Text = "";
                this.plQuestionGroupUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// 进入题库处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnQuestionGroupEnter_Click(object sender, System.EventArgs e)
        {

            // This form is hidden rather than closed while the bank editor is open.
            this.Visible = false;

            btnJoinQue.Enabled = false;

            // The editor gets the control's trimmed SelectID. Double-clicking a tile reaches this
            // same line.
            qa = new QuestionAdmin(this.questionGroupAdminSet1.SelectID.Trim());
            qa.Show();          
        }

        /// <summary>
        /// 题库导入处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupIn_Click(object sender, System.EventArgs e)
        {           
            // The designer sets this button's Visible to false, so this runs only if the button is
            // shown some other way.
            qgc = new QuestionGroupCreate();
            qgc.Text = "请输入您要导入的题库信息";
            qgc.Show();          
            // act is assigned after the non-modal Show, which returns at once, so it is set before
            // the user can act in the dialog.
            qgc.act = "Join";
        }

        /// <summary>
        /// 题库导出处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuestionGroupOut_Click(object sender, System.EventArgs e)
        {            
            // Export is delegated to Educe, which reports any exception in a message box.
            this.Educe();
        }

        /// <summary>
        /// 题库导出后的信息更新
        /// </summary>
        private void Educe()
        {
            try
            {
                // The control's currently selected entity is exported. Any exception is shown by
                // its message alone.
                this.questionGroupAdminSet1.QuestionGroupEduce(this.questionGroupAdminSet1.SelectQuestionGroupEntity);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 验证添加编号是否符合要求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQuestionGroupID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Rejected key presses are swallowed through Handled, so the character never reaches
            // the box.
            if (!QuestionGroupCreate.TxtValidate(e.KeyChar))
            {
                // Whether a key is allowed is decided by the static
                // QuestionGroupCreate.TxtValidate.
                e.Handled = true;
                MessageBox.Show("请输入数字，谢谢");
            }
        }

        /// <summary>
        /// 关闭和卸载窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDispose_Click(object sender, System.EventArgs e)
        {
            // Disposing runs the Dispose override above, which makes the main window visible
            // again.
            this.Dispose();
        }

        /// <summary>
        /// 加入题库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJoinQue_Click(object sender, System.EventArgs e)
        {
            // SELECTID is the key handed to QuestionGroupJoin, and it is derived from the
            // control's selection rather than from the ID text box.
            string SELECTID = "";
            // The built-in banks are joined under the keys "SYS" and "USER" rather than their
            // numeric IDs 1 and 2. Every other bank uses its ID as typed.
            if (this.questionGroupAdminSet1.SelectID.Trim() == "1")
                SELECTID = "SYS";
            else if (this.questionGroupAdminSet1.SelectID.Trim() == "2")
                SELECTID = "USER";
            else
                SELECTID = this.questionGroupAdminSet1.SelectID.Trim();

            // The control's trimmed SelectName is sent with the key. The join button stays
            // disabled until another tile is clicked.
            this.questionGroupAdminSet1.QuestionGroupJoin(SELECTID, this.questionGroupAdminSet1.SelectName.Trim());
            btnJoinQue.Enabled = false;
        }

        /// <summary>
        /// 程序帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picHelp_Click(object sender, System.EventArgs e)
        {
            // The help file is named without a folder, so it is resolved relative to the current
            // working directory.
            Help.ShowHelp(this, "help.chm", @"5.2.1题库管理.htm");
        }
    }
}
