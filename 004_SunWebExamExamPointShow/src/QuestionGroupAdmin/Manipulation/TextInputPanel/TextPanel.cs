/*
 * User control for a typing-speed task: choosing one of three difficulty radio buttons enables its
 * speed box, and each speed change recomputes the expected total time for TextLength characters
 * and shows it with the text length and difficulty in lbTextInfo. Enabling a box fires its
 * EnabledChanged handler, so switching difficulty also refreshes the time from that box's speed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.StringHelper;
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel
{
	/// <summary>
	/// TextPanel 的摘要说明。
	/// </summary>
	public class TextPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		public System.Windows.Forms.RadioButton rbhard;
		public System.Windows.Forms.Label lbTextInfo;
		public System.Windows.Forms.RadioButton rbmidder;
		public System.Windows.Forms.RadioButton rbeasy;
		private System.Windows.Forms.GroupBox gbTextSheep;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox txthard;
		private System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox txteasy;
		public System.Windows.Forms.TextBox txtmidder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.DateTime dt;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Characters per minute last accepted from a speed box; 0 until a valid positive value is
		/// read.
		/// </summary>
		public int speed=0;
		public int TextLength=0;
		string strait="";//难度

		
		public TextPanel()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.rbhard.Text = "困难的";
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
		/// Filters keys through TxtValidate only when the box already has text; on an empty box
		/// Handled stays false and any key is accepted.
		/// </summary>
		private void txthard_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(((Control)sender).Text.Trim()!="")
			if(StringHelper.TxtValidate(e.KeyChar))
				e.Handled=false;
			else
				e.Handled=true;
		}
		/// <summary>
		/// 获取总体难度等级，
		/// "2":硬，"0":简单，"1":中等，未选择时为空
		/// </summary>
		/// <returns></returns>
		public string GetStraitGrade()
		{
			// Checked in the order hard, easy, medium; with no button checked the empty string is
			// returned.
			if(this.rbhard.Checked)
				return "2";
			else if(this.rbeasy.Checked)
				return "0";
			else if(this.rbmidder.Checked)
				return "1";
			else
				return "";
		}

		private void TextPanel_Load(object sender, System.EventArgs e)
		{
			this.Location=new Point(20,20);
		}

		private void rbhard_CheckedChanged(object sender, System.EventArgs e)
		{
			this.txthard.Enabled=rbhard.Checked;
			this.txtmidder.Enabled=rbmidder.Checked;
			this.txteasy.Enabled=rbeasy.Checked;
			// The difficulty word is the sender's text minus its last character, e.g. "困难的"
			// becomes "困难".
			strait=((RadioButton)sender).Text.Substring(0,((RadioButton)sender).Text.Length-1);
			this.showlable();
		}
		
		private void showlable()
		{
			this.lbTextInfo.Text="您选择的这段文字具有："+TextLength+" 个字符，您选择的难度是:"+strait + " 总用时:"+this.dt.ToLongTimeString();
		}

		private void txteasy_EnabledChanged(object sender, System.EventArgs e)
		{
			int value;
			// An enabled box with a non-numeric or non-positive value leaves speed and the shown
			// time unchanged. When the box is being disabled, speed keeps its previous value and
			// the time is recomputed from it.
			if(((TextBox)sender).Enabled && (!int.TryParse(((TextBox)sender).Text.Trim(),out value) || value<=0))
				return;
			// dt starts at midnight of the zero date, so only its time of day carries the
			// duration.
			this.dt=new DateTime();
			if(((TextBox)sender).Enabled)speed=int.Parse(((TextBox)sender).Text.Trim());
			if(speed<=0)
				return;
			this.dt=this.dt.AddSeconds(this.GetTextAllTime(TextLength,speed));
			this.showlable();
		}
		/// <summary>
		/// 获取总用时
		/// </summary>
		/// <param name="CharLength"></param>
		/// <param name="Speed"></param>
		/// <returns></returns>
		public double GetTextAllTime(int CharLength,int Speed)
		{
			// Seconds per character times length: 100 characters at 25 per minute gives 2.4 * 100
			// = 240 seconds, shown as four minutes.
			double pttime=(double)60/(double)Speed;
			double alltime=pttime*CharLength;
			return alltime;
		}

		private void txtmidder_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int value;
			if(!int.TryParse(((TextBox)sender).Text.Trim(),out value) || value<=0)
				return;
			this.dt=new DateTime();
			speed=value;
			this.dt=this.dt.AddSeconds(this.GetTextAllTime(TextLength,speed));
			this.showlable();
		}
	}
}
