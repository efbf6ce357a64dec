/*
 * Runs text SQL against a Jet database file under the application's startup folder through one
 * OleDbConnection held by each instance. Every public method first calls Open(), which creates the
 * connection on first use and reopens it when it has been closed, so the methods can be called in
 * any order on one instance. Some methods close the connection before returning and others leave
 * it open. ExecQuery hands closing to the reader it returns, and Close() releases whatever is
 * still open.
 */
using System.Data.OleDb;
using System.Data;

namespace Sun.WebExam
{
    public class LocalDb
    {
        /// <summary>
        /// Created by Open() on the first call and reused by every later call on this instance;
        /// null until then.
        /// </summary>
        private OleDbConnection conn;
        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string SqlstrConn = "server=.;database=SysaLio;uid=sa;pwd=;";
        /// <summary>
        /// Static, so every instance shares it; Open() assigns it the same path-based value again
        /// just before creating the connection.
        /// </summary>
        public static string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Windows.Forms.Application.StartupPath + @"\Data\SysaLio.mdb;" +
                                    @"Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";

        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalDb()
        {
        }

        /// <summary>
        /// 	 连接数据库
        /// </summary>
        private void Open()
        {
            // On first use the connection string is rebuilt, and the new connection is opened and
            // kept for reuse.
            if (conn == null)
            {
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + System.Windows.Forms.Application.StartupPath + @"\Data\SysaLio.mdb;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
                conn = new OleDbConnection(strConn);
                conn.Open();
            }
            else if (conn.State == ConnectionState.Closed)
            {
                // Reopens a connection that an earlier method closed, or that a reader created
                // with CloseConnection closed. A connection that is already open is used as it is.
                conn.Open();
            }
        }
        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void Close()
        {
            // Calling this before any query does nothing, since conn is still null.
            if (conn != null)
                conn.Close();
        }
        /// <summary>
        /// 执行没有返回值的SQL语句
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        public void ExecCommand(string commtext)
        {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, this.conn);
            comm.CommandType = CommandType.Text;
            comm.ExecuteNonQuery();
            comm.Dispose();
            // Closed here, so the next call reopens it through Open().
            conn.Close();
        }
        /// <summary>
        /// 批量执行没有返回值的SQL语句
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        public void ExecCommand(string[] commtext)
        {
            Open();
            // All statements share one open connection and run in array order. No transaction is
            // used, so an exception midway leaves the earlier statements applied. The connection
            // stays open afterward, so finish with Close().
            for (int i = 0; i < commtext.Length; i++)
            {
                OleDbCommand comm = new OleDbCommand(commtext[i], this.conn);
                comm.CommandType = CommandType.Text;
                comm.ExecuteNonQuery();
                comm.Dispose();
            }
        }
        /// <summary>
        /// 执行带参数的SQL语句
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        /// <param name="prams">参数对象</param>
        public void ExecCommand(string commtext, OleDbParameter[] prams)
        {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, this.conn);
            comm.CommandType = CommandType.Text;
            // A null array runs the statement with no parameters. The connection is left open
            // after this method.
            if (prams != null)
            {
                foreach (OleDbParameter param in prams)
                    comm.Parameters.Add(param);
            }
            comm.ExecuteNonQuery();
            comm.Dispose();
        }
        /// <summary>
        /// 执行数据库查询语句
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        /// <param name="dr">查询返回的结果集</param>
        public void ExecQuery(string commtext, out OleDbDataReader dr)
        {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, this.conn);
            comm.CommandType = CommandType.Text;
            // CloseConnection ties the connection to the reader: closing dr closes conn, and the
            // next call reopens it through Open().
            dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
            comm.Dispose();
        }

        /// <summary>
        /// 直接返回一个DataSet
        /// </summary>
        /// <param name="CmdText">SQL语句</param>
        /// <param name="TableName">DataSet Table 名称</param>
        /// <param name="DS">返回的DataSet</param>
        public void Exec4DS(string CmdText, string TableName, out DataSet DS)
        {
            Open();
            DS = new DataSet();
            OleDbDataAdapter d = new OleDbDataAdapter(CmdText, this.conn);
            // Fill leaves a connection open if it was already open, so it is closed explicitly
            // afterward.
            d.Fill(DS, TableName);
            conn.Close();
        }

        /// <summary>
        /// 直接带参数返回一个DataSet
        /// </summary>
        /// <param name="cmdtext">SQL语句</param>
        /// <param name="tablename">DataSet Table 名称</param>
        /// <param name="prams">参数</param>
        /// <param name="ds">返回的DataSet</param>
        public void Exec4DS(string cmdtext, string tablename, OleDbParameter[] prams, out DataSet ds)
        {
            Open();
            ds = new DataSet();
            OleDbCommand comm = new OleDbCommand(cmdtext, this.conn);
            comm.CommandType = CommandType.Text;
            if (prams != null)
            {
                foreach (OleDbParameter param in prams)
                    comm.Parameters.Add(param);
            }
            // The adapter reuses the parameterized command. The connection stays open after Fill.
            OleDbDataAdapter d = new OleDbDataAdapter(comm);
            d.Fill(ds, tablename);
        }

        /// <summary>
        /// 直接返回一个DataSet(有多个表)
        /// </summary>
        /// <param name="sqlCmds">SQL语句</param>
        /// <param name="TableNames">DataSet Table 名称</param>
        /// <param name="DS">返回的DataSet</param>
        public void ExecXDS(string[] sqlCmds, string[] TableNames, out DataSet DS)
        {
            Open();
            DS = new DataSet();
            // Each statement fills one table, named from TableNames at the same index, so
            // TableNames needs at least as many entries as sqlCmds. The connection stays open
            // afterward.
            for (int i = 0; i < sqlCmds.Length; i++)
            {
                OleDbDataAdapter d = new OleDbDataAdapter(sqlCmds[i], this.conn);
                d.Fill(DS, TableNames[i]);
            }
        }
    }
}
