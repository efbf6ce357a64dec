/*
 * Builds a user control for whole-slide settings: transition effect, background colour and
 * inserting a new slide. One handler keeps each list enabled only while its checkbox is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel
{
	/// <summary>
	/// Step4 的摘要说明。
	/// </summary>
	public class Step4 : System.Windows.Forms.UserControl
	{

		public System.Windows.Forms.CheckBox ckSwitch;
		public System.Windows.Forms.CheckBox ckBackColor;
		public System.Windows.Forms.CheckBox ckUpdate;
		public System.Windows.Forms.ComboBox cbBackColor;
        public System.Windows.Forms.ComboBox cbSwitch;
		public string ID;

		private void InitializeComponent()
		{
			
			this.ckSwitch=new System.Windows.Forms.CheckBox();
			this.ckBackColor=new System.Windows.Forms.CheckBox();
			this.ckUpdate=new System.Windows.Forms.CheckBox();
			this.cbSwitch=new System.Windows.Forms.ComboBox();
			this.cbBackColor=new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// ckSwitch
			this.ckSwitch.Checked = true;
			this.ckSwitch.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckSwitch.Location = new System.Drawing.Point(12, 20);
			this.ckSwitch.Name = "ckSwitch";
			this.ckSwitch.Size = new System.Drawing.Size(172, 20);
			this.ckSwitch.TabIndex = 0;
			this.ckSwitch.Text = "设置幻灯片的切换方式为:";
			this.ckSwitch.CheckedChanged+=new EventHandler(ckSwitch_CheckedChanged);
			// ckBackColor
			this.ckBackColor.Location = new System.Drawing.Point(12, 56);
			this.ckBackColor.Name = "ckBackColor";
			this.ckBackColor.Size = new System.Drawing.Size(168, 24);
			this.ckBackColor.TabIndex = 1;
			this.ckBackColor.Text = "设置幻灯片的背景颜色";
			this.ckBackColor.CheckedChanged+=new EventHandler(ckSwitch_CheckedChanged);
			// ckUpdate
			this.ckUpdate.Location = new System.Drawing.Point(12, 96);
			this.ckUpdate.Name = "ckUpdate";
			this.ckUpdate.Size = new System.Drawing.Size(172, 24);
			this.ckUpdate.TabIndex = 2;
			this.ckUpdate.Text = "插入一张新的幻灯片。";
			this.ckUpdate.CheckedChanged+=new EventHandler(ckSwitch_CheckedChanged);
			// cbSwitch
			this.cbSwitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	
			this.cbSwitch.Items.AddRange(new object[] {"水平百叶窗", "垂直百叶窗", "盒状收缩", "盒状展开", "横向棋盘式", "纵向棋盘式",  "向下插入", "向左插入", "向右插入", "向上插入", "剪切", "从全黑切出", "溶解"});
			this.cbSwitch.Location = new System.Drawing.Point(176, 20);
			this.cbSwitch.Name = "cbSwitch";
			this.cbSwitch.Size = new System.Drawing.Size(121, 20);
			this.cbSwitch.TabIndex = 3;
			// cbBackColor
			this.cbBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBackColor.Items.AddRange(new object[] {"红(255,0,0)", "绿(0,255,0)", "蓝(0,0,255)"});
			this.cbBackColor.Location = new System.Drawing.Point(182, 56);
			this.cbBackColor.Name = "cbBackColor";
			this.cbBackColor.Size = new System.Drawing.Size(84, 20);
			this.cbBackColor.TabIndex = 4;
			// Step4
			this.Controls.Add(this.cbBackColor);
			this.Controls.Add(this.cbSwitch);
			this.Controls.Add(this.ckUpdate);
			this.Controls.Add(this.ckBackColor);
			this.Controls.Add(this.ckSwitch);
			this.Name = "Step4";
			this.Size = new System.Drawing.Size(304, 160);
			this.ResumeLayout(false);
		}
		
		
		public Step4(string id)
		{
			
			this.Text =id;
	    		this.Location=new Point(10,15);
			this.InitializeComponent();
			this.cbSwitch.SelectedIndex=0;
			this.cbBackColor.SelectedIndex=0;
			this.BringToFront();
			// ckSwitch starts checked in InitializeComponent, before its handler is attached.
			// Clearing it here fires the handler, which disables both lists.
			ckSwitch.Checked=false;
						
		}

		private void ckSwitch_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ckSwitch.Checked)				
				this.cbSwitch.Enabled=true;
			else
				this.cbSwitch.Enabled=false;
			if (ckBackColor.Checked)
				this.cbBackColor.Enabled=true;
			else
				this.cbBackColor.Enabled=false;
		}


		
	}
}
