/*
 * A user control that shows a panel beside a vertical scroll bar and scrolls the panel by moving
 * it upward as the bar's value rises; the load handler makes the panel taller than the control so
 * there is content to scroll.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sun.API.Controls
{
	/// <summary>
	/// SunGroupBox 的摘要说明。
	/// </summary>
	public class SunGroupBox : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SunGroupBox()
		{
			
			InitializeComponent();
		}

		#region 创建
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(336, 224);
			this.panel1.TabIndex = 3;
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.vScrollBar1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.vScrollBar1.Location = new System.Drawing.Point(352, 8);
			this.vScrollBar1.Maximum = 108;
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(24, 224);
			this.vScrollBar1.TabIndex = 2;
			this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// SunGroupBox
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.vScrollBar1);
			this.Name = "SunGroupBox";
			this.Size = new System.Drawing.Size(376, 240);
			this.Load += new System.EventHandler(this.UserControl1_Load);
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		private void UserControl1_Load(object sender, System.EventArgs e)
		{
			panel1.Height = 800;
		}

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// Value 0 puts the panel top at 5, and each unit moves it up 3 pixels, so Value 10
			// gives a top of -25.
			panel1.Top = 5 - vScrollBar1.Value*3;
		}

	}
}
