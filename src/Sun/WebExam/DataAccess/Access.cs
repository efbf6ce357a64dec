/*
 * Static OLE DB helpers that take their connection and their command as loosely typed objects.
 * Examine turns each argument into a tag string, and the Exec methods branch on those tags. A
 * connection string becomes a new OleDbConnection, while a connection object is closed and then
 * opened again. A string command is wrapped in a text or stored-procedure command, and a command
 * object is rebound to that connection before parameters are attached through AddSqlParameter. The
 * remaining helpers build INSERT and DELETE statements row by row on top of ExecNonQuery, escape
 * quotes with Go, and shape DataRow, DataColumn and DataSet objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Sun.WebExam.DataAccess
{
    /// <summary>
    /// Access 数据访问
    /// </summary>
    public class Access
    {
        public Access()
        {
        }

        /// <summary>
        /// 检查对象是否是连接字符串、命令、连接或Null
        /// </summary>
        /// <param name="Resource"></param>
        /// <returns></returns>
        static private string Examine(Object Resource)
        {
            // Order matters here. Null, or an object whose ToString() is empty, yields "NoObject"
            // before any type check, so an empty command string counts as no command. Types are
            // matched by runtime type name. Anything unrecognized yields "NUll", which the callers
            // handle the same way as "NoObject".
            if (Resource == null || Resource.ToString() == "")
                return "NoObject";
            else if (Resource.GetType().Name == "string" || Resource.GetType().Name == "String")
                return "String";
            else if (Resource.GetType().Name == "OleDbCommand")
                return "OleDbCommand";
            else if (Resource.GetType().Name == "OleDbConnection")
            {
                // Side effect: an open connection is closed here. Callers rely on this so that
                // their following conn.Open() does not hit an already open connection, which would
                // throw.
                if (((OleDbConnection)Resource).State == ConnectionState.Open)
                    ((OleDbConnection)Resource).Close();
                return "OleDbConnection";
            }
            else if (Resource.GetType().Name == "OleDbParameter[]")
                return "OleDbParameter[]";
            else
                return "NUll";
        }

        /// <summary>
        /// 给指定的命令分配参数
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="sp">参数</param>
        static private void AddSqlParameter(OleDbCommand cmd, OleDbParameter[] sp)
        {
            // An empty array adds nothing. Parameters are appended in array order, which is the
            // order OLE DB binds them to the ? placeholders.
            if (sp.Length != 0)
            {
                foreach (OleDbParameter parameter in sp)
                    cmd.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// 对SQL命令或存储过程执行返回第一个结果集中的第一行的第一列，或者返回null引用（如果结果集为空）
        /// 注意：传入一个参数（null）时表示将存储过程参数设置为默认值
        /// </summary>
        /// <param name="Connection">字符串或连接对象</param>
        /// <param name="Comm">命令对象或命令文本或存储过程</param>
        /// <param name="pr">参数可选</param>
        /// <returns></returns>
        static public object ExecScalar(Object Connection, Object Comm, params OleDbParameter[] pr)
        {
            object obj;
            OleDbConnection conn = null;
            // Connection must be a connection string or an OleDbConnection; for anything else conn
            // stays null.
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            if (Examine(Comm) == "String")
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                cmd.CommandType = CommandType.Text;
                // pr is null when the caller passes a single null, which Examine reports as
                // "NoObject", so no parameters are added. With no extra arguments, pr is an empty
                // array and AddSqlParameter adds nothing.
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter(cmd, pr);
                obj = cmd.ExecuteScalar();
                // The connection ends closed on each successful path, including a caller-supplied
                // connection that arrived open.
                conn.Close();
                return obj;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter((OleDbCommand)Comm, pr);
                obj = ((OleDbCommand)Comm).ExecuteScalar();
                conn.Close();
                return obj;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 去除SQL非法字符
        /// </summary>
        /// <param name="s">要去除字符的字符串</param>
        /// <returns></returns>
        static public string Go(string s)

        {
            int i = 0;
            if (s != null)
            {
                // Each pass finds the next quote at or after i, moves i two past it, and inserts a
                // second quote right after it, so the search resumes beyond the pair. Example:
                // "a'b" finds the quote at 1, i becomes 3, the string becomes "a''b", and
                // searching from 3 finds nothing. The string is trimmed only when it contains a
                // quote; null returns an empty string.
                while (s.Trim().IndexOf("'", i) >= 0)
                {
                    i = s.Trim().IndexOf("'", i) + 2;
                    s = s.Trim().Insert(i - 1, "'");
                }
                return s;
            }

            else
                return "";
        }


        /// <summary>
        /// 对连接对象执行指定的命令或存储过程
        /// 注意：传入一个参数（null）时表示将存储过程参数设置为默认值
        /// </summary>
        /// <param name="Connection">连接字符串或连接对象</param>
        /// <param name="Comm">命令字符串或命令对象</param>
        /// <param name="pr">参数变量（为存储过程或带参数的命令定义）</param>
        /// <returns></returns>
        static public int ExecNonQuery(Object Connection, Object Comm, params OleDbParameter[] pr)
        {
            int n;
            OleDbConnection conn = null;
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            // Returns the affected-row count from ExecuteNonQuery. A null, empty or unrecognized
            // Comm runs nothing and returns 0.
            if (Examine(Comm) == "String")
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                cmd.CommandType = CommandType.Text;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter(cmd, pr);
                n = cmd.ExecuteNonQuery();
                conn.Close();
                return n;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                // The caller's command keeps this connection after return, and the parameters
                // added below stay in its Parameters collection.
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter((OleDbCommand)Comm, pr);
                n = ((OleDbCommand)Comm).ExecuteNonQuery();
                conn.Close();
                return n;
            }
            else if (Examine(Comm) == "NoObject")
                return 0;
            else
                return 0;
        }

        /// <summary>
        /// 对连接对象执行指定的命令或存储过程返回数据阅读器
        /// </summary>
        /// <param name="Connection">连接字符串或连接对象</param>
        /// <param name="Comm">命令字符串或命令对象</param>
        /// <param name="pr">参数变量（为存储过程或带参数的命令定义）</param>
        /// <returns></returns>
        static public OleDbDataReader ExecReader(Object Connection, Object Comm, params OleDbParameter[] pr)
        {
            // The returned reader keeps its connection in use until it is closed, so the caller
            // must close the reader.
            OleDbDataReader dr;
            OleDbConnection conn = null;
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            if (Examine(Comm) == "String")
            {
                // Closes conn if it is already open, so the Open below starts from the closed
                // state; a null conn is left as it is.
                Examine(conn);
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                cmd.CommandType = CommandType.Text;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter(cmd, pr);
                // With a connection string the reader gets CloseConnection, so closing the reader
                // also closes the connection built here, which the caller never sees.
                dr = cmd.ExecuteReader(Examine(Connection) == "String" ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                return dr;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                Examine(conn);
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter((OleDbCommand)Comm, pr);
                dr = ((OleDbCommand)Comm).ExecuteReader(Examine(Connection) == "String" ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                return dr;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 对连接对象执行指定的命令或执行proc返回数据集
        /// </summary>
        /// <param name="Connection">连接字符串或连接对象</param>
        /// <param name="Comm">命令字符串或命令对象</param>
        /// <param name="pr">参数变量（为存储过程或带参数的命令定义）</param>
        /// <returns></returns>
        static public DataSet ExecDataSet(Object Connection, Object Comm, params OleDbParameter[] pr)
        {
            // Fill puts the result into a table with the default name Table. An empty result still
            // yields a DataSet; only a missing or unrecognized Comm returns null.
            DataSet ds = new DataSet();
            OleDbConnection conn = null;
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            if (Examine(Comm) == "String")
            {
                Examine(conn);
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                cmd.CommandType = CommandType.Text;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter(cmd, pr);
                OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
                oda.Fill(ds);

                // Fill leaves a connection it found open still open, so it is closed explicitly.
                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                Examine(conn);
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter((OleDbCommand)Comm, pr);
                OleDbDataAdapter oda = new OleDbDataAdapter((OleDbCommand)Comm);
                oda.Fill(ds);
                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 对连接执行命令返回数据集
        /// </summary>
        /// <param name="Connection">连接字符串或连接对象</param>
        /// <param name="Comm">SQL命令字符串或命令对象对象</param>
        /// <returns></returns>
        static public DataSet ExecDataSet(Object Connection, Object Comm)
        {
            // A call with exactly two arguments binds to this overload rather than the params one,
            // because C# prefers a method applicable in its normal form over an expanded params
            // form. It adds no parameters and otherwise behaves like the overload above.
            DataSet ds = new DataSet();
            OleDbConnection conn = null;
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            if (Examine(Comm) == "String")
            {
                Examine(conn);
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                cmd.CommandType = CommandType.Text;
                OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
                oda.Fill(ds);

                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                Examine(conn);
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                OleDbDataAdapter oda = new OleDbDataAdapter((OleDbCommand)Comm);
                oda.Fill(ds);
                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }


        /// <summary>
        /// 对连接对象执行指定的命令或执行OleDb返回数据集
        /// </summary>
        /// <param name="Connection">连接字符串或连接对象</param>
        /// <param name="Comm">命令字符串或命令对象</param>
        /// <param name="pr">参数变量（为存储过程或带参数的命令定义）</param>
        /// <returns></returns>
        static public DataSet ExecDataSetProc(Object Connection, Object Comm, params OleDbParameter[] pr)
        {
            DataSet ds = new DataSet();
            OleDbConnection conn = null;
            if (Examine(Connection) == "OleDbConnection")
                conn = Connection as OleDbConnection;
            else if (Examine(Connection) == "String")
                conn = new OleDbConnection((string)Connection);
            if (Examine(Comm) == "String")
            {
                Examine(conn);
                conn.Open();
                OleDbCommand cmd = new OleDbCommand((string)Comm, conn);
                // Comm runs as a stored procedure, so a string here must be a procedure name
                // rather than SQL text.
                cmd.CommandType = CommandType.StoredProcedure;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter(cmd, pr);
                OleDbDataAdapter oda = new OleDbDataAdapter(cmd);
                oda.Fill(ds);

                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "OleDbCommand")
            {
                // For a command object, CommandType is overwritten with StoredProcedure below and
                // stays that way after return.
                Examine(conn);
                conn.Open();
                ((OleDbCommand)Comm).Connection = conn;
                ((OleDbCommand)Comm).CommandType = CommandType.StoredProcedure;
                if (Examine(pr) == "OleDbParameter[]")
                    AddSqlParameter((OleDbCommand)Comm, pr);
                OleDbDataAdapter oda = new OleDbDataAdapter((OleDbCommand)Comm);
                oda.Fill(ds);

                conn.Close();
                return ds;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 将DataRow插入dr1
        /// </summary>
        /// <param name="dr1">DataRow</param>
        /// <param name="dr2">DataRow</param>
        /// <param name="ColCount">列数</param>
        /// <returns></returns>
        static public DataRow SetRows(DataRow dr1, DataRow dr2, int ColCount)
        {
            // Copies columns 0 to ColCount-1 from dr2 into dr1 as trimmed strings and returns dr1
            // itself. A DBNull value becomes an empty string. Both rows need at least ColCount
            // columns.
            for (int i = 0; i < ColCount; i++)
                dr1[i] = dr2[i].ToString().Trim();
            return dr1;
        }


        /// <summary>
        /// 产生唯一的记录号
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <param name="IDname">记录号字段名</param>
        /// <returns>记录号</returns>
        static public int ValidateID(DataTable dt, string IDname)
        {
            Random ra = new Random();
            // Random.Next excludes its upper bound, so the ids run from 1000 to 9999998.
            int n = ra.Next(1000, 9999999);
            // Draws again until no row matches the filter. For IDname "ID" and n 4821, the filter
            // is ID='4821'.
            while (dt.Select(IDname + "='" + n.ToString().Trim() + "'").Length != 0)
                n = ra.Next(1000, 9999999);
            return n;
        }


        /// <summary>
        /// 创建新的DataColumn（s）
        /// </summary>
        /// <param name="strCol"></param>
        /// <returns></returns>
        static public DataColumn[] GetCol(params string[] strCol)
        {
            // Creates one untyped column per name, in argument order, with the name trimmed;
            // passing no names gives an empty array.
            DataColumn[] dtCol = new DataColumn[strCol.Length];
            for (int i = 0; i < dtCol.Length; i++)
                dtCol[i] = new DataColumn(strCol[i].Trim());
            return dtCol;
        }


        /// <summary>
        /// 将DataTable的数据插入数据库表
        /// </summary>
        /// <param name="ConnectionString">Connection字符串</param>
        /// <param name="dt">Datatable</param>
        /// <param name="DBTable">数据库表名</param>
        /// <param name="StartColIndex">DataTable列起始下标</param>
        static public void DataTableToBase(string ConnectionString, DataTable dt, string DBTable, int StartColIndex)
        {
            string strCol = "";
            // Builds and runs one INSERT per row, each through ExecNonQuery on a new connection
            // made from ConnectionString.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strCol = "";
                for (int j = StartColIndex; j < dt.Columns.Count; j++)
                {
                    // The last column is written without a trailing comma. Each value passes
                    // through Go, and the escaped value is written back into dt, so the caller's
                    // table is changed.
                    if (j != dt.Columns.Count - 1)
                    {

                        //去除非法字符
                        dt.Rows[i][j] = Go(dt.Rows[i][j].ToString().Trim());
                        strCol += "'" + dt.Rows[i][j].ToString().Trim() + "',";
                    }
                    else
                    {
                        //去除非法字符
                        dt.Rows[i][j] = Go(dt.Rows[i][j].ToString().Trim());
                        strCol += "'" + dt.Rows[i][j].ToString().Trim() + "'";
                    }
                }
                // No column list is given, so the values from StartColIndex onward must match the
                // database table's columns in count and order. Example: with StartColIndex 1,
                // columns holding O'Neil and 5 give insert into T values('O''Neil','5').
                string text = "insert into " + DBTable.Trim() + " values(" + strCol + ")";
                Access.ExecNonQuery(ConnectionString, text);
            }
        }

        /// <summary>
        /// 删除指定ID的记录
        /// </summary>
        /// <param name="ConnectionString">Connection字符串</param>
        /// <param name="DBTable">要删除记录的数据库表名</param>
        /// <param name="strID">记录的ID</param>
        /// <returns></returns>
        static public void DeleteArrayID(string ConnectionString, string DBTable, string[] strID)
        {
            for (int i = 0; i < strID.Length; i++)
            {
                // Runs one DELETE per id, each on its own connection. The id goes in through the ?
                // placeholder, which OLE DB fills by position, so the parameter name plays no part
                // in matching.
                string text = "delete from [" + DBTable.Trim() + "] where TH=?";
                Access.ExecNonQuery(ConnectionString, text, new OleDbParameter("@TH", strID[i].Trim()));
            }
        }

        /// <summary>
        /// 删除指定ID的记录
        /// </summary>
        /// <param name="ConnectionString">Connection字符串</param>
        /// <param name="DBTable">要删除记录的数据库表名</param>
        /// <param name="IDName">IDName</param>
        /// <param name="strID">记录的ID</param>
        /// <returns></returns>
        static public void DeleteArrayID(string ConnectionString, string DBTable,string IDName, string[] strID)
        {
            for (int i = 0; i < strID.Length; i++)
            {
                // IDName goes into the SQL text unbracketed and as given, so it must be a plain
                // column name.
                string text = "delete from [" + DBTable.Trim() + "] where " +IDName+"=?";
                Access.ExecNonQuery(ConnectionString, text, new OleDbParameter("@ID", strID[i].Trim()));
            }
        }

        /// <summary>
        /// 将DataRow[]的数据插入数据库表
        /// </summary>
        /// <param name="ConnectionString">Connection字符串</param>
        /// <param name="dra">DataRow[]</param>
        /// <param name="DBTable">数据库表名</param>
        /// <param name="StartColIndex">DataTable列起始下标</param>
        /// <param name="ColLength">列结束长度</param>
        /// <param name="strCol">插入的列名</param>
        static public void DataTableToBase(string ConnectionString, DataRow[] dra, string DBTable, int StartColIndex, int ColLength, string strCol)
        {
            string col = "";
            // ColLength is an exclusive end index, not a count: StartColIndex 1 with ColLength 4
            // takes columns 1, 2 and 3. As in the DataTable overload, the escaped values are
            // written back into the rows.
            int count = ColLength;
            for (int i = 0; i < dra.Length; i++)
            {
                col = "";
                for (int j = StartColIndex; j < count; j++)
                {
                    if (j != count - 1)
                    {
                        //去除非法字符
                        dra[i][j] = Go(dra[i][j].ToString().Trim());
                        col += "'" + dra[i][j].ToString().Trim() + "',";
                    }
                    else
                    {
                        //去除非法字符
                        dra[i][j] = Go(dra[i][j].ToString().Trim()).ToString();
                        col += "'" + dra[i][j].ToString().Trim() + "'";
                    }
                }
                // strCol becomes the column list, so it must name exactly ColLength -
                // StartColIndex columns in matching order. For example, "a,b,c" gives insert into
                // T(a,b,c) values('x','y','z').
                string text = "insert into " + DBTable.Trim() + "(" + strCol + ") values(" + col + ")";
                Access.ExecNonQuery(ConnectionString, text);
            }
        }

        /// <summary>
        /// Built once, when the class is first used, from the startup folder; it points at the
        /// database file in its Data subfolder.
        /// </summary>
        static public string strConnn = "Data Source='" + System.Windows.Forms.Application.StartupPath + @"\Data\SysaLio.mdb';Provider='Microsoft.Jet.OLEDB.4.0';User ID=Admin";


        /// <summary>
        /// 将列相同的datatable组合成一个dataset
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        static public DataSet CompoundingDataSet(params DataTable[] dt)
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < dt.Length; i++)
                ds.Tables.Add(dt[i].Copy());
            return ds;
        }




    }
}
