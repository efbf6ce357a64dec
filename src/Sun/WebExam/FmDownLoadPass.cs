/*
 * Asks for the download password and compares it with the xxmm value stored in xx_kdxx for
 * FmMain.SchoolID. Only a match sets DialogResult to OK and closes the dialog; Cancel returns
 * Cancel through its button.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 下载口令：与考点信息 xx_kdxx.xxmm 相符时返回 OK。
	/// </summary>
	public class FmDownLoadPass : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FmDownLoadPass()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1.Text = "请输入下载口令：";
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Size = new System.Drawing.Size(110, 20);
			this.txtPass.PasswordChar = '*';
			this.txtPass.Location = new System.Drawing.Point(128, 17);
			this.txtPass.Size = new System.Drawing.Size(140, 21);
			this.btnOK.Text = "确定";
			this.btnOK.Location = new System.Drawing.Point(100, 56);
			this.btnOK.Size = new System.Drawing.Size(75, 26);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(190, 56);
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.Controls.AddRange(new Control[] { this.label1, this.txtPass, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(290, 98);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "下载口令";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DataSet ds;
			// The school code is passed as a parameter rather than being joined into the query
			// text.
			OleDbParameter[] parameters = { new OleDbParameter("@xxdm", FmMain.SchoolID) };
			new LocalDb().Exec4DS("select xxmm from xx_kdxx where xxdm=@xxdm", "kdxx", parameters, out ds);
			// If the school has no row, every password is refused. Both values are trimmed before
			// they are compared.
			if (ds.Tables["kdxx"].Rows.Count > 0 && ds.Tables["kdxx"].Rows[0]["xxmm"].ToString().Trim() == this.txtPass.Text.Trim())
				this.DialogResult = DialogResult.OK;
			else
			{
				MessageBox.Show("下载口令错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.txtPass.SelectAll();
			}
		}
	}
}
