/*
 * Two classes give the program a thin SQL layer over two password-protected database files in the
 * Data folder under the executable's start-up path. LocalDb works against SysaLio.mdb and LocalDb2
 * against Temp.mdb, and both have the same members. Each query method first calls the private
 * Open, which creates the instance's single connection on first use or reopens it when it is
 * closed. The method then runs text SQL through a new command or data adapter. Some methods close
 * the connection before returning; others leave it open for the next call, for an explicit Close,
 * or, in ExecQuery, for the caller's reader to close.
 */
namespace Sun.WebExam.Classes {

    using System;
    using System.Data.OleDb;
    using System.Collections;
    using System.Windows.Forms;
    using System.Data;

    /// <summary>
    /// Each instance owns one OleDbConnection to SysaLio.mdb in the Data folder beside the
    /// executable. The connection is created on first use and reused by later calls on the same
    /// instance.
    /// </summary>
    public class LocalDb {
        /// <summary>
        /// Shared by all instances and built when the type is initialised; Open rebuilds this same
        /// string before creating an instance's first connection, so a value assigned from outside
        /// is replaced the next time any instance opens for the first time.
        /// </summary>
        public static string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Data\\SysaLio.mdb;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
        private OleDbConnection conn;

        public LocalDb() {
        }

        private void Open() //打开数据库
        {
            // A null connection means first use, so the string is rebuilt and a new connection
            // opened; a closed one, as left by the methods that close after their work, is
            // reopened; an already open one is reused untouched, which is how methods that skip
            // closing hand the live connection to the next call.
            if (conn == null) {
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Data\\SysaLio.mdb;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
                conn = new OleDbConnection(strConn);
                conn.Open();
            } else if (conn.State == ConnectionState.Closed)
                conn.Open();
        }

        public void Close() //关闭数据库
        {
            if (conn != null)
                conn.Close();
        }

        /// <summary>
        /// 执行无返回值的SQL命令
        /// </summary>
        /// <param name="commtext">SQL命令</param>
        public int ExecCommand(string commtext) {
            // Returns the provider's affected-row count and closes the connection afterwards, so
            // the next call reopens it.
            Open();
            int Result;
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            Result = comm.ExecuteNonQuery();
            comm.Dispose();
            conn.Close();
            return Result;
        }

        /// <summary>
        /// 执行一组无返回值的SQL命令
        /// </summary>
        /// <param name="commtexts">一组SQL命令</param>
        public int ExecCommand(string[] commtexts) {
            Open();
            OleDbTransaction trans = null;
            int Result = 0;
            try {
                // All statements run inside one transaction, so either every statement is
                // committed or the first exception rolls back the whole batch and 0 is returned;
                // for example, three statements where the second fails leave the database
                // unchanged and yield 0.
                trans = conn.BeginTransaction();
                for (int i = 0; i < commtexts.Length; i++) {
                    OleDbCommand comm = new OleDbCommand(commtexts[i], conn);
                    comm.CommandType = CommandType.Text;
                    comm.Transaction = trans;
                    comm.ExecuteNonQuery();
                    comm.Dispose();
                }
                trans.Commit();
                // The result counts statements, not affected rows; an empty array commits nothing
                // and also yields 0, the same value as a failure. The connection is left open.
                Result = commtexts.Length;
            } catch (Exception) {
                trans.Rollback();
                return 0;
            }
            return Result;
        }

        /// <summary>
        /// 执行带参数的SQL命令
        /// </summary>
        /// <param name="commtext">一条SQL命令</param>
        /// <param name="prams">命令所带参数数组</param>
        public void ExecCommand(string commtext, OleDbParameter[] prams) {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            // A null array runs the SQL without parameters; OLE DB text commands bind parameters
            // by position, so the array order must match the order of the ? placeholders.
            if (prams != null) {
                foreach (OleDbParameter p in prams)
                    comm.Parameters.Add(p);
            }
            // The affected-row count is not returned, and the connection stays open.
            comm.ExecuteNonQuery();
            comm.Dispose();
        }

        /// <summary>
        /// 执行返回值为int型的SQL命令
        /// </summary>
        /// <param name="CommText">SQL命令</param>
        public int ExecScalar(string CommText) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            // A null or database-null result maps to 0. Any other value is unboxed as int, so the
            // query must yield an Int32 column.
            object result = Comm.ExecuteScalar();
            return (result != null && result != DBNull.Value) ? (int)result : 0;
        }

        /// <summary>
        /// 执行返回值为int型的带参数的SQL命令
        /// </summary>
        /// <param name="CommText">SQL命令</param>
        public int ExecScalar(string CommText, OleDbParameter[] prams) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            // Unlike the other parameter overloads, prams must not be null here because its Length
            // is read; an empty array adds nothing.
            if (prams.Length > 0) {
                foreach (OleDbParameter p in prams)
                    Comm.Parameters.Add(p);
            }

            object result = Comm.ExecuteScalar();
            return (result != null && result != DBNull.Value) ? (int)result : 0;
        }

        public object ExecuteScalar(string CommText) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            // Returns the provider's raw value without a cast: null when the query yields no rows
            // and DBNull.Value when the first column of the first row is null, so results of any
            // type can be read.
            return Comm.ExecuteScalar();
        }

        /// <summary>
        ///执行有返回值的SQL命令 
        /// </summary>
        /// <param name="commtext">SQL命令</param>
        /// <param name="dr">返回的数据集</param>
        public void ExecQuery(string commtext, out OleDbDataReader dr) {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            // CloseConnection ties this instance's connection to the returned reader: closing the
            // reader closes the connection, so the caller must close it.
            dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
            comm.Dispose();
        }

        /// <summary>
        /// 执行无参数只返回一个表的SQL命令
        /// </summary>
        public void Exec4DS(string CmdText, string TableName, out DataSet DS) {
            Open();
            DS = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(CmdText, conn);
            // The rows land in DS.Tables[TableName] of a DataSet created on each call, and the
            // connection is closed afterwards.
            da.Fill(DS, TableName);
            conn.Close();
        }

        /// <summary>
        /// 执行带参数只返回一个表的SQL命令
        /// </summary>
        public void Exec4DS(string cmdtext, string tablename, OleDbParameter[] prams, out DataSet ds) {
            Open();
            ds = new DataSet();
            OleDbCommand comm = new OleDbCommand(cmdtext, conn);
            comm.CommandType = CommandType.Text;
            if (prams != null) {
                foreach (OleDbParameter p in prams)
                    comm.Parameters.Add(p);
            }
            // The adapter uses the prepared command as its select command; unlike the
            // parameterless overload, the connection stays open after the fill.
            OleDbDataAdapter da = new OleDbDataAdapter(comm);
            da.Fill(ds, tablename);
        }

        public void ExecXDS(string[] sqlCmds, string[] TableNames, out DataSet DS) {
            Open();
            DS = new DataSet();

            // Table i is named TableNames[i], so TableNames needs at least as many entries as
            // sqlCmds; if a name repeats, the rows of both queries fill the same table. The
            // connection stays open.
            for (int i = 0; i < sqlCmds.Length; i++) {
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                da.Fill(DS, TableNames[i]);
            }
        }

        public void ExecDS(string strSql, out DataSet ds, string strTable) {
            ds = new DataSet();
            // Any exception from opening or filling is caught and the connection is closed,
            // leaving ds empty or partly filled; ds alone does not tell a failure apart from an
            // empty result.
            try {
                Open();
                OleDbDataAdapter da = new OleDbDataAdapter(strSql, conn);
                da.Fill(ds, strTable);
                Close();
            } catch {
                Close();
            }
        }

        public void ExecInsert(string strSq, OleDbParameter[] Paras) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            if (Paras != null) {
                foreach (OleDbParameter p in Paras)
                    comm.Parameters.Add(p);
            }
            // The connection is closed afterwards, as in ExecDelete and EInsert.
            int rows = comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }

        public void ExecDelete(string strSq) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }

        public void EInsert(string strSq) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            int rows = comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }
        public void ExecDSTK(string[] sqlCmds, string[] strTable, out DataSet ds, ArrayList al) {
            Open();
            ds = new DataSet();
            for (int i = 0; i < sqlCmds.Length; i++) {
                // A null or empty command is skipped while i still advances, so table names stay
                // aligned by position with al; for example, commands {q0, "", q2} with al {A, B,
                // C} fill tables A and C only.
                if ((sqlCmds[i] == null) || (sqlCmds[i] == ""))
                    continue;
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                // The table name is the trimmed string form of al[i], which must exist at every
                // index whose command is non-empty; the connection is left open.
                da.Fill(ds, al[i].ToString().Trim());
            }
        }
        public void ExecKSXX(string[] sqlCmds, ArrayList al, out DataSet ds) {
            Open();
            ds = new DataSet();
            // Pairs commands with al as ExecDSTK does, but without skipping, so al needs at least
            // sqlCmds.Length entries; the connection is left open.
            for (int i = 0; i < sqlCmds.Length; i++) {
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                da.Fill(ds, al[i].ToString().Trim());
            }
        }
    }

    /// <summary>
    /// Same members and behaviour as LocalDb, but against Temp.mdb, with its own static connection
    /// string and its own connection per instance.
    /// </summary>
    public class LocalDb2 {
        /// <summary>
        /// Static and shared by all LocalDb2 instances; Open rebuilds it to this same value before
        /// creating the first connection.
        /// </summary>
        public static string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Data\\Temp.mdb;Jet OLEDB:Database Password=YOUR_TEMP_DB_PASSWORD;";
        private OleDbConnection conn;

        public LocalDb2() {
        }

        private void Open() //打开数据库
        {
            // Creates this instance's Temp.mdb connection on first use or reopens a closed one; an
            // open connection is reused as is.
            if (conn == null) {
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Data\\Temp.mdb;Jet OLEDB:Database Password=YOUR_TEMP_DB_PASSWORD;";
                conn = new OleDbConnection(strConn);
                conn.Open();
            } else if (conn.State == ConnectionState.Closed)
                conn.Open();
        }

        public void Close() //关闭数据库
        {
            if (conn != null)
                conn.Close();
        }

        /// <summary>
        /// 执行无返回值的SQL命令
        /// </summary>
        /// <param name="commtext">SQL命令</param>
        public int ExecCommand(string commtext) {
            Open();
            int Result;
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            Result = comm.ExecuteNonQuery();
            comm.Dispose();
            conn.Close();
            return Result;
        }

        /// <summary>
        /// 执行一组无返回值的SQL命令
        /// </summary>
        /// <param name="commtexts">一组SQL命令</param>
        public int ExecCommand(string[] commtexts) {
            Open();
            OleDbTransaction trans = null;
            int Result = 0;
            try {
                // One transaction covers all statements: any exception rolls the batch back and
                // returns 0; success returns the statement count, which is also 0 for an empty
                // array.
                trans = conn.BeginTransaction();
                for (int i = 0; i < commtexts.Length; i++) {
                    OleDbCommand comm = new OleDbCommand(commtexts[i], conn);
                    comm.CommandType = CommandType.Text;
                    comm.Transaction = trans;
                    comm.ExecuteNonQuery();
                    comm.Dispose();
                }
                trans.Commit();
                Result = commtexts.Length;
            } catch (Exception) {
                trans.Rollback();
                return 0;
            }
            return Result;
        }

        /// <summary>
        /// 执行带参数的SQL命令
        /// </summary>
        /// <param name="commtext">一条SQL命令</param>
        /// <param name="prams">命令所带参数数组</param>
        public void ExecCommand(string commtext, OleDbParameter[] prams) {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            // Parameters bind by position to the ? placeholders, and null means none; the
            // connection is left open.
            if (prams != null) {
                foreach (OleDbParameter p in prams)
                    comm.Parameters.Add(p);
            }
            comm.ExecuteNonQuery();
            comm.Dispose();
        }

        /// <summary>
        /// 执行返回值为int型的SQL命令
        /// </summary>
        /// <param name="CommText">SQL命令</param>
        public int ExecScalar(string CommText) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            object result = Comm.ExecuteScalar();
            // Null or DBNull maps to 0; any other result is unboxed as int, so the query must
            // yield an Int32 value.
            return (result != null && result != DBNull.Value) ? (int)result : 0;
        }

        /// <summary>
        /// 执行返回值为int型的带参数的SQL命令
        /// </summary>
        /// <param name="CommText">SQL命令</param>
        public int ExecScalar(string CommText, OleDbParameter[] prams) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            // prams must be non-null here because its Length is read.
            if (prams.Length > 0) {
                foreach (OleDbParameter p in prams)
                    Comm.Parameters.Add(p);
            }

            object result = Comm.ExecuteScalar();
            return (result != null && result != DBNull.Value) ? (int)result : 0;
        }

        public object ExecuteScalar(string CommText) {
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            return Comm.ExecuteScalar();
        }

        /// <summary>
        ///执行有返回值的SQL命令 
        /// </summary>
        /// <param name="commtext">SQL命令</param>
        /// <param name="dr">返回的数据集</param>
        public void ExecQuery(string commtext, out OleDbDataReader dr) {
            Open();
            OleDbCommand comm = new OleDbCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            // Closing the returned reader closes this instance's connection, because of
            // CloseConnection.
            dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
            comm.Dispose();
        }

        /// <summary>
        /// 执行无参数只返回一个表的SQL命令
        /// </summary>
        public void Exec4DS(string CmdText, string TableName, out DataSet DS) {
            Open();
            DS = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(CmdText, conn);
            da.Fill(DS, TableName);
            conn.Close();
        }

        /// <summary>
        /// 执行带参数只返回一个表的SQL命令
        /// </summary>
        public void Exec4DS(string cmdtext, string tablename, OleDbParameter[] prams, out DataSet ds) {
            Open();
            ds = new DataSet();
            OleDbCommand comm = new OleDbCommand(cmdtext, conn);
            comm.CommandType = CommandType.Text;
            if (prams != null) {
                foreach (OleDbParameter p in prams)
                    comm.Parameters.Add(p);
            }
            OleDbDataAdapter da = new OleDbDataAdapter(comm);
            da.Fill(ds, tablename);
        }

        public void ExecXDS(string[] sqlCmds, string[] TableNames, out DataSet DS) {
            Open();
            DS = new DataSet();

            for (int i = 0; i < sqlCmds.Length; i++) {
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                // Table i gets TableNames[i], so TableNames must be at least as long as sqlCmds.
                da.Fill(DS, TableNames[i]);
            }
        }

        public void ExecDS(string strSql, out DataSet ds, string strTable) {
            ds = new DataSet();
            // Failures are caught after the connection is closed, so ds may come back empty or
            // partly filled.
            try {
                Open();
                OleDbDataAdapter da = new OleDbDataAdapter(strSql, conn);
                da.Fill(ds, strTable);
                Close();
            } catch {
                Close();
            }
        }

        public void ExecInsert(string strSq, OleDbParameter[] Paras) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            if (Paras != null) {
                foreach (OleDbParameter p in Paras)
                    comm.Parameters.Add(p);
            }
            int rows = comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }

        public void ExecDelete(string strSq) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }

        public void EInsert(string strSq) {
            Open();
            OleDbCommand comm = new OleDbCommand(strSq, conn);
            comm.CommandType = CommandType.Text;
            int rows = comm.ExecuteNonQuery();
            comm.Dispose();
            Close();
        }
        public void ExecDSTK(string[] sqlCmds, string[] strTable, out DataSet ds, ArrayList al) {
            Open();
            ds = new DataSet();
            for (int i = 0; i < sqlCmds.Length; i++) {
                // Skipped commands still use up their index, which keeps al aligned with sqlCmds.
                if ((sqlCmds[i] == null) || (sqlCmds[i] == ""))
                    continue;
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                da.Fill(ds, al[i].ToString().Trim());
            }
        }
        public void ExecKSXX(string[] sqlCmds, ArrayList al, out DataSet ds) {
            Open();
            ds = new DataSet();
            for (int i = 0; i < sqlCmds.Length; i++) {
                // Every command runs, and the trimmed text of al[i] names table i.
                OleDbDataAdapter da = new OleDbDataAdapter(sqlCmds[i], conn);
                da.Fill(ds, al[i].ToString().Trim());
            }
        }
    }
}
