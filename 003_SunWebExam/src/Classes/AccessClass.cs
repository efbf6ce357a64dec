using System;
using Sun.WebExam.DataAccess;
using System.Data;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity;

namespace Sun.WebExam.Classes
{
    /// <summary>
    /// 前场系统自定义类
    /// </summary>
    public class AccessClass
    {
        private Access._Application oAccess = null;//Access应用引用
        System.Data.OleDb.OleDbConnection con = null;//数据库连接
        System.Data.DataSet dsAccessData = null;//用AccessToOleDb得到的数据集
        private static Int32 i_CZM = 0;
        private System.Data.DataSet ds = null;//获取的ds
        private int row = 0;//每100条记录提交一次数据

        public AccessClass()
        {
            oAccess = new Access.ApplicationClass();
        }

        /// <summary>
        /// 获取指定表的数据集
        /// </summary>
        /// <param name="strTable">表名</param>
        /// <param name="strCon">文件名</param>
        /// <returns></returns>
        public System.Data.DataSet AccessData(string strTable, string strCon)
        {
            string strSelect = "";
            //对表名为关键字的情形处理
            if (strTable.Trim().Equals("USER"))
                strSelect = "select * from [" + strTable + "]";
            else
                strSelect = "select * from " + strTable;

            //创建连接数据库字符串
            con = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strCon);

            // The previous DataSet is cleared before it is replaced, so a caller still holding an
            // earlier result finds it emptied.
            if (ds != null)
                ds.Clear();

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
            string str = "";
            // The check passes if any single digit appears, so "3.5" gives "￥3.50", but "12a"
            // passes and float.Parse then throws FormatException.
            if (IsValidPhoneno(strpara))
                str = "￥" + float.Parse(strpara).ToString("f2");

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
