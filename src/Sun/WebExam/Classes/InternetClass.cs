/*
 * Grades a set of browser tasks for one exam item in an XmlDocument, then writes the score and the
 * feedback back into that item's attributes. OperationInternet resets the shared strPath,
 * strResult and i_right fields and calls JudgeInternet once per operation code. Each call appends
 * a feedback line to strResult and reports pass or fail. A task passes when the item's XXS/XX
 * record for its code is flagged "1"; the save and download codes also need a matching file under
 * strPath. JudgeInternet reads strPath and strResult as set by OperationInternet, so it is meant
 * to run inside that loop.
 */
using System;
using System.Xml;
using System.IO;

namespace Sun.WebExam.Classes
{
    /// <summary>
    /// Keeps per-pass state in fields, so grading two items at the same time on one instance would
    /// mix their feedback and pass counts.
    /// </summary>
    public class InternetClass
    {
        /// <summary>
        /// Feedback text built up by JudgeInternet. It is reset to null at the start of each
        /// OperationInternet call, and concatenating onto null starts from an empty string.
        /// </summary>
        private string strResult = "";
        /// <summary>
        /// Number of passed operations in the current pass, used as the numerator of the score
        /// ratio.
        /// </summary>
        private int i_right = 0;
        /// <summary>
        /// Answer folder. After OperationInternet sets it, it ends in a backslash, so file names
        /// from the task parameters can be appended directly.
        /// </summary>
        private string strPath = "";
        public InternetClass()
        {
        }
        /// <summary>
        /// 判断题目，并对应输出
        /// </summary>
        public void OperationInternet(XmlDocument doc, string[,] strParamValue, string[] strCZM, int count,string strPat)
        {
            // strCZM holds one operation code per task and strParamValue one row of eight
            // parameters per task, matched by index. So strParamValue needs at least strCZM.Length
            // rows and eight columns, and count selects the item among the document element's
            // children. Any exception is swallowed by the catch below: a null strPat, an empty
            // code or a missing FS, DF or KSDA attribute. In that case DF and KSDA keep whatever
            // they held at that point.
            try
            {
                strPath = strPat;
                if (!strPath.EndsWith("\\"))
                    strPath += "\\";
                // Clearing both fields here keeps the feedback and pass count of a previously
                // graded item out of this one.
                strResult = null;
                i_right = 0;
                bool b = false;
                for (int i = 0; i < strCZM.Length; i++)
                {
                    // Drops the first character of each code and trims the rest, so a code "X5"
                    // becomes "5" and is matched against JudgeInternet's case labels. An empty
                    // code makes Substring throw.
                    string strTemp = strCZM[i].Substring(1, strCZM[i].Length - 1).Trim();
                    // Of the eight parameters, JudgeInternet reads only the second, para2, which
                    // names the file that the save and download tasks must have produced.
                    b = JudgeInternet(doc, strTemp, strParamValue[i, 0], strParamValue[i, 1], strParamValue[i, 2], strParamValue[i, 3], strParamValue[i, 4], strParamValue[i, 5], strParamValue[i, 6], strParamValue[i, 7], count);
                    if (b)
                        i_right++;

                }
                if (i_right > 0)
                {
                    // Scales the item's full mark FS by the pass ratio. For example, 2 of 3 tasks
                    // passed with FS "6" gives (2/3)*6 = 4, written as "4.00" by the f2 format.
                    float result = ((float)i_right / (float)strCZM.Length) * (float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
                    string temp = result.ToString("f2");
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = temp;
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
                else
                {
                    // With nothing passed, the score is set to "0.00" directly, and the feedback
                    // still holds every failure line.
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = "0.00";
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Checks one task against the XXS/XX records of item count. A record matches when its
        /// trimmed text has strCZM as its second character and its first attribute is "1". Only one
        /// character is compared, so a code of two or more characters never matches. Codes other
        /// than 1, 2, 4, 5, 6, 7, 8 and 9 fall through the switch, return false and add no
        /// feedback.
        /// </summary>
        public bool JudgeInternet(XmlDocument document, string strCZM, string para1, string para2, string para3, string para4, string para5, string para6, string para7, string para8, int count)
        {
            bool b = false;
            // Queried afresh on each call. An item with no XXS/XX children leaves b false, so only
            // the failure line is added.
            XmlNodeList ItemXMLNodeList = document.DocumentElement.ChildNodes[count].SelectNodes("XXS/XX");
            switch (strCZM)
            {
                case "1":
                    #region "浏览指定的网页"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            // Texts shorter than two characters are skipped, because the code is
                            // read from index 1.
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                // Every matching record appends its own success line, so two
                                // matching records give two lines while the task still counts as
                                // one pass.
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value.ToString().Trim() == "1")
                                {
                                    b = true;
                                    strResult += "操作正确！\n";
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult+="错误：没有浏览指定的网页\n";
                    #endregion
                    break;
                case "2":
                    #region "将浏览过的网页保存到收藏夹"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value.Trim() == "1")
                                {
                                    b = true;
                                    strResult += "操作正确！\n";
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有把浏览过的网页保存到收藏夹\n";
                    #endregion
                    break;
                case "4":
                    #region "浏览收藏夹内的网页"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                // Here the attribute is compared without trimming, as in codes 6
                                // and 9, so a value such as " 1" fails for this code but passes
                                // for codes 1, 2, 5, 7 and 8.
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value=="1")
                                {
                                    b = true;
                                    strResult += "操作正确！\n";
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有浏览收藏夹内的网页\n";
                    #endregion
                    break;
                case "5":
                    #region "删除浏览网页的历史记录"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value.Trim() == "1")
                                {
                                    b = true;
                                    strResult += "操作正确！\n";
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有删除浏览网页的历史记录\n";
                    #endregion
                    break;
                case "6":
                    #region "将浏览过的网页保存为指定的文本文件"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value == "1")
                                {
                                    // A para2 containing a dot is taken as a full file name under
                                    // strPath. Without a dot, ".txt" is added, so para2 "page"
                                    // requires the file strPath + "page.txt".
                                    if (para2.IndexOf(".") >= 0)
                                    {
                                        if (File.Exists(strPath + para2))
                                        {
                                            b = true;
                                            strResult += "操作正确！\n";
                                        }
                                    }
                                    else
                                    {
                                        if (File.Exists(strPath + para2 + ".txt"))
                                        {
                                            b = true;
                                            strResult += "操作正确！\n";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有将浏览过的网页保存为指定的文本文件\n";
                    #endregion
                    break;
                case "7":
                    #region "将浏览过的网页保存为Web网页全部"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value.Trim() == "1")
                                {
                                    // Without a dot, any file in strPath whose name is para2
                                    // followed by a dot and an extension passes, so para2 "home"
                                    // accepts "home.htm" or "home.mht".
                                    if (para2.IndexOf(".") >= 0)
                                    {
                                        if (File.Exists(strPath + para2))
                                        {
                                            b = true;
                                            strResult += "操作正确！\n";
                                        }
                                    }
                                    else
                                    {
                                        // The existence check keeps a missing folder from reaching
                                        // GetFiles; the task simply stays failed.
                                        DirectoryInfo TheFolder = new DirectoryInfo(strPath);
                                        if (TheFolder.Exists)
                                        {
                                            //文件
                                            FileInfo[] files = TheFolder.GetFiles(para2 + ".*");
                                            if (files.Length > 0)
                                            {
                                                b = true;
                                                strResult += "操作正确！\n";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有将浏览过的网页保存为Web网页全部\n";
                    #endregion
                    break;
                case "8":
                    #region "将网页保存指定的图片格式"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value.Trim() == "1")
                                {
                                    // Same file rule as code 7: an exact name when para2 has a
                                    // dot, otherwise any extension.
                                    if (para2.IndexOf(".") >= 0)
                                    {
                                        if (File.Exists(strPath + para2))
                                        {
                                            b = true;
                                            strResult += "操作正确！\n";
                                        }
                                    }
                                    else
                                    {
                                        DirectoryInfo TheFolder = new DirectoryInfo(strPath);
                                        if (TheFolder.Exists)
                                        {
                                            //文件
                                            FileInfo[] files = TheFolder.GetFiles(para2 + ".*");
                                            if (files.Length > 0)
                                            {
                                                b = true;
                                                strResult += "操作正确！\n";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：没有将网页保存为指定的图片格式\n";
                    #endregion
                    break;
                case "9":
                    #region "下载和保存"
                    if (ItemXMLNodeList.Count != 0)
                    {
                        for (int i = 0; i < ItemXMLNodeList.Count; i++)
                        {
                            string strNode = ItemXMLNodeList[i].InnerText.Trim();
                            if (strNode.Length != 0 && strNode.Length >= 2)
                            {
                                string strXX = strNode.Substring(1, 1).ToString();
                                if (strXX == strCZM && ItemXMLNodeList[i].Attributes.Count != 0 && ItemXMLNodeList[i].Attributes[0].Value=="1")
                                {
                                    // Same file rule as codes 7 and 8.
                                    if (para2.IndexOf(".") >= 0)
                                    {
                                        if (File.Exists(strPath + para2))
                                        {
                                            b = true;
                                            strResult += "操作正确！\n";
                                        }
                                    }
                                    else
                                    {
                                        DirectoryInfo TheFolder = new DirectoryInfo(strPath);
                                        if (TheFolder.Exists)
                                        {
                                            //文件
                                            FileInfo[] files = TheFolder.GetFiles(para2 + ".*");
                                            if (files.Length > 0)
                                            {
                                                b = true;
                                                strResult += "操作正确！\n";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!b)
                        strResult += "错误：下载操作有误\n";
                    #endregion
                    break;
            }
            // The feedback line is already in strResult by this point, so callers take pass or
            // fail from the return value and the text from that field.
            return b;
        }
    }
}
