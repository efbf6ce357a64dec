/*
 * Collects the connection settings for the exam centre server. The caller reads them from the
 * public text boxes and radio buttons after ShowDialog returns OK. On load, UpAndDown fills in the
 * last saved site code, address, port and path. User name and password stay disabled unless user
 * login is chosen.
 */
using System;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 考试中心服务器的连接参数：地址、端口、路径，匿名或用户登录。
	/// </summary>
	public class FmServerConnection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		public System.Windows.Forms.TextBox txtKD;
		public System.Windows.Forms.TextBox txtIP;
		public System.Windows.Forms.TextBox txtPort;
		public System.Windows.Forms.TextBox txtPath;
		public System.Windows.Forms.TextBox txtUser;
		public System.Windows.Forms.TextBox txtPass;
		public System.Windows.Forms.RadioButton radioButton1;
		public System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FmServerConnection()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The first four rows are placed 30 pixels apart starting at y=16. The user name and
		/// password rows start at y=172, which leaves room for the radio buttons at y=140. For
		/// example, i=5 gives y=202.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtKD = new System.Windows.Forms.TextBox();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			Label[] labels = { this.label1, this.label2, this.label3, this.label4, this.label5, this.label6 };
			string[] texts = { "考点代码：", "服务器地址：", "端口：", "路径：", "用户名：", "密码：" };
			TextBox[] boxes = { this.txtKD, this.txtIP, this.txtPort, this.txtPath, this.txtUser, this.txtPass };
			for (int i = 0; i < labels.Length; i++)
			{
				int y = i < 4 ? 16 + i * 30 : 172 + (i - 4) * 30;
				labels[i].Text = texts[i];
				labels[i].Location = new System.Drawing.Point(16, y + 3);
				labels[i].Size = new System.Drawing.Size(90, 20);
				boxes[i].Location = new System.Drawing.Point(110, y);
				boxes[i].Size = new System.Drawing.Size(170, 21);
			}
			this.txtPass.PasswordChar = '*';
			this.txtUser.Enabled = this.txtPass.Enabled = false;
			this.radioButton1.Text = "匿名登录";
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(20, 140);
			this.radioButton1.Size = new System.Drawing.Size(100, 24);
			this.radioButton2.Text = "用户登录";
			this.radioButton2.Location = new System.Drawing.Point(130, 140);
			this.radioButton2.Size = new System.Drawing.Size(100, 24);
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			this.btnOK.Text = "连接";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(110, 240);
			this.btnOK.Size = new System.Drawing.Size(75, 26);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(200, 240);
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(boxes);
			this.Controls.AddRange(new Control[] { this.radioButton1, this.radioButton2, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 282);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "连接考试服务器";
			this.Load += new System.EventHandler(this.FmServerConnection_Load);
		}

		private void FmServerConnection_Load(object sender, System.EventArgs e)
		{
			//载入上次保存的连接参数
			new UpAndDown().LoadNetConn(this.txtKD, this.txtIP, this.txtPort, this.txtPath);
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs on both check and uncheck, so the two boxes follow the user-login choice both
			// ways.
			this.txtUser.Enabled = this.txtPass.Enabled = this.radioButton2.Checked;
		}
	}
}
