/*
 * Grades a PowerPoint answer file through PowerPoint interop. OperationPPT walks a list of
 * operation codes: the first entry names the file that PPTOpen opens, and each later entry is
 * checked by JudgePPT against the open presentation. JudgePPT appends a feedback line to strResult
 * and reports pass or fail. The pass count in i_right becomes a share of the question's FS score,
 * which is written with the feedback into the DF and KSDA attributes of one XmlDocument node.
 * ClosePPT runs at the end of OperationPPT and closes the presentation and the application the
 * constructor started.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Timers;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.PowerPoint ;

namespace Sun.WebExam.Classes
{
	/// <summary>
	/// Summary description for PPTClass.
	/// </summary>
	public class PPTClass
	{

		/// <summary>
		/// Started by the constructor; stays null if PowerPoint could not be launched, because that
		/// exception is swallowed.
		/// </summary>
		private  PowerPoint.Application pptApp = null;
        /// <summary>
        /// Presentation opened by PPTOpen and read by JudgePPT; null until a file opens.
        /// </summary>
        private  PowerPoint.Presentation pre = null;
		/// <summary>
		/// Feedback text built up one line per check during a grading run, then stored in KSDA.
		/// </summary>
		private string strResult="";
		/// <summary>
		/// Count of passed checks in the current run; OperationPPT resets it before the loop.
		/// </summary>
		private int i_right=0;
		/// <summary>
		/// Joined directly to the file name with no separator, so it must already end with a path
		/// separator.
		/// </summary>
		private string strPath="";

		public PPTClass()
		{
			try
			{
				//启动PowerPoint程序
                pptApp = new PowerPoint.Application(); 
			}
			catch (Exception)
			{
				
			}
		
		}
		/// <summary>
		/// 打开PPT文件
		/// </summary>
		/// <param name="strFile"></param>
		/// <returns></returns>
		 public bool PPTOpen(string strFile)
		{
			// Opens the file read-only, not untitled, and without a window; PowerPoint version 9.0
			// goes through OpenOld and other versions through Open. On any failure it closes a
			// presentation if one is set and quits the application.
			try
			{				
				//打开PPT文档
				if(pptApp.Version.Equals("9.0"))
					pre=pptApp.Presentations.OpenOld(strFile,Microsoft.Office.Core.MsoTriState.msoTrue,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);
				else
					pre=pptApp.Presentations.Open(strFile,Microsoft.Office.Core.MsoTriState.msoTrue,Microsoft.Office.Core.MsoTriState.msoFalse,Microsoft.Office.Core.MsoTriState.msoFalse);

				return true;
			}
			catch (Exception)
			{
				if(pre!=null)
					pre.Close();
				//关闭ppTApp
				pptApp.Quit();
				//回收内存
				GC.Collect();
				return false;
			}
		}

		/// <summary>
		/// 关闭PPT
		/// </summary>
		public void ClosePPT()
		{
			//关闭pre
			if(pre!=null)
				pre.Close();
			
			//关闭ppTApp
			if(pptApp!=null)
			{
				pptApp.Quit();
			}

			//回收内存
			GC.Collect();

		}


		/// <summary>
		/// The root child at index count holds this question's FS, DF and KSDA attributes. Row j of
		/// strParamValue holds the parameters for code j, and each row needs at least eight columns
		/// because all eight are read for every check.
		/// </summary>
		public void OperationPPT(XmlDocument doc,string[,] strParamValue,string[] strCZM,int count,string strPat)
		{
			try
			{
				strPath=strPat;
				strResult=null;
				i_right=0;
				for(int j=0;j<strCZM.Length;j++)
				{
					// Drops the first character of each code and trims the rest, so "A3" becomes
					// "3", the form JudgePPT matches on.
					string tempczm=strCZM[j].Substring(1,strCZM[j].Length-1).Trim();
				
					if(j==0)//用来判断是否有文件
					{
						string tempName=strParamValue[j,0].ToString();
						string strFile=strPath+tempName;
						//ppt的相应情况
						if(!File.Exists(strFile))
						{
							strResult+="没有创建"+tempName+"\n";
							// A missing file, or one that fails to open, ends the loop before any
							// check runs, so i_right stays 0 and DF becomes "0.00".
							break;
						}
						else
						{
							//opens ppt is successful or failed
							if(PPTOpen(strFile))
							{
								//open ppt is successful
								continue;
							}
							strResult+="打开"+tempName+"失败\n";
							break;
						}

							
					}
					else
					{
						bool flag=false;
						//判断某个操作方法是否存在
						flag=JudgePPT(tempczm,strParamValue[j,0].Trim(),strParamValue[j,1].Trim(),strParamValue[j,2].Trim(),strParamValue[j,3],strParamValue[j,4],strParamValue[j,5],strParamValue[j,6],strParamValue[j,7]);
					
						if(flag)i_right=i_right+1;
 						
					}//end else

				}//end for
				
							
				// Entry 0 only locates the file, so the denominator is the code count minus one.
				// With five codes, three passes and FS 10: 3/4*10 = 7.5, written as "7.50".
				if(i_right>0)
				{
					//计算出所对应的成绩
					float dF=(float)i_right/(float)(strCZM.Length-1)*(float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
					string strDesp=dF.ToString("f2");
                   				
					doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value=strDesp;
					doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value=strResult;
				}
				else
				{					
					doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value="0.00";
					doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value=strResult;
				}
				
				ClosePPT();
   
	 
			}
			catch(Exception)
			{
				// The presentation is closed first; checks that passed before the exception still
				// earn their share of FS.
				ClosePPT();
				string strDesp="0.00";
				if(i_right>0)
					strDesp=((float)i_right/(float)(strCZM.Length-1)*(float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value)).ToString("f2");
				doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value=strDesp;
				doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value=strResult;
			}
   
		
		}


		/// <summary>
		/// 判断ppt文件某个方法操作是否正确
		/// </summary>
		/// <param name="strCZM">方法名</param>
		/// <param name="para1">参数1</param>
		/// <param name="para2">参数2</param>		
		/// <param name="para3">参数3</param>
		/// <param name="para4">参数4</param>
		/// <param name="para5">参数5</param>
		/// <param name="para6">参数6</param>
		/// <param name="para7">参数7</param>
		/// <param name="para8">参数8</param>
		/// <returns>true or false</returns>
		public bool JudgePPT(string strCZM,string para1,string para2,string para3,string para4,string para5,string para6,string para7,string para8)
		{
			
			// pre is dereferenced directly, so PPTOpen must have succeeded. A presentation with no
			// slides fails every code.
			bool flag=false;
			if(pre.Slides.Count==0)
			{				
				strResult+="操作错误\n";					
				return flag;
			}
			else
			{			
				//判断是否是插入文本框操作
				if(strCZM.Equals("1"))
				{					
					// Interop collections are 1-based, so Slides[1] is the first slide; codes 1 to
					// 7 look only at its shapes and stop at the first match.
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						// Every non-WordArt shape that has a text frame is read through TextFrame.
						if(shape.Type!=Microsoft.Office.Core.MsoShapeType.msoTextEffect && shape.HasTextFrame==Microsoft.Office.Core.MsoTriState.msoTrue)
						{
							//判断文本框的方向
							if(para2.Equals("水平"))
							{
								// 水平 needs the horizontal orientation and 垂直 the East Asian
								// vertical one. The text must equal para1 with both sides trimmed,
								// and any other para2 value never passes.
								if(shape.TextFrame.Orientation==Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal && shape.TextFrame.TextRange.Text.Trim().Equals(para1.Trim()))
								{
									strResult+="操作正确\n";
									flag=true;						
									break;								
								}

							}
							else if(para2.Equals("垂直") && shape.TextFrame.Orientation==Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast && shape.TextFrame.TextRange.Text.Trim().Equals(para1.Trim()))
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							}												
						}
					}	
				
					if(!flag)strResult+="错误:插入文字有误\n";						
				}
				//判断是否是插入艺术字操作
				else if(strCZM.Equals("2"))
				{	
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoTextEffect)
						{
							// WordArt text is compared exactly with trimmed para1; the shape's own
							// text is not trimmed.
							if(shape.TextEffect.Text.ToString().Equals(para1.Trim()))
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							}						
						}
					}	
				
					if(!flag)strResult+="错误:插入艺术字有误\n";	
				}

				//判断是否是插入剪贴画操作
				else if(strCZM.Equals("3"))
				{
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						// Any picture shape on the first slide passes; para1 is not consulted.
						if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoPicture)
						{						
							strResult+="操作正确\n";
							flag=true;						
							break;																	
						}
					}	
				
					if(!flag)strResult+="错误:没有插入剪贴画\n";	
				}
				//判断是否是设置动画操作
				else if(strCZM.Equals("4"))
				{
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{					
						
						// The entry effect is turned into its enum name, which is compared with
						// the names GetEffect returns.
						string strAnimation=shape.AnimationSettings.EntryEffect.ToString();

						if(para1.Equals("飞入"))
						{
							//飞入效果保存为ppEffectFlyFromRight,ppEffectFlyFromBottom,ppEffectFlyFromLeft,ppEffectFlyFromTop等
							if(strAnimation.IndexOf(GetEffect(para1))>=0)
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							
							}
						}
						else
						{
							// Other effects need the exact name. An effect GetEffect does not know
							// yields an empty string, which no enum name equals.
							if(strAnimation.Equals(GetEffect(para1)))
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							
							}
						}
					}

					if(!flag)strResult+="错误:豫设置动画不正确\n";	
				}

				//判断是否改变边框颜色
				else if(strCZM.Equals("5"))
				{
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						// Only text box shapes are checked; the line colour's RGB integer is
						// compared, as a decimal string, with SetColor's result.
						if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoTextBox)
						{
							if(shape.Line.ForeColor.RGB.ToString().Equals(SetColor(para1)))
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							}
						}
					}
					if(!flag)strResult+="错误:边框颜色设置有误\n";	

				}
				//判断是否是设置文本颜色操作
				else if(strCZM.Equals("6"))
				{
					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoTextBox)
						{
							if(shape.TextFrame.TextRange.Font.Color.RGB.ToString().Equals(SetFontColorRGB(para1)))
							{
								strResult+="操作正确\n";
								flag=true;						
								break;
							}
						}
					}
					if(!flag)strResult+="错误:文本框字体颜色设置不对\n";	
				}
				//判断是否是否是插入超级链接
				else if(strCZM.Equals("7"))
				{

					foreach(PowerPoint.Shape shape in pre.Slides[1].Shapes)
					{			
						string strHotLink="";

						
						if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoTextBox)
						{
							// The click hyperlink address is read only from text boxes, WordArt
							// and pictures; other shapes keep an empty address.
							if(shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Action.ToString()=="ppActionHyperlink")
								strHotLink=shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address.ToString();
						}
						else if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoTextEffect)
						{
							if(shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Action.ToString()=="ppActionHyperlink")
								strHotLink=shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address.ToString();
						}
						else if(shape.Type==Microsoft.Office.Core.MsoShapeType.msoPicture)
						{
							if(shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Action.ToString()=="ppActionHyperlink")
								strHotLink=shape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address.ToString();
						}

						//判断超级链接
						if(strHotLink.IndexOf(para1)>=0)
						{
							strResult+="操作正确\n";
							flag=true;						
							break;
						}
					}
					if(!flag)strResult+="错误:超级链接设置有误\n";	
				}
				else if(strCZM.Equals("8"))
				{
					if(pre.Slides.Count>0)
					{
						// The first slide's transition enum name must equal the name that
						// GetChangeEffect maps para1 to.
						string strSwitchType=pre.Slides[1].SlideShowTransition.EntryEffect.ToString();
						if(strSwitchType.Equals(GetChangeEffect(para1).Trim()))
						{
							strResult+="操作正确\n";
							flag=true;						
						}
					}
					if(!flag)strResult+="错误:设置切换方式不对\n";	
				}

				else if(strCZM.Equals("9"))
				{
					if(pre.Slides.Count>0)
					{
						
						// The first slide's background fill colour, compared as a decimal RGB
						// string with SetColorRGB's result.
						string strSlideBc=pre.Slides[1].Background.Fill.ForeColor.RGB.ToString().Trim();
						
						if(strSlideBc.Equals(SetColorRGB(para1)))
						{
							strResult+="操作正确\n";
							flag=true;						
						}
					}
					if(!flag)strResult+="错误:设置换灯片背景颜色有误\n";	
				}
		
                
				else if(strCZM.Equals("10"))
				{
					// Passes once the presentation has at least two slides.
					if(pre.Slides.Count>1)
					{
						strResult+="操作正确\n";
						flag=true;		
					}
					else
						strResult+="没有插入新的幻灯片\n";
				}
				// Codes outside 1 to 10 fall through and return false without adding feedback.
				return flag;




			}
						
		}



		/// <summary>
		/// 设置文字
		/// </summary>
		/// <param name="strColor"></param>
		/// <returns></returns>
		public string SetColor(string strColor)
		{
			// Returns the packed RGB integer as text. Unknown labels give an empty string, which
			// never equals a number string, so the check fails.
			string color="";
			if(strColor.Equals("红"))
				color="255";
			else if(strColor.Equals("绿"))
				color="32768";
			else if(strColor.Equals("蓝"))
				color="16711680";
			else if(strColor.Equals("黄"))
				color="65535";
			return color;
		}

		//给幻灯片定颜色rgb
		public string SetColorRGB(string strColor)
		{
			// Office packs colours as R + G*256 + B*65536, so 蓝(0,0,255) gives 255*65536 =
			// 16711680.
			string color="";
			if(strColor.Equals("红(255,0,0)"))
				color="255";
			else if(strColor.Equals("绿(0,255,0)"))
				color="65280";
			else if(strColor.Equals("蓝(0,0,255)"))
				color="16711680";

			return color;
		}

		//设置文本字体的颜色
		public string SetFontColorRGB(string strColor)
		{
			// Same table as SetColorRGB, used for the font colour check.
			string color="";
			if(strColor.Equals("红(255,0,0)"))
				color="255";
			else if(strColor.Equals("绿(0,255,0)"))
				color="65280";
			else if(strColor.Equals("蓝(0,0,255)"))
				color="16711680";

			return color;
		}
		public string GetChangeEffect(string strChange)
		{
			string istrSwitch="";
			// Each label maps first to an index, and the switch then turns that index into the
			// transition enum name.
			Hashtable htEffect=new Hashtable(28,0.5f);
			htEffect.Add("水平百叶窗", 0);
			htEffect.Add("垂直百叶窗", 1);
			htEffect.Add("盒状收缩", 2);
			htEffect.Add("盒状展开", 3);
			htEffect.Add("横向棋盘式", 4);
			htEffect.Add("纵向棋盘式", 5);
			htEffect.Add("向下插入", 6);
			htEffect.Add("向左插入", 7);
			htEffect.Add("向右插入", 8);
			htEffect.Add("向上插入", 9);
			htEffect.Add("向左抽出", 10);
			htEffect.Add("剪切", 11);
			htEffect.Add("从全黑切出", 12);
			htEffect.Add("溶解", 13);

			// A null or unknown label returns an empty string, so code 8 fails.
			if(strChange==null || !htEffect.ContainsKey(strChange))
				return istrSwitch;

			switch ((int)htEffect[strChange])
			{
				case 0://水平百叶窗
					istrSwitch="ppEffectBlindsHorizontal";
					break;
				case 1://垂直百叶窗
					istrSwitch="ppEffectBlindsVertical";
					break;
				case 2://盒状收缩
					istrSwitch="ppEffectBoxIn";
					break;
				case 3://盒状展开
					istrSwitch="ppEffectBoxOut";
					break;
				case 4://横向棋盘式
					istrSwitch="ppEffectCheckerboardAcross";
					break;
				case 5://纵向棋盘式
					istrSwitch="ppEffectCheckerboardDown";
					break;
				case 6://向下插入
					istrSwitch="ppEffectCoverDown";
					break;
				case 7://向左插入
					istrSwitch="ppEffectCoverLeft";
					break;
				case 8://向右插入
					istrSwitch="ppEffectCoverRight";
					break;
				case 9://向上插入
					istrSwitch="ppEffectCoverUp";
					break;
				case 10://向左抽出
					// 向左抽出 maps to the UncoverLeft transition.
					istrSwitch="ppEffectUncoverLeft";
					break;
				case 11://剪切
					istrSwitch="ppEffectCut";
					break;
				case 12://从全黑切出
					istrSwitch="ppEffectCutThroughBlack";
					break;
				case 13://溶解
					istrSwitch="ppEffectDissolve";
					break;
				default:
					break;
			}
			return istrSwitch;
		}

		/// <summary>
		/// 获取动画效果名称
		/// </summary>
		/// <param name="strEffectName"></param>
		/// <returns></returns>
		public string GetEffect(string strEffectName)
		{
			// This local hides the strResult field, so an effect lookup leaves the feedback
			// untouched.
			string strResult="";
			switch(strEffectName)
				{
				case "飞入":
					// Only the prefix shared by the fly-in names, for the substring match in
					// JudgePPT.
					strResult="ppEffectFlyFrom";
					break;
				case "檫除":
					strResult="ppEffectWipeUp";
					break;
				case "盒状":
					strResult="ppEffectBoxIn";
					break;
				case "百叶窗":
					strResult="ppEffectBlindsHorizontal";
					break;
				default:
					break;
				}
			return strResult;
		}
	}
}
