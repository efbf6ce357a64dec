/*
 * Static folder helpers: DelTree removes a directory tree, and CopyDir copies one tree into
 * another, merging with what is already there.
 */
using System;
using System.IO;

namespace Sun.WebExam
{
	public class FilesAccess
	{
		public FilesAccess()
		{ }
		/// <summary>
        /// 递归删除目录
		/// </summary>
		public static void DelTree(string strTargetPath)
		{
		 	// A path that does not exist is ignored.
		 	if(Directory.Exists(strTargetPath))
		 	{
		 		string[] arrTargetPath = Directory.GetDirectories(strTargetPath);
				foreach (string strPath in arrTargetPath)
				{
			 		DelTree(strPath);				
				}
				string[] arrFile = Directory.GetFiles(strTargetPath);
				foreach (string strShortPath in arrFile)
				{
			 		File.Delete(strShortPath);				
				}
		 		// Removes the emptied folder itself.
		 		Directory.Delete(strTargetPath,true);	
		 	}	 
		}
		/// <summary>
		/// 递归拷贝目录
		/// </summary>
		public static void CopyDir(string strSourcePath, string strTargetPath)
		{
		 	// Creates the target if it is missing.
		 	if(!Directory.Exists(strTargetPath))
		 	{
			 	Directory.CreateDirectory(strTargetPath);
		 	}
		//	递归拷贝文件夹
		 	string[] arrSourcePath = Directory.GetDirectories(strSourcePath);
		 	foreach(string strSource in arrSourcePath)
		 	{
			 	// The child folder keeps its own name.
			 	CopyDir(strSource,strTargetPath+"\\"+Path.GetFileName(strSource));
		 	}
		//	递归拷贝文件
		 	string[] arrSource = Directory.GetFiles(strSourcePath);
		 	foreach(string strSourceShort in arrSource)
		 	{
			 	// Existing files with the same name are overwritten.
			 	File.Copy(strSourceShort, strTargetPath+"\\"+Path.GetFileName(strSourceShort), true);
		 	}
		}
	}
}
