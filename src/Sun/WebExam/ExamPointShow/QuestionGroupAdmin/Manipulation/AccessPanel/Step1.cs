/*
 * A one-line prompt with fixed captions around the ACC text box, where the user types the name of
 * a database file.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel
{
	/// <summary>
	/// Summary description for Step1.
	/// </summary>
	public class Step1 : System.Windows.Forms.UserControl
	{
		
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox ACC;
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
            this.ACC = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "在相应序号目录下新建一个名为:";
            // 
            // ACC
            // 
            this.ACC.Location = new System.Drawing.Point(184, 4);
            this.ACC.Name = "ACC";
            this.ACC.Size = new System.Drawing.Size(108, 21);
            this.ACC.TabIndex = 1;
            this.ACC.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(296, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "的数据库文件";
            // 
            // Step1
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ACC);
            this.Controls.Add(this.label2);
            this.Name = "Step1";
            this.Size = new System.Drawing.Size(392, 32);
            this.ResumeLayout(false);

        }
        #endregion

        public Step1(string id)
		{
			// Text and Location are set before InitializeComponent, which sets neither, so both
			// values remain.
			this.Text = id;
			this.Location = new Point(5,20);
			InitializeComponent();
		}




	}
}
