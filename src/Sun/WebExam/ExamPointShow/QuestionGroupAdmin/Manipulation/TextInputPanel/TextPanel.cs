/*
 * A WinForms user control for choosing one of three difficulty levels for a text-entry question,
 * which shows how long typing the text takes at that level's speed. Checking a radio button
 * enables only its speed box. Each box that changes its enabled state then updates the speed and
 * recomputes the duration, and typing in a speed box recomputes it too. The duration is a DateTime
 * that starts at its default value and has the computed seconds added. Callers set TextLength
 * before a level is chosen and read the chosen level through GetStraitGrade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.StringHelper;

namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel
{
	public class TextPanel : UserControl
	{
		/// <summary>
		/// 必填高难度
		/// </summary>
		public RadioButton rbhard;
		/// <summary>
		/// Summary line with the character count, chosen level and total time, rewritten by
		/// showlable.
		/// </summary>
		public Label lbTextInfo;
		/// <summary>
		/// 必填中难度
		/// </summary>
		public RadioButton rbmidder;
		/// <summary>
		/// 必填简单难度
		/// </summary>
		public RadioButton rbeasy;
		/// <summary>
		/// Holds the three radio buttons, their speed boxes and the unit labels.
		/// </summary>
		private GroupBox gbTextSheep;
		private Label label2;
		/// <summary>
		/// 必填高难度的速度
		/// </summary>
		public TextBox txthard;
		private Label label3;
		/// <summary>
		/// 必填简单难度的速度
		/// </summary>
		public TextBox txteasy;
		/// <summary>
		/// 必填中等难度的速度
		/// </summary>
		public TextBox txtmidder;
		private Label label1;
		private Label label4;
		private Label label5;
		private Label label6;
		/// <summary>
		/// 时分秒对象
		/// </summary>
		DateTime dt;
		/// <summary>
		/// 必需的设计器变量
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// 必填速度
		/// </summary>
		public int speed = 0;
		/// <summary>
		/// 必填文章长度
		/// </summary>
		public int TextLength = 0;
		/// <summary>
		/// 判断选择题目数难度的字段变量
		/// </summary>
		string strait = "";

		public TextPanel()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container, and the base class is
			// called in both cases.
			if( disposing )
			{
				if (components != null) 
				{
                    components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.rbhard = new System.Windows.Forms.RadioButton();
			this.lbTextInfo = new System.Windows.Forms.Label();
			this.rbmidder = new System.Windows.Forms.RadioButton();
			this.rbeasy = new System.Windows.Forms.RadioButton();
			this.gbTextSheep = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtmidder = new System.Windows.Forms.TextBox();
			this.txteasy = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txthard = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.gbTextSheep.SuspendLayout();
			this.SuspendLayout();
			// 
			// rbhard
			// 
			this.rbhard.Location = new System.Drawing.Point(28, 28);
			this.rbhard.Name = "rbhard";
			this.rbhard.Size = new System.Drawing.Size(60, 24);
			this.rbhard.TabIndex = 0;
			this.rbhard.Text = "较难的";
			this.rbhard.CheckedChanged += new System.EventHandler(this.rbhard_CheckedChanged);
			// 
			// lbTextInfo
			// 
			this.lbTextInfo.Location = new System.Drawing.Point(0, 4);
			this.lbTextInfo.Name = "lbTextInfo";
			this.lbTextInfo.Size = new System.Drawing.Size(452, 24);
			this.lbTextInfo.TabIndex = 1;
			// 
			// rbmidder
			// 
			this.rbmidder.Location = new System.Drawing.Point(28, 56);
			this.rbmidder.Name = "rbmidder";
			this.rbmidder.Size = new System.Drawing.Size(60, 24);
			this.rbmidder.TabIndex = 2;
			this.rbmidder.Text = "中等的";
			this.rbmidder.CheckedChanged += new System.EventHandler(this.rbhard_CheckedChanged);
			// 
			// rbeasy
			// 
			this.rbeasy.Location = new System.Drawing.Point(28, 84);
			this.rbeasy.Name = "rbeasy";
			this.rbeasy.Size = new System.Drawing.Size(60, 24);
			this.rbeasy.TabIndex = 3;
			this.rbeasy.Text = "容易的";
			this.rbeasy.CheckedChanged += new System.EventHandler(this.rbhard_CheckedChanged);
			// 
			// gbTextSheep
			// 
			this.gbTextSheep.Controls.Add(this.label6);
			this.gbTextSheep.Controls.Add(this.label5);
			this.gbTextSheep.Controls.Add(this.label4);
			this.gbTextSheep.Controls.Add(this.label1);
			this.gbTextSheep.Controls.Add(this.txtmidder);
			this.gbTextSheep.Controls.Add(this.txteasy);
			this.gbTextSheep.Controls.Add(this.label3);
			this.gbTextSheep.Controls.Add(this.txthard);
			this.gbTextSheep.Controls.Add(this.rbeasy);
			this.gbTextSheep.Controls.Add(this.rbhard);
			this.gbTextSheep.Controls.Add(this.rbmidder);
			this.gbTextSheep.Controls.Add(this.label2);
			this.gbTextSheep.Location = new System.Drawing.Point(44, 36);
			this.gbTextSheep.Name = "gbTextSheep";
			this.gbTextSheep.Size = new System.Drawing.Size(332, 124);
			this.gbTextSheep.TabIndex = 4;
			this.gbTextSheep.TabStop = false;
			this.gbTextSheep.Text = "文字录入速度参照标准";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(252, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 18;
			this.label6.Text = "个正确字符";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(252, 60);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(68, 16);
			this.label5.TabIndex = 17;
			this.label5.Text = "个正确字符";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(124, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 16);
			this.label4.TabIndex = 16;
			this.label4.Text = "每分钟敲击";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(124, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "每分钟敲击";
			// 
			// txtmidder
			// 
			this.txtmidder.Enabled = false;
			this.txtmidder.Location = new System.Drawing.Point(192, 56);
			this.txtmidder.MaxLength = 3;
			this.txtmidder.Name = "txtmidder";
			this.txtmidder.Size = new System.Drawing.Size(52, 21);
			this.txtmidder.TabIndex = 13;
			this.txtmidder.Text = "25";
			this.txtmidder.EnabledChanged += new System.EventHandler(this.txteasy_EnabledChanged);
			this.txtmidder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txthard_KeyPress);
			this.txtmidder.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtmidder_KeyUp);
			// 
			// txteasy
			// 
			this.txteasy.Enabled = false;
			this.txteasy.Location = new System.Drawing.Point(192, 84);
			this.txteasy.MaxLength = 3;
			this.txteasy.Name = "txteasy";
			this.txteasy.Size = new System.Drawing.Size(52, 21);
			this.txteasy.TabIndex = 10;
			this.txteasy.Text = "10";
			this.txteasy.EnabledChanged += new System.EventHandler(this.txteasy_EnabledChanged);
			this.txteasy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txthard_KeyPress);
			this.txteasy.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtmidder_KeyUp);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(252, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "个正确字符";
			// 
			// txthard
			// 
			this.txthard.Enabled = false;
			this.txthard.Location = new System.Drawing.Point(192, 28);
			this.txthard.MaxLength = 3;
			this.txthard.Name = "txthard";
			this.txthard.Size = new System.Drawing.Size(52, 21);
			this.txthard.TabIndex = 6;
			this.txthard.Text = "40";
			this.txthard.EnabledChanged += new System.EventHandler(this.txteasy_EnabledChanged);
			this.txthard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txthard_KeyPress);
			this.txthard.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtmidder_KeyUp);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(124, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "每分钟敲击";
			// 
			// TextPanel
			// 
			this.Controls.Add(this.gbTextSheep);
			this.Controls.Add(this.lbTextInfo);
			this.Name = "TextPanel";
			this.Size = new System.Drawing.Size(416, 172);
			this.Load += new System.EventHandler(this.TextPanel_Load);
			this.gbTextSheep.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 数字速度验证
		/// </summary>
		private void txthard_KeyPress(object sender,  System.Windows.Forms.KeyPressEventArgs e)
		{
			// Every key is filtered, the first character too.
			if(!StringHelper.TxtValidate(e.KeyChar)) 
				e.Handled = true;
			else
				e.Handled = false;
		}

		/// <summary>
		/// 获取难度的方法
		/// </summary>
		/// <returns></returns>
		public string GetStraitGrade()
		{
			// No button is checked at design time, so this returns the empty string until the user
			// picks a level.
			if(rbhard.Checked)
				return "2";
			else if(rbeasy.Checked)
				return "0";
			else if(rbmidder.Checked)
				return "1";
			else
				return "";
		}

		/// <summary>
		/// 默认与他父类面板的左轴位置
		/// </summary>
		private void TextPanel_Load(object sender, System.EventArgs e)
		{
			// Runs on Load, so it replaces any location the parent set before the control loaded.
			this.Location = new System.Drawing.Point(20,20); 
		}

		/// <summary>
		/// 难度选择事件
		/// </summary>
		private void rbhard_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changing Enabled here fires txteasy_EnabledChanged on each box whose state flips, so
			// speed and dt are updated by these lines.
			txthard.Enabled = rbhard.Checked;
			txtmidder.Enabled = rbmidder.Checked;
			txteasy.Enabled = rbeasy.Checked;
			// Drops the caption's last character, so "较难的" becomes "较难".
			strait = ((RadioButton)sender).Text.Substring(0,((RadioButton)sender).Text.Length-1);
			showlable();
		}

		/// <summary>
		/// 速度计算与呈现
		/// </summary>
		private void showlable()
		{
			// Only the time-of-day part of dt is shown, so 720 seconds shows as twelve minutes in
			// the culture's long time format.
			this.lbTextInfo.Text = "您选择的这段文字具有："+this.TextLength+" 个字符，"
				+"您选择的难度是:"+strait
				+" 总用时:"+dt.ToLongTimeString();

		}

		/// <summary>
		/// 速度文本框的Enabled状态变化事件
		/// </summary>
		private void txteasy_EnabledChanged(object sender, System.EventArgs e)
		{
			// Resetting to the default DateTime makes the added seconds read as a plain duration.
			dt = new DateTime();
			// A box that is being disabled keeps the previous speed, so only the newly enabled box
			// sets it; an empty box or a speed of 0 also keeps it.
			if(((TextBox)sender).Enabled && ((TextBox)sender).Text.Trim()!="" && int.Parse(((TextBox)sender).Text.Trim())>0)
				speed = int.Parse(((TextBox)sender).Text.Trim());
			// Also runs for the box being disabled, using whatever speed is currently held.
			dt = dt.AddSeconds(this.GetTextAllTime(this.TextLength,this.speed));
			showlable();
		}

		/// <summary>
		/// 速度计算一般方法
		/// </summary>
		public double GetTextAllTime(int CharLength,int Speed)	//Speed 是字/分
		{
			// Seconds per character is 60 divided by characters per minute. For example, 300
			// characters at 25 per minute gives 2.4 s each, so 720 s (12 minutes). The speed boxes
			// pass no speed of 0, which would give infinity.
			double sigleChar_speed =(double)60/Speed;
			// The result is in seconds, which is the unit the callers pass to AddSeconds.
			double all_time = (sigleChar_speed*CharLength);
			return all_time;

		}

		/// <summary>
		/// 速度文本框的按键抬起事件
		/// </summary>
		private void txtmidder_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Empty text is skipped because int.Parse would throw on it, and a speed of 0 because
			// it gives no time.
			if(((TextBox)sender).Text.Trim()!="" && int.Parse(((TextBox)sender).Text.Trim())>0)
			{
				dt = new DateTime();
				speed = int.Parse(((TextBox)sender).Text.Trim());
				dt = dt.AddSeconds(this.GetTextAllTime(this.TextLength,this.speed));
				showlable();
			}

		}
	}
}
