/*
 * Grades a candidate's Windows file and folder tasks by checking what exists under a root
 * directory, then writes a score and feedback into an XML answer node. OperationWindows walks the
 * task codes in strCZM; row j of strParamValue holds that task's two path or name parameters. Each
 * code picks a check: folders are checked with Directory.Exists, files with File.Exists, and
 * attributes with GetDireInfor or GetAtrribute. GetFolderName and GetFilePath split a relative
 * path into its last segment and its folder part. Each pass adds a line to the feedback text and
 * counts toward a share of the node's FS value.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Xml;

namespace Sun.WebExam.Classes
{
	public class WindowsClass
	{

		public WindowsClass()
		{
		}

		/// <summary>
		/// Scores the tasks against the file system below strPath and writes the node at index
		/// count of doc's root. Every task code is counted in the divisor, including codes matching
		/// no branch.
		/// </summary>
		public void OperationWindows(XmlDocument doc,string[,]  strParamValue,string[] strCZM,int count,string strPath)
		{
			
			// Adds a trailing backslash so the relative parameters below can be appended directly
			// to form a path.
			if(strPath.EndsWith("\\")==false)
				strPath=strPath+"\\";
			string result=null;
			int i=0;
			for(int j=0;j<strCZM.Length;j++)
			{
				// Drops the first character and keeps the rest as the operation code, so "A12"
				// gives "12"; every entry must have at least one character.
				string strCodevalue=strCZM[j].Substring(1,strCZM[j].Length-1).Trim();

				#region 创建文件夹
				if(strCodevalue.Equals("1"))
				{
					string strSubPath=strParamValue[j,0].ToString().Trim();
					if(strSubPath!=string.Empty)
						if(strSubPath.EndsWith("\\")==false)
							strSubPath=strSubPath+"\\";
					string strfolderName=strParamValue[j,1].ToString().Trim();
					
					// The folder to find is root plus optional subfolder plus name; an empty
					// subfolder gets no separator, so the folder is looked up directly under the
					// root.
					string fullPath=strPath+strSubPath+strfolderName;
					// Collapses doubled separators, such as when a parameter itself starts with a
					// backslash after the root's added one.
					fullPath=fullPath.Replace("\\\\","\\");
				
					if(Directory.Exists(fullPath))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:在"+strSubPath+"文件夹下面不存在"+strfolderName+"文件夹\n";
				}
				#endregion 创建结束

				#region 修改文件夹
				else if(strCodevalue.Equals("2"))
				{
					string oldPath=strPath+strParamValue[j,0].ToString().Trim();
					string newPath=strPath+strParamValue[j,1].ToString().Trim();
					
					
					oldPath=oldPath.Replace("\\\\","\\");
					newPath=newPath.Replace("\\\\","\\");
				
					// A rename passes only if the old path is gone and the new one exists; either
					// failing gives the same message.
					if(Directory.Exists(oldPath)==false)
					{
						if(Directory.Exists(newPath)==true)
						{
							result=result+"操作正确\n";
							i++;
						}
						else
							result=result+"错误:修改文件夹名有误\n";
						
					}
					else
						result=result+"错误:修改文件夹名有误\n";    
				}
				#endregion 修改结束

				#region 删除文件夹
				else if(strCodevalue.Equals("3"))
				{
					string strSubPath=strParamValue[j,0].ToString().Trim();
					string fullPath=strPath+strSubPath;
					fullPath=fullPath.Replace("\\\\","\\");
				
					if(Directory.Exists(fullPath)==false)	
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:"+strSubPath+"文件夹未被删除\n";    
				}
				#endregion 删除结束

				#region 移动文件夹
				else if(strCodevalue.Equals("4"))
				{
					string strFromPath=strParamValue[j,0].ToString().Trim();
					string folderName=GetFolderName(strParamValue[j,0].ToString().Trim());
					string strToPath=strParamValue[j,1].ToString().Trim();
					// The move passes when the source folder is gone and a folder with its last
					// segment exists under the target, e.g. "a\b" to "c\" needs root+"c\b".
					if(Directory.Exists(strPath+strFromPath)==false && Directory.Exists(strPath+strToPath+folderName))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:"+folderName+"文件夹未被移到"+strToPath+"文件夹下\n";
				}
				#endregion 移动结束

				#region 文件夹属性

				else if(strCodevalue.Equals("5"))
				{
					string strfolderName=strPath+strParamValue[j,0].ToString().Trim();
					strfolderName=strfolderName.Replace("\\\\","\\");

					string attribute=strParamValue[j,1].ToString().Trim();

					if(Directory.Exists(strfolderName))
					{
						bool Boo=false;
						//get directory information
						DirectoryInfo direInfor = new DirectoryInfo(strfolderName);

						Boo=GetDireInfor(attribute,direInfor);

						if(Boo)
						{                    
							result=result+"操作正确\n";
							i++;
						}
						else
							result=result+"错误：文件夹属性设置有误\n";
				
					}
					else
						result=result+"错误:指定文件夹不存在\n";
			
				}
				#endregion 文件夹属性

				#region 文件复制

				else if(strCodevalue.Equals("6"))
				{
					string oldPath=strParamValue[j,0].ToString().Trim();
					string folderName=GetFolderName(strParamValue[j,0].ToString().Trim());
					string newPath=strParamValue[j,1].ToString().Trim();
					// Unlike the move check, the source must still exist alongside the copy.
					if(Directory.Exists(strPath+oldPath) && Directory.Exists(strPath+newPath+folderName))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:"+folderName+"文件夹未被复制到"+newPath+"文件夹下\n";
				}

				#endregion 文件复制

				#region 新建文件

				else if(strCodevalue.Equals("7"))
				{
					string strPath2=strParamValue[j,0].ToString().Trim();
					string fileName=strParamValue[j,1].ToString().Trim();
				
					// No separator is inserted here, so the folder parameter must end with a
					// backslash or be empty.
					if(File.Exists(strPath+strPath2+fileName))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:新建文件有误\n";

			
				}
				#endregion 新建文件

				#region 文件改名

				else if(strCodevalue.Equals("8"))
				{
					string strPath2=strParamValue[j,0].ToString().Trim();
					// GetFilePath keeps the folder part, so "d\e\f.txt" gives "d\e\" and the
					// renamed file is looked for beside the original.
					string path2=GetFilePath(strParamValue[j,0].ToString().Trim());
					string newName=strParamValue[j,1].ToString().Trim();
				
					if(File.Exists(strPath+strPath2)==false && File.Exists(strPath+path2+newName))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:文件改名不对\n";
			
				}
				#endregion 文件改名

				#region 删除文件

				else if(strCodevalue.Equals("9"))
				{
					string strPath2=strParamValue[j,0].ToString().Trim();
				
					if(File.Exists(strPath+strPath2)==false)
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:删除文件有误\n";
			
				}
				#endregion  删除文件

				#region 文件移动
				else if(strCodevalue.Equals("10"))
				{
					string strPath2=strParamValue[j,0].ToString().Trim();
					string sourcePath=GetFolderName(strParamValue[j,0].ToString().Trim());
					string targetPath2=strParamValue[j,1].ToString().Trim();

					// The moved file keeps its name, taken from the last segment of the source
					// path, and is looked for under the target folder.
					if(File.Exists(strPath+strPath2)==false && File.Exists(strPath+targetPath2+sourcePath))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:移动文件有误\n";
			
				}
				#endregion  文件移动

				#region 文件属性设置

				else if(strCodevalue.Equals("11"))
				{
					string strPath2=strParamValue[j,0].ToString().Trim();
					string atribute=strParamValue[j,1].ToString().Trim();

					if(File.Exists(strPath+strPath2))
					{
						FileInfo fileInfor = new FileInfo(strPath+strPath2);
						bool Boo=false;
						// Passes only when the attribute text matches the expected code exactly.
						Boo=GetAtrribute(atribute,fileInfor);

						if(Boo)
						{                    
							result=result+"操作正确\n";
							i++;
						}
						else
							result=result+"错误:文件属性设置不对\n";
					}
					else
						result=result+"错误:文件不存在\n";
			
				}

				#endregion  文件属性设置

				#region 文件复制
				else if(strCodevalue.Equals("12"))
				{
					string oldPath=strParamValue[j,0].ToString().Trim();
					string folderName=GetFolderName(strParamValue[j,0].ToString().Trim());
					string newPath=strParamValue[j,1].ToString().Trim();
					// Both the original file and a file with the same name under the target folder
					// must exist.
					if(File.Exists(strPath+oldPath) && File.Exists(strPath+newPath+folderName))
					{
						result=result+"操作正确\n";
						i++;
					}
					else
						result=result+"错误:复制文件操作有误\n";
				}

				#endregion 文件复制


			}

			
			
			if(i>0)
			{
				// Score is the passed share times FS, e.g. 3 of 4 tasks with FS "10" gives 7.50;
				// FS must parse as a number.
				float f = (float)i/(float)strCZM.Length*(float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
				string  f1=f.ToString("f2");
				// DF gets the score with two decimals and KSDA gets the concatenated feedback
				// lines.
				doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value=f1;	
				doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value=result;
			}
			else
			{	

				// With no task passed, the score is written literally as "0.00".
				doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value="0.00";
				doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value=result;
			}

		}

		/// <summary>
		/// Maps a code "0" to "7" to an exact FileAttributes.ToString() text; any extra flag or
		/// unlisted code yields false.
		/// </summary>
		public bool GetAtrribute(string strPara,FileInfo fileInfor)
		{
		
			bool ReturnedBoolean = false;
			switch(strPara)
			{
				case "0": 
					if(fileInfor.Attributes.ToString().Trim()=="ReadOnly, Hidden, Archive")
						ReturnedBoolean = true;  
					break; 
				case "1":  
					if(fileInfor.Attributes.ToString().Trim()=="Normal")
						ReturnedBoolean = true;  
					break;  
				case "2": 
					if(fileInfor.Attributes.ToString().Trim()=="ReadOnly")
						ReturnedBoolean = true;  
				    break; 
				case "3": 
					if(fileInfor.Attributes.ToString().Trim()=="Hidden")
						ReturnedBoolean = true;  
				    break; 
				case "4": 
					if(fileInfor.Attributes.ToString().Trim()=="Archive")
						ReturnedBoolean = true;  
				    break; 
				case "5": 
					// Exact match on the flag text of 只读和隐藏.
					if(fileInfor.Attributes.ToString().Trim()=="ReadOnly, Hidden")
						ReturnedBoolean = true;
				    break;               
				case "6": 
					if(fileInfor.Attributes.ToString().Trim()=="Hidden, Archive")
						ReturnedBoolean = true;  
				    break;               
				case "7": 
					if(fileInfor.Attributes.ToString().Trim()=="ReadOnly, Archive")
						ReturnedBoolean = true;  
				    break;               
            
			}		

			return ReturnedBoolean;
		}

		/// <summary>
		/// Same as GetAtrribute, but every expected text includes the Directory flag that
		/// directories always carry.
		/// </summary>
		public bool GetDireInfor(string strPara,DirectoryInfo direInfor)
		{
		
			bool ReturnedBoolean = false;
			switch(strPara)
			{
				case "0": 
					if(direInfor.Attributes.ToString().Trim()=="ReadOnly, Hidden, Directory, Archive")
						ReturnedBoolean = true;  
					break; 
				case "1":  
					if(direInfor.Attributes.ToString().Trim()=="Directory")
						ReturnedBoolean = true;  
					break;  
				case "2": 
					if(direInfor.Attributes.ToString().Trim()=="ReadOnly, Directory")
						ReturnedBoolean = true;  
				    break; 
				case "3": 
					if(direInfor.Attributes.ToString().Trim()=="Hidden, Directory")
						ReturnedBoolean = true;  
				    break; 
				case "4": 
					if(direInfor.Attributes.ToString().Trim()=="Directory, Archive")
						ReturnedBoolean = true;  
				    break; 
				case "5": 
					// Exact match, just like case "5" in GetAtrribute.
					if(direInfor.Attributes.ToString().Trim()=="ReadOnly, Hidden, Directory")
						ReturnedBoolean = true;
				    break;               
				case "6": 
					if(direInfor.Attributes.ToString().Trim()=="Hidden, Directory, Archive")
						ReturnedBoolean = true;  
				    break;               
				case "7": 
					if(direInfor.Attributes.ToString().Trim()=="ReadOnly, Directory, Archive")
						ReturnedBoolean = true;  
				    break;               
            
			}
			
			return ReturnedBoolean;
		}

		/// <summary>
		/// Returns the text after the last backslash, e.g. "a\b\c" gives "c", or the whole string
		/// when there is no backslash. A trailing backslash or a backslash only at index 0 gives
		/// "", since the loop never tests index 0.
		/// </summary>
		public string GetFolderName(string strpara)
		{
			string foldername="";
			if(strpara.Length>0)
			{
				if(strpara.IndexOf("\\")>=0)
				{
					for(int i=strpara.Length-1;i>0;i--)
					{
						if(strpara[i].ToString()=="\\"&&(i+1)<strpara.Length)
						{
							foldername=strpara.Substring(i+1,strpara.Length-1-i);
							break;
						}
					}
				}
				else
					foldername=strpara;
			}
			return foldername;
		}


		/// <summary>
		/// Returns everything up to and including the last backslash with leading backslashes
		/// removed, e.g. "\d\e.txt" gives "d\"; without a backslash it returns "".
		/// </summary>
		public string GetFilePath(string strpara)
		{
			string foldername="";
			
				
			if(strpara.Length>0)
			{
				if(strpara.IndexOf("\\")>=0)
				{
					foldername=strpara.Substring(0,strpara.LastIndexOf("\\")+1);
					foldername=foldername.TrimStart('\\');
				}
				else
					foldername="";
			}
		

			return foldername;
		}

		/// <summary>
		/// Returns the prefix through the last backslash that is not the final character, e.g.
		/// "a\b\" gives "a\". Without a backslash it returns the whole input.
		/// </summary>
		public string GetFilePathModify(string strpara)
		{
			string foldername="";

			if(strpara.Length>0)
			{
				if(strpara.IndexOf("\\")>=0)
				{
					for(int i=strpara.Length-1;i>=0;i--)
					{
						if(strpara[i].ToString()=="\\"&&i!=(strpara.Length-1))
						{
							foldername=strpara.Substring(0,i+1);
							break;
						}
					}
				}
				else
					foldername=strpara;
			}
			return foldername;
		}
	}
}
