/*
 * Builds a user control for per-element slide settings: an animation choice, a text-box border or
 * text colour, and an optional hyperlink URL. Every checkbox and radio button shares one handler
 * that recomputes the Enabled state of every dependent input at once, so the order of events does
 * not matter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel
{
	/// <summary>
	/// Step3 的摘要说明。
	/// </summary>
	public class Step3 : System.Windows.Forms.UserControl
	{
		
		public System.Windows.Forms.CheckBox ckCatoon;
		public System.Windows.Forms.ComboBox cbCatoon;
		public System.Windows.Forms.RadioButton rbFrameColor;
		public System.Windows.Forms.RadioButton rbTextColor;
		public System.Windows.Forms.ComboBox cbFrameColor;
		public System.Windows.Forms.ComboBox cbTextColor;
	    public System.Windows.Forms.CheckBox ckUrl;		//是否事设置超链接
        public System.Windows.Forms.TextBox txtUrl;		//设置的超链接
		public string ID ;

		private void InitializeComponent()
		{
			
			this.ckCatoon=new System.Windows.Forms.CheckBox();
			this.cbCatoon=new System.Windows.Forms.ComboBox();
			this.rbFrameColor=new System.Windows.Forms.RadioButton();
			this.rbTextColor=new System.Windows.Forms.RadioButton();
			this.ckUrl=new System.Windows.Forms.CheckBox();
			this.cbFrameColor=new System.Windows.Forms.ComboBox();
			this.cbTextColor=new System.Windows.Forms.ComboBox();
			this.txtUrl=new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// ckCatoon
			this.ckCatoon.Location = new System.Drawing.Point(8, 4);
			this.ckCatoon.Name = "ckCatoon";
			this.ckCatoon.Size = new System.Drawing.Size(216, 20);
			this.ckCatoon.TabIndex = 0;
			this.ckCatoon.Text = "设置幻灯片中元素的预设动画为：";
			this.ckCatoon.CheckedChanged += new System.EventHandler(this.ckCatoon_CheckedChanged);
			// cbCatoon
						this.cbCatoon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCatoon.Items.AddRange(new object[]{"飞入","檫除","盒状","百叶窗"});
			this.cbCatoon.Location = new System.Drawing.Point(208, 4);
			this.cbCatoon.Name = "cbCatoon";
			this.cbCatoon.Size = new System.Drawing.Size(104, 20);
			this.cbCatoon.TabIndex = 1;
			// rbFrameColor
			this.rbFrameColor.Location = new System.Drawing.Point(8, 48);
			this.rbFrameColor.Name = "rbFrameColor";
			this.rbFrameColor.Size = new System.Drawing.Size(220, 20);
			this.rbFrameColor.TabIndex = 2;
			this.rbFrameColor.Text = "设置幻灯片中文本框的边框颜色为：";
			this.rbFrameColor.CheckedChanged += new System.EventHandler(this.ckCatoon_CheckedChanged);
			// rbTextColor
			this.rbTextColor.Location = new System.Drawing.Point(8, 88);
			this.rbTextColor.Name = "rbTextColor";
			this.rbTextColor.Size = new System.Drawing.Size(220, 20);
			this.rbTextColor.TabIndex = 3;
			this.rbTextColor.Text = "设置幻灯片中文本框的文字颜色为：";
			this.rbTextColor.CheckedChanged += new System.EventHandler(this.ckCatoon_CheckedChanged);
			// ckUrl
			this.ckUrl.Location = new System.Drawing.Point(8, 132);
			this.ckUrl.Name = "ckUrl";
			this.ckUrl.Size = new System.Drawing.Size(340, 20);
			this.ckUrl.TabIndex = 4;
			this.ckUrl.Text = "给幻灯片中的文本框/艺术字/图片添加超级链接，url为：";
			this.ckUrl.CheckedChanged += new System.EventHandler(this.ckCatoon_CheckedChanged);
			// cbFrameColor
			this.cbFrameColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFrameColor.Items.AddRange(new System.Object[] {"红", "绿", "蓝", "黄"});
			this.cbFrameColor.Location = new System.Drawing.Point(220, 48);
			this.cbFrameColor.Name = "cbFrameColor";
			this.cbFrameColor.Size = new System.Drawing.Size(68, 20);
			this.cbFrameColor.TabIndex = 5;
			// cbTextColor
			this.cbTextColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTextColor.Items.AddRange(new System.Object[] {"红(255,0,0)", "绿(0,255,0)", "蓝(0,0,255)"});
			this.cbTextColor.Location = new System.Drawing.Point(220, 88);
			this.cbTextColor.Name = "cbTextColor";
			this.cbTextColor.Size = new System.Drawing.Size(68, 20);
			this.cbTextColor.TabIndex = 6;
			// txtUrl
			this.txtUrl.Location = new System.Drawing.Point(12, 160);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(336, 21);
			this.txtUrl.TabIndex = 7;
			this.txtUrl.Text = "";
			// Step3
			this.Controls.Add(this.txtUrl);
			this.Controls.Add(this.cbTextColor);
			this.Controls.Add(this.cbFrameColor);
			this.Controls.Add(this.ckUrl);
			this.Controls.Add(this.rbTextColor);
			this.Controls.Add(this.rbFrameColor);
			this.Controls.Add(this.cbCatoon);
			this.Controls.Add(this.ckCatoon);
			this.Location = new System.Drawing.Point(25, 30);
			this.Name = "Step3";
			this.Size = new System.Drawing.Size(356, 188);
			this.ResumeLayout(false);
		}
		
		
		
		public Step3(string id)
		{
			this.Text =id;
			this.InitializeComponent();
			this.cbTextColor.SelectedIndex=0;
			this.cbFrameColor.SelectedIndex=0;
			this.cbCatoon.SelectedIndex=0;
			this.BringToFront();
			// Checking the border option last raises the handler. Since both checkboxes start
			// unchecked, this leaves only cbFrameColor enabled.
			rbFrameColor.Checked=true;
		}
	

		private void ckCatoon_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ckCatoon.Checked)				
				this.cbCatoon.Enabled=true;
			else
				this.cbCatoon.Enabled=false;
			if (ckUrl.Checked)
				this.txtUrl.Enabled=true;
			else
				this.txtUrl.Enabled=false;
			if (rbFrameColor.Checked)
				cbFrameColor.Enabled=true;
			else
				cbFrameColor.Enabled=false;
			if (rbTextColor.Checked)
				cbTextColor.Enabled=true;
			else
				cbTextColor.Enabled=false;
		}


	}
}
