/*
 * Runs the site management program. Main starts the message loop on this form, which first shows a
 * login panel and, once UserClass accepts the site code and password, replaces it with the module
 * menu. The static TheMain lets module forms reach back to this window, and SchoolID carries the
 * logged-in site code for the rest of the program. Most menu items open a module modelessly and
 * hide this window. The module brings it back itself, as FmStudentInfor does in its Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorririx.API.Registry.Classes;
using Sun.WebExam.ExamPointShow.ExamAdmin;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin;

namespace Sun.WebExam
{
	/// <summary>
	/// 主窗体：考点登录后显示各模块的菜单。
	/// </summary>
	public class FmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set in the constructor before InitializeComponent, so it refers to this window for the
		/// whole run. Module forms set its Visible back to true when they close.
		/// </summary>
		public static Form TheMain;
		/// <summary>
		/// Stays empty until a login succeeds. After that it holds the trimmed site code typed into
		/// the login panel.
		/// </summary>
		public static string SchoolID = "";

		private System.Windows.Forms.Panel panLogin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox txtSchoolID;
		public System.Windows.Forms.TextBox txtPassword;
		public System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuStudent;
		private System.Windows.Forms.MenuItem menuExam;
		private System.Windows.Forms.MenuItem menuCenter;
		private System.Windows.Forms.MenuItem menuSystem;

		public FmMain()
		{
			TheMain = this;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.panLogin = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSchoolID = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuStudent = new System.Windows.Forms.MenuItem("考生管理");
			this.menuExam = new System.Windows.Forms.MenuItem("考试管理");
			this.menuCenter = new System.Windows.Forms.MenuItem("考试中心");
			this.menuSystem = new System.Windows.Forms.MenuItem("系统");
			//
			// 登录
			//
			this.label1.Text = "考点代码：";
			this.label1.Location = new System.Drawing.Point(40, 40);
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label2.Text = "密　　码：";
			this.label2.Location = new System.Drawing.Point(40, 76);
			this.label2.Size = new System.Drawing.Size(80, 20);
			this.txtSchoolID.Location = new System.Drawing.Point(124, 38);
			this.txtSchoolID.Size = new System.Drawing.Size(140, 21);
			this.txtPassword.Location = new System.Drawing.Point(124, 74);
			this.txtPassword.Size = new System.Drawing.Size(140, 21);
			this.txtPassword.PasswordChar = '*';
			this.btnLogin.Text = "登录";
			this.btnLogin.Location = new System.Drawing.Point(124, 112);
			this.btnLogin.Size = new System.Drawing.Size(80, 26);
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			this.panLogin.Controls.AddRange(new Control[] { this.label1, this.label2, this.txtSchoolID, this.txtPassword, this.btnLogin });
			this.panLogin.Dock = System.Windows.Forms.DockStyle.Fill;
			//
			// 菜单
			//
			this.menuStudent.MenuItems.Add("考生信息", new System.EventHandler(this.menuStudentInfor_Click));
			this.menuStudent.MenuItems.Add("考次安排", new System.EventHandler(this.menuArrangeExamTime_Click));
			this.menuStudent.MenuItems.Add("成绩统计", new System.EventHandler(this.menuAchiveStat_Click));
			this.menuExam.MenuItems.Add("题库管理", new System.EventHandler(this.menuQuestionStoreroom_Click));
			this.menuExam.MenuItems.Add("试卷模板", new System.EventHandler(this.menuExamPageMode_Click));
			this.menuExam.MenuItems.Add("考试信息", new System.EventHandler(this.menuExamInfo_Click));
			this.menuExam.MenuItems.Add("阅卷评分", new System.EventHandler(this.menuTestGrade_Click));
			this.menuCenter.MenuItems.Add("导入考试文件", new System.EventHandler(this.menuSystemFTP_Click));
			this.menuCenter.MenuItems.Add("导出考试文件", new System.EventHandler(this.menuSystemFTPOut_Click));
			this.menuSystem.MenuItems.Add("数据初始化", new System.EventHandler(this.menuDataInitialize_Click));
			this.menuSystem.MenuItems.Add("注册", new System.EventHandler(this.menuRegist_Click));
			this.menuSystem.MenuItems.Add("退出", new System.EventHandler(this.menuExit_Click));
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] { this.menuStudent, this.menuExam, this.menuCenter, this.menuSystem });
			//
			// FmMain
			//
			this.AcceptButton = this.btnLogin;
			this.ClientSize = new System.Drawing.Size(480, 200);
			this.Controls.Add(this.panLogin);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "考点管理系统";
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new FmMain());
		}

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			// The site code is checked after trimming but the password as typed, so a password
			// made only of spaces still counts as filled in.
			if (this.txtSchoolID.Text.Trim() == "" || this.txtPassword.Text == "")
			{
				MessageBox.Show("请输入考点代码和密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (!new UserClass().Login(this.txtSchoolID.Text.Trim(), this.txtPassword.Text))
			{
				MessageBox.Show("考点代码或密码错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Reached only after Login returns true. The menu is attached only here, so no module
			// can be opened before a successful login.
			SchoolID = this.txtSchoolID.Text.Trim();
			this.panLogin.Visible = false;
			this.Menu = this.mainMenu1;
			this.Text = "考点管理系统 - " + SchoolID;
		}

		/// <summary>
		/// 打开模块窗体并隐藏主窗体；模块窗体关闭时恢复主窗体。
		/// </summary>
		private void ShowModule(Form fm)
		{
			// Shown modeless and then this window is hidden. It stays hidden until the module sets
			// TheMain visible again.
			fm.Show();
			this.Visible = false;
		}

		private void menuStudentInfor_Click(object sender, System.EventArgs e)
		{
			ShowModule(new FmStudentInfor());
		}

		private void menuArrangeExamTime_Click(object sender, System.EventArgs e)
		{
			ShowModule(new FmArrangeExamTime());
		}

		private void menuAchiveStat_Click(object sender, System.EventArgs e)
		{
			ShowModule(new Sun.WebExam.Forms.FmAchiveStat());
		}

		private void menuQuestionStoreroom_Click(object sender, System.EventArgs e)
		{
			// The new instance is stored in the static QuestionStoreroom.qs before it is shown,
			// replacing any earlier one.
			QuestionStoreroom.qs = new QuestionStoreroom();
			ShowModule(QuestionStoreroom.qs);
		}

		private void menuExamPageMode_Click(object sender, System.EventArgs e)
		{
			ShowModule(new ExamPageModePoint());
		}

		private void menuExamInfo_Click(object sender, System.EventArgs e)
		{
			ShowModule(new ExamInfoPoint());
		}

		/// <summary>
		/// 阅卷评分：模态显示（FmTestGrade 关闭时不恢复主窗体）。
		/// </summary>
		private void menuTestGrade_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the grade form closes. This window stays visible the whole
			// time because ShowModule is not used.
			using (Sun.WebExam.Forms.FmTestGrade fm = new Sun.WebExam.Forms.FmTestGrade())
				fm.ShowDialog(this);
		}

		private void menuSystemFTP_Click(object sender, System.EventArgs e)
		{
			ShowModule(new FmSystemFTP());
		}

		private void menuSystemFTPOut_Click(object sender, System.EventArgs e)
		{
			ShowModule(new FmSystemFTP_out());
		}

		private void menuDataInitialize_Click(object sender, System.EventArgs e)
		{
			// Only a Yes answer runs the initialization. Any other answer leaves the data
			// untouched.
			if (MessageBox.Show("数据初始化将删除所有考生、考试和题库数据，确定吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				new DataManage().DataInitialize();
		}

		private void menuRegist_Click(object sender, System.EventArgs e)
		{
			// The licence file is looked up in Application.StartupPath, next to the executable.
			new RegistClass(Application.StartupPath + "\\SunWebExam.licence").CheckRegistryInfo();
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
