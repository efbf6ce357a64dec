/*
 * Builds one operation-type exam question in a dialog and saves it into the question bank window's
 * data. The ken string picks the subject. iniQee loads that subject's operation catalogue through
 * ManipulationLogicAccess and fills the combo boxes. Binding a combo box fires its
 * SelectedIndexChanged handler, which puts the matching input panel into gbManipulationPanel. Each
 * step-add click reads that panel and appends ManipulationEntity records to qee.Mec, while j and k
 * count the records of each step so the delete button can remove them again. The browse box is
 * rebuilt from QuestionDescribe and qee.Mec after every change, and the question-add button saves
 * qee, refreshes the bank window's DataSet and resets the form for the next question.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel;
using System.Data;
using Sun.API.Drawing;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation
{
	/// <summary>
	/// QuestionManipulation 的摘要说明。
	/// </summary>
	public class QuestionManipulation : System.Windows.Forms.Form
	{
		public System.Windows.Forms.RichTextBox rtxtBrowse;
		public System.Windows.Forms.Button btnFile;
		public System.Windows.Forms.Button btnStepAdd;
		public System.Windows.Forms.Button btnDel;
		public System.Windows.Forms.Button btnQuestionAdd;
		public System.Windows.Forms.Button btnCanel;
		/// <summary>
		/// Besides 0 to 3, the code branches on "4", "5" and "6", whose cases in iniQee are marked
		/// Powerpoint, Access and Internet; most checks trim it, but the combo-box handlers compare
		/// it untrimmed.
		/// </summary>
		public string ken; //0(文字录入),1(Windows操作题),2(word操作题),3(Excel操作题)

		public System.Windows.Forms.Panel plManipulation;
		public System.Windows.Forms.GroupBox gbManipulationPanel;
		public System.Windows.Forms.ComboBox cbManipulationType;
		/// <summary>
		/// Question being built; iniQee replaces it, and every step handler appends its
		/// ManipulationEntity records to its Mec collection.
		/// </summary>
		QuestionEntity qee;
		/// <summary>
		/// Catalogue access built anew by each PanelShow(ken, path) call; it also supplies the
		/// input panels and saves the question.
		/// </summary>
		ManipulationLogicAccess ml;
		/// <summary>
		/// Operation catalogue for the current ken, returned by ml.Gettype; its rows are looked up
		/// by their text and ID columns.
		/// </summary>
		private System.Data.DataTable type;
		public System.Windows.Forms.ComboBox cbManipulationType2;
		/// <summary>
		/// Header sentence of the question text; GetManipulationDes puts it before the step
		/// descriptions and copies it into qee.questionContent.
		/// </summary>
		string QuestionDescribe = "";
		public System.Windows.Forms.RichTextBox rtxtFile;
		//Powerpoint
		private PowerpointPanel.Step1 sp1;
		private PowerpointPanel.Step2 sp2;
		private PowerpointPanel.Step3 sp3;
		private PowerpointPanel.Step4 sp4;
		/// <summary>
		/// Set true when a parameter check in Add fails and the message box returns OK; while it is
		/// true the step handlers do not advance, and later options in the same step add nothing.
		/// </summary>
		private bool bo = false;
		//Access
		private AccessPanel.Step1 sa1;
		private AccessPanel.Step2 sa2;
		private AccessPanel.Step3 sa3;
		private AccessPanel.Step4 sa4;
		//提示用
		public System.Windows.Forms.Label lbInfo;
		/// <summary>
		/// Set after a question is saved, so iniQee does not show the guide label again for the
		/// next question in this form.
		/// </summary>
		private bool IsshowLabel = false;

		/// <summary>
		/// Counts the Add calls of the current step; the step handlers reset it to zero first and
		/// store it in k afterwards.
		/// </summary>
		private int j = 0;
		/// <summary>
		/// Entry counts of the four Powerpoint or Access steps, index 0 to 3, which btnDel_Click
		/// uses to remove a whole step at once.
		/// </summary>
		private int[] k = new int[4];
		[DllImport("user32.dll")]

		public static extern bool ReleaseCapture();
		[DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParm, int lParam);
		//程序文件位置
		private string PathFile = "";
		//文字录入长度

		public System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Length of the typed-text content after btnFile_Click has stripped its line breaks,
		/// backslashes and quotes.
		/// </summary>
		public int TextLength = 0;
		/// <summary>
		/// Text-input panel built in btnFile_Click; btnQuestionAdd_Click reads grade, length and
		/// speed from it, so a text file must be loaded before a text question is saved.
		/// </summary>
		public Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel.TextPanel tpp;
		private System.Windows.Forms.LinkLabel llbFile;
		//资源管理器进程
		private Process pr = null;
		public System.ComponentModel.Container components = null;
		/// <summary>
		/// ken is only stored here; the panels and the question are set up later by the Load
		/// handler through iniQee.
		/// </summary>
		public QuestionManipulation(string ken)
		{
			this.ken = ken;
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		/// 
	
		public  void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (QuestionManipulation));
			this.plManipulation = new System.Windows.Forms.Panel();
			this.llbFile = new System.Windows.Forms.LinkLabel();
			this.cbManipulationType2 = new System.Windows.Forms.ComboBox();
			this.gbManipulationPanel = new System.Windows.Forms.GroupBox();
			this.cbManipulationType = new System.Windows.Forms.ComboBox();
			this.rtxtBrowse = new System.Windows.Forms.RichTextBox();
			this.rtxtFile = new System.Windows.Forms.RichTextBox();
			this.btnFile = new System.Windows.Forms.Button();
			this.btnStepAdd = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnQuestionAdd = new System.Windows.Forms.Button();
			this.btnCanel = new System.Windows.Forms.Button();
			this.lbInfo = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.plManipulation.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// plManipulation
			// 
			this.plManipulation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.plManipulation.Controls.Add(this.llbFile);
			this.plManipulation.Controls.Add(this.cbManipulationType2);
			this.plManipulation.Controls.Add(this.gbManipulationPanel);
			this.plManipulation.Controls.Add(this.cbManipulationType);
			this.plManipulation.Location = new System.Drawing.Point(8, 320);
			this.plManipulation.Name = "plManipulation";
			this.plManipulation.Size = new System.Drawing.Size(468, 268);
			this.plManipulation.TabIndex = 0;
			this.plManipulation.MouseEnter += new System.EventHandler(this.QuestionManipulation_MouseEnter);

			// 
			// llbFile
			// 
			this.llbFile.Location = new System.Drawing.Point(296, 8);
			this.llbFile.Name = "llbFile";
			this.llbFile.Size = new System.Drawing.Size(136, 16);
			this.llbFile.TabIndex = 3;
			this.llbFile.TabStop = true;
			this.llbFile.Text = "链接到资源文件并打开";
			this.llbFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbFile_LinkClicked);
			// 
			// cbManipulationType2
			// 
			this.cbManipulationType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbManipulationType2.Location = new System.Drawing.Point(140, 8);
			this.cbManipulationType2.Name = "cbManipulationType2";
			this.cbManipulationType2.Size = new System.Drawing.Size(108, 20);
			this.cbManipulationType2.TabIndex = 2;
			this.cbManipulationType2.SelectedIndexChanged += new System.EventHandler(this.cbManipulationType2_SelectedIndexChanged);
			// 
			// gbManipulationPanel
			// 
			this.gbManipulationPanel.Location = new System.Drawing.Point(4, 32);
			this.gbManipulationPanel.Name = "gbManipulationPanel";
			this.gbManipulationPanel.Size = new System.Drawing.Size(456, 228);
			this.gbManipulationPanel.TabIndex = 1;
			this.gbManipulationPanel.TabStop = false;
			this.gbManipulationPanel.Text = "操作面板：";
			// 
			// cbManipulationType
			// 
			this.cbManipulationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbManipulationType.Location = new System.Drawing.Point(8, 8);
			this.cbManipulationType.Name = "cbManipulationType";
			this.cbManipulationType.Size = new System.Drawing.Size(121, 20);
			this.cbManipulationType.TabIndex = 0;
			this.cbManipulationType.SelectedIndexChanged += new System.EventHandler(this.cbWindowsManipulationType_SelectedIndexChanged);
			// 
			// rtxtBrowse
			// 
			this.rtxtBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtBrowse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rtxtBrowse.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.rtxtBrowse.Location = new System.Drawing.Point(8, 52);
			this.rtxtBrowse.Name = "rtxtBrowse";
			this.rtxtBrowse.ReadOnly = true;
			this.rtxtBrowse.Size = new System.Drawing.Size(594, 212);
			this.rtxtBrowse.TabIndex = 1;
			this.rtxtBrowse.Text = "";
			// 
			// rtxtFile
			// 
			this.rtxtFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rtxtFile.Location = new System.Drawing.Point(12, 284);
			this.rtxtFile.MaxLength = 200;
			this.rtxtFile.Multiline = false;
			this.rtxtFile.Name = "rtxtFile";
			this.rtxtFile.ReadOnly = true;
			this.rtxtFile.Size = new System.Drawing.Size(432, 20);
			this.rtxtFile.TabIndex = 2;
			this.rtxtFile.Text = "";
			// 
			// btnFile
			// 
			this.btnFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnFile.Image = ((System.Drawing.Image)(resources.GetObject("btnFile.Image")));
			this.btnFile.Location = new System.Drawing.Point(456, 280);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(136, 24);
			this.btnFile.TabIndex = 3;
			this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
			// 
			// btnStepAdd
			// 
			this.btnStepAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnStepAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnStepAdd.Image")));
			this.btnStepAdd.Location = new System.Drawing.Point(16, 24);
			this.btnStepAdd.Name = "btnStepAdd";
			this.btnStepAdd.Size = new System.Drawing.Size(92, 28);
			this.btnStepAdd.TabIndex = 4;
			this.btnStepAdd.Click += new System.EventHandler(this.btnStepAdd_Click);
			// 
			// btnDel
			// 
			this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
			this.btnDel.Location = new System.Drawing.Point(16, 92);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(92, 28);
			this.btnDel.TabIndex = 5;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// btnQuestionAdd
			// 
			this.btnQuestionAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnQuestionAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnQuestionAdd.Image")));
			this.btnQuestionAdd.Location = new System.Drawing.Point(16, 160);
			this.btnQuestionAdd.Name = "btnQuestionAdd";
			this.btnQuestionAdd.Size = new System.Drawing.Size(92, 28);
			this.btnQuestionAdd.TabIndex = 6;
			this.btnQuestionAdd.Click += new System.EventHandler(this.btnQuestionAdd_Click);
			// 
			// btnCanel
			// 
			this.btnCanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCanel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCanel.Image = ((System.Drawing.Image)(resources.GetObject("btnCanel.Image")));
			this.btnCanel.Location = new System.Drawing.Point(16, 228);
			this.btnCanel.Name = "btnCanel";
			this.btnCanel.Size = new System.Drawing.Size(92, 28);
			this.btnCanel.TabIndex = 7;
			this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
			// 
			// lbInfo
			// 
			this.lbInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.lbInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lbInfo.ForeColor = System.Drawing.Color.Blue;
			this.lbInfo.Location = new System.Drawing.Point(132, 56);
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.Size = new System.Drawing.Size(316, 212);
			this.lbInfo.TabIndex = 8;
			this.lbInfo.Visible = false;
			this.lbInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbInfo_MouseMove);
			this.lbInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbInfo_MouseDown);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnDel);
			this.panel1.Controls.Add(this.btnStepAdd);
			this.panel1.Controls.Add(this.btnCanel);
			this.panel1.Controls.Add(this.btnQuestionAdd);
			this.panel1.Location = new System.Drawing.Point(484, 320);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(120, 268);
			this.panel1.TabIndex = 9;
			this.panel1.MouseEnter += new System.EventHandler(this.QuestionManipulation_MouseEnter);
			
			// 
			// panel2
			// 
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(608, 44);
			this.panel2.TabIndex = 58;
			// 
			// QuestionManipulation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btnCanel;
			this.ClientSize = new System.Drawing.Size(608, 596);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbInfo);
			this.Controls.Add(this.btnFile);
			this.Controls.Add(this.rtxtFile);
			this.Controls.Add(this.rtxtBrowse);
			this.Controls.Add(this.plManipulation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuestionManipulation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 生成操作题";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.QuestionManipulation_KeyUp);
			this.Load += new System.EventHandler(this.QuestionManipulation_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.QuestionManipulation_KeyUp);
			this.MouseEnter += new System.EventHandler(this.QuestionManipulation_MouseEnter);
			this.plManipulation.ResumeLayout(false);
			
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		 /// <summary>
		 /// //提示信息
		 /// </summary>
		 /// <param name="text"></param>
		public void LbinfoShow(string text)
		{
			lbInfo.Text = text;
			this.lbInfo.Visible = true;
			// Needed because lbInfo lies over rtxtBrowse; without it the guide text could stay
			// hidden behind the browse box.
			lbInfo.BringToFront();
		}
		public void LbinfoClose()
		{
			this.lbInfo.Visible = false;
		}
		#endregion
		/// <summary>
		/// 窗体载入
		/// </summary>
		public void QuestionManipulation_Load(object sender, System.EventArgs e)
		{
			// All setup lives in iniQee so the same code can reset the form after a question is
			// saved.
			iniQee();
		}
		/// <summary>
		/// 初始化题目实例
		/// </summary>
		public  void iniQee()
		{
			//初始化面板
			this.PanelShow(this.ken.Trim(),System.Windows.Forms.Application.StartupPath+"\\Config\\ControlXml\\PanelManipulation.xml");
			// Created after PanelShow has set ml and type; the switch below needs all three,
			// because binding a combo box fires its SelectedIndexChanged handler at once.
			this.qee=new QuestionEntity();
			this.qee.ken=this.ken.Trim();
			// Default difficulty comes from the question bank window; for text questions
			// btnFile_Click turns it into a radio-button choice.
			this.qee.straitGrade=QuestionStoreroom.qs.qa.IniStraitGrade();
			this.qee.questionType="5";
			//题干描述
			this.qee.questionContent=this.QuestionDescribe.Trim();
			this.llbFile.Visible=false;
			// A file opened through the link label is closed on reset, and the bank window hidden
			// for it is shown again.
			if(this.pr!=null)
			{
				//重新显示题库窗口
				QuestionStoreroom.qs.qa.Visible=true;
				
				this.TopMost=false;
				if(!this.pr.HasExited)
					this.pr.Kill();
				this.pr=null;
			}
			this.KeyPreview=true;
			this.rtxtBrowse.Text="";
			this.rtxtFile.Text="";
		
			// Each case hides or disables what its subject does not use; setting SelectedIndex
			// inside BindComboBox fires cbWindowsManipulationType_SelectedIndexChanged, which
			// shows the first input panel.
			switch(this.ken.Trim())
			{
				case "1":
					//windows
					ShowLogic.ControlsNoVisible(this.rtxtFile,this.btnFile);
					BindComboBox(this.type,this.cbManipulationType,"text");
					this.QuestionDescribe="这是一道Windows操作题,操作的步骤如下所示：";
					//题干描述
					this.ShowQuestionDescribe();
					// Skipped once a question has been saved in this form.
					if(!IsshowLabel)
					this.LbinfoShow("      《Windows 操作题的出题指南》\n\n   1、每道操作题的本题位置就是考生考试目录下对应该题目编号的文件夹；\n\n   2、凡是录入文件路径时，不要填写绝对路径，直接填写需要考生操作的文件夹即可。\n   例如:路径aaa\\bbb 实际上就是考生文件夹的绝对路径+“题号\\aaa\\bbb\\”，题号文件夹由系统自动生成；.\n\n   3，如果您只要求在默认目录下进行“新建,修改,删除,移动”等操作，就无须填写文件夹栏。 \n\n             √我已看过出题指南 ");
					break;
				case "2":
					//word
					ShowLogic.CloseControls(this.plManipulation,this.btnDel,this.btnQuestionAdd,this.btnStepAdd);
					// Word uses a fixed first-level list; the operations themselves go into
					// cbManipulationType2 from the catalogue by ID range.
					BindComboBox(this.cbManipulationType,"字体格式","段落格式","页眉页脚、页码","文档编辑","字体效果","页面设置");
					break;
				case "3":
					//Excel
					ShowLogic.CloseControls(this.plManipulation,this.btnDel,this.btnQuestionAdd,this.btnStepAdd);
					BindComboBox(this.type,this.cbManipulationType,"text");
					if(!IsshowLabel)
					this.LbinfoShow("      《Excel 操作题的出题指南》\n\n   1,遇到必须填写区域或位置的空，其格式应严格按照Microsoft Excel格式，例如：A1代表A列第1行、B1代表B列第1行、A3代表A列第3行，等\n\n   2,如果您填写了不符合以上格式的内容则将在最终考试时导致考生的无法理解！\n\n\n\n\n             √我已看过出题指南 ");
					this.cbManipulationType.Width=150;
					break;
				case "6"://Internet
					ShowLogic.ControlsNoVisible(this.rtxtFile,this.btnFile);
					this.BindComboBox(this.type,this.cbManipulationType,"text");
					this.QuestionDescribe="这是一道Internet操作题,操作的步骤如下所示：";
					//题干描述
					this.ShowQuestionDescribe();
					this.cbManipulationType.Width=300;
					break;
				case "4":
					//Powerpoint
					ShowLogic.ControlsNoVisible(this.rtxtFile,this.btnFile);
					this.cbManipulationType.Width=250;
					//步骤添加按钮
					this.btnStepAdd.Enabled=true;
					//从题库录入
					this.QuestionDescribe="这是一道Powerpoint操作题,操作的步骤如下所示：";
					// The step panels must exist before the combo box is bound, because binding
					// selects index 0 and the change handler then adds sp1 to the group box.
					this.sp1=new PowerpointPanel.Step1("40");
					this.sp2=new PowerpointPanel.Step2("41");
					this.sp3=new PowerpointPanel.Step3("42");
					this.sp4=new PowerpointPanel.Step4("43");
					BindComboBox(this.cbManipulationType,"第一步，创建演示文稿","第二步，插入对象(文本框或艺术字)","第三步，设置对象(动画或边框颜色)","第四步，设置幻灯片属性");
					// The user cannot pick a step directly; PowerpointStepAdd and btnDel_Click
					// move the selection forward and back.
					this.cbManipulationType.Enabled=false;
					//题干描述
					this.ShowQuestionDescribe();
					break;
				case "5":
					//Access
					ShowLogic.ControlsNoVisible(this.rtxtFile,this.btnFile);
					this.cbManipulationType.Width=150;
					//步骤添加按钮
					this.btnStepAdd.Enabled=true;
					//从题库录入
					this.QuestionDescribe="这是一道Access操作题,操作的步骤如下所示：";
					// As for Powerpoint, these panels must exist before binding selects step 0 and
					// the handler adds sa1.
					this.sa1=new AccessPanel.Step1("50");
					this.sa2=new AccessPanel.Step2("51");
					this.sa3=new AccessPanel.Step3("52");
					this.sa4=new AccessPanel.Step4("53");
					BindComboBox(this.cbManipulationType,"第一步，创建数据库文件","第二步，创建表","第三步，创建字段","第四步，录入数据");
					this.cbManipulationType.Enabled=false;
					this.cbManipulationType.Width=200;
					//题干描述
					this.ShowQuestionDescribe();
					break;
				case "0":
					//文字录入
					ShowLogic.CloseControls(this.btnStepAdd,this.btnDel,this.btnQuestionAdd);
					ShowLogic.ControlsNoVisible(cbManipulationType,cbManipulationType2);
					this.QuestionDescribe="这是一道文字录入题,文字的内容如下所示：\n";
					this.ShowQuestionDescribe();
					break;
				default:
					break;
			}
		}
		public void ShowQuestionDescribe()
		{
			// Rebuilt from scratch on each call, so adding or deleting entries only needs this
			// call afterwards.
			this.rtxtBrowse.Text=this.GetManipulationDes();
		}
		/// <summary>
		/// 绑定下来框
		/// </summary>
		/// <param name="dt">数据表</param>
		/// <param name="cb">下拉框</param>
		/// <param name="bindColName">绑定列名</param>
		public void BindComboBox(DataTable dt,ComboBox cb,string bindColName)
		{
			// One item per row, in table order; a null table shows an error and disposes the whole
			// form.
			cb.Items.Clear();
			if(dt!=null)
			{
				foreach(DataRow dr in dt.Rows)
					cb.Items.Add(dr[bindColName].ToString().Trim());
				cb.SelectedIndex =0;
			}
			else
			{
				MessageBox.Show("暂时未有控件支持","系统错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.Dispose();
			}
		}
		/// <summary>
		/// 绑定控件
		/// </summary>
		/// <param name="cb">下拉框</param>
		/// <param name="strC">字符串数组</param>
		public void BindComboBox(ComboBox cb,params string[] strC)
		{
			cb.Items.Clear();
			for(int i=0;i<strC.Length;i++)
			{
				cb.Items.Add(strC[i]);
			}
			// Assigning the index raises SelectedIndexChanged, since clearing the items left no
			// selection; that is how the first panel gets shown.
			cb.SelectedIndex=0;
		}
		/// <summary>
		/// 判断面板是否为空
		/// </summary>
		/// <param name="ken">出题种类</param>
		/// <param name="path">路径</param>
		public void PanelShow(string ken,string path)
		{
			this.plManipulation.Show();
			this.plManipulation.Visible=true;
			this.plManipulation.BringToFront();
			this.cbManipulationType2.Visible=false;
			// A new catalogue object is built on every call for the current question group, and it
			// gets this form through qmShow.
			this.ml=new ManipulationLogicAccess(path,QuestionAdmin.questionGroup.Trim());
			this.ml.qmShow=this;
			// type is the catalogue for this ken; the combo boxes and GetCode all read from it.
			this.type=this.ml.Gettype(ken);
		}
		/// <summary>
		/// Chooses what goes into gbManipulationPanel for the choice just made: Windows, Excel and
		/// Internet load a catalogue panel by code, Word fills the second combo box first, and
		/// Powerpoint and Access swap in their prebuilt step panels.
		/// </summary>
		public void cbWindowsManipulationType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ken=="1")
				PanelShow(this.gbManipulationPanel,this.ml,ken,this.cbManipulationType);
			else if(ken=="2")
			{
				cbManipulationType2.Visible=true;
				this.gbManipulationPanel.Controls.Clear();
				// Each first-level index maps to an ID range; with ken "2" the range (11,14) looks
				// up the IDs "211" to "214".
				if(this.cbManipulationType.SelectedIndex ==0)
					BindComboBox(type,cbManipulationType2,"ID (1,10)","text");
				else if(this.cbManipulationType.SelectedIndex ==1)//字体格式
				{
					BindComboBox(type,cbManipulationType2,"ID (11,14)","text");
					// Passing false keeps the items from 11 to 14 and appends those from 52 to 59
					// after them.
					BindComboBox(type,this.cbManipulationType2,"ID (52,59)","text",false);
				}
				else if(this.cbManipulationType.SelectedIndex ==2)
					BindComboBox(type,cbManipulationType2,"ID (15,17)","text");
				else if(this.cbManipulationType.SelectedIndex ==3)
					BindComboBox(type,cbManipulationType2,"ID (18,29)","text");
				else if(this.cbManipulationType.SelectedIndex ==4)
					BindComboBox(type,cbManipulationType2,"ID (30,41)","text");
				else if(this.cbManipulationType.SelectedIndex ==5)
					BindComboBox(type,cbManipulationType2,"ID (42,51)","text");
				else if(this.cbManipulationType.SelectedIndex ==6)
					BindComboBox(type,cbManipulationType2,"ID (1,10)","text");
				else if(this.cbManipulationType.SelectedIndex ==7)//字体格式
				{
					BindComboBox(type,cbManipulationType2,"ID (11,14)","text");
					BindComboBox(type,this.cbManipulationType2,"ID (52,59)","text",false);
				}
				
			}
			else if(ken=="3")
			{//Excel
				this.gbManipulationPanel.Controls.Clear();
				PanelShow(this.gbManipulationPanel,this.ml,ken,this.cbManipulationType);
			}
			else if(ken=="6")
			{//Internet
				
				this.gbManipulationPanel.Controls.Clear();
				PanelShow(this.gbManipulationPanel,this.ml,ken,this.cbManipulationType);
			}
			else if(ken=="4")
			{
				// The step panels are reused, so values entered in them stay when the user steps
				// back and forth.
				if(this.cbManipulationType.SelectedIndex ==0)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sp1);
				}
				else if(this.cbManipulationType.SelectedIndex ==1)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sp2);
				}
				else if(this.cbManipulationType.SelectedIndex ==2)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sp3);
				}
				else if(this.cbManipulationType.SelectedIndex ==3)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sp4);
				}
			}
			else if(this.ken.Trim()=="5")
			{
				if(this.cbManipulationType.SelectedIndex ==0)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sa1);
				}
				else if(this.cbManipulationType.SelectedIndex ==1)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sa2);
				}
				else if(this.cbManipulationType.SelectedIndex ==2)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sa3);
				}
				else if(this.cbManipulationType.SelectedIndex ==3)
				{
					this.gbManipulationPanel.Controls.Clear();
					this.gbManipulationPanel.Controls.Add(sa4);
				}

			}
		}
		/// <summary>
		/// 显示所选操作的面板
		/// </summary>
		/// <param name="p">容器控件</param>
		/// <param name="ml">操作逻辑</param>
		/// <param name="ken">出题种类</param>
		/// <param name="cb">下拉框</param>
		public void PanelShow(Control p,ManipulationLogicAccess ml,string ken,ComboBox cb)
		{
			p.Controls.Clear();
			// cb.SelectedItem must be a string that matches a text row in type; GetCode turns it
			// into the ID that GetPanel uses to build the panel.
			p.Controls.Add((Control)ml.GetPanel(ken,GetCode((cb.SelectedItem as string).Trim()),p));
		}
		/// <summary>
		/// 查找编码
		/// </summary>
		/// <param name="dt">数据表</param>
		/// <param name="bindColName">列名</param>
		/// <param name="selectStr">条件语句</param>
		/// <returns>编码</returns>
		public string GetCode(DataTable dt,string bindColName,string selectStr)
		{
			// Takes the first row that matches the filter; the filter must match at least one row,
			// or indexing [0] throws.
			string code=dt.Select(selectStr)[0][bindColName].ToString().Trim();
			if(code!=null)
				return code;
			else
				return null;
		}
		/// <summary>
		/// 根据操作名称查找编码
		/// </summary>
		/// <param name="text">操作名称</param>
		/// <returns>编码</returns>
		public string GetCode(string text)
		{
			// Single quotes are doubled so the text stays one literal in the DataTable filter; for
			// example O'K becomes text='O''K'.
			return GetCode(type,"ID","text='"+text.Trim().Replace("'","''")+"'");
		}
		/// <summary>
		/// 根据专题编码查找该专题下的每一个操作的具体类容并填充
		/// </summary>
		/// <param name="dt">数据表</param>
		/// <param name="cb">下拉框控件</param>
		/// <param name="selectStr">条件语句以ID(2,3)等开头、如select * from 表名 where ID(2,3)='10011'</param>
		/// <param name="bindColName">绑定列名</param>
		public  void BindComboBox(DataTable dt,ComboBox cb,string selectStr,string bindColName)
		{
			if(dt!=null)
			{
				// Parses a range spec of the form name (min,max): "ID (11,14)" gives ProName "ID",
				// Min 11 and Max 14.
				string ProName=selectStr.Substring(0,selectStr.IndexOf("(")).Trim();
				int Min=int.Parse(selectStr.Substring(selectStr.IndexOf("(")+1,selectStr.IndexOf(",")-selectStr.IndexOf("(")-1));
				int Max=int.Parse(selectStr.Substring(selectStr.IndexOf(",")+1,selectStr.IndexOf(")")-selectStr.IndexOf(",")-1));
				cb.Items.Clear();
				for(int i=Min;i<=Max;i++)
				{
					// The value compared is ken followed by i as text, so ken "2" and i 11 select
					// rows where ID='211'; rows come out grouped by i in ascending order.
					foreach(DataRow dr in dt.Select(ProName+"='" +ken.Trim()+ i+ "'"))
						cb.Items.Add(dr[bindColName].ToString().Trim());
				}
				// An empty list makes SelectedIndex = 0 throw; the empty catch leaves the box
				// without a selection.
				try{
					cb.SelectedIndex =0;
				}
				catch{}
			}
			else
			{
				MessageBox.Show("暂时未有控件支持","系统错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.Dispose();
			}
		}
		/// <summary>
		/// 根据专题编码查找该专题下的每一个操作的具体类容并填充
		/// </summary>
		/// <param name="dt">数据表</param>
		/// <param name="cb">下拉框控件</param>
		/// <param name="selectStr">条件语句以ID(2,3)等开头、如select * from 表名 where ID(2,3)='10011'</param>
		/// <param name="bindColName">绑定列名</param>
		/// <param name="IsClear">是否情况下拉框</param>
		public  void BindComboBox(DataTable dt,ComboBox cb,string selectStr,string bindColName,bool IsClear)
		{
			if(dt!=null)
			{
				string ProName=selectStr.Substring(0,selectStr.IndexOf("(")).Trim();
				int Min=int.Parse(selectStr.Substring(selectStr.IndexOf("(")+1,selectStr.IndexOf(",")-selectStr.IndexOf("(")-1));
				int Max=int.Parse(selectStr.Substring(selectStr.IndexOf(",")+1,selectStr.IndexOf(")")-selectStr.IndexOf(",")-1));
				// Works like the four-argument overload, except that the list is cleared only when
				// IsClear is true, so a second range can be appended.
				if(IsClear)
					cb.Items.Clear();
				for(int i=Min;i<=Max;i++)
				{
					foreach(DataRow dr in dt.Select(ProName+"='" +ken.Trim()+ i+ "'"))
						cb.Items.Add(dr[bindColName].ToString().Trim());
				}
				try{
					cb.SelectedIndex =0;
				}
				catch{}
			}
			else
			{
				MessageBox.Show("暂时未有控件支持","系统错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.Dispose();
			}
		}
		public void btnCanel_Click(object sender, System.EventArgs e)
		{
			// Closes any file opened from the link first, then disposes this form and brings the
			// question bank window back to the front.
			if(this.pr!=null)
			{
				//重新显示题库窗口
				QuestionStoreroom.qs.qa.Visible=true;
				
				this.TopMost=false;
				if(!this.pr.HasExited)
					this.pr.Kill();
				this.pr=null;
			}
			this.Dispose();
			QuestionStoreroom.qs.qa.Show();
			QuestionStoreroom.qs.qa.BringToFront();
		}

		public void cbManipulationType2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only Word uses the second combo box; the operation chosen in it decides the panel in
			// gbManipulationPanel.
			if(ken=="2")
				PanelShow(this.gbManipulationPanel,this.ml,"2",this.cbManipulationType2);
		}
		public void btnFile_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd=new OpenFileDialog();
			ofd.InitialDirectory=Application.StartupPath;
			// Only Word, Excel and text questions use a file; other ken values do nothing here.
			if(this.ken.Trim()=="2")
			{
				ofd.Filter="Word 标准文档|*.doc";
				if(ofd.ShowDialog()==DialogResult.OK)
				{
					
					this.rtxtFile.Text=ofd.FileName.Trim();
					ShowLogic.OpenControls(this.plManipulation,this.btnDel,this.btnQuestionAdd,this.btnStepAdd);
					// Keeps only the file name (after the last separator). The question refers to
					// the file relative to the examinee folder, not by its full path.
					string sFile=Path.GetFileName(rtxtFile.Text);
					this.QuestionDescribe="这是一道Word操作题,操作的文件是："+sFile;
					ManipulationEntity me=new ManipulationEntity();
					// The opening entry gets the ID ken+"0", that is "20" for Word, which
					// btnQuestionAdd_Click marks with NotTally "0" instead of "1".
					me.ManipulationID=this.ken+"0";
					me.ManipulationDescribing="打开考生文件夹下的("+sFile+")文件";
					me.Para1=sFile;
					// PathFile keeps the bare name and rtxtFile the full path; both go to
					// AddManipulation when the question is saved.
					this.PathFile=sFile;
					this.qee.Mec.Add(me);
					this.llbFile.Visible=true;
					this.ShowQuestionDescribe();
				}
			}
			else if(this.ken.Trim()=="3")
			{
				ofd.Filter="Exce 标准文档|*.xls";
				if(ofd.ShowDialog()==DialogResult.OK)
				{
					this.rtxtFile.Text=ofd.FileName.Trim();
					string sFile=Path.GetFileName(rtxtFile.Text);
					ShowLogic.OpenControls(this.plManipulation,this.btnDel,this.btnQuestionAdd,this.btnStepAdd);
					this.QuestionDescribe="这是一道Excel操作题,操作的文件是："+sFile;
					ManipulationEntity me=new ManipulationEntity();
					// Gives "30" for Excel, the other ID that btnQuestionAdd_Click marks with
					// NotTally "0".
					me.ManipulationID=this.ken+"0";
					me.ManipulationDescribing="打开考生文件夹下的("+sFile+")文件";
					me.Para1=sFile;
					this.PathFile=sFile;
					this.qee.Mec.Add(me);
					this.llbFile.Visible=true;
					this.ShowQuestionDescribe();
				}
			}
			else if(this.ken.Trim()=="0")
			{
				ofd.Filter="文本文档|*.txt";
				if(ofd.ShowDialog()==DialogResult.OK)
				{
					this.rtxtFile.Text=ofd.FileName.Trim();
					ShowLogic.OpenControls(this.btnQuestionAdd);
					// The file is decoded as GB2312, whatever encoding it was saved in.
					StreamReader sr=new StreamReader(ofd.FileName.Trim(), System.Text.Encoding.GetEncoding("gb2312"));
					string sFile=sr.ReadToEnd();
					// The shown text keeps the original layout, while the stored content below
					// loses it.
					this.QuestionDescribe="这是一道文字录入题，文字内容如下:\n"+sFile;
					// Line breaks, backslashes and single quotes are removed; for example
					// "ab\r\ncd" is stored as "abcd", length 4.
					sFile=sFile.Replace("\r\n","");
					sFile=sFile.Replace("\r","");
					sFile=sFile.Replace("\n","");
					sFile=sFile.Replace(@"\","");
					sFile=sFile.Replace("'","");
					this.qee.questionContent=sFile;
					this.ShowQuestionDescribe();
					this.gbManipulationPanel.Controls.Clear();
					Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel.TextPanel t=new Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel.TextPanel();
					tpp=t;
					t.TextLength=sFile.Length;
					// A stored grade of "0" checks rbeasy, "1" checks rbmidder, and anything else
					// checks rbhard.
					if(this.qee.straitGrade.Trim()=="0")
						t.rbeasy.Checked=true;
					else if(this.qee.straitGrade.Trim()=="1")
						t.rbmidder.Checked=true;
					else
						t.rbhard.Checked=true;
					this.TextLength=sFile.Length;
					this.gbManipulationPanel.Controls.Add(t);
				}
			}
		}
		/// <summary>
		/// 参数赋值
		/// </summary>
		/// <param name="me">操作实体</param>
		/// <param name="par">操作参数</param>
		/// <returns>true:成功、false:失败</returns>
		public bool ParamsTo(ref ManipulationEntity me,string[] par)
		{
			// Copies par[0] to par[7] into Para1 to Para8 in order; values past the eighth are
			// ignored, and an empty array returns true.
			if(par.Length != 0)
			{
				//para1 第一个操作参数
				if(par.Length >= 1)
				{
					// For every ken except "1", a blank value stops the copy and returns false;
					// the values before it have already been written to me.
					if(par[0].Trim()=="" & ken.Trim() != "1")
						return false;
					me.Para1=par[0];
				}
				//para2 第二个操作参数
				if(par.Length >= 2)
				{
					if(par[1].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para2=par[1];
				}
				//para3 第三个操作参数
				if(par.Length >= 3)
				{
					if(par[2].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para3=par[2];
				}
				//para4 第四个操作参数
				if(par.Length >= 4)
				{
					if(par[3].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para4=par[3];
				}
				//para5 第五个操作参数
				if(par.Length >= 5)
				{
					if(par[4].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para5=par[4];
				}
				if(par.Length >= 6)
				{
					if(par[5].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para6=par[5];
				}
				if(par.Length >= 7)
				{
					if(par[6].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para7=par[6];
				}
				if(par.Length >= 8)
				{
					if(par[7].Trim()==""  & ken.Trim() != "1")
						return false;
					me.Para8=par[7];
				}
			}
			else
				return true;
			return true;
		}
		/// <summary>
		/// 获取题干描述
		/// </summary>
		/// <returns>题干描述</returns>
		public string GetManipulationDes()
		{
			// Text questions return only the header, before questionContent is overwritten, so the
			// cleaned text set in btnFile_Click stays in qee.
			string des=this.QuestionDescribe+"\n";
			if(ken.Trim()=="0")
				return des;
			this.qee.questionContent=this.QuestionDescribe.Trim();
			// One line per entry, in the order the entries were added.
			for(int i=0;i<qee.Mec.Count;i++)
			{
				des+=this.qee.Mec[i].ManipulationDescribing.Trim()+"\n";
			}
			return des;
		}
		public void btnStepAdd_Click(object sender, System.EventArgs e)
		{
			// Resets the per-step count before any Add call.
			j=0;
			
			if(ken.Trim()=="1")
			{//windows
				ManipulationEntity me=new ManipulationEntity();
				//参数和操作控件ID
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					// Only Windows questions use ManipulationControlWindows, the others
					// ManipulationControl; in each case Controls[0] is the panel placed by the
					// combo-box handlers.
					IManipulationControl	m=new ManipulationControlWindows();
					this.Add(true,ref me,m,GetCode(this.cbManipulationType.Text.Trim()),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
			else if(ken.Trim()=="2")
			{
				//word
				ManipulationEntity me=new ManipulationEntity();
				//参数和操作控件ID
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					ManipulationControl	m=new ManipulationControl();
					// For Word the code comes from the second combo box, which holds the actual
					// operation.
					this.Add(true,ref me,m,GetCode(this.cbManipulationType2.Text.Trim()),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
			else if(ken.Trim()=="3")
			{
				//Excel
				ManipulationEntity me=new ManipulationEntity();
				//参数和操作控件ID
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					ManipulationControl	m=new ManipulationControl();
					this.Add(true,ref me,m,GetCode(this.cbManipulationType.Text.Trim()),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
			else if(ken.Trim()=="6")
			{
				//Internet
				ManipulationEntity me=new ManipulationEntity();
				//参数和操作控件ID
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					ManipulationControl	m=new ManipulationControl();
					this.Add(true,ref me,m,GetCode(this.cbManipulationType.Text.Trim()),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
			else if(ken.Trim()=="4")
			{
				//Powerpoint
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					// The shown step panel's Text tells PowerpointStepAdd which step is being
					// added.
					this.PowerpointStepAdd(this.gbManipulationPanel.Controls[0].Text.Trim(),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
			else if(ken.Trim()=="5")
			{
				//Access
				if(this.gbManipulationPanel.Controls.Count!=0)
				{
					AccessStepAdd(this.gbManipulationPanel.Controls[0].Text.Trim(),this.gbManipulationPanel.Controls[0]);
					//题干描述
					this.ShowQuestionDescribe();
				}
			}
		}
		public string CheckControlChecked(params Control[] con)
		{
			return null;
		}

		/// <summary>
		/// Powerpoint步骤添加
		/// </summary>
		/// <param name="MCodeStep">步骤编号</param>
		/// <param name="con">步骤面板</param>
		public void PowerpointStepAdd(string MCodeStep,Control con)
		{
			// MCodeStep is the shown panel's Text; the branches match "40" to "43", the strings
			// iniQee passes to the Step1 to Step4 constructors, and each step stores its entry
			// count in k.
			j=0;
			ManipulationEntity me=new ManipulationEntity();
			//参数和操作控件ID第一步
			 ManipulationControl m=new ManipulationControl();
			if(MCodeStep.Trim()=="40")
			{
				m=new ManipulationControl();
				// Step one is read whole from its panel with IsAuto true and the ID "50".
				this.Add(true,ref me,m,"50",con);
				this.k[0]=j;
			}
				//参数和操作控件ID第二步
			else if(MCodeStep.Trim()=="41")
			{
				// Step three's colour options are shown only when rbInsertTextGroup is chosen in
				// sp2, so this runs before step three is displayed.
				if(!sp2.rbInsertTextGroup.Checked)
				{
					sp3.rbTextColor.Visible=false;
					sp3.rbFrameColor.Visible=false;
					sp3.cbTextColor.Visible=false;
					sp3.cbFrameColor.Visible=false;
				}
				else
				{
					sp3.rbTextColor.Visible=true;
					sp3.rbFrameColor.Visible=true;
				}
				if(sp2.rbInsertTextGroup.Checked)
					me.ManipulationID="51";
				else if(sp2.rbInsertText.Checked)
					me.ManipulationID="52";
				else if(sp2.rbInsertImage.Checked)
					me.ManipulationID="53";
					
				m=new ManipulationControl();
				this.Add(true,ref me,m,me.ManipulationID,con);
				this.k[1]=j;
			}
			else if(MCodeStep.Trim()=="42")
			{
				// Each checked option becomes its own entry with IsAuto false, so a failed option
				// can roll back the ones added before it in this step.
				j=0;
				if(!sp2.rbInsertTextGroup.Checked)
				{
					//参数和操作控件ID第三步
					if(sp3.ckCatoon.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"54",sp3.ckCatoon,sp3.cbCatoon);
					}
					if(sp3.ckUrl.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"57",sp3.ckUrl,sp3.txtUrl);
					}
				}
				else
				{
					//参数和操作控件ID第三步
					if(sp3.ckCatoon.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"54",sp3.ckCatoon,sp3.cbCatoon);
					}
					if(sp3.rbFrameColor.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"55",sp3.rbFrameColor,sp3.cbFrameColor);
					}
					else if(sp3.rbTextColor.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"56",sp3.rbTextColor,sp3.cbTextColor);
					}
					if(sp3.ckUrl.Checked)
					{
						m=new ManipulationControl();
						this.Add(false,ref me,m,"57",sp3.ckUrl,sp3.txtUrl);
					}
				}
				this.k[2]=j;
			}
			else if(MCodeStep.Trim()=="43")
			{
				//参数和操作控件ID第四步
				if(sp4.ckSwitch.Checked)
				{
					m=new ManipulationControl();
					this.Add(false,ref me,m,"58",sp4.ckSwitch,sp4.cbSwitch);
				}
				if(sp4.ckBackColor.Checked)
				{
					m=new ManipulationControl();
					this.Add(false,ref me,m,"59",sp4.ckBackColor,sp4.cbBackColor);
				}
				if(sp4.ckUpdate.Checked)
				{
					m=new ManipulationControl();
					this.Add(false,ref me,m,"510",sp4.ckUpdate);
				}
				this.k[3]=j;
			
			}
			// The next step is selected only when the last Add did not fail; selecting it fires
			// the change handler, which shows the next panel.
			if(this.cbManipulationType.SelectedIndex !=3)
			{
				if(!this.bo)
					this.cbManipulationType.SelectedIndex =this.cbManipulationType.SelectedIndex +1;
			}
			else
			{
				// On the last step the add button is disabled once any of the three options is
				// checked.
				if(sp4.ckBackColor.Checked |sp4.ckSwitch.Checked |sp4.ckUpdate.Checked)
					this.btnStepAdd.Enabled=false;
			}
		}
		/// <summary>
		/// Access步骤添加
		/// </summary>
		/// <param name="MCodeStep">步骤编号</param>
		/// <param name="con">步骤面板</param>
		public void AccessStepAdd(string MCodeStep,Control con)
		{
			// Mirrors PowerpointStepAdd with the codes swapped: the Access panel texts "50" to
			// "53" produce the entry IDs "40" to "43".
			j=0;
			ManipulationEntity me=new ManipulationEntity();
			//参数和操作控件ID第一步
			ManipulationControl m=new ManipulationControl();
			if(MCodeStep.Trim()=="50")
			{
				this.Add(true,ref me,m,"40",con);
				this.k[0]=j;
			}
				//参数和操作控件ID第二步
			else if(MCodeStep.Trim()=="51")
			{
				this.Add(true,ref me,m,"41",con);
				this.k[1]=j;
			}
			else if(MCodeStep.Trim()=="52")
			{
				//表列
				MatrixMode mm=new MatrixMode(this.sa4.qgaRowPanel.panel1.Width,this.sa4.qgaRowPanel.panel1.Width/2,21,0,20,0,5);
				//清理列标题
				this.sa4.lvRow.Columns.Clear();
				// Step four's input row is rebuilt from the field list in sa3 each time step three
				// is added, so its columns match the defined fields.
				this.sa4.qgaRowPanel.panel1.Controls.Clear();
				// Fields of type "OLE 对象", "超级链接" or "自动编号" get a field entry but no input column;
				// "数字" fields get a column whose text box clears itself on non-digit keys.
				for(int i=0;i<this.sa3.lvCol.Items.Count;i++)
				{
					//参数和操作控件ID第三步
					if(this.sa3.lvCol.Items[i].SubItems[1].Text=="OLE 对象" |  this.sa3.lvCol.Items[i].SubItems[1].Text=="超级链接" | this.sa3.lvCol.Items[i].SubItems[1].Text=="自动编号" )
						this.Add("42",this.sa3.lvCol.Items[i]);
					else if(this.sa3.lvCol.Items[i].SubItems[1].Text=="数字" )
					{
						LabelTextLabel ltl=new LabelTextLabel();
						// Placed by the field's index in sa3.lvCol, so a skipped field type leaves
						// its slot empty.
						ltl.Location=mm.GetPoint(i);
						ltl.label1.Text=this.sa3.lvCol.Items[i].SubItems[0].Text;
						ltl.textBox1.KeyUp+=new KeyEventHandler(textBox1_KeyUp);
						ltl.label2.Text=this.sa3.lvCol.Items[i].SubItems[1].Text;
						ColumnHeader ch=new ColumnHeader();
						ch.Text=ltl.label1.Text;
						this.sa4.lvRow.Columns.Add(ch);
						this.sa4.qgaRowPanel.panel1.Controls.Add(ltl);
						this.Add("42",this.sa3.lvCol.Items[i]);
					}
					else
					{
						LabelTextLabel ltl=new LabelTextLabel();
						ltl.Location=mm.GetPoint(i);
						ltl.label1.Text=this.sa3.lvCol.Items[i].SubItems[0].Text;
						ltl.label2.Text=this.sa3.lvCol.Items[i].SubItems[1].Text;
						ColumnHeader ch=new ColumnHeader();
						ch.Text=ltl.label1.Text;
						this.sa4.lvRow.Columns.Add(ch);
						this.sa4.qgaRowPanel.panel1.Controls.Add(ltl);
						this.Add("42",this.sa3.lvCol.Items[i]);
					}
				}
				this.k[2]=j;
				

			}
			else if(MCodeStep.Trim()=="53")
			{
				//参数和操作控件ID最后一步
				for(int i=0;i<this.sa4.lvRow.Items.Count;i++)
					this.Add("43",this.sa4.lvRow.Items[i]);

				// Each row in sa4.lvRow has become one "43" entry, and k[3] holds that count.
				this.k[3]=j;
			}

			if(this.cbManipulationType.SelectedIndex !=3)
			{
				if(!this.bo)
					this.cbManipulationType.SelectedIndex =this.cbManipulationType.SelectedIndex +1;
			}
			else
			{
				// Access disables adding after the last step without any further check.
				this.btnStepAdd.Enabled=false;
			}
		}
		/// <summary>
		/// 进行"42和43"的操作
		/// </summary>
		/// <param name="MC">42和43</param>
		/// <param name="lvi">列表元素</param>
		public void Add(string MC,ListViewItem lvi)
		{
			if(MC=="42")
			{
				// Each call counts one entry in j, so k gets the number of fields or rows added.
				j++;
				ManipulationEntity me=new ManipulationEntity();
				ManipulationControl	m=new ManipulationControl();
				string s=ManipulationLogicAccess.GetManipulationDescribe(m,lvi);
				// The description comes back as comma-separated values; for "42" the first three
				// are field name, data type and field size, and ParamsTo copies them into Para1
				// onward.
				string[] paras=s.Split(',');
				me.ManipulationDescribing="请您添加一字段,字段名称为:("+paras[0].Trim()+")  数据类型为:("+paras[1].Trim()+")   字段大小为:("+paras[2].Trim()+")";
				me.ManipulationID=MC.Trim();
				//参数赋值
				this.ParamsTo(ref me,paras);
				qee.Mec.Add(me);
			}
				//43代表access操作
			else if(MC=="43")
			{
				j++;
				ManipulationEntity me=new ManipulationEntity();
				ManipulationControl	m=new ManipulationControl();
				string s=ManipulationLogicAccess.GetManipulationDescribe(m,lvi);
				string pa="";
				string[] paras=s.Split(',');
				s="";
				for(int i=0;i<this.sa4.lvRow.Columns.Count;i++)
				{
					// paras must hold at least one value per column of sa4.lvRow.
					s+="  字段：("+this.sa4.lvRow.Columns[i].Text+") 的值为："+"("+paras[i].Trim()+").\n\t\t ";
					// Para1 collects name=value pairs with a trailing comma; columns A and B with
					// the values 1 and 2 give "A=1,B=2,".
					pa+=this.sa4.lvRow.Columns[i].Text+"="+paras[i].Trim()+",";
				}
				me.ManipulationDescribing="请您添加一行数据,"+s;
				me.ManipulationID=MC.Trim();
				me.Para1=pa;
				qee.Mec.Add(me);
			}

		}
		/// <summary>
		/// Add ManipulationID
		/// </summary>
		/// <param name="IsAuto">是否连带参数操作</param>
		/// <param name="me">操作控件</param>
		/// <param name="MC">操作编号</param>
		/// <param name="con">参数控件数组</param>
		public void Add(bool IsAuto,ref ManipulationEntity me,IManipulationControl mc,string MC,params Control[] con)
		{
			// With IsAuto true the description is read with con[0] first, otherwise with mc first
			// and all controls. When j is above zero and the check fails, the entries added
			// earlier in this step are removed.
			if(!IsAuto)
				if(this.j==0)
				{
					me=new ManipulationEntity();
					me.ManipulationDescribing=ManipulationLogicAccess.GetManipulationDescribe(mc,con);
					if(mc.par!=null)
					{
						// mc.par is split on the en dash and the last piece is dropped, so "a–b–"
						// gives { "a", "b" }.
						string[] para=mc.par.Split('–');
						string[] strv=new string[para.Length-1];
						for(int i=0;i<strv.Length;i++)
							strv[i]=para[i];
						if(this.ParamsTo(ref me,strv))
						{
							me.ManipulationID=MC.Trim();
							qee.Mec.Add(me);
							this.bo=false;
						}
						else
							this.bo=MessageBox.Show("您未填写参数！")==DialogResult.OK;
					}
					else
					{
						this.bo=false;
						me.ManipulationID=MC.Trim();
						qee.Mec.Add(me);
					}
				}
				else
				{
					// An option that already failed in this step has rolled the step back, so the
					// remaining options add nothing and the failure stays set.
					if(this.bo)
						return;
					me=new ManipulationEntity();
					me.ManipulationDescribing=ManipulationLogicAccess.GetManipulationDescribe(mc,con);
					if(mc.par!=null)
					{
						string[] para=mc.par.Split('–');
						string[] strv=new string[para.Length-1];
						for(int i=0;i<strv.Length;i++)
							strv[i]=para[i];
						if(this.ParamsTo(ref me,strv))
						{
							me.ManipulationID=MC.Trim();
							qee.Mec.Add(me);
							this.bo=false;
						}
						else
						{
							this.bo=MessageBox.Show("您未填写参数！")==DialogResult.OK;
							// Calls Mec.Remove() j times, once for each earlier Add in this step.
							for(int i=0;i<this.j;i++)
								qee.Mec.Remove();

						}
					}
					else
					{
						this.bo=false;
						me.ManipulationID=MC.Trim();
						qee.Mec.Add(me);
					}
				}
			else
				if(this.j==0)
			{
				me=new ManipulationEntity();
				me.ManipulationDescribing=ManipulationLogicAccess.GetManipulationDescribe(con[0],mc);
				// This branch strips newlines and spaces, while the j > 0 branch below removes the
				// two characters backslash and n, then trims.
				me.ManipulationDescribing=me.ManipulationDescribing.Replace("\n","");
				me.ManipulationDescribing=me.ManipulationDescribing.Replace(" ","");
				if(mc.par!=null)
				{
					string[] para=mc.par.Split('–');
					string[] strv=new string[para.Length-1];
					for(int i=0;i<strv.Length;i++)
						strv[i]=para[i];
					if(this.ParamsTo(ref me,strv))
					{
						me.ManipulationID=MC.Trim();
						qee.Mec.Add(me);
						this.bo=false;
					}
					else
						this.bo=MessageBox.Show("您未填写参数！")==DialogResult.OK;
				}
				else
				{
					this.bo=false;
					me.ManipulationID=MC.Trim();
					qee.Mec.Add(me);
				}
			}
			else
			{
				me=new ManipulationEntity();
				me.ManipulationDescribing=ManipulationLogicAccess.GetManipulationDescribe(con[0],mc);
				me.ManipulationDescribing=me.ManipulationDescribing.Replace("\\n","");
				me.ManipulationDescribing=me.ManipulationDescribing.Trim();
				if(mc.par!=null)
				{
					string[] para=mc.par.Split('–');
					string[] strv=new string[para.Length-1];
					for(int i=0;i<strv.Length;i++)
						strv[i]=para[i];
					if(this.ParamsTo(ref me,strv))
					{
						me.ManipulationID=MC.Trim();
						qee.Mec.Add(me);
						this.bo=false;
					}
					else 
					{
						this.bo=MessageBox.Show("您未填写参数！")==DialogResult.OK;
						for(int i=0;i<this.j;i++)
							qee.Mec.Remove();

					}
				}
				else
				{
					this.bo=false;
					me.ManipulationID=MC.Trim();
					qee.Mec.Add(me);
				}
			}
			// Incremented even when the check failed; only the early return above skips it.
			this.j++;
		}

		public void btnDel_Click(object sender, System.EventArgs e)
		{
			// Does nothing when the question has no entries.
			if(qee.Mec.Count!=0)
			{
				if(this.ken.Trim()!="4" & this.ken.Trim()!="5")
				{
					// Windows and Internet remove one entry per click; Word and Excel do the same
					// but reset the whole form through iniQee when none remain, which also clears
					// the chosen file.
					if(this.ken.Trim()!="2" & this.ken.Trim()!="3")
						qee.Mec.Remove();
					else
					{
						qee.Mec.Remove();
						if(qee.Mec.Count==0)
							iniQee();
					}
				}

				if(this.ken.Trim()=="5")
				{
					// Steps the selection back first, which fires the change handler and shows the
					// previous panel; then the last entry's ID decides how many entries go.
					if(this.cbManipulationType.SelectedIndex !=0)
						this.cbManipulationType.SelectedIndex =this.cbManipulationType.SelectedIndex -1;
					this.btnStepAdd.Enabled=true;
				
					if(qee.Mec[qee.Mec.Count-1].ManipulationID=="40")
					{
						for(int i=0;i<k[0];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="41")
					{
						for(int i=0;i<k[1];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="42")
					{
						for(int i=0;i<k[2];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="43")
					{
						// Removing step four also removes step three's entries, because step
						// four's columns are built from step three.
						for(int i=0;i<k[3];i++)
							qee.Mec.Remove();
						for(int i=0;i<k[2];i++)
							qee.Mec.Remove();
					
					}
				}
				if(this.ken.Trim()=="4")
				{
					if(this.cbManipulationType.SelectedIndex !=0)
						this.cbManipulationType.SelectedIndex =this.cbManipulationType.SelectedIndex -1;
					this.btnStepAdd.Enabled=true;
				
					// IDs "51" to "53" belong to step two, "54" to "57" to step three, and "58",
					// "59" and "510" to step four, as set in PowerpointStepAdd.
					if(qee.Mec[qee.Mec.Count-1].ManipulationID=="50")
					{
						for(int i=0;i<k[0];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="51"|qee.Mec[qee.Mec.Count-1].ManipulationID=="52"|qee.Mec[qee.Mec.Count-1].ManipulationID=="53")
					{
						for(int i=0;i<k[1];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="54"|qee.Mec[qee.Mec.Count-1].ManipulationID=="55"|qee.Mec[qee.Mec.Count-1].ManipulationID=="56"|qee.Mec[qee.Mec.Count-1].ManipulationID=="57")
					{
						for(int i=0;i<k[2];i++)
							qee.Mec.Remove();
					}
					else if(qee.Mec[qee.Mec.Count-1].ManipulationID=="58"|qee.Mec[qee.Mec.Count-1].ManipulationID=="59"|qee.Mec[qee.Mec.Count-1].ManipulationID=="510")
					{
						for(int i=0;i<k[3];i++)
							qee.Mec.Remove();
						for(int i=0;i<k[2];i++)
							qee.Mec.Remove();
					
					}
				}
				this.ShowQuestionDescribe();
			}
			
		}
		public void btnQuestionAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(qee.Mec.Count!=0)
				{
					for(int i=0;i<this.qee.Mec.Count;i++)
					{
						// The file-opening entries "20" and "30" get NotTally "0", all others "1".
						if(qee.Mec[i].ManipulationID=="20"|qee.Mec[i].ManipulationID=="30")
							qee.Mec[i].NotTally="0";
						else
							qee.Mec[i].NotTally="1";
					}
					string FileName="";
					FileName=this.rtxtFile.Text.Trim();
					// Word and Excel also pass the full path and the bare name of the chosen file.
					if(qee.ken.Trim()=="2" | qee.ken.Trim()=="3")
						ManipulationLogicAccess.AddManipulation(FileName,PathFile,qee);
					else
						ManipulationLogicAccess.AddManipulation(qee);
					DataSet ds=QuestionStoreroom.qs.qa.qgSingle.QuestionSelect("5");
					// Copy is needed because a DataTable can belong to only one DataSet; the
					// relation below links the two tables on their TH column.
					ds.Tables.Add(ManipulationLogicAccess.GetManipulationTable(QuestionStoreroom.qs.qa.qgSingle.QuestionGroupID.Trim()).Copy());
					DataRelation dr=new DataRelation("",ds.Tables["RowFilterTable"].Columns["TH"],ds.Tables["ManipulationTable"].Columns["TH"]);
					ds.Relations.Add(dr);
					// The bank window gets the new data set and relation; the form then resets for
					// the next question without closing.
					QuestionStoreroom.qs.qa.dsss=ds;
					QuestionStoreroom.qs.qa.dre=dr;
                    this.IsshowLabel=true;
					this.iniQee();
				}
				else if(ken.Trim()=="0")
				{
					// Text questions have no entries and are saved directly; tpp exists only after
					// a text file was loaded.
					this.qee.straitGrade=this.tpp.GetStraitGrade();
					this.qee.optionA=this.GetTextAllTime(this.tpp.TextLength,this.tpp.speed);
					QuestionStoreroom.qs.qa.qgSingle.QuestionAdd(qee);
					DataSet ds=QuestionStoreroom.qs.qa.qgSingle.QuestionSelect("5");
					ds.Tables.Add(ManipulationLogicAccess.GetManipulationTable(QuestionStoreroom.qs.qa.qgSingle.QuestionGroupID.Trim()).Copy());
					DataRelation dr=new DataRelation("",ds.Tables["RowFilterTable"].Columns["TH"],ds.Tables["ManipulationTable"].Columns["TH"]);
					ds.Relations.Add(dr);
					QuestionStoreroom.qs.qa.dsss=ds;
					QuestionStoreroom.qs.qa.dre=dr;
                    this.IsshowLabel=true;
					this.iniQee();
				}
				else
					MessageBox.Show("您未添加任何操作，该题目不能生成。");
			}
			catch
			{
				// Any failure while saving or refreshing ends here with one general message.
				MessageBox.Show("无法生成试题，请检查您的录入中是否包含非法字符！\n注意：不能有绝对路径，路径中也不能出现*?/:等非法字符");
			}
			

		}
		////////文本录入类型题////////
		/// <summary>
		/// 根据录入长度和速度确定考试时间
		/// </summary>
		/// <param name="CharLength">字符长度</param>
		/// <param name="Speed">速度</param>
		/// <returns></returns>
		public string GetTextAllTime(int CharLength,int Speed)
		{
			// 60 divided by Speed, times the length, truncated: length 100 at speed 30 gives 60/30
			// = 2 and a result of "200".
			double charminute=60d/Speed;
			double textminute=charminute*CharLength;
			return ((int)textminute).ToString();
		}
		public void QuestionManipulation_KeyUp(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//限制只能输入数字
			if(this.sa3!=null)
			{
				// Wired to KeyPress; with KeyPreview on, the form sees each key first and marks
				// non-digits as handled while sa3.txtColSize has focus, so they never reach the
				// box.
				if(this.sa3.txtColSize.Focused)
				{
					if(!TxtValidate(e.KeyChar))
						e.Handled=true;
					else
						e.Handled=false;
				}
			}
		}

		private void QuestionManipulation_MouseEnter(object sender, System.EventArgs e)
		{
			// Notices on mouse entry that the opened file's process has ended, then resets TopMost
			// and the link text.
			if(this.pr!=null)
			{
				
				if(pr.HasExited)
				{
					this.TopMost=false;
					this.llbFile.Text="链接到资源文件并打开";
					this.pr=null;
				}
			}
		}

		private void llbFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link toggles: the first click opens the full path in rtxtFile through the shell
			// and hides the bank window, the second shows the window again and ends the process.
			if(ken=="2" |ken=="3")
			{
				if(this.pr==null)
				{
					QuestionStoreroom.qs.qa.Visible=false;
					this.pr=System.Diagnostics.Process.Start(this.rtxtFile.Text);
					this.llbFile.Text="关闭该文件";
				}
				else
				{
					//重新显示题库窗口
					QuestionStoreroom.qs.qa.Visible=true;
					if(!this.pr.HasExited)
						this.pr.Kill();
					this.pr=null;
					this.llbFile.Text="链接到资源文件并打开";
				}
			}
		}
		///<summary>
		///限制数字类型的tb只能输入数字
		///</summary>
		///<param name="ch">按键</param>
		public static bool TxtValidate(char ch) 
		{ 
			// Allows only the digits 0 to 9 and backspace.
			if(!(ch >= '0' && ch <= '9'|| ch == '\b'))
				return false; 
			else
				return true; 
		}
		public void textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool IsNumber=false;
			// Compares the key code with D0 to D9 and NumPad0 to NumPad9; any other key released
			// clears the whole box.
			for(int i=0;i<10;i++)
				if(e.KeyCode.ToString()=="D"+i.ToString()|e.KeyCode.ToString()=="NumPad"+i.ToString())
					IsNumber=true;
			if(! IsNumber)
				(sender as TextBox).Text="";
		}
		
		public void lbInfo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the bottom 40 pixels, where the guide text ends with its confirmation line,
			// close the label; at the height of 212 that means Y above 172.
			if(e.Y>this.lbInfo.Height-40)
				this.lbInfo.Visible=false;
		}

		public void lbInfo_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows the hand cursor over the same bottom strip that closes the label on click.
			if(e.Y>this.lbInfo.Height-40)
				this.lbInfo.Cursor=Cursors.Hand;
			else
				this.lbInfo.Cursor=Cursors.Default;
		
		}

		private void QuestionManipulation_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Alt+T opens the first combo box and gives it focus.
			if(e.Alt)
			{
				if(e.KeyCode==Keys.T)
				{
					this.cbManipulationType.DroppedDown=true;
					this.cbManipulationType.Select();
				}
			}
		}
		//移动
		private void formMove_changeSize(int sysCom,Cursor currType)
		{
			// Shows currType while the message is sent to this form's own handle, then restores
			// the default cursor.
			Cursor=currType;
			ReleaseCapture();
			SendMessage(this.Handle,0x112,sysCom,0);
			Cursor=Cursors.Default;
		}
		private void panel5_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.formMove_changeSize(0xf012,Cursors.SizeAll);
		}


		
		
	}
}
