/*
 * Builds a panel with three mutually exclusive slide insertions, each picked by a radio button: a
 * text box whose style comes from a list, text with any art style, or a clip-art picture. The
 * constructor creates every control and lays it out at fixed coordinates. Only then does it check
 * the first option, so the shared CheckedChanged handler finds all the controls it uses already
 * created. That handler passes the controls of the chosen option to ShowLogic.OpenControls and the
 * other option's controls to ShowLogic.CloseControls. The public fields let outside code read the
 * user's choice and inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sun.WebExam.BusinessLogic.QuestionGroupAdmin;
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel
{
	/// <summary>
	/// Step2 的摘要说明。
	/// </summary>
	public class Step2 : System.Windows.Forms.Panel
	{
		public System.Windows.Forms.RadioButton rbInsertTextGroup;
		public System.Windows.Forms.RadioButton rbInsertText;
		public System.Windows.Forms.RadioButton rbInsertImage;
		public System.Windows.Forms.Label lbInsertTextGroup1;
		public System.Windows.Forms.Label lbInsertTextGroup2;
		public System.Windows.Forms.TextBox txtInsertTextGroup1;
		public System.Windows.Forms.ComboBox cbInsertTextGroup1;
		public System.Windows.Forms.Label lbInsertText;
		public System.Windows.Forms.TextBox txtInsertText;
		public string ID;
		public Step2(string id)
		{
			this.Text=id;
			this.rbInsertTextGroup=new System.Windows.Forms.RadioButton();
			this.rbInsertText=new System.Windows.Forms.RadioButton();
			this.rbInsertImage=new System.Windows.Forms.RadioButton();
			// The image option gets no handler of its own. Checking it unchecks whichever sibling
			// radio button was checked, and that button's CheckedChanged runs the handler, which
			// then takes its last branch.
			this.rbInsertText.CheckedChanged+=new EventHandler(rbInsertTextGroup_CheckedChanged);
			this.lbInsertTextGroup1=new System.Windows.Forms.Label();
			this.lbInsertTextGroup2=new System.Windows.Forms.Label();
			this.txtInsertTextGroup1=new System.Windows.Forms.TextBox();
			this.cbInsertTextGroup1=new System.Windows.Forms.ComboBox();
			this.lbInsertText=new System.Windows.Forms.Label();
			this.txtInsertText=new System.Windows.Forms.TextBox();
			
			// Step2
			this.rbInsertTextGroup.CheckedChanged+=new EventHandler(rbInsertTextGroup_CheckedChanged);
			this.rbInsertTextGroup.Location = new System.Drawing.Point(16, 32);
			this.rbInsertTextGroup.Size=new Size(177,21);
			this.rbInsertTextGroup.TabIndex = 0;
			this.rbInsertTextGroup.Text = "在幻灯片中插入文字内容为:";
			// Setting Checked here, after the handler was attached, raises CheckedChanged. The
			// initial split of the controls is therefore applied by the same code that handles
			// later user choices.
			this.rbInsertTextGroup.Checked = true;
			this.txtInsertTextGroup1.Location = new System.Drawing.Point(192, 32);
			this.txtInsertTextGroup1.Size=new Size(104,21);
			this.txtInsertTextGroup1.TabIndex = 1;
			this.lbInsertTextGroup1.Location = new System.Drawing.Point(296, 34);
			this.lbInsertTextGroup1.Size=new Size(46,21);
			this.lbInsertTextGroup1.TabIndex = 2;
			this.lbInsertTextGroup1.Text = "样式为";
			this.cbInsertTextGroup1.Location = new System.Drawing.Point(344, 32);
			this.cbInsertTextGroup1.Size=new Size(56,20);
			cbInsertTextGroup1.Items.Add("水平");
			cbInsertTextGroup1.Items.Add("垂直");
			this.cbInsertTextGroup1.TabIndex = 3;
			this.cbInsertTextGroup1.DropDownStyle=ComboBoxStyle.DropDownList;
			// SelectedIndex must follow the Items.Add calls, because index 0 is out of range on an
			// empty list. DropDownList makes the first item the default and stops free typing.
			this.cbInsertTextGroup1.SelectedIndex=0;
			this.lbInsertTextGroup2.Location = new System.Drawing.Point(400, 34);
			this.lbInsertTextGroup2.Size=new Size(56,21);
			this.lbInsertTextGroup2.TabIndex = 4;
			this.lbInsertTextGroup2.Text = "的文本框";
			this.rbInsertText.Location = new System.Drawing.Point(16, 80);
			this.rbInsertText.Size=new Size(175,21);
			this.rbInsertText.TabIndex = 5;
			this.rbInsertText.Text = "在幻灯片中插入文字内容为:";
			
			this.txtInsertText.Location = new System.Drawing.Point(190, 80);
			this.txtInsertText.Size=new Size(104,21);
			this.txtInsertText.TabIndex = 6;
			this.lbInsertText.Location = new System.Drawing.Point(295, 84);
			this.lbInsertText.Size=new Size(150,24);
			this.lbInsertText.TabIndex = 7;
			this.lbInsertText.Text = "样式为任何一种的艺术字";
			this.rbInsertImage.Location = new System.Drawing.Point(16, 128);
			this.rbInsertImage.Size=new Size(344,24);
			this.rbInsertImage.TabIndex = 8;
			this.rbInsertImage.Text = "在幻灯片中插入一张剪贴画（图片类型为任意一种）";
			this.Controls.Add(rbInsertTextGroup);
			this.Controls.Add(rbInsertText);
			this.Controls.Add(rbInsertImage);
			this.Controls.Add(txtInsertTextGroup1);
			this.Controls.Add(lbInsertTextGroup1);
			this.Controls.Add(cbInsertTextGroup1);
			this.Controls.Add(lbInsertTextGroup2);
			this.Controls.Add(txtInsertText);
			this.Controls.Add(lbInsertText);
			this.Visible = true;
			this.BringToFront();
			this.Location=new Point(5,15);
			this.Size=new Size(449,200);
		
		
		}

		/// <summary>
		/// Reads every radio button's current state instead of using the sender, so it reaches the
		/// same result whichever of the two wired buttons raised the event. A switch between them
		/// can raise it twice.
		/// </summary>
		private void rbInsertTextGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			
			if (this.rbInsertTextGroup.Checked)
			{
				ShowLogic.OpenControls(new Control[]{txtInsertTextGroup1,lbInsertTextGroup1,lbInsertTextGroup2,cbInsertTextGroup1});
				ShowLogic.CloseControls(new Control[]{lbInsertText,txtInsertText});				
			}
			else	if (this.rbInsertText.Checked)
				{
				ShowLogic.CloseControls(new Control[]{txtInsertTextGroup1,lbInsertTextGroup1,lbInsertTextGroup2,cbInsertTextGroup1});
				ShowLogic.OpenControls(new Control[]{lbInsertText,txtInsertText});				
				}
				else
				{
				
						// Reached when the image option is checked, so the controls of both text
						// options are passed to CloseControls together.
						ShowLogic.CloseControls(new Control[]{txtInsertTextGroup1,lbInsertTextGroup1,lbInsertTextGroup2,cbInsertTextGroup1
																	,lbInsertText,txtInsertText});				
				}
			
		}


	}
}
