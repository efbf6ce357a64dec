/*
 * Turns the controls of a Windows folder and file task panel into a question sentence (Describe)
 * and a comma-separated parameter list (par). ExceClass is called once per control in panel order:
 * a Label picks the sentence opening and is remembered in SuperiorPanelControl, and the TextBox or
 * ComboBox after it is read according to that remembered label's exact text. A file-type ComboBox
 * stores an extension in fileO, which the later new-file-name TextBox appends to the name. Both
 * strings accumulate over calls and are not cleared here.
 */
using System;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.StringHelper;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
namespace Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation
{
	/// <summary>
	/// windows类的控制类
	/// </summary>
	public class ManipulationControlWindows:IManipulationControl
	{
		#region 属性
		private string ppar="";
		public string par
		{
			get{return ppar;}
			set{ppar=value;}
		}
		private string describe="";
		public string Describe
		{
			get{return describe;}
			set{describe=value;}
		}
		#endregion
		public ManipulationControlWindows()
		{
		}
		/// <summary>
		/// Last Label seen; the TextBox and ComboBox branches read its Text, so a Label must be
		/// passed before either of them or the dereference fails.
		/// </summary>
		System.Windows.Forms.Control SuperiorPanelControl=null;
		/// <summary>
		/// Extension chosen by the file-type ComboBox, e.g. ".doc" for index 1; kept until another
		/// type is chosen.
		/// </summary>
		string fileO="";

		/// <summary>
		/// 文件夹的操作类
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public string ExceClass(object type)
		{			
			// Labels with unrecognised text add nothing to Describe but still become the reference
			// label for the next input control.
			if(type.GetType().Name=="Label")			
			{
				System.Windows.Forms.Label lbl=type as Label;
				// Each comparison is an exact match on the panel's label text, punctuation
				// included, so changing a label's wording on the panel makes its branch stop
				// matching.
				if(lbl.Text=="请考生在考试文件夹下的某文件夹下创建文件夹,多级文件夹用'\\'分开,(例如:baidu\\www\\)该路径是：")
				{
					Describe+="请您在您的windows文件夹下";
				}
				else if(lbl.Text=="要求考生在考生文件夹下改变某个文件夹的名称,这个将要改变的文件夹的路径是：")
				{
					Describe+="请您在您的windows文件夹下的 ";
				}
				else if(lbl.Text=="要求考生把考生文件夹下的某文件夹删除,该路径是：")
				{
					Describe+="请删除在您的windows文件夹下的子路径为：";
				}
				else if(lbl.Text=="请输入源文件夹的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的子路径为：";
				}
				else if(lbl.Text=="要改变属性的文件夹是,多级文件夹用'\\'分开，该路径是：")
				{
					Describe+="请将在您的windows文件夹下的子路径为：";
				}
				else if(lbl.Text=="请输入欲复制文件夹的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的子路径为：";
				}
				else if(lbl.Text=="请输入新建文件的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的子路径为：";
				}
				else if(lbl.Text=="请输入文件存放的路径和文件名,例如:baidu\\aaa.txt,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的文件路径为：";
				}
				else if(lbl.Text=="请输入欲删除文件存放的路径和文件名,例如:baidu\\aaa.txt,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的文件路径为：";
				}
				else if(lbl.Text=="请输入欲移动文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的文件路径为：";
				}
				else if(lbl.Text=="请输入欲设置属性的文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的文件路径为：";
				}
				else if(lbl.Text=="请输入欲复制的文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe+="请将在您的windows文件夹下的文件路径为：";
				}
				SuperiorPanelControl=lbl;
			}
			else if(type.GetType().Name=="TextBox")
			{
				System.Windows.Forms.TextBox txt=type as TextBox;
				// The input is read by the preceding label's text, not by the TextBox's own name.
				if(SuperiorPanelControl.Text=="请考生在考试文件夹下的某文件夹下创建文件夹,多级文件夹用'\\'分开,(例如:baidu\\www\\)该路径是：")
				{
					// An empty path still adds a separator to par, so parameter positions stay
					// aligned: a blank path followed by the name "new" gives ",new,".
					if(txt.Text.Trim()!="")
					{
						Describe=Describe+"“"+txt.Text+"”文件夹下创建一个新的文件夹，它的名称为：";
						par=par+txt.Text+",";
					}
					else
					{
						Describe+="创建一个新的文件夹，它的名称为：";
						par+=",";
					}
				}
				else if(SuperiorPanelControl.Text=="请填写要创建的文件夹的名称，该名称为：")
				{
					// Unlike most branches here, the name is trimmed before use.
					Describe=Describe+"“"+txt.Text.Trim()+"”";
					par=par+txt.Text.Trim()+",";
				}
				else if(SuperiorPanelControl.Text=="要求考生在考生文件夹下改变某个文件夹的名称,这个将要改变的文件夹的路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”文件夹,将它的名称改为：";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入改变后的文件夹的名称：")
				{
					Describe=Describe+"“"+txt.Text+"”";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="要求考生把考生文件夹下的某文件夹删除,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入源文件夹的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹移动到子路径为：";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入文件夹的新位置，多级文件夹用'\\'分开,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹中";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="要改变属性的文件夹是,多级文件夹用'\\'分开，该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹的属性设置";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入欲复制文件夹的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹复制到子路径为：";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入复制到的位置，多级文件夹用'\\'分开,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹中";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入新建文件的位置,多级文件夹用'\\'分开,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件夹中新建一个 ";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入新建文件的名称：")
				{
					// Appends the extension picked earlier: name "report" after choosing index 2
					// gives "report.xls" in both strings. If no type was chosen, fileO is still
					// empty and the name is used bare.
					Describe=Describe+"“"+txt.Text+fileO+"”的文件 ";
					par=par+txt.Text+fileO+",";
				}
				else if(SuperiorPanelControl.Text=="请输入文件存放的路径和文件名,例如:baidu\\aaa.txt,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"”的文件的名称改为：";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入文件修改后的名称 如（liu.txt）：")
				{
					Describe=Describe+"“"+txt.Text+"”";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入欲删除文件存放的路径和文件名,例如:baidu\\aaa.txt,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的文件删除";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入欲移动文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的文件移动到 ";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入移动后文件存放的位置，例如:yahoo\\sohu\\,该位置是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的位置 ";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入欲设置属性的文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的文件的属性设置为： ";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入欲复制的文件存放的路径，例如:baidu\\aaa.txt,该路径是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的文件复制到： ";
					par=par+txt.Text+",";
				}
				else if(SuperiorPanelControl.Text=="请输入复制到的位置，例如:yahoo\\sohu\\,该位置是：")
				{
					Describe=Describe+"“"+txt.Text+"” 的文件夹下面 ";
					par=par+txt.Text+",";
				}
			}
			else if(type.GetType().Name=="ComboBox")
			{
				ComboBox com=type as ComboBox;
				// The attribute choice is recorded in par as its index, not its text; with nothing
				// selected the index is -1 and "-1," is appended.
				if(SuperiorPanelControl.Text=="请选择设置的属性")
				{
					Describe=Describe+"“"+com.Text+"”";
					par=par+com.SelectedIndex.ToString().Trim()+",";
				}
				else if(SuperiorPanelControl.Text=="请选择文件的类型:")
				{
					Describe=Describe+"“"+com.Text+"”名称为：";
					string s="文本文件/Doc Word文档/Xls 电子表格/Ppt 幻灯片/Jpg 图像文件/Bmp 图像文件/Gif 图像文件/Htm 网页文件/Wps WPS文档";
					string[] strs=s.Split('/');//获得的结果类似“Doc”这种，所以注意在取得具体的结果时候的索引
					// Indexes 0 to 8 set fileO and break on the first pass; any other index,
					// including -1 for no selection, leaves fileO as it was after all passes.
					for(int i=0;i<strs.Length;i++)
					{
						if(com.SelectedIndex==0)
							{
							fileO=".txt";
							break;
							}
						else if(com.SelectedIndex==1)
							{
							fileO=".doc";
							break;
							}
						else if(com.SelectedIndex==2)
							{
							fileO=".xls";
							break;
							}
						else if(com.SelectedIndex==3)
						{
							fileO=".ppt";
							break;
						}
						else if(com.SelectedIndex==4)
							{
							fileO=".jpg";
							break;
							}
						else if(com.SelectedIndex==5)
							{
							fileO=".bmp";
							break;
							}
						else if(com.SelectedIndex==6)
							{
							fileO=".gif";
							break;
							}
						else if(com.SelectedIndex==7)
							{
							fileO=".htm";
							break;
							}
						else if(com.SelectedIndex==8)
							{
							fileO=".wps";
							break;
							}
					}
				}
			}
			// Returns the whole accumulated description, not just the part this control added.
			return Describe;
		}
	}
}
