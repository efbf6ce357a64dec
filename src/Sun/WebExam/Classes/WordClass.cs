/*
 * Grades a Word exercise: it opens a document file through Word automation, runs a list of
 * numbered checks against it and writes the score and feedback text into one node of an XML answer
 * sheet. OprationWord drives the run. The first entry of the opcode list only opens the file, and
 * each later entry goes to Judger, which reads fonts, paragraphs, page setup, tables or shapes and
 * usually appends one feedback line to strResult. Text checks go through FindText, which leaves
 * the matched text selected so Judger can read app.Selection. Quit closes the document and Word
 * and sets app to null, so an instance serves a single run.
 */
using System;
using Microsoft.Office.Core;
using System.Reflection;
using Word;
using System.Xml;

namespace Sun.WebExam.Classes
{
	/// <summary>
	/// Keeps one Word instance and the document under test as fields; every judge method reads
	/// them, so Open must succeed before Judger is called.
	/// </summary>
	public class WordClass
	{
		//Word.ApplicationClass对象
		private Word.ApplicationClass app=null;				
		//Word.doc对象
		private Word.Document doc=null;						
		/// <summary>
		/// Feedback text that Judger builds for the current run, one line per graded item; it
		/// starts as null and is copied to the KSDA attribute at the end.
		/// </summary>
		private string strResult=null;
		/// <summary>
		/// Count of items that Judger passed in the current run; it is the numerator of the score.
		/// </summary>
		private int i_right=0;
		/// <summary>
		/// Path of the most recently graded file, set by OprationWord; it is static, so every
		/// instance sees the last value written.
		/// </summary>
		public static string filenameall="";
		public WordClass()
		{
			// If Word can't be started, the exception is swallowed and app stays null; Open then
			// fails, and OprationWord returns without writing a score.
			try
			{
				//创建Word.ApplicationClass对象  
				
				app=new ApplicationClass();
			}
			catch
			{
			}
		}
		#region 开启或关闭Word
		
		/// <summary>
		/// strCZM[i] is the opcode for item i behind a one-character prefix, and strParamValue row
		/// i supplies eight arguments for it (columns 0 to 7 are read). count picks the child node
		/// of the XML root that receives the DF and KSDA attributes, and strPat is the file to
		/// grade. Row 0 of strParamValue is never read, because entry 0 only opens the file.
		/// </summary>
		public void OprationWord(XmlDocument document,string[,] strParamValue,string[] strCZM,int count,string strPat)
		{
			
			try
			{	//变量初始化
				// Per-run state is reset here, so a run's feedback and score never include an
				// earlier run's.
				strResult=null;
				i_right=0;
				string strFileName=strPat;
				filenameall=strPat;
				string strtempFile="";
			
				
				for(int i=0;i<strCZM.Length;i++)
				{
					// Drops the first character and trims the rest, so an entry such as X12 yields
					// opcode 12; an empty entry makes Substring throw, and the outer catch handles
					// it.
					string strOpcode=strCZM[i].Substring(1,strCZM[i].Length-1).Trim();
					
					//控制循环
					if(i==0)
					{
						// Entry 0 opens the document and is never judged, which is why the score
						// later divides by Length - 1.
						strtempFile=strFileName;
	
						// If the file is missing, Word is shut down and the XML node is left
						// without new DF or KSDA values.
						if(!System.IO.File.Exists(strtempFile))
						{
		
							Quit();
							return ;
						}
						// Open already calls Quit when it fails, so returning here leaves nothing
						// open.
						if(!Open(strtempFile))
						{
							
							return;
						}
						else
						{
							continue;
						}
						
					}
					try
					{
						// Only the first two arguments are trimmed. When Judger throws, a message
						// with the 102 prefix is shown, the item counts as wrong, its feedback
						// line may be missing from strResult, and the loop goes on with the next
						// item.
						if(Judger(strOpcode,strParamValue[i,0].Trim(),strParamValue[i,1].Trim(),strParamValue[i,2],strParamValue[i,3],strParamValue[i,4],strParamValue[i,5],strParamValue[i,6],strParamValue[i,7]))
						{
							i_right++;
						}
					}
					catch(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show("102:"+ex.Message);
					}
				   
				}
				//计算分数
				if(i_right>0)
				{	
					//取两位小数
					float f = (float)i_right / (float)(strCZM.Length - 1) * (float)Convert.ToDouble(document.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
					// f is the number passed divided by the number of judged items, times the full
					// marks held in FS. For example, 3 passes out of 4 judged items with FS 10
					// gives 7.5, which the f2 format writes as 7.50.
					string df = f.ToString ( "f2" );
					document.DocumentElement.ChildNodes[count].Attributes["DF"].Value =df ;
					// KSDA receives the whole accumulated feedback; if no item appended a line,
					// strResult is still null.
					document.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult ;
				}
				else
				{
					// This branch also covers a list that holds only the opening entry, so the
					// division by Length - 1 is never reached with zero judged items.
					document.DocumentElement.ChildNodes[count].Attributes["DF"].Value = "0.00";
					document.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult ;
				}
				//关闭Word文档
				Quit();
			}
			catch(Exception e)
			{
				// Failures outside the per-item try, such as missing FS, DF or KSDA attributes or
				// a bad count index, show a message with the 101 prefix and still close Word.
				System.Windows.Forms.MessageBox.Show("101:"+e.ToString ( ));
				Quit();
			}
		}
		//打开Word文档
		public bool Open(string strFileName)
		{																
			// Missing.Value fills every optional COM argument that isn't set, so Word applies its
			// own default for each of them.
			object nullobj=Missing.Value;
			try
			{
				object Objfile=(object)strFileName;
				// Objreadonly (false) goes to the third positional argument of both Open calls;
				// readOnly (true) is passed only to Open, as its twelfth argument.
				object Objreadonly =false;
				object readOnly=(object)true;
				// When the reported version string is exactly 9.0, Open2000 is used with its
				// shorter argument list; any other version uses Open.
				if( ( app.Version).Equals("9.0"))
				{
				doc=app.Documents.Open2000(ref   Objfile,ref   nullobj,
					ref   Objreadonly,
					ref   nullobj,ref   nullobj,ref   nullobj,
					ref   nullobj,ref   nullobj,ref   nullobj,
					ref   nullobj,ref   nullobj,ref   nullobj);
				}
				else
				{
					doc=app.Documents.Open(ref   Objfile,ref   nullobj,
				ref   Objreadonly,ref   nullobj,ref   nullobj,ref   nullobj,
				ref   nullobj,ref   nullobj,ref   nullobj,
				ref   nullobj,ref   nullobj,
				ref   readOnly,
				ref   nullobj,ref   nullobj,
				ref   nullobj,ref   nullobj);
				}

				// On success doc holds the opened document. Page-setup, header and footer checks
				// use doc, while most other checks go through app.ActiveDocument.
				return true;
			}
			catch
			{
				// A failed open closes Word and sets app to null, so this instance can't open
				// another file.
				Quit();
				return false;
			}
		}
		//关闭Word文档
		public void Quit()
		{
			// Every exception is swallowed so Quit can run from any error path, including when
			// Word never started and app is null.
			try
			{
				// Only Application.Quit receives the do-not-save option; doc.Close gets Missing
				// for all three of its arguments.
				object toNotSaveChanges = (object)WdSaveOptions.wdDoNotSaveChanges;
				object nullobj=Missing.Value;
				//关闭Word.Document文档
				if(doc!=null)
				{
					doc.Close(ref nullobj,ref nullobj,ref nullobj);
				}
				//关闭Word.ApplicationClass活动实例
				if(app!=null)
				{
					app.Application.Quit(ref toNotSaveChanges,ref nullobj,ref nullobj);
				}
				//退出该例程，释放对象
				if(app!=null)
					app=null;
				// app is already null by this point, so any later Open on this instance throws on
				// app.Version and returns false. doc keeps its reference.
				GC.Collect();
			}
			catch
			{
			}
		}
				
				#endregion
	#region "定点比对功能"
		//查找文字
		private bool FindText(object strTarget)
		{	//选中文档起点
			// The selection is collapsed to the start of the document before each search, so every
			// check scans from the top, and the result doesn't depend on what an earlier check
			// selected.
			app.Selection.SetRange(0,0);
			app.Options.AnimateScreenMovements=true;
			bool result=false;  
			object strFindText=null;
			strFindText=strTarget;
			try
			{
				//Missing对象
				object matchCase=Missing.Value;
				// This flag is passed both as MatchWholeWord and as the Forward argument. All other
				// options are left at Word's defaults.
				object matchWholeWord = true;

				//判断是否已成功匹配到一个或多个文字                      
				if(app.Selection.Find.Execute(ref strFindText,ref matchCase,ref matchWholeWord,ref matchCase,ref matchCase,
					ref matchCase,ref matchWholeWord,ref matchCase,ref matchCase,ref matchCase,
					ref matchCase,ref matchCase,ref matchCase,ref matchCase,ref matchCase))
				{
					// On a match, Execute leaves the first occurrence selected. Judger then reads
					// that selection's font, so a later occurrence with different formatting is
					// never examined.
					result=true;
				}else
					result=false;
			}
			catch(Exception)
			{
				// A COM failure during the search is treated the same as text not found.
				result=false;
			}
		
			return result;
		}
		//判断操作是否正确
		public bool Judger(string strOpCode,object para1,object para2,string para3,string para4,string para5,string para6,string para7,string para8)
		{	//用于记录判断结果
			// result stays false unless a case proves the item. A known opcode appends one success
			// or error line to strResult; an opcode with no case, such as 27 or 60, returns false
			// and appends nothing.
			bool result=false;
			//Missing对象
			object nullobj=Missing.Value;
			object matchCase=(object)false;
			object matchWholeWord=(object)true;
			// Text cases find para1 and inspect the selection. Paragraph cases take para1 as a
			// 1-based paragraph number, checked only against Count. Page-setup cases read section
			// 1 of doc.
			switch(strOpCode)
			{
					//改变字体
				
			case  "1":
				// The font name must equal para2 exactly after Word's value is trimmed; if para1
				// isn't found, the nested check is skipped and the error line is written.
				if(FindText(para1))
					if(app.Selection.Font.Name.ToString().Trim()==(string)para2)
					{     
						result=true;
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"字体名称不是"+(string)para2+"\n";
				}
				break;
		
				//改变字号
			case "2":
				// The expected size comes from GetFontSize. For example, the one named label there
				// maps to 42, which is compared with Size printed as 42; an unmapped label gives
				// an empty string and always fails.
				if(FindText(para1))
					if(app.Selection.Font.Size.ToString().Trim()==this.GetFontSize((string)para2))
					{
						result=true;
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"的字号不是"+(string)para2+"\n";
				}
				break;
		
				//改变字体颜色
			case "3":
				// Color prints as its enum member name, such as wdColorRed. A colour outside the
				// enum prints as a number, which never equals a GetColor result.
				if(FindText(para1))
					if(app.Selection.Font.Color.ToString().Trim()==this.GetColor((string)para2))
					{
						result=true;
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"的颜色不是"+(string)para2+"\n";
				}
				break;
				//改变字体为粗体
			case "4":
				if(FindText(para1))
					if((string)para2=="1")
					{
						// Word reports a set flag as -1 and a cleared flag as 0, and para2 of 1
						// asks for set. Any other value fails both branches.
						if(app.Selection.Font.Bold==-1)
						{
							result=true;
						}
					}
					else
					{
						if(app.Selection.Font.Bold==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"没有设置或取消粗体\n";
				}
				break;
				//改变字体为斜体
			case "5":
				if(FindText(para1))
					if(para2.ToString().Trim().Equals("1"))
					{
						if(app.Selection.Font.Italic==-1)
						{
							result=true;
						}
					}
					else
					{
						if(app.Selection.Font.Italic==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"没有设置或取消倾斜\n";
				}
				break;
					//改变字体下划线
			case "6":
				if(FindText(para1))
					if((string)para2=="1")
					{
						// Any underline style other than none counts as set, so the style itself
						// isn't checked.
						if(app.Selection.Font.Underline.ToString().Trim()!="wdUnderlineNone")
							result=true;
					}
					else
					{
						if(app.Selection.Font.Underline.ToString().Trim()=="wdUnderlineNone")
							result=true;
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+"没有加或取消下划线\n";
				}
				break;
					//改变边框设置
			case "7":
				// Compares the outside border colour of the found text through the same enum-name
				// mapping as case 3.
				if(FindText(para1))
					if(app.Selection.Font.Borders.OutsideColor.ToString().Trim()==this.GetColor((string)para2))
						result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:"+(string)para1+"边框颜色不是"+(string)para2+"\n";
				}
				break;
					//改变字体效果
			case "8":
				// The animation enum name must equal the name GetEffect maps from para2; an
				// unknown label maps to an empty string and fails.
				if(FindText(para1))
					if(app.Selection.Font.Animation.ToString().Trim().Trim()==this.GetEffect((string)para2))
						result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:文字效果设置有误\n";
				}
				break;
					//改变对齐方式
			case "9":
				// Reads the alignment of the paragraph that holds the found text and compares its
				// enum name with the result of Align.
				if(FindText(para1))
					if(app.Selection.ParagraphFormat.Alignment.ToString().Trim()==this.Align((string)para2))
						result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"的对齐方式不是"+(string)para2+"\n";
				}
				break;
					//设置字体间荷
			case "10":
				// Kerning is compared as raw text, so para2 must match the way Word's float value
				// prints, with no unit conversion.
				if(FindText(para1))
					if(app.Selection.Font.Kerning.ToString().Trim().Trim()==(string)para2)
						result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"字间距不是"+(string)para2+"\n";
				}
				break;
					//缩进设置--左侧
			case "11":
				if(int.Parse(para1.ToString().Trim())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// The expected indent is para2 times 10.5; for example, 2 gives 21, which is
					// compared with LeftIndent printed as text. Both sides are formatted with the
					// current culture.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].LeftIndent.ToString()==this.GetIndent((string)para2,10.5f))
						result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误：左缩进不对\n";
					}
				}
				else
				{
					strResult=strResult+"错误：指定段落不存在\n";
				}
				break;
					//缩进设置--右侧
			case "12":
				if(int.Parse(para1.ToString().Trim())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// Same rule as the left indent, with para2 times 10.5 compared against
					// RightIndent.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].RightIndent.ToString()==this.GetIndent((string)para2,10.5f))
						result=true;
					//判断结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:右缩进不正确\n";
					}
				}
				else
				{
					strResult=strResult+"错误：指定段落不存在\n";
				}
				break;
					//缩进设置--首行缩进量
			case "13":
				if(int.Parse(para1.ToString().Trim())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// The paragraph is selected first so that Selection.Font.Size supplies the
					// multiplier. For example, a value of 2 on 12-point text expects a
					// FirstLineIndent of 24, and reading the size before the selection moves would
					// use the wrong text.
					this.app.Selection.SetRange(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].Range.Start,((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].Range.End);
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].FirstLineIndent.ToString()==this.GetIndent((string)para2,this.app.Selection.Font.Size))
						result=true;
					//判断结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:首行缩进不正确\n";
					}
				}else
				{
					strResult=strResult+"错误：指定段落不存在\n";
				}
				break;
					//设置对齐方式
			case "14":
				if(int.Parse(para1.ToString().Trim())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// Reads Alignment directly from the numbered paragraph, unlike case 9, which
					// uses the paragraph of found text.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].Alignment.ToString()==this.Align((string)para2))
						result=true;
					//判断结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:对齐方式不是"+(string)para2+"\n";
					}
				}
				else
				{
					strResult=strResult+"错误：指定段落不存在\n";
				}
				break;
					//插入页眉
			case "15":
				// The trimmed primary header text of section 1 must equal para1 exactly, while
				// case 16 only needs the footer to contain para1.
				if(doc.Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.Trim()==(string)para1)
					result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有插入页眉\n";
				}
				break;
					//插入页脚
			case "16":
				if(this.doc.Sections[1].Footers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.Trim().IndexOf((string)para1)>=0)
					result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有页脚\n";
				}
				break;
			
					//插入页码
			case "17":
				// Passes when page numbering in the section 1 primary header starts at 1.
				if(this.doc.Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].PageNumbers.StartingNumber==1)
					result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有插入页码\n";
				}
				break;
		
					//插入分页符
			case "18":
				string temp11=((Word.Document)this.app.ActiveDocument).Content.Text;
				string temp12=(string)para1;
				string temp13=(string)para2;
				if(this.FindText(para1)&&this.FindText(para2))
				{
					// The character one position past the end of para1's first occurrence must
					// equal the character just before para2 and must be character code 12, the
					// form-feed control character. Both texts must also be found by FindText
					// first.
					if(temp11[temp11.IndexOf(temp12)+temp12.Length+1]==temp11[temp11.IndexOf(temp13)-1]&&temp11[temp11.IndexOf(temp13)-1]==12)
						result=true;
					//判断结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:没有插入分页符\n";
					}
				}else
				{
					strResult=strResult+"错误:指定字符不存在\n";
				}
				break;
					//替换字符
			case "19":
				// Passes only if para1 is no longer found and para2 is. When para1 is still
				// present, the && stops and para2 isn't searched.
				if(!FindText(para1)&&FindText(para2))
				{
					result=true;
				}
				
	
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:查找替换有误\n";
				}
				break;
					//插入符号
			case "20":
				string temp1=((Word.Document)this.app.ActiveDocument).Content.Text;
				string temp2=(string)para1;
				string temp3=(string)para2;
				// Passes when para2 sits directly before the first occurrence of para1. For
				// example, in XYabc, para1 abc is at index 2 and para2 XY has length 2 and index
				// 0, and 2 - 2 = 0.
				if(temp1.IndexOf(temp2)-temp3.Length==temp1.IndexOf(temp3))
					result=true;		//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:"+(string)para1+"之前没有插入"+(string)para2+"\n";
				}
				break;
					//删除某文字
			case "21":
				string temp7=((Word.Document)this.app.ActiveDocument).Content.Text;
				string temp8=(string)para1;
				string temp9=(string)para2;
								
				// This is the reverse of case 20: it passes when para1 no longer sits directly
				// before the first occurrence of para2.
				if(temp7.IndexOf(temp9)-temp8.Length!=temp7.IndexOf(temp8))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有删除"+(string)para2+"\n";
				}
				break;
					//移动某文字位置
			case "22":
				string temp4=((Word.Document)this.app.ActiveDocument).Content.Text;
				string temp5=(string)para1;
				string temp6=(string)para2;
				// Uses the same adjacency test as case 20: para2 must end exactly where the first
				// occurrence of para1 begins.
				if(temp4.IndexOf(temp5)-temp6.Length==temp4.IndexOf(temp6))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:"+(string)para1+"没有移动到"+(string)para2+"之后\n";
				}
				break;
					//插入符号
			case "23":
				string temp14=((Word.Document)this.app.ActiveDocument).Content.Text;
				string temp15=(string)para1;
				string temp16=(string)para2;				
				if(temp14.IndexOf(temp15)-temp16.Length==temp14.IndexOf(temp16))
					result=true;
						
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:符号插入不正确\n";
				}
				break;
					//分栏
			case "24":
				// para1 must be an integer column count; non-numeric text throws and is reported
				// by OprationWord with the 102 prefix.
				int temp20 = int.Parse((string)para1);			
				//判断结果
				if(((Word.Document)app.ActiveDocument).PageSetup.TextColumns.Count.Equals(temp20))
					result=true;
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:分栏不正确\n";
				}
				break;
					//插入表格
			case "25":
				if(((Word.Document)this.app.ActiveDocument).Tables.Count>0)
				{
					// Only the first table is checked; its row and column counts must equal para1
					// and para2 as text.
					if(((Word.Document)app.ActiveDocument).Tables[1].Rows.Count.ToString().Trim()==(string)para1)
						if(((Word.Document)app.ActiveDocument).Tables[1].Columns.Count.ToString().Trim()==(string)para2)
							result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:插入表格不正确\n";
					}
				}
				else
				{
					strResult=strResult+"错误:没有插入表格\n";
				}
				break;
					//设置列宽
			case "26":
				if(((Word.Document)this.app.ActiveDocument).Tables.Count>0)
				{
					// The column number must not exceed the column count. Width is given in
					// centimetres at 28.35 points each.
					if(int.Parse(para1.ToString().Trim())<=((Word.Document)this.app.ActiveDocument).Tables[1].Columns.Count)
					{
						// The expected width is para2 times 28.35; for example, 2 gives 56.7,
						// which is compared with the column's PreferredWidth printed as text.
						if(((Word.Document)this.app.ActiveDocument).Tables[1].Columns[int.Parse(para1.ToString())].PreferredWidth.ToString()==this.ColumnsWidth((string)para2))
							result=true;
						if(result)
						{
							strResult=strResult+"操作正确\n";
						}
						else
						{
							strResult=strResult+"错误:列宽设置不正确\n";
						}
					}else
					{
						strResult=strResult+"错误:指定列不存在\n";
					}
				}
				else
				{
					strResult=strResult+"错误:没有插入表格\n";
				}
				break;
					//插入艺术字
			case "28":
				// Word art is looked for only among inline shapes, so floating shapes in the
				// document aren't counted.
				if(((Word.Document)this.app.ActiveDocument).InlineShapes.Count==0)
				{
					strResult=strResult+"错误:没有艺术字\n";
				}
				else
				{
					for(int i=1;i<=((Word.Document)this.app.ActiveDocument).InlineShapes.Count;i++)				
					{
						// Each inline shape is turned into a floating Shape so its type and
						// text-effect text can be read, and it is converted back on every path, so
						// the document's inline shapes are restored before the loop continues or
						// breaks.
						Word.Shape shaChild=((Word.Document)this.app.ActiveDocument).InlineShapes[i].ConvertToShape();
						if(shaChild.Type==Microsoft.Office.Core.MsoShapeType.msoTextEffect)  //判断是否是艺术字对象
						{
							if(shaChild.TextEffect.Text==(string)para1)
							{
								result=true;
								shaChild.ConvertToInlineShape();
								break;
							}
							shaChild.ConvertToInlineShape();
						}
						else
						{
							shaChild.ConvertToInlineShape();
						}
					}
					//判断结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:插入艺术字不正确\n";
					}
				}
				break;
					//插入图片
			case "29":
				// Any inline picture passes; its size and position aren't checked.
				if(this.app.ActiveDocument.InlineShapes.Count>0)
				{
					for(int i=1;i<=((Word.Document)this.app.ActiveDocument).InlineShapes.Count;i++)
					{
						Word.InlineShape inline=((Word.Document)this.app.ActiveDocument).InlineShapes[i];
						if(inline.Type==Word.WdInlineShapeType.wdInlineShapePicture)
						{
							result=true;
							break;
						}
					}	
				}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有插入图片\n";
				}
				break;
				//设置上标
			case "30":
				if(FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(app.Selection.Font.Superscript==-1)
						{
							result=true;
						}
					}
					else
					{
						if(app.Selection.Font.Superscript==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:设置上标或取消上标有误\n";
				}
				break;
					//设置下标
			case "31":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Subscript==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Subscript==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置下标或取消下标有误\n";
				}
				break;
					//设置着重号
			case "32":
				if(FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						// With para2 of 1, the enum name of the mark must be one of the four names
						// that EmphasisMark accepts.
						string tempup=app.Selection.Font.EmphasisMark.ToString().Trim();
						if(this.EmphasisMark(tempup))
						{
							result=true;
						}
					}
					else
					{
						// Clearing passes only when no emphasis mark is left.
						// Setting accepts the four mark kinds listed in EmphasisMark.
						if(app.Selection.Font.EmphasisMark==Word.WdEmphasisMark.wdEmphasisMarkNone)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置着重号或取消着重号有误\n";
				}
				break;
			
					//设置'删除线'
			case "33":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(app.Selection.Font.StrikeThrough==-1)
						{
							result=true;
						}
					}
					else
					{
						if(app.Selection.Font.StrikeThrough==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消删除线\n";
				}
				break;
					//设置'双删除线'
			case "34":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.DoubleStrikeThrough==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.DoubleStrikeThrough==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消双删除线\n";
				}
				break;
					//设置'阴影'
			case "35":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Shadow==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Shadow==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消阴影\n";
				}
				break;
					//设置'空心'
			case "36":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Outline==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Outline==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消空心\n";
				}
				break;
					//设置'阳文'
			case "37":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Emboss==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Emboss==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消阳文\n";
				}
				break;
					//设置'阴文'
			case "38":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Engrave==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Engrave==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消阴文\n";
				}
				break;
					//设置小型大写字母
			case "39":
				if(FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.SmallCaps==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.SmallCaps==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消小型大写字母\n";
				}
				break;
					//设置全部大写字母
			case "40":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.AllCaps==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.AllCaps==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消全部大写字母\n";
				}
				break;
					//设置'隐藏文字'
			case "41":
				if(this.FindText(para1))
					if(para2.ToString().Trim()=="1")
					{
						if(this.app.Selection.Font.Hidden==-1)
						{
							result=true;
						}
					}
					else
					{
						if(this.app.Selection.Font.Hidden==0)
						{
							result=true;
						}
					}
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:没有设置或取消'隐藏文字'\n";
				}
				break;
					//设置上边距
			case "42":
				// Section 1 page-setup values are compared with para1 converted by Result; for
				// example, 2 gives 56.7. The same form repeats for each margin, the gutter, the
				// header and footer distances, and the page size.
				if(((Word.Document)this.doc).Sections[1].PageSetup.TopMargin.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:上边距设置有误\n";
				}
				break;
					//设置下边距
			case "43":
				if(((Word.Document)this.doc).Sections[1].PageSetup.BottomMargin.ToString().Trim().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:下边距设置有误\n";
				}
				break;
					//设置左边距
			case "44":
				if(((Word.Document)this.doc).Sections[1].PageSetup.LeftMargin.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:左边距设置有误\n";
				}
				break;
					//设置右边距
			case "45":
				if(((Word.Document)this.doc).Sections[1].PageSetup.RightMargin.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:右边距设置有误\n";
				}
				break;
					//设置装订线
			case "46":
				if(((Word.Document)this.doc).Sections[1].PageSetup.Gutter.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:装订线设置有误\n";
				}
				break;
					//设置页眉距边界
			case "47":
				if(((Word.Document)this.doc).Sections[1].PageSetup.HeaderDistance.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:页眉距边界设置有误\n";
				}
				break;
					//设置页脚距边界
			case "48":
				if(((Word.Document)this.doc).Sections[1].PageSetup.FooterDistance.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:页脚距边界设置有误\n";
				}
				break;
					//设置装订线位置
			case "49":
				// GutterOnTop is a bool that prints as True or False, which are the strings
				// GetPostion returns; an unknown label gives an empty string and fails.
				if(((Word.Document)this.doc).Sections[1].PageSetup.GutterOnTop.ToString().Trim()==this.GetPostion((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:装订线位置设置有误\n";
				}
				break;
					//设置页面宽度
			case "50":
				if(((Word.Document)this.doc).Sections[1].PageSetup.PageWidth.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:页面宽度设置有误\n";
				}
				break;
					//设置页面高度
			case "51":
				if(((Word.Document)this.doc).Sections[1].PageSetup.PageHeight.ToString().Trim()==this.Result((string)para1))
					result=true;
				//判断运行结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:页面高度设置有误\n";
				}
				break;
					//设置段前间距
			case "52":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// The expected spacing is para2 times 15.6; for example, 1 gives 15.6,
					// compared with SpaceBefore printed as text.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].SpaceBefore.ToString().Trim()==this.GetSpace((string)para2))
						result=true;
					//判断运行结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:段前间距设置有误\n";
					}
				}else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置段后间距
			case "53":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].SpaceAfter.ToString().Trim()==this.GetSpace((string)para2))
						result=true;
					//判断运行结果
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:段后间距设置有误\n";
					}
				}else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置单倍行距
			case "54":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// Only the spacing rule is checked for single, 1.5 and double spacing, and
					// para2 is ignored.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceSingle)
						result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:单倍行距设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置1.5倍行距
			case "55":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceOnePointFive)
						result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:1.5倍行距设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置双倍行距
			case "56":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceDouble)
						result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:双倍行距设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置最小值
			case "57":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// The at-least and exactly rules also require LineSpacing printed as text to
					// equal para2 unchanged.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceAtLeast)
						if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString()==(string)para2)
							result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:最小值设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置固定值
			case "58":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceExactly)
						if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString()==(string)para2)
							result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:固定值设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//设置多倍行距
			case "59":
				if(int.Parse(para1.ToString())<=((Word.Document)this.app.ActiveDocument).Paragraphs.Count)
				{
					// For multiple spacing, para2 is converted by RowSpace; for example, 1.5 gives
					// 18, compared with LineSpacing.
					if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString().Trim())].LineSpacingRule==Word.WdLineSpacing.wdLineSpaceMultiple)
						if(((Word.Document)this.app.ActiveDocument).Paragraphs[int.Parse(para1.ToString())].LineSpacing.ToString()==this.RowSpace((string)para2))
							result=true;
					if(result)
					{
						strResult=strResult+"操作正确\n";
					}
					else
					{
						strResult=strResult+"错误:多倍行距设置有误\n";
					}
				}
				else
				{
					strResult=strResult+"错误:指定的段落不存在\n";
				}
				break;
					//插入文本框
			case "61":
				object index=1;
				// When the document has no shapes, the case breaks at once without appending any
				// feedback line.
				if(((Word.Document)this.app.ActiveDocument).Shapes.Count==0)
				{

					break;
				}if(((Word.Document)this.app.ActiveDocument).Shapes.Range(ref index).TextFrame.TextRange.Text.Trim().Equals((string)para1))
				result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误:插入文本框设置有误\n";
				}
				break;
					//设置字符位置提升
			case "62":
				// Position must equal para2 as text and must also be positive; case 63 requires it
				// to be negative instead, so a value of 0 passes neither.
				if(this.FindText(para1))
					if(this.app.Selection.Font.Position.ToString().Trim()==(string)para2)
						if(float.Parse(this.app.Selection.Font.Position.ToString().Trim())>0)
							result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"字符位置提升有误\n";
				}
				break;
					//设置字符位置降底
			case "63":
				if(this.FindText(para1))
					if(this.app.Selection.Font.Position.ToString().Trim()==(string)para2)
						if(float.Parse(this.app.Selection.Font.Position.ToString().Trim())<0)
							result=true;
				//判断结果
				if(result)
				{
					strResult=strResult+"操作正确\n";
				}
				else
				{
					strResult=strResult+"错误："+(string)para1+"字符位置降底有误\n";
				}
				break;
			}
			// The return value feeds i_right in OprationWord, and the appended line is kept in
			// strResult in item order.
			return result;
		} 
		//获取字体大小
		public string GetFontSize(string strParam)
		{
			// Only the cases below are mapped: one named label becomes 42, and 11, 16 and 24 pass
			// through unchanged. Any other input returns an empty string, which never matches a
			// font size.
			string temp="";
			switch(strParam)
			{
				case "初号":
					temp="42";
					break;
				case "11":
					temp="11";
					break;
				case "16":
					temp="16";
					break;
				case "24": 
					temp="24";
					break;
			}
			return temp;
		}
		//获取文字效果
		public string GetEffect(string strPara)
		{
			string temp="";
			// Maps each known label to the enum member name that Font.Animation prints. Unknown
			// labels return an empty string.
			if(strPara.Equals("赤水情深"))
				temp="wdAnimationMarchingRedAnts";
			else if(strPara.Equals("闪烁背景"))
				temp="wdAnimationBlinkingBackground";
			else if(strPara.Equals("乌龙绞柱"))
				temp="wdAnimationMarchingBlackAnts";
			else if(strPara.Equals("亦真亦幻"))
				temp="wdAnimationShimmer";
			else if(strPara.Equals("七彩霓虹"))
				temp="wdAnimationLasVegasLights";
			else if(strPara.Equals("礼花绽放"))
				temp="wdAnimationSparkleText";
			return temp.Trim();
		}
		//获取缩进量
		public string GetIndent(string strPara,float fontSize)
		{

			// para2 times the given font size, formatted with the current culture; non-numeric
			// input makes float.Parse throw.
			float temp=float.Parse(strPara)*fontSize;
			return temp.ToString();
		} 
		//获取行距
		public string RowSpace(string strPara)
		{
			// Multiplies by 12; for example, 2 gives 24.
			float temp=float.Parse(strPara)*12;
			return temp.ToString();
		}
		//获取距离间距
		public string GetSpace(string strPara)
		{
			// Multiplies by 15.6; for example, 2 gives 31.2.
			float temp=float.Parse(strPara)*15.6f;
			return temp.ToString();
		}
		//获取装订线位置
		public string GetPostion(string strPara)
		{
			string temp="";
			// The two known labels map to the strings that bool.ToString produces for GutterOnTop.
			if(strPara.Equals("左"))
				temp="False";
			else if(strPara.Equals("上"))
				temp="True";
			return temp;
		}
		//获取距离
		public string Result(string strPara)
		{
			// Multiplies centimetres by 28.35 points each, the same factor as column widths, in
			// float; for example, 0.5 gives 14.175.
			float temp=float.Parse(strPara)*28.35f;
			return temp.ToString();
		}   
		//获取对齐方式
		public string Align(string para)
		{
			string temp="";
			// Maps the four known labels to the enum names that paragraph Alignment prints;
			// anything else returns an empty string.
			if(para.Equals("左对齐"))
				temp="wdAlignParagraphLeft";
			else if(para.Equals("右对齐"))
				temp="wdAlignParagraphRight";
			else if(para.Equals("两端对齐"))
				temp="wdAlignParagraphJustify";
			else if(para.Equals("居中"))
				temp="wdAlignParagraphCenter";
			return temp;
		}
		//获取颜色
		public string GetColor(string strColor)
		{
			string temp="";
			// Maps four colour labels to the enum member names that Font.Color prints; unknown
			// labels return an empty string.
			if(strColor.Equals("红色"))
				temp="wdColorRed";
			else if(strColor.Equals("蓝色"))
				temp="wdColorBlue";
			else if(strColor.Equals("黄色"))
				temp="wdColorYellow";
			else if(strColor.Equals("绿色"))
				temp="wdColorGreen";
			return temp;
		} 
		//列宽计算
		public string ColumnsWidth(string strWidth)
		{
			// Uses double here, unlike the float math in Result, before the result is compared
			// with PreferredWidth printed as text.
			double temp=double.Parse(strWidth)*28.35;
			return temp.ToString();
		}	 
		//判断指定类型是否完善着重号
		public bool EmphasisMark(string strEmpha)
		{
			bool result=false;
			// Accepts exactly four enum member names as a set emphasis mark; any other mark,
			// including none, returns false.
			switch(strEmpha)
			{
				case "wdEmphasisMarkOverComma":
					result=true;
					break;
				case "wdEmphasisMarkOverSolidCircle":
					result=true;
					break;
				case "wdEmphasisMarkOverWhiteCircle":
					result=true;
					break;
				case "wdEmphasisMarkUnderSolidCircle":
					result=true;
					break;
			}
			return result;
		}
		#endregion
	}
}
