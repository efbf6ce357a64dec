/*
 * Step one of the presentation wizard: the text box named PPT, between two labels, takes the new
 * presentation's file name. The constructor stores the id in Text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel
{
	/// <summary>
	/// Step1 的摘要说明。第一步，创建演示文稿：文件名写在名为"PPT"的文本框中。
	/// </summary>
	public class Step1 : System.Windows.Forms.UserControl
	{

		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox PPT;
		public System.Windows.Forms.Label label2;
		public string ID;

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.PPT = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// label1
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "在相应序号目录下新建一个名为:";
			// PPT
			this.PPT.Location = new System.Drawing.Point(184, 4);
			this.PPT.Name = "PPT";
			this.PPT.Size = new System.Drawing.Size(108, 21);
			this.PPT.TabIndex = 1;
			this.PPT.Text = "";
			// label2
			this.label2.Location = new System.Drawing.Point(296, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "的演示文稿";
			// Step1
			this.Controls.Add(this.label1);
			this.Controls.Add(this.PPT);
			this.Controls.Add(this.label2);
			this.Name = "Step1";
			this.Size = new System.Drawing.Size(392, 32);
			this.ResumeLayout(false);
		}

		public Step1(string id)
		{
			this.Text = id;
			this.Location = new Point(10,15);
			this.InitializeComponent();
			this.BringToFront();
		}
	}
}
