/*
 * Shows the report held in PaperClass.crenp in a viewer that fills the window. The report is read
 * once in the constructor, so it must be prepared before the form is created.
 */
using System;
using System.Windows.Forms;

namespace Sun.WebExam
{
	/// <summary>
	/// 准考证打印预览：显示PaperClass.crenp
	/// </summary>
	public class FmExamNoPrint : System.Windows.Forms.Form
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;

		public FmExamNoPrint()
		{
			InitializeComponent();
			this.crystalReportViewer1.ReportSource = PaperClass.crenp;
		}

		private void InitializeComponent()
		{
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			// 
			// crystalReportViewer1
			// 
			this.crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			// 
			// FmExamNoPrint
			// 
			this.ClientSize = new System.Drawing.Size(720, 480);
			this.Controls.Add(this.crystalReportViewer1);
			this.Name = "FmExamNoPrint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "打印准考证";
			this.ResumeLayout(false);
		}
	}
}
