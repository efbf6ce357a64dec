/*
 * Builds a question description and a parameter string from one form control at a time: each call
 * to ExceClass checks the control's runtime type name, appends readable text to Describe and, for
 * text boxes and combo boxes, appends a value plus an en-dash separator to par. Both strings keep
 * growing across calls and nothing here clears them, so controls must be fed in the order the text
 * should read.
 */
using System;
using System.Windows.Forms;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.TextInputPanel;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
namespace  Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation
{
	/// <summary>
	/// 根据界面控件生成题目描述和参数
	/// </summary>
	public class ManipulationControl:IManipulationControl
	{
		public ManipulationControl()
		{
		}
		string describe="";
		/// <summary>
		/// Matches on the exact runtime type name, so a subclass of these controls falls through
		/// every branch and only returns the current Describe.
		/// </summary>
		public string ExceClass(object type)
		{
			if(type.GetType().Name=="Label")
			{
				if((type as Label).Enabled)
				Describe+=(type as Label).Text.Trim();
			}
			else if(type.GetType().Name=="TextBox")
			{
				// The nested ifs without braces mean the whole PPT/ACC/other chain runs only for
				// enabled text boxes; a disabled box adds nothing to either string.
				if((type as TextBox).Enabled)
				if((type as TextBox).Name=="PPT")
				{
					Describe=Describe+"“"+(type as TextBox).Text.Trim()+".ppt”  ";
					par=par+(type as TextBox).Text.Trim()+".ppt–";   
				}
				else if((type as TextBox).Name=="ACC")
				{
					Describe=Describe+"“"+(type as TextBox).Text.Trim()+".mdb”  ";
					par=par+(type as TextBox).Text.Trim()+".mdb–";   
				}
				else
				{
					Describe=Describe+"“"+(type as TextBox).Text.Trim()+"”";
					par=par+(type as TextBox).Text.Trim()+"–";   
				}
			}
			else if(type.GetType().Name=="ComboBox")
			{
				// As with text boxes, the whole if/else chain below is skipped for a disabled
				// combo box.
				if((type as ComboBox).Enabled)
                if((type as ComboBox).Items[0].ToString().Trim()=="添加只读，隐藏，存档三种属性")
				{
					Describe=Describe+"“"+((type as ComboBox).SelectedItem as string).Trim()+"”  ";
					par+=(type as ComboBox).SelectedIndex+"–";
				}
				else if((type as ComboBox).Items.Count==2)
				{
					bool flag=false;//是否有取字符
					if((type as ComboBox).Items[0].ToString().Substring(0,1)=="取")
						flag=true;
					if((type as ComboBox).Items[1].ToString().Substring(0,1)=="取")
						flag=true;
					// When either item starts with 取, par records a flag instead of the text:
					// selecting the other item gives "1–", selecting the 取 item gives "0–".
					if(flag)
					{
						if((type as ComboBox).Text.Substring(0,1)!="取")
						{
							Describe=Describe+"“"+((type as ComboBox).SelectedItem as string).Trim()+"”  ";
							par+="1–";
						}
						else
						{
							Describe=Describe+"“"+((type as ComboBox).SelectedItem as string).Trim()+"”  ";
							par+="0–";
						}
					}
					else
					{
						Describe=Describe+"“"+((type as ComboBox).SelectedItem as string).Trim()+"”  ";
						par=par+(type as ComboBox).Text.Trim()+"–";   
					}
					
				}
				else
				{
					Describe=Describe+"“"+((type as ComboBox).SelectedItem as string).Trim()+"”  ";
					par=par+(type as ComboBox).Text.Trim()+"–";   
				}
			}
			else if(type.GetType().Name=="RadioButton")
			{
				if((type as RadioButton).Checked)
					Describe+=(type as RadioButton).Text;
			}
			else if(type.GetType().Name=="CheckBox")
			{
				if((type as CheckBox).Checked)
					Describe+=(type as CheckBox).Text;
			}
			else if(type.GetType().Name=="ListViewItem")			
			{
				ListViewItem lvi=type as ListViewItem;
				// Each sub-item is followed by a comma, including the last one.
				for(int i=0;i<lvi.SubItems.Count;i++)
					Describe+=lvi.SubItems[i].Text +",";

			}
			
			return Describe;
		}
		/// <summary>
		/// Starts null; concatenating onto null in C# yields just the appended text, so the first
		/// value gets no leading junk.
		/// </summary>
		public string ppar=null;
		
		public string par
		{
			get{return ppar;}
			set{ppar=value;}
		}
		
		public string Describe
		{
			get{return describe;}
			set{describe=value;}
		}

		public string RadioText="";
	}
}
