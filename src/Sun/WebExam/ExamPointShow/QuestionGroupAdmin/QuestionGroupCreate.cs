/*
 * Dialog that collects a new question bank's number and name, where the number box accepts only
 * digits and backspace. OK requires both fields and adds the bank through QuestionStoreroom.qs
 * with IsShow raised only for that call. When act is "Join", it then imports into the new bank,
 * and the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin
{
	/// <summary>
	/// 创建新题库：输入题库编号和名称，加入题库管理窗口(QuestionStoreroom.qs)；
	/// act为"Join"时，建好该题库后从Excel文件导入试题。
	/// </summary>
	public class QuestionGroupCreate : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only the exact value "Join" changes behavior; any other value just creates the bank.
		/// </summary>
		public string act = "";
		private Label label1;
		private Label label2;
		public TextBox txtQuestionGroupID;
		public TextBox txtQuestionGroupName;
		private Button btnOK;
		private Button btnCancel;

		public QuestionGroupCreate()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.txtQuestionGroupID = new TextBox();
			this.txtQuestionGroupName = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.label1.Location = new System.Drawing.Point(20, 22);
			this.label1.Size = new System.Drawing.Size(70, 20);
			this.label1.Text = "题库编号:";
			this.label2.Location = new System.Drawing.Point(20, 56);
			this.label2.Size = new System.Drawing.Size(70, 20);
			this.label2.Text = "题库名称:";
			this.txtQuestionGroupID.Location = new System.Drawing.Point(96, 20);
			this.txtQuestionGroupID.Size = new System.Drawing.Size(160, 21);
			this.txtQuestionGroupID.KeyPress += new KeyPressEventHandler(this.txtQuestionGroupID_KeyPress);
			this.txtQuestionGroupName.Location = new System.Drawing.Point(96, 54);
			this.txtQuestionGroupName.Size = new System.Drawing.Size(160, 21);
			this.btnOK.Location = new System.Drawing.Point(96, 92);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "确定";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new System.Drawing.Point(181, 92);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 130);
			this.Controls.AddRange(new Control[] { this.label1, this.label2, this.txtQuestionGroupID, this.txtQuestionGroupName, this.btnOK, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "请输入新题库的信息";
		}

		/// <summary>
		/// 只允许输入数字和退格
		/// </summary>
		public static bool TxtValidate(char ch)
		{
			// Character code 8 is backspace, so typed letters and symbols are refused while
			// deleting still works.
			return (ch >= '0' && ch <= '9') || (int)ch == 8;
		}

		private void txtQuestionGroupID_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!TxtValidate(e.KeyChar))
			{
				e.Handled = true;
				MessageBox.Show("请输入数字，谢谢");
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string id = this.txtQuestionGroupID.Text.Trim();
			string name = this.txtQuestionGroupName.Text.Trim();
			if (id == "" || name == "")
			{
				MessageBox.Show("请输入题库的编号和名称！");
				return;
			}
			//IsShow为真时添加题库才写入数据库(ST_TKXX并建立该题库的表)
			QuestionStoreroom.qs.questionGroupAdminSet1.IsShow = true;
			bool bAdd = QuestionStoreroom.qs.AddQuestionGroup(id, name);
			// IsShow is dropped right after the call, so other AddQuestionGroup callers run with
			// it false.
			QuestionStoreroom.qs.questionGroupAdminSet1.IsShow = false;
			// A false result is reported as a number clash with another bank.
			if (!bAdd)
			{
				MessageBox.Show("添加错误！编号与其它题库冲突！");
				return;
			}
			// The join runs only after the bank was added successfully.
			if (act == "Join")
				QuestionStoreroom.qs.questionGroupAdminSet1.QuestionGroupJoin(id, name);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
