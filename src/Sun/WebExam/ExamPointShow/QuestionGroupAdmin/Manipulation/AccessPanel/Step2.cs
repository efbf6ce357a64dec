/*
 * A prompt with fixed captions around textBox1, where the user types the name of a data table.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
	/// <summary>
	/// Summary description for Step2.
	/// </summary>
	public class Step2 : System.Windows.Forms.UserControl
	{
		
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.Label label2;
		/// <summary>
		/// Not assigned anywhere here; the constructor's id goes to Text instead.
		/// </summary>
		public string ID;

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
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "新建一个名为：";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(104, 24);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(128, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(236, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "的数据表。";
            // 
            // Step2
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Name = "Step2";
            this.Size = new System.Drawing.Size(336, 64);
            this.ResumeLayout(false);

        }
        #endregion

        public Step2(string id)
		{
			this.Text = id;
			this.Location = new Point(5,20);
			InitializeComponent();
			// Unlike Step1, this control also moves itself to the front of its siblings once it is
			// constructed.
			this.BringToFront();
		}




	}
}
