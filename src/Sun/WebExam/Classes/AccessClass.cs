/*
 * Grades an Access database exam question. OperationAccess walks the step codes in order. It
 * checks that the database file exists, then loads the named table through OLE DB into a DataSet
 * with AccessData. JudgeColumn and JudgeRow then test that DataSet, using GetDataType, Money, YN
 * and GetDate to bring stored and expected values to the same text form. The loaded DataSet lives
 * in the dsAccessData field, so column and row steps only see data if a table step ran earlier in
 * the same call. The score and message text are written back to attributes of the answer XML node,
 * and the Access application started by the constructor is quit at the end.
 */
using System;
using Sun.WebExam.DataAccess;
using System.Data;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity;
using Access = Microsoft.Office.Interop.Access;

namespace Sun.WebExam.Classes
{
    /// <summary>
    /// 前场系统自定义类
    /// </summary>
    public class AccessClass
    {
        /// <summary>
        /// Set by the constructor and quit by CloseAccess, which OperationAccess calls in its
        /// finally block.
        /// </summary>
        private Access._Application oAccess = null;//Access应用引用
        System.Data.OleDb.OleDbConnection con = null;//数据库连接
        /// <summary>
        /// Shared between grading steps: the table step sets it, and JudgeColumn and JudgeRow read
        /// it. It is null when loading failed, which makes those checks return false.
        /// </summary>
        System.Data.DataSet dsAccessData = null;//用AccessToOleDb得到的数据集
        private static Int32 i_CZM = 0;
        private System.Data.DataSet ds = null;//获取的ds
        private int row = 0;//每100条记录提交一次数据

        public AccessClass()
        {
            // Creating the interop ApplicationClass starts an Access process; CloseAccess is what
            // quits it.
            oAccess = new Access.ApplicationClass();
        }

        /// <summary>
        /// 评判Access操作题:步骤40建数据库文件(CS1文件名),41建表(CS1表名),42建字段(CS1字段名,CS2数据类型,CS3字段大小),
        /// 43录入一行数据(CS1为"字段=值,"的列表)。每步同分,写入DF和KSDA
        /// </summary>
        /// <param name="doc">考生答卷</param>
        /// <param name="strParamValue">各步骤的参数CS1..CS8</param>
        /// <param name="strCZM">各步骤的操作码</param>
        /// <param name="count">题序</param>
        /// <param name="strPath">考生该题的文件夹(以\结尾)</param>
        public void OperationAccess(System.Xml.XmlDocument doc, string[,] strParamValue, string[] strCZM, int count, string strPath)
        {
            string strResult = null;
            string strFile = "";
            string strTable = "";
            int i_right = 0;
            try
            {
                for (int j = 0; j < strCZM.Length; j++)
                {
                    // The first character of the code is dropped, so "42" gives "2". Only "0" to
                    // "3" are acted on; any other code leaves flag false and is reported as a
                    // wrong step.
                    string strCode = strCZM[j].Substring(1, strCZM[j].Length - 1).Trim();
                    bool flag = false;
                    if (strCode.Equals("0"))
                    {
                        // strPath must end with a backslash, because the file name is appended
                        // directly.
                        strFile = strPath + strParamValue[j, 0].Trim();
                        if (!System.IO.File.Exists(strFile))
                        {
                            // 没有数据库文件,其余步骤都无法评判
                            strResult += "错误:没有创建数据库文件" + strParamValue[j, 0].Trim() + "\n";
                            // Breaking leaves the later steps unscored, but the divisor is still
                            // strCZM.Length, so they count as wrong.
                            break;
                        }
                        flag = true;
                    }
                    else if (strCode.Equals("1"))
                    {
                        strTable = strParamValue[j, 0].Trim();
                        try
                        {
                            // Any exception from AccessData, such as a missing table or unreadable
                            // file, is swallowed here. It leaves dsAccessData null, so later
                            // column and row steps fail.
                            dsAccessData = this.AccessData(strTable, strFile);
                            flag = true;
                        }
                        catch
                        {
                            dsAccessData = null;
                        }
                    }
                    else if (strCode.Equals("2"))
                        flag = this.JudgeColumn(strTable, strParamValue[j, 0].Trim(), strParamValue[j, 1].Trim(), strParamValue[j, 2].Trim());
                    else if (strCode.Equals("3"))
                        flag = this.JudgeRow(strTable, strParamValue[j, 0]);

                    if (flag)
                    {
                        strResult += "操作正确\n";
                        i_right++;
                    }
                    else if (!strCode.Equals("0"))
                        strResult += "错误:第" + (j + 1).ToString() + "步操作不正确\n";
                }

                if (i_right > 0)
                {
                    // The score is proportional. For example, 3 of 4 steps right with FS "10"
                    // gives 3 / 4 * 10 = 7.5, written as "7.50".
                    float f = (float)i_right / (float)strCZM.Length * (float)Convert.ToDouble(doc.DocumentElement.ChildNodes[count].Attributes["FS"].Value);
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = f.ToString("f2");
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
                else
                {
                    doc.DocumentElement.ChildNodes[count].Attributes["DF"].Value = "0.00";
                    doc.DocumentElement.ChildNodes[count].Attributes["KSDA"].Value = strResult;
                }
            }
            finally
            {
                // Running in finally means Access is quit even when grading throws, for example
                // when the node lacks an FS or DF attribute.
                CloseAccess();
            }
        }

        /// <summary>
        /// 字段是否存在,数据类型(及文本字段的大小)是否正确
        /// </summary>
        private bool JudgeColumn(string strTable, string strColumn, string strType, string strSize)
        {
            // The DataSet holds only the table loaded by the table step, so strTable must be that
            // same name.
            if (dsAccessData == null || !dsAccessData.Tables[strTable].Columns.Contains(strColumn))
                return false;
            DataColumn dc = dsAccessData.Tables[strTable].Columns[strColumn];
            // An unknown type name maps to "", which skips the type check, leaving only the
            // existence test. "数字" maps to System.Int32, so a numeric field loaded as another CLR
            // type fails.
            string strTypeN = GetDataType(strType);
            if (strTypeN != "" && dc.DataType.ToString() != strTypeN)
                return false;
            // 文本字段的大小(数据源报告了最大长度时)
            if (strType == "文本" && strSize != "" && dc.MaxLength > 0 && dc.MaxLength.ToString() != strSize)
                return false;
            return true;
        }

        /// <summary>
        /// 表中是否有一行,其各字段的值与"字段=值,"列表相同
        /// </summary>
        private bool JudgeRow(string strTable, string strValues)
        {
            if (dsAccessData == null)
                return false;
            // A row passes only if every non-empty pair matches, and the first such row returns
            // true. An empty table returns false.
            foreach (DataRow dr in dsAccessData.Tables[strTable].Rows)
            {
                bool flag = true;
                foreach (string strPair in strValues.Split(','))
                {
                    if (strPair.Trim() == "")
                        continue;
                    // Each pair splits at its first '=', so "备注=a=b" expects "a=b". A pair with no
                    // '=' makes Substring throw, and the exception leaves the method.
                    string strColumn = strPair.Substring(0, strPair.IndexOf('=')).Trim();
                    string strWant = strPair.Substring(strPair.IndexOf('=') + 1).Trim();
                    // An unknown column fails the whole check at once, not just this row.
                    if (!dr.Table.Columns.Contains(strColumn))
                        return false;
                    // Values are compared as trimmed text, and a DBNull field gives "".
                    string strValue = dr[strColumn].ToString().Trim();
                    try
                    {
                        switch (dr.Table.Columns[strColumn].DataType.ToString())
                        {
                            case "System.Boolean":
                                // Only the expected side is converted, because the stored Boolean
                                // already prints as "True" or "False".
                                strWant = YN(strWant);
                                break;
                            case "System.Decimal":
                                // Both sides go through Money, so a stored "5" and an expected
                                // "5.0" both become "￥5.00".
                                strValue = Money(strValue);
                                strWant = Money(strWant);
                                break;
                            case "System.DateTime":
                                // The expected text is parsed and reprinted first, so both sides
                                // use the same current-culture format before GetDate keeps only
                                // the part before the first space.
                                strValue = GetDate(strValue);
                                strWant = GetDate(Convert.ToDateTime(strWant).ToString());
                                break;
                        }
                    }
                    catch
                    {
                        // A conversion error, such as an unparsable expected date, fails this row
                        // rather than the whole check.
                        flag = false;
                    }
                    // Other column types compare raw trimmed text. For example, an Int32 column
                    // holding 5 matches "5" but not "05".
                    if (strValue != strWant)
                        flag = false;
                }
                if (flag)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 获取指定表的数据集
        /// </summary>
        /// <param name="strTable">表名</param>
        /// <param name="strCon">文件名</param>
        /// <returns></returns>
        public System.Data.DataSet AccessData(string strTable, string strCon)
        {
            // Only the name USER is bracketed; every other name is inserted into the SQL as
            // written.
            string strSelect = "";
            //对表名为关键字的情形处理
            if (strTable.Trim().Equals("USER"))
                strSelect = "select * from [" + strTable + "]";
            else
                strSelect = "select * from " + strTable;

            //创建连接数据库字符串
            con = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strCon);

            // The previous DataSet reference is dropped before it is replaced, so a caller still holding an
            // earlier result keeps its data.
            if (ds != null)
                ds = null;

            //初始化数据集
            ds = new DataSet();

            //打开数据库连接
            con.Open();

            //用AccessToOleDb实例化da
            System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(strSelect, con);
            //获取表的结构confomapping
            da.FillSchema(ds, SchemaType.Mapped, strTable);
            //填充表的数据
            da.Fill(ds, strTable);
            //释放da所占用的资源
            da.Dispose();

            //关闭数据库连接
            con.Close();

            // The DataSet holds one table named strTable. Its schema comes from FillSchema, so
            // JudgeColumn's DataType and MaxLength come from the provider's column metadata.
            return ds;
        }

        /// <summary>
        /// 关闭MS Access程序窗口
        /// </summary>
        public void CloseAccess()
        {
            // Quitting with acQuitSaveAll saves every open Access object without prompting.
            if (oAccess != null)
                oAccess.Quit(Access.AcQuitOption.acQuitSaveAll);

            System.GC.Collect();
        }

        /// <summary>
        /// 获取数据库中列的数据类型
        /// </summary>
        /// <param name="strDataTypeN">数据库中列的数据类型标识</param>
        /// <returns></returns>
        public string GetDataType(string strDataTypeN)
        {
            // Several display names share one CLR type; for example, "文本", "备注" and "超级链接" all
            // give System.String, so JudgeColumn cannot tell them apart.
            string strTypeN = "";
            // The keys are the Access type names as displayed. An unknown name returns "".
            switch (strDataTypeN)
            {
                case "文本":
                    strTypeN = "System.String";
                    break;
                case "备注":
                    strTypeN = "System.String";
                    break;
                case "超级链接":
                    strTypeN = "System.String";
                    break;
                case "自动编号":
                    strTypeN = "System.Int32";
                    break;
                case "是/否":
                    strTypeN = "System.Boolean";
                    break;
                case "OLE 对象":
                    strTypeN = "System.Byte[]";
                    break;
                case "货币":
                    strTypeN = "System.Decimal";
                    break;
                case "日期/时间":
                    strTypeN = "System.DateTime";
                    break;
                case "数字":
                    strTypeN = "System.Int32";
                    break;
                default:
                    break;
            }

            return strTypeN;
        }

        /// <summary>
        /// 货币格式转换类
        /// </summary>
        /// <param name="strpara"></param>
        /// <returns></returns>
        public string Money(string strpara)
        {
            // Used only for Decimal columns; the result is text meant solely for comparing two
            // values.
            string str = "";
            // The check passes if any single digit appears, so "3.5" gives "￥3.50", and text such as "12a"
            // that does not parse as a number gives "".
            float fValue;
            if (IsValidPhoneno(strpara) && float.TryParse(strpara, out fValue))
                str = "￥" + fValue.ToString("f2");

            return str;
        }

        /// <summary>
        /// 判断字符是否为数字
        /// </summary>
        /// <param name="strN"></param>
        /// <returns></returns>
        private bool IsValidPhoneno(string strN)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strN, @"\d");
        }

        /// <summary>
        /// 是否格式转换类
        /// </summary>
        /// <param name="strpara"></param>
        /// <returns></returns>
        public string YN(string strpara)
        {
            // The result matches how a Boolean DataRow field prints with ToString.
            string str = "False";
            // Only the exact string "是" gives "True"; anything else, including "Yes", gives
            // "False".
            if (strpara.Equals("是"))
                str = "True";

            return str;
        }

        /// <summary>
        /// 将字符串空格去掉
        /// </summary>
        /// <param name="strDate"></param>
        /// <returns></returns>
        public string GetDate(string strDate)
        {
            string str = "";
            // Empty input returns "" without entering the loop.
            if (strDate != "")
            {
                // Copying stops at the first whitespace, so "2010-01-01 08:00" gives "2010-01-01".
                // A leading space gives "".
                for (int i = 0; i < strDate.Length; i++)
                {
                    if (strDate[i].ToString().Trim() == "")
                    {
                        break;
                    }
                    else
                    {
                        str = str + strDate[i].ToString();
                    }
                }
            }
            return str;
        }
    }
}
