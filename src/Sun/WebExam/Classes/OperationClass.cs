/*
 * Loads the answer-key tables for every exam that still has ungraded candidates, then grades one
 * question of an answer XML at a time. QueryAllTK first calls QueryGradeKSH, which fills the
 * shared array field with exam numbers: those starting with "U" go to index 0 and all others to
 * index 1. Each exam's bank number (TKH) is read from KS_KSXX; index-1 tables then come from the
 * database and index-0 tables from XML files under strUniPath. Opreation picks one question's rows
 * from that DataSet by its TH attribute and hands their CZM and CS1–CS8 values to the grader
 * chosen by strZSD, while code "0" is scored here by CharacterW.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;//window API函数调用
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections;

namespace Sun.WebExam.Classes
{
    public class OperationClass
    {
        #region window API
        //查找指定名字的窗口
        private static IntPtr FindWindow(string lpClassName, string lpWindowName) { return Stubs.User32.FindWindow(lpClassName, lpWindowName); }

        //向程序发送消息
        public static int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { return Stubs.User32.PostMessage(hWnd, msg, wParam, lParam); }

        //消息头
        //点击右上角的X号，发送该消息
        public const int WM_CLOSE = 0x0010;
        #endregion
        /// <summary>
        /// Rebuilt by each QueryAllTK call and returned to the caller, so a later call replaces the
        /// earlier result held here.
        /// </summary>
        DataSet dsOperation = null;//表中存放的是数据集
        /// <summary>
        /// All SQL in this class goes through this LocalDb; the third ExecDS argument is the exam
        /// number for per-exam queries and "xs_ksxx" for the candidate query.
        /// </summary>
        LocalDb db = new LocalDb();
        /// <summary>
        /// Reads the unified-exam XML bank files in GetUniExamTK.
        /// </summary>
        CryptoFile crypt = new CryptoFile();
        /// <summary>
        /// Shared scratch for the current SQL text, overwritten by each query.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// Filled by QueryGradeKSH: index 0 holds exam numbers starting with "U", index 1 all
        /// others; both entries stay null until that method runs, which is why QueryAllTK calls it
        /// first.
        /// </summary>
        ArrayList[] array = new ArrayList[2];
        /// <summary>
        /// Ends in a backslash so a bare file name can be appended, e.g.
        /// StartupPath\DownLoad\UniExaminfo\st_czt_sys.xml.
        /// </summary>
        string strUniPath = Application.StartupPath + "\\" + "DownLoad" + "\\" + "UniExaminfo" + "\\";//统一考试xml题库路径
        /// <summary>
        /// 初始化
        /// </summary>
        public OperationClass()
        {
        }
        /// <summary>
        /// 查询所有的题库
        /// </summary>
        /// <returns></returns>
        public DataSet QueryAllTK()
        {
            // dsK and dsTK serve only the index-1 exams and dsW only the index-0 exams; each stays
            // an empty DataSet when its group has no exam numbers.
            DataSet dsK = new DataSet();
            DataSet dsW = new DataSet();
            DataSet dsTK = new DataSet();
            dsOperation = new DataSet();

            // Refreshes both exam-number lists from the ungraded candidates before array is read.
            this.QueryGradeKSH();
            if (array[1].Count != 0)//k
            {
                //再利用ksb查询对应的题库
                string[] KJJQ = new string[array[1].Count];
                // KJJQ[i] holds the bank number of array[1][i]; the shared index lets GetdsTK pair
                // each bank with its exam.
                for (int i = 0; i < array[1].Count; i++)
                {
                    // The exam number is trimmed and its single quotes doubled so it fits inside
                    // the SQL string literal, e.g. ab'c becomes 'ab''c'.
                    strSql = "select  *  from KS_KSXX  where ksh='" + array[1][i].ToString().Trim().Replace("'", "''") + "'";
                    db.ExecDS(strSql, out dsK, array[1][i].ToString());//连接本子库
                    if (dsK.Tables.Count != 0)
                    {
                        if (dsK.Tables[0].Rows.Count != 0)
                        {
                            // Only the first matching row's TKH is used; a missing table or row
                            // leaves an empty string, which GetdsTK skips.
                            KJJQ[i] = dsK.Tables[0].Rows[0]["TKH"].ToString().Trim();
                        }
                        else
                            KJJQ[i] = "";
                    }
                    else
                        KJJQ[i] = "";
                }
                dsTK = this.GetdsTK(KJJQ, array[1]);//获取文题集
            }
            if (array[0].Count != 0)//w
            {
                //再利用ksb查询对应的题库
                string[] KJJQ = new string[array[0].Count];
                DataSet ds = new DataSet();
                for (int i = 0; i < array[0].Count; i++)
                {
                    strSql = "select * from KS_KSXX where ksh='" + array[0][i].ToString().Trim().Replace("'", "''") + "'";
                    db.ExecDS(strSql, out ds, array[0][i].ToString());//连接本子库
                    if (ds.Tables.Count != 0)
                    {
                        if (ds.Tables[0].Rows.Count != 0)
                        {
                            KJJQ[i] = ds.Tables[0].Rows[0]["TKH"].ToString().Trim();
                        }
                        else
                            KJJQ[i] = "";
                    }
                    else
                        KJJQ[i] = "";
                }
                // These banks are loaded from XML files rather than the database; an empty bank
                // number is not skipped here and becomes the name ST_CZT_.
                dsW = this.GetUniExamTK(KJJQ, array[0]);//获取文题集
            }
            // Index-0 tables are added before index-1 tables, so they come first in the result;
            // Copy is needed because a DataTable already in another DataSet cannot be added to a
            // second one.
            if (array[0].Count != 0)
            {
                for (int i = 0; i < dsW.Tables.Count; i++)
                    dsOperation.Tables.Add(dsW.Tables[i].Copy());//w
            }
            if (array[1].Count != 0)
            {
                for (int i = 0; i < dsTK.Tables.Count; i++)
                    dsOperation.Tables.Add(dsTK.Tables[i].Copy());//k                
            }
            return dsOperation;
        }
        /// <summary>
        /// 得到题库
        /// </summary>
        /// <param name="strTKH"></param>
        /// <returns></returns>
        public DataSet GetdsTK(string[] strTKH, ArrayList aKsh)
        {
            // Returned empty when aKsh is empty.
            DataSet ds = new DataSet();
            // Both arrays run parallel to aKsh; a slot whose bank number is blank stays null.
            string[] strSql = new string[aKsh.Count];
            string[] strCZT = new string[aKsh.Count];
            if (aKsh.Count != 0)
            {
                //拼接sql语句
                for (int i = 0; i < aKsh.Count; i++)
                {
                    if (strTKH[i].Trim() != "")
                    {
                        // Bank number "1" maps to ST_CZT_SYS, "2" to ST_CZT_User and anything else
                        // to ST_CZT_ plus the number, e.g. "7" gives ST_CZT_7; each query selects
                        // the whole table.
                        if (strTKH[i].Trim().Equals("1"))
                        {
                            strSql[i] = "select * from ST_CZT_SYS";
                            strCZT[i] = "ST_CZT_SYS";
                        }
                        else if (strTKH[i].Trim().Equals("2"))
                        {
                            strSql[i] = "select * from ST_CZT_User";
                            strCZT[i] = "ST_CZT_User";
                        }
                        else
                        {

                            strSql[i] = "select * from ST_CZT_" + strTKH[i].Trim();
                            strCZT[i] = "ST_CZT_" + strTKH[i].Trim();
                        }
                    }
                }
                // ExecDSTK receives the parallel statement and name arrays, null slots included,
                // together with the exam list, and fills ds.
                if (strCZT.Length != 0)
                    db.ExecDSTK(strSql, strCZT, out ds, aKsh);
            }
            return ds;
        }
        /// <summary>
        /// Builds the same table names as GetdsTK, but loads each table from an XML file in
        /// strUniPath instead of the database; an exam whose file is absent adds no table.
        /// </summary>
        public DataSet GetUniExamTK(string[] strTKH, ArrayList aKsh)
        {
            DataSet ds = new DataSet();
            string[] strSql = new string[aKsh.Count];
            string[] strCZT = new string[aKsh.Count];
            if (aKsh.Count != 0)
            {
                for (int i = 0; i < aKsh.Count; i++)
                {
                    if (strTKH[i].Trim().Equals("1"))
                        strCZT[i] = "ST_CZT_SYS";
                    else if (strTKH[i].Trim().Equals("2"))
                        strCZT[i] = "ST_CZT_User";
                    else
                        strCZT[i] = "ST_CZT_" + strTKH[i].Trim();
                }

                if (strCZT.Length != 0)
                {
                    // If the folder does not exist, the result is an empty DataSet.
                    DirectoryInfo dir = new DirectoryInfo(strUniPath);
                    if (dir.Exists)
                    {
                        // The folder is listed once, and every table name is checked against each
                        // listed file.
                        FileInfo[] fInfo = dir.GetFiles("*.xml");
                        for (int i = 0; i < strCZT.Length; i++)
                        {
                            // String.Equals is ordinal and case-sensitive, so table ST_CZT_User
                            // matches only a file named exactly st_czt_user.xml.
                            foreach (FileInfo f in fInfo)
                            {
                                // The file name must equal the lower-cased table name plus ".xml".
                                // Each match adds the file's table to ds.
                                if (f.Name.Equals(strCZT[i].Trim().ToLower() + ".xml"))
                                {
                                    // Only the first table of the file's DataSet is kept, copied
                                    // so it can be added to ds.
                                    DataTable tblCZT = crypt.ReadXml(strUniPath + f.Name).Tables[0].Copy();
                                    // The table is named after the exam number; this reads array[0],
                                    // so it only lines up when aKsh is array[0].
                                    tblCZT.TableName = array[0][i].ToString().Trim();
                                    ds.Tables.Add(tblCZT);
                                }
                            }
                        }
                    }
                }
            }
            return ds;
        }
        /// <summary>
        /// 分类查询
        /// </summary>
        public void QueryGradeKSH()
        {
            DataSet dsG = new DataSet();
            // Both lists are recreated on every call, so earlier results are dropped.
            array[0] = new ArrayList();
            array[1] = new ArrayList();
            // Candidates with sfpf '0' or NULL are the ungraded ones; distinct yields each exam
            // number once.
            strSql = "select distinct ksh from xs_ksxx where sfpf='0' or sfpf is NULL";
            db.ExecDS(strSql, out dsG, "xs_ksxx");//'0'表示未判分的考生
            if (dsG.Tables.Count != 0)
            {
                if (dsG.Tables[0].Rows.Count != 0)
                {
                    DataRow[] rowsksh = dsG.Tables[0].Select();
                    if (rowsksh.Length != 0)
                    {
                        for (int i = 0; i < rowsksh.Length; i++)
                        {
                            // Blank exam numbers are skipped, which also keeps Substring(0, 1)
                            // from running on an empty string.
                            if (rowsksh[i][0].ToString().Trim().Length != 0)//考生号
                            {
                                // Only the first character decides, case-sensitively: "U01" goes
                                // to index 0, while "u01" and "K01" go to index 1.
                                if (rowsksh[i][0].ToString().Trim().Substring(0, 1).Equals("U"))
                                    array[0].Add(rowsksh[i][0].ToString().Trim());//统一考试的考生记录
                                else
                                    array[1].Add(rowsksh[i][0].ToString().Trim());//考聘的考生记录
                            }

                        }
                    }
                }
            }

        }
        /// <summary>
        /// 分类处理操作
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="dsOper"></param>
        /// <param name="count"></param>
        /// <param name="strPath"></param>
        public void Opreation(XmlDocument doc, DataSet dsOper, int count, string strPath, string strZSD)
        {
            // The timer fires once about 100 ms later and closes the "MessageBoxDr" notice shown
            // below, if one is open.
            StartKiller();//定时关闭MessageBox弹窗

            string[] strCON=null;
            string[,] strCS=null;
            // "0" is scored locally by CharacterW; "1" to "6" go to the Windows, Word, Excel,
            // PowerPoint, Access and Internet graders; any other value gathers the rows but calls
            // no grader.
            if (strZSD.Equals("0"))
                CharacterW(doc, count);
            else
            {
                // The question node at index count carries its number in attribute TH; only the
                // first table of dsOper is searched for it.
                string strID = doc.DocumentElement.ChildNodes[count].Attributes["TH"].Value;
                if (dsOper.Tables.Count == 0)
                    return;
                if (dsOper.Tables[0].Rows.Count != 0)
                {
                    DataRow[] drows = dsOper.Tables[0].Select("TH='" + strID.Trim() + "'");
                    if (drows.Length != 0)
                    {
                        string[] strCSS = { "CS1", "CS2", "CS3", "CS4", "CS5", "CS6", "CS7", "CS8" };
                        // Row i of strCS holds that row's CS1..CS8 in columns 0..7, and strCON[i]
                        // holds its CZM; e.g. the second matching row's CS3 is strCS[1, 2].
                        strCS = new string[drows.Length, strCSS.Length];
                        strCON = new string[drows.Length];
                        for (int i = 0; i < drows.Length; i++)
                        {
                            strCON[i] = drows[i]["CZM"].ToString();
                            for (int j = 0; j < strCSS.Length; j++)
                            {
                                strCS[i, j] = drows[i][strCSS[j].ToString()].ToString();
                            }
                        }
                        // The caption "MessageBoxDr" is what KillMessageBox searches for, so the
                        // timer closes this notice; the notice names only the first row's CZM.
                        MessageBox.Show(strCON[0] + "导入成功！", "MessageBoxDr");
                        if (strCON.Length != 0)
                        {
                            if (strZSD.Equals("1"))
                            {
                                WindowsClass windows = null;
                                windows = new WindowsClass();
                                // The Windows, Access, PPT and Internet graders get strPath with a
                                // trailing backslash, while Word and Excel get it unchanged.
                                windows.OperationWindows(doc, strCS, strCON, count, strPath + "\\");
                            }
                            else if (strZSD.Equals("2"))
                            {
                                WordClass word = new WordClass();
                                word.OprationWord(doc, strCS, strCON, count, strPath);
                            }
                            else if (strZSD.Equals("3"))
                            {
                                ExcelClass excel = null;
                                excel = new ExcelClass();
                                excel.OperationExcel(doc, strCS, strCON, count, strPath);
                            }
                            else if (strZSD.Equals("5"))
                            {
                                AccessClass acces = null;
                                acces = new AccessClass();
                                acces.OperationAccess(doc, strCS, strCON, count, strPath + "\\");
                            }
                            else if (strZSD.Equals("4"))
                            {
                                PPTClass ppt = new PPTClass();
                                ppt.OperationPPT(doc, strCS, strCON, count, strPath + "\\");
                            }
                            else if (strZSD.Equals("6"))
                            {
                                InternetClass internet = null;
                                internet = new InternetClass();
                                internet.OperationInternet(doc, strCS, strCON, count, strPath + "\\");
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 字母录入题
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="count"></param>
        public void CharacterW(XmlDocument doc, int count)
        {
            try
            {
                string score = null;
                int s = 0;
                string strZC = "";
                string strKSDA = "";
                // The reference text is the inner text of the first child of the question's second
                // child node, and the candidate's typing is that same element's KSDA attribute.
                if (doc.DocumentElement.ChildNodes[count].ChildNodes[1].ChildNodes.Count != 0)
                {
                    strZC = doc.DocumentElement.ChildNodes[count].ChildNodes[1].ChildNodes[0].InnerText.Trim();
                    // With no attributes there is no KSDA to read, so the method returns without
                    // writing DF.
                    if (doc.DocumentElement.ChildNodes[count].ChildNodes[1].ChildNodes[0].Attributes.Count == 0)
                        return;
                    strKSDA = doc.DocumentElement.ChildNodes[count].ChildNodes[1].ChildNodes[0].Attributes["KSDA"].Value.ToString().Trim();
                    // Characters are compared by position up to the shorter length, so typing past
                    // the reference end is ignored and a short answer loses the missing positions;
                    // each side is trimmed as a one-character string, so any two whitespace
                    // characters count as equal.
                    for (int i = 0; i < strKSDA.Length && i < strZC.Length; i++)
                    {
                        if (strZC[i].ToString().Trim() == strKSDA[i].ToString().Trim())
                        {
                            s++;
                        }
                    }
                    // The "correct" text is used only when every reference character matched.
                    if (s != strZC.Length)
                        score = score + "文字录入只有部分正确" + "\n";
                    else
                        score = score + "文字录入操作正确" + "\n";
                }
                // s stays 0 when the reference is empty or the element is missing, so the division
                // below never uses a zero length.
                if (s > 0)
                {
                    // Score is matches over reference length times the question's FS, e.g.
                    // reference "abcd", answer "abxd" and FS 10 give 3 / 4 * 10 = 7.5, stored as
                    // "7.50".
                    float a = (float)s / (float)strZC.Length * (float)(Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value));
                    string strx = a.ToString("f2");
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = strx;

                    // The question node's own KSDA attribute is overwritten with the verdict text.
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = score;
                }
                else
                {
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = "0.00";

                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = score;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing node or attribute, is shown in a message box and
                // the method returns.
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so its first tick is handled once a message
        /// loop pumps, such as the modal loop of the notice box in Opreation.
        /// </summary>
        private void StartKiller()
        {
            Timer Killer = new Timer();
            Killer.Interval = 100;
            Killer.Tick += new System.EventHandler(Timer_Tick);
            Killer.Start();
        }

        /// <summary>
        /// Stopping on the first tick means each timer tries to close the box once.
        /// </summary>
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            KillMessageBox();
            ((Timer)sender).Stop();
        }

        /// <summary>
        /// Posts WM_CLOSE, the message sent by clicking the X, to the window found with caption
        /// "MessageBoxDr"; nothing is posted when none is found.
        /// </summary>
        private void KillMessageBox()
        {
            IntPtr ptr1 = FindWindow(null, "MessageBoxDr");
            if (ptr1 != IntPtr.Zero)
                PostMessage(ptr1, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
