/*
 * Shows a fixed dialog with no close box, holding a public label and two progress bars that the
 * caller fills in. It has no logic of its own.
 */
using System;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 进度窗口：生成考次和座位号时显示
	/// </summary>
	public class FmProgress : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.ProgressBar progressBar1;
		public System.Windows.Forms.ProgressBar progressBar2;

		public FmProgress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 20);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(320, 18);
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point(16, 66);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(320, 18);
			// 
			// FmProgress
			// 
			this.ClientSize = new System.Drawing.Size(352, 100);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.progressBar2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FmProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "请稍候";
			this.ResumeLayout(false);
		}
	}
}
