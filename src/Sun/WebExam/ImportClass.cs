/*
 * Imports student records from a DBF, Access, Excel or XML file into the local tables xs_jbxx and,
 * optionally, xs_ksxx. Each ImportFrom method loads the file into a DataSet and passes it to
 * InsertMethod, which uses only the first table. The check boxes choose which target columns to
 * fill, and the matching text boxes give the source column names to read them from. Existing
 * student and exam numbers are read once before inserting, and a row is inserted only when its
 * number is not already among them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Windows.Forms;
using System.IO;

namespace Sun.WebExam
{
    public class ImportClass
    {
        private LocalDb ldb = new LocalDb();
        /// <summary>
        /// Static, so one value is shared by all instances; InsertMethod writes it into the xxdm
        /// column of every row it inserts.
        /// </summary>
        public static string strXXDM = string.Empty;
        public ImportClass()
        {
        }

        public void ImportFromDBF(string fileName, CheckBox cbXJH, CheckBox cbXM, CheckBox cbXB, CheckBox cbBH, CheckBox cbZKZH, TextBox txtXJH, TextBox txtXM, TextBox txtXB, TextBox txtBH, TextBox txtZKZH)
        {
            DataSet ds = new DataSet();
            ds = importDbfToDataSet(fileName);
            InsertMethod(ds, cbXJH, cbXM, cbXB, cbBH, cbZKZH, txtXJH, txtXM, txtXB, txtBH, txtZKZH);
        }

        public void ImportFromAccess(string fileName, string strTableName, CheckBox cbXJH, CheckBox cbXM, CheckBox cbXB, CheckBox cbBH, CheckBox cbZKZH, TextBox txtXJH, TextBox txtXM, TextBox txtXB, TextBox txtBH, TextBox txtZKZH)
        {
            DataSet dsAccess = new DataSet();
            // The Jet provider opens the file directly, and strTableName is placed into the query
            // text unchanged.
            OleDbConnection objConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName);
            objConn.Open();
            OleDbDataAdapter objAdapter = new OleDbDataAdapter("select * from " + strTableName, objConn);
            objAdapter.Fill(dsAccess);
            objConn.Close();
            InsertMethod(dsAccess, cbXJH, cbXM, cbXB, cbBH, cbZKZH, txtXJH, txtXM, txtXB, txtBH, txtZKZH);
        }

        public void ImportFromExcel(string fileName, CheckBox cbXJH, CheckBox cbXM, CheckBox cbXB, CheckBox cbBH, CheckBox cbZKZH, TextBox txtXJH, TextBox txtXM, TextBox txtXB, TextBox txtBH, TextBox txtZKZH)
        {
            DataSet dsExcel = new DataSet();
            OleDbConnection objConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties=Excel 8.0");
            objConn.Open();
            // Only the sheet named Sheet1 is read.
            OleDbDataAdapter objAdapter = new OleDbDataAdapter("select * from [Sheet1$]", objConn);
            objAdapter.Fill(dsExcel);
            objConn.Close();
            InsertMethod(dsExcel, cbXJH, cbXM, cbXB, cbBH, cbZKZH, txtXJH, txtXM, txtXB, txtBH, txtZKZH);
        }

        public void ImportFromXml(string fileName, CheckBox cbXJH, CheckBox cbXM, CheckBox cbXB, CheckBox cbBH, CheckBox cbZKZH, TextBox txtXJH, TextBox txtXM, TextBox txtXB, TextBox txtBH, TextBox txtZKZH)
        {
            DataSet DSFile = new DataSet();
            // ReadXml infers tables from the file, and InsertMethod reads whichever table comes
            // first.
            DSFile.ReadXml(fileName);
            InsertMethod(DSFile, cbXJH, cbXM, cbXB, cbBH, cbZKZH, txtXJH, txtXM, txtXB, txtBH, txtZKZH);
        }

        /// <summary>
        /// Builds two parallel comma lists in the fixed order xjh, xm, xb, bh: strT holds the
        /// target column names and strTValue the source column names typed in the text boxes. For
        /// example, with the first two boxes checked and texts "ID" and "Name", strT is "xjh,xm"
        /// and each row supplies the values of its ID and Name columns.
        /// </summary>
        public void InsertMethod(DataSet dsFile, CheckBox cbXJH, CheckBox cbXM, CheckBox cbXB, CheckBox cbBH, CheckBox cbZKZH, TextBox txtXJH, TextBox txtXM, TextBox txtXB, TextBox txtBH, TextBox txtZKZH)
        {
            string strT = string.Empty;
            string strTValue = string.Empty;
            if (cbXJH.Checked)
            {
                strT = "xjh";
                strTValue = txtXJH.Text.Trim();
            }
            if (cbXM.Checked)
            {
                if (strT == string.Empty)
                {
                    strT = "xm";
                    strTValue = txtXM.Text.Trim();
                }
                else
                {
                    strT += ",xm";
                    strTValue += "," + txtXM.Text.Trim();
                }
            }
            if (cbXB.Checked)
            {
                if (strT == string.Empty)
                {
                    strT = "xb";
                    strTValue = txtXB.Text.Trim();
                }
                else
                {
                    strT += ",xb";
                    strTValue += "," + txtXB.Text.Trim();
                }
            }
            if (cbBH.Checked)
            {
                if (strT == string.Empty)
                {
                    strT = "bh";
                    strTValue = txtBH.Text.Trim();
                }
                else
                {
                    strT += ",bh";
                    strTValue += "," + txtBH.Text.Trim();
                }
            }
            string strValue = strTValue;
            string[] str = strValue.Split(',');
            int i_length = str.Length;
            DataSet DSExistStudent = new DataSet();
            DataSet DSExistTest = new DataSet();
            string strSelect = "select xjh from xs_jbxx";
            // Both lookups are read once before the loop, so numbers inserted during this import
            // are not in them. The second lookup loads under the table name ExistStudent in its
            // own DataSet.
            ldb.Exec4DS(strSelect, "ExistStudent", out DSExistStudent);
            string strSelectTest = "select zkzh from xs_ksxx";
            ldb.Exec4DS(strSelectTest, "ExistStudent", out DSExistTest);
            foreach (DataRow dr in dsFile.Tables[0].Rows)
            {
                // txtXJH names the source column for the student number even when cbXJH is
                // unchecked. The first row with an empty value ends the import, and later rows are
                // not read.
                if (dr[txtXJH.Text.Trim()].ToString().Trim() == string.Empty)
                {
                    break;
                }
                string strInsertValue = string.Empty;
                for (int i = 0; i < i_length; i++)
                {
                    // Each value is trimmed and has its single quotes doubled before being wrapped
                    // in quotes for the insert text.
                    if (i == 0)
                        strInsertValue = "'" + dr[str[i].ToString().Trim()].ToString().Trim().Replace("'", "''") + "'";
                    else
                        strInsertValue += ",'" + dr[str[i].ToString().Trim()].ToString().Trim().Replace("'", "''") + "'";
                }
                DataRow[] rows = DSExistStudent.Tables["ExistStudent"].Select("xjh='" + dr[txtXJH.Text.Trim()].ToString().Trim().Replace("'", "''") + "'");
                if (rows.Length == 0)
                {
                    // The school code column is appended after the chosen columns, so with strT
                    // "xjh,xm" the statement lists xjh, xm and xxdm.
                    string strInsert = "insert into xs_jbxx(" + strT + ",xxdm) values(" + strInsertValue + ",'" + strXXDM.Trim().Replace("'", "''") + "')";
                    ldb.ExecCommand(strInsert);
                }
                // Exam records are added only when cbZKZH is checked, whether or not the student
                // row was new.
                if (!cbZKZH.Checked)
                    continue;
                else
                {
                    DataRow[] selectrows = DSExistTest.Tables["ExistStudent"].Select("zkzh='" + dr[txtZKZH.Text.Trim()].ToString().Replace("'", "''") + "'");
                    if (selectrows.Length == 0)
                    {
                        // New exam rows get fixed initial values for sfpf, kszt, yksj and zxzt,
                        // and yksj is the only one written unquoted.
                        string strInsertTest = "insert into xs_ksxx(xjh,zkzh,xxdm,sfpf,kszt,yksj,zxzt) values('" + dr[txtXJH.Text.Trim()].ToString().Trim().Replace("'", "''") + "','" + dr[txtZKZH.Text.Trim()].ToString().Trim().Replace("'", "''") + "','" + strXXDM.Trim().Replace("'", "''") + "','0','0',0,'0')";
                        ldb.ExecCommand(strInsertTest);
                    }
                }
            }
            // Runs once after all rows. It changes every xs_jbxx row whose xb is '1' or '2',
            // turning 1 into 男 and 2 into 女, including rows that did not come from this file.
            if (cbXB.Checked)
            {
                string strUpdate = "update xs_jbxx set xb=iif(xb='1','男','女') where xb='1' or xb='2'";
                ldb.ExecCommand(strUpdate);
            }
        }

        /// <summary>
        /// Returns the trimmed text only when the box is checked, otherwise an empty string.
        /// </summary>
        private string ReturnCheckValue(CheckBox cb, TextBox txt)
        {
            if (cb.Checked)
                return txt.Text.Trim();
            else
                return string.Empty;
        }

        private DataSet importDbfToDataSet(string FileName)
        {
            DataSet ds = new DataSet();
            // The folder (including the trailing path separator) is the ODBC data source; the file name
            // selects the table.
            string strConn = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;SourceDB=" + FileName.Substring(0, FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1) + ";Exclusive=No;Collate=Machine;";
            // GetFileName strips the extension, so "students.dbf" is queried as the table
            // students.
            string strFileName = GetFileName(FileName);
            string sql = "SELECT * FROM " + strFileName;
            OdbcConnection objConn = new OdbcConnection(strConn);
            objConn.Open();
            OdbcDataAdapter objAdapter = new OdbcDataAdapter(sql, objConn);
            try
            {
                objAdapter.Fill(ds);
            }
            catch (System.Exception ex)
            {
                // A fill error is shown in a message box and the DataSet is still returned,
                // possibly without any table.
                MessageBox.Show(ex.Message);
            }
            objConn.Close();
            return ds;
        }

        private string GetFileName(string FileName)
        {
            FileInfo info = new FileInfo(FileName);
            // Replace removes every occurrence of the extension text in the name, not only the
            // last. For a name without an extension, Extension is empty, and Replace rejects an
            // empty search string with an exception.
            return info.Name.Replace(info.Extension, "");
        }
    }
}
