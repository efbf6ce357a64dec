namespace Sun.WebExam.BusinessLogic.Controls
{
    partial class SunProgressBar
    {
        public System.Windows.Forms.Label label2;

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 34);
            this.label2.TabIndex = 1;
            // 
            // SunProgressBar
            // 
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.label2);
            this.Name = "SunProgressBar";
            this.Size = new System.Drawing.Size(320, 40);
            this.Resize += new System.EventHandler(this.SunProgressBar_Resize);
            this.ResumeLayout(false);
        }
    }
}
