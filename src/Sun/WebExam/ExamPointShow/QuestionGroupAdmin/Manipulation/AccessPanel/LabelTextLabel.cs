/*
 * A fixed 328x24 row with a label, a text box and a second label from left to right; all three are
 * public, so the owner sets the captions and reads the entry directly.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
	/// <summary>
	/// Summary description for LabelTextLabel.
	/// </summary>
	public class LabelTextLabel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Neither label gets text here, so the owner must set both captions.
		/// </summary>
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.Label label2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public LabelTextLabel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(88, 0);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(136, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(232, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 24);
			this.label2.TabIndex = 2;
			// 
			// LabelTextLabel
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Name = "LabelTextLabel";
			this.Size = new System.Drawing.Size(328, 24);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
