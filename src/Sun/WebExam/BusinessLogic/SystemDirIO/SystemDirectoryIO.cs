/*
 * Recursively copies a directory tree: creates disPath, copies each file with overwrite, then
 * repeats for each subfolder into a same-named target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Sun.WebExam.BusinessLogic.SystemDirIO
{
    public class SystemDirectoryIO
    {
        public SystemDirectoryIO()
        {
        }

        //copy 方法：  
        public static void CopyDirectory(string sousePath, string disPath)
        {
            // GetFiles throws when sousePath does not exist; an empty source still creates
            // disPath.
            DirectoryInfo souserDir = new DirectoryInfo(sousePath.Trim());
            FileInfo[] files = souserDir.GetFiles();
            Directory.CreateDirectory(disPath);
            for (int i = 0; i < files.Length; i++)
            {
                files[i].CopyTo(disPath + "\\" + files[i].Name, true);
            }
            DirectoryInfo[] sousepaths = souserDir.GetDirectories();
            for (int i = 0; i < sousepaths.Length; i++)
            {
                CopyDirectory(sousepaths[i].FullName, disPath + "\\" + sousepaths[i].Name);
            }
        }
    }
}
