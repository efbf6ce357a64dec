/*
 * Shows a timed progress animation that does not follow any real transfer: each 100 ms tick adds
 * 10, so with ProgressBar's default Maximum of 100 the bar fills in about one second and then
 * shows the finishing text.
 */
using System;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 显示下载或上传正在进行的进度条。
	/// </summary>
	public class UcProgress : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblState;
		private System.Windows.Forms.ProgressBar pbState;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// The text shown once the bar is full; it is set by Start.
		/// </summary>
		private string strDone = "";

		public UcProgress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblState = new System.Windows.Forms.Label();
			this.pbState = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.lblState.Location = new System.Drawing.Point(0, 40);
			this.lblState.Size = new System.Drawing.Size(76, 20);
			this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.pbState.Location = new System.Drawing.Point(0, 64);
			this.pbState.Size = new System.Drawing.Size(76, 16);
			this.timer1.Interval = 100;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.Controls.AddRange(new Control[] { this.lblState, this.pbState });
			this.Size = new System.Drawing.Size(76, 130);
		}

		/// <summary>
		/// 显示下载进度
		/// </summary>
		public void StartDownThreading()
		{
			this.Start("正在下载...", "下载完成");
		}

		/// <summary>
		/// 显示上传进度
		/// </summary>
		public void StartUpThreading()
		{
			this.Start("正在上传...", "上传完成");
		}

		private void Start(string strState, string strDone)
		{
			this.lblState.Text = strState;
			this.strDone = strDone;
			// Calling Start again while the timer is running restarts the bar from zero.
			this.pbState.Value = 0;
			this.timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (this.pbState.Value < this.pbState.Maximum)
				this.pbState.Value = Math.Min(this.pbState.Maximum, this.pbState.Value + 10);
			else
			{
				this.timer1.Stop();
				this.lblState.Text = this.strDone;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.timer1.Dispose();
			base.Dispose(disposing);
		}
	}
}
