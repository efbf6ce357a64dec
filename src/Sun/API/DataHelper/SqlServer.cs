/*
 * Runs SQL Server commands in two styles. Instance methods share one lazily opened connection in
 * con: Open creates it from a fixed connection string on first use and reopens it whenever it is
 * closed, so calls may follow Close, while Dispose drops it so the next call builds a new one.
 * Stored-procedure calls go through CreateCommand, which appends a ReturnValue parameter that
 * RunProc reads back. Static methods take a connection or connection string plus command text or a
 * SqlCommand, sort those arguments with Examine, and open and close the connection around each
 * call; the table helpers build INSERT and DELETE statements on top of ExecNonQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace Sun.API.DataHelper
{
    /// <summary>
    /// SQLHelper 的摘要说明。
    /// </summary>
    public class SqlServer : IDisposable
    {
        /// <summary>
        /// Shared by every instance method; null until the first Open and again after Dispose.
        /// Readers opened with CommandBehavior.CloseConnection close it, and Open reopens it on the
        /// next call.
        /// </summary>
        private SqlConnection con;

        /// <summary>
        /// 执行一个不带参数的存储过程
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        public int RunProc(string procName)
        {
            // CreateCommand opens the shared connection and adds the ReturnValue parameter, so the
            // procedure's integer return code can be read below.
            SqlCommand cmd = CreateCommand(procName, null);
            cmd.ExecuteNonQuery();
            // The connection is closed before the return value is read; return and output
            // parameters are already filled once ExecuteNonQuery has finished.
            Close();
            // The cast expects an int; a procedure that ends without a RETURN statement gives 0.
            return (int)cmd.Parameters["ReturnValue"].Value;
        }

        /// <summary>
        /// 执行一个带参数的存储过程
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <param name="prams">参数列表</param>
        public int RunProc(string procName, SqlParameter[] prams)
        {
            // The caller's parameters are added in array order before ReturnValue; output
            // parameters in prams are the caller's own objects and can be read from them after
            // this returns.
            SqlCommand cmd = CreateCommand(procName, prams);
            cmd.ExecuteNonQuery();
            Close();
            return (int)cmd.Parameters["ReturnValue"].Value;
        }

        /// <summary>
        /// 执行一个不带参数的存储过程
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <param name="dataReader">
        /// 返回一个 SqlDataReader 
        /// <para>注意：使用完毕一定记得关闭 SqlDataReader</para>
        /// </param>
        public void RunProc(string procName, out SqlDataReader dataReader)
        {
            SqlCommand cmd = CreateCommand(procName, null);
            // Closing the reader closes the shared connection, and the next instance call reopens
            // it in Open; the ReturnValue parameter is only filled after the reader is closed.
            dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 执行带参数的存储过程
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="prams">参数列表</param>
        /// <param name="dataReader">返回一个 SqlDataReader </param>
        public void RunProc(string procName, SqlParameter[] prams, out SqlDataReader dataReader)
        {
            SqlCommand cmd = CreateCommand(procName, prams);
            // Same as the overload above with prams added first; output parameters in prams are
            // filled only after the caller closes the reader.
            dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 创建 SqlCommand 对象实例
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="prams">存储过程参数</param>
        /// <returns>SqlCommand 对象实例</returns>
        private SqlCommand CreateCommand(string procName, SqlParameter[] prams)
        {
            // Opens or reopens the shared connection, so the command is bound to an open con.
            Open();
            SqlCommand cmd = new SqlCommand(procName, con);
            // StoredProcedure makes procName a procedure name rather than SQL text.
            cmd.CommandType = CommandType.StoredProcedure;
            if (prams != null)
            {
                foreach (SqlParameter parameter in prams)
                    cmd.Parameters.Add(parameter);
            }

            // Added last under the name ReturnValue, which RunProc looks up by name; its direction
            // makes it receive the procedure's RETURN code.
            cmd.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4,ParameterDirection.ReturnValue, false, 0, 0, string.Empty, DataRowVersion.Default, null));
            return cmd;
        }
		/// <summary>
		/// 执行非查询Sql语句
		/// </summary>
		/// <param name="commtext">sql语语</param>
		public void ExecCommand(string commtext)
		{
			// Unlike RunProc, the shared connection is left open after the statement; call Close
			// or Dispose when finished.
			Open();
			SqlCommand cmd=new SqlCommand(commtext,con);
			cmd.CommandType=CommandType.Text;
			cmd.ExecuteNonQuery();
            cmd.Dispose();
		}
		public void ExecCommand(string commtext,SqlParameter [] prams)
		{
			Open();
			SqlCommand cmd=new SqlCommand(commtext,con);
			cmd.CommandType=CommandType.Text;
			// A null prams array runs the text with no parameters.
			if(prams!=null)
			{
				foreach(SqlParameter parameter in prams)
					cmd.Parameters.Add(parameter);
			}
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}
        /// <summary>
        /// 执行SQL语句,返回以首行首列值
        /// </summary>
        /// <param name="CommText">SQL语句</param>
        /// <returns>以首行首列值</returns>
        public int ExecScalar(string CommText)
        {
            Open();
            SqlCommand cmd = new SqlCommand(CommText, con);
            cmd.CommandType = CommandType.Text;
            // ExecuteScalar gives null when the query returns no rows, which yields 0; otherwise
            // the command is executed a second time and that result is cast to int, so it must be
            // a boxed int.
            return cmd.ExecuteScalar() == null ? 0 : (int)cmd.ExecuteScalar();
        }
        public int ExecScalar(string CommText, SqlParameter[] prams)
        {
            Open();
            SqlCommand cmd = new SqlCommand(CommText, con);
            cmd.CommandType = CommandType.Text;
            if (prams != null)
            {
                foreach (SqlParameter parameter in prams)
                    cmd.Parameters.Add(parameter);
            }

            // Same rule as above: no rows gives 0, otherwise the command runs again and its result
            // must be an int.
            return cmd.ExecuteScalar() == null ? 0 : (int)cmd.ExecuteScalar();
        }
		public string SelectMax(string CommText)
		{
			Open();
			SqlCommand cmd=new SqlCommand(CommText,con);
			cmd.CommandType=CommandType.Text;
			// The first column of the first row comes back as text; a NULL, such as MAX over an
			// empty table, arrives as DBNull and becomes an empty string.
			return cmd.ExecuteScalar().ToString();
		}

        /// <summary>
        /// 执行SQL语句,返回数据流
        /// 操作完成后,记得关闭数据流SqlDataReader.
        /// </summary>
        /// <param name="CommText">SQL语句</param>
        /// <param name="dr">数据流SqlDataReader</param>
        public void ExecQuery(string commtext, out SqlDataReader dr)
        {
            Open();
            SqlCommand cmd = new SqlCommand(commtext, con);
            cmd.CommandType = CommandType.Text;
            // CloseConnection ties the shared connection to the reader: closing dr closes con, and
            // Open reopens it on the next call.
            dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            cmd.Dispose();
        }
		private void  Open()
        {
			// First use builds the connection from the fixed connection string and opens it.
			if(con == null)
			{
                String connectionString = "workstation id=xxx;packet size=4096;user id=<db-user>;pwd=<db-password>;data source=dbhost.example;persist security info=False;initial catalog=SUNCDAS";
				con = new SqlConnection(connectionString);
				con.Open();
			}
            // A connection closed by Close or by a reader opened with CloseConnection is reopened
            // here; only the Closed state is checked.
            if (con.State == ConnectionState.Closed)
                con.Open();
        }

        /// <summary>
        /// 关闭连接，如果是调用带参的存储过程则无法关闭连接
        /// </summary>
        public void Close()
        {
            // Closes but keeps con, so a later call reopens the same object through Open.
            if (con != null)
                con.Close();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (con != null)
            {
				// Setting con to null makes the next Open build a fresh connection.
				con.Dispose();
                con = null;
            }
        }

        /// <summary>
        /// 创建输入参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数数据类型</param>
        /// <param name="Size">数据长度</param>
        /// <param name="Value">值</param>
        /// <returns>输入参数的强类型对象实例</returns>
        public SqlParameter MakeInParam(string ParamName, SqlDbType DbType, Int32 Size, Object Value)
        {
            // A Size of 0 or less makes MakeParam use the constructor without a length.
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Input, Value);
        }

        /// <summary>
        /// 创建输出参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数数据类型</param>
        /// <param name="Size">数据长度</param>
        /// <returns>输出参数的强类型对象实例</returns>
        public SqlParameter MakeOutParam(string ParamName, SqlDbType DbType, Int32 Size)
        {
            // The null value is left unassigned by MakeParam for Output parameters.
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Output, null);
        }

        /// <summary>
        /// 创建返回值参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数数据类型</param>
        /// <param name="Size">数据长度</param>
        /// <returns>返回值参数的强类型对象实例</returns>
        public SqlParameter MakeReturnParam(string ParamName, SqlDbType DbType, Int32 Size)
        {
            return MakeParam(ParamName, DbType, Size, ParameterDirection.ReturnValue, null);
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数数据类型</param>
        /// <param name="Size">数据长度</param>
        /// <param name="Value">值</param>
        /// <param name="Direction">参数方向</param>
        /// <returns>强类型参数</returns>
        public SqlParameter MakeParam(string ParamName, SqlDbType DbType, Int32 Size, ParameterDirection Direction, object Value)
        {
            SqlParameter param;
            // A positive Size picks the constructor with a length, as for a varchar(50) parameter;
            // 0 or a negative size uses the one that takes only name and type.
            if (Size > 0)
                param = new SqlParameter(ParamName, DbType, Size);
            else
                param = new SqlParameter(ParamName, DbType);
            param.Direction = Direction;
            // Value is set in every case except an Output parameter with a null value; Input and
            // ReturnValue parameters get Value even when it is null.
            if (!(Direction == ParameterDirection.Output && Value == null))
                param.Value = Value;
            return param;
        }

        /// <summary>
        /// 返回数据集（多张表）
        /// </summary>
        /// <param name="CmdText">sql命令或存储过程名</param>
        /// <param name="TableName">表名</param>
        /// <param name="DS">已填充的DataSet</param>
        public void Exec4DS(string CmdText, string TableName, out DataSet DS)
        {
            // The shared connection is already open, and SqlDataAdapter leaves a connection open
            // if it was open before Fill, so con stays open afterwards.
            Open();
            DS = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(CmdText, con);
            // If CmdText returns several result sets, they land in tables named TableName,
            // TableName1, TableName2 and so on.
            da.Fill(DS, TableName);
        }
        public void Exec4DS(string cmdtext, string tablename, SqlParameter[] prams, out DataSet ds)
        {
            Open();
            ds = new DataSet();
            SqlCommand cmd = new SqlCommand(cmdtext, con);
            cmd.CommandType = CommandType.Text;
            if (prams != null)
            {
                foreach (SqlParameter parameter in prams)
                    cmd.Parameters.Add(parameter);
            }
            // The adapter uses cmd as its select command, so the parameters travel with the query.
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds, tablename);
        }

        /// <summary>
        /// 返回数据集（多个sql语句或多个存储过程）
        /// </summary>
        /// <param name="sqlCmds">sql命令数组</param>
        /// <param name="TableNames">对应sql命令的名称</param>
        /// <param name="DS">已填充的DataSet</param>
        public void ExecXDS(string[] sqlCmds, string[] TableNames, out DataSet DS)
        {
            Open();
            DS = new DataSet();
            // sqlCmds[i] fills the table named TableNames[i], so TableNames needs at least as many
            // entries as sqlCmds; a repeated name adds rows to the table already filled under that
            // name.
            for (int i = 0; i < sqlCmds.Length; i++)
            {
                SqlDataAdapter da = new SqlDataAdapter(sqlCmds[i], con);
                da.Fill(DS, TableNames[i]);
            }
        }

        
        /// <summary>
        /// 对类型进行检测
        /// </summary>
        /// <param name="Resource">需要检测的类型</param>
        /// <returns></returns>
        private static string Examine(object Resource)
        {
            // Returns the code the static methods branch on; null, or an object whose ToString is
            // empty such as an empty command string, gives NoObject.
            if (Resource == null || Resource.ToString() == "")
                return "NoObject";
            // GetType().Name of a System.String is String.
            if (Resource.GetType().Name == "string" | Resource.GetType().Name == "String")
                return "String";
            if (Resource.GetType().Name == "SqlCommand")
                return "SqlCommand";
            if (Resource.GetType().Name == "SqlConnection")
            {
                // Side effect: an open SqlConnection is closed here, so the static methods' later
                // Open starts from a closed connection instead of failing on one that is already
                // open.
                if (((SqlConnection)Resource).State == ConnectionState.Open)
                    ((SqlConnection)Resource).Close();
                return "SqlConnection";
            }
            // A params array, even an empty one, reports SqlParameter[] here, since an array's
            // ToString is its type name and never empty.
            if (Resource.GetType().Name == "SqlParameter[]")
                return "SqlParameter[]";
            return "NUll";
        }

        private static void AddSqlParameter(SqlCommand cmd, SqlParameter[] sp)
        {

            // Adds each parameter to cmd in array order; an empty array adds nothing.
            foreach (SqlParameter parameter in sp)
            {
                
                
                    cmd.Parameters.Add(parameter);
                
            }
        }

        /// <summary>
        /// 执行查询，返回结果的第一行第一列
        /// </summary>
        /// <param name="Connection">数据库连接[SqlConnection|String]</param>
        /// <param name="Comm">SQL语句[String|SqlCommand]</param>
        /// <param name="pr">参数</param>
        /// <returns>结果集第一行第一列</returns>
        public static object ExecScalar(object Connection, object Comm, params SqlParameter[] pr)
        {
            object objscalar;
            SqlConnection sqlcon = null;

            // A SqlConnection is used as given and a string becomes a new connection; any other
            // value leaves sqlcon null. If Connection is an open SqlConnection, this first Examine
            // call closes it.
            if (Examine(Connection) == "SqlConnection")
                sqlcon = Connection as SqlConnection;
            else if (Examine(Connection) == "String")
                sqlcon = new SqlConnection(Connection as string);

            // A string Comm runs as command text on a new SqlCommand.
            if (Examine(Comm) == "String")
            {
                sqlcon.Open();
                SqlCommand sqlcom = new SqlCommand(Comm as string, sqlcon);
                sqlcom.CommandType = CommandType.Text;
                // Calling with no parameters gives an empty params array, which still matches here
                // and adds nothing; an explicit null array is skipped.
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(sqlcom, pr);
                objscalar = sqlcom.ExecuteScalar();
                // After a successful call the connection is closed whether it was passed in or
                // built from a string.
                sqlcon.Close();
                return objscalar;
            }
            else if (Examine(Comm) == "SqlCommand")
            {
                // The caller's SqlCommand is rebound to sqlcon, replacing any connection it
                // carried, and pr is appended to the parameters it already has.
                sqlcon.Open();
                ((SqlCommand)Comm).Connection = sqlcon;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(((SqlCommand)Comm), pr);
                objscalar = ((SqlCommand)Comm).ExecuteScalar();
                sqlcon.Close();
                return objscalar;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 执行查询，返回影响行数
        /// </summary>
        /// <param name="Connection">数据库连接[SqlConnection|String]</param>
        /// <param name="Comm">执行命令[String|SqlCommand]</param>
        /// <param name="pr">参数</param>
        /// <returns>响应行数</returns>
        public static int ExecNonQuery(object Connection, object Comm, params SqlParameter[] pr)
        {
            int intcount;
            SqlConnection sqlcon = null;

            // Connection handling matches ExecScalar: a SqlConnection as is, a string as a new
            // connection, and an open connection closed by Examine first.
            if (Examine(Connection) == "SqlConnection")
                sqlcon = Connection as SqlConnection;
            else if (Examine(Connection) == "String")
                sqlcon = new SqlConnection(Connection as string);

            if (Examine(Comm) == "String")
            {
                sqlcon.Open();
                SqlCommand sqlcom = new SqlCommand(Comm as string, sqlcon);
                sqlcom.CommandType = CommandType.Text;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(sqlcom, pr);
                // The count is the rows affected by INSERT, UPDATE and DELETE, and -1 for other
                // statements.
                intcount = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return intcount;
            }
            else if (Examine(Comm) == "SqlCommand")
            {
                sqlcon.Open();
                ((SqlCommand)Comm).Connection = sqlcon;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(((SqlCommand)Comm), pr);
                intcount = ((SqlCommand)Comm).ExecuteNonQuery();
                sqlcon.Close();
                return intcount;
            }
            else if (Examine(Comm) == "NoObject")
                return 0;
            else
                return 0;
        }

        /// <summary>
        /// 执行SqlCommond，返回访问对象流
        /// </summary>
        /// <param name="Connection">数据库连接字符[SqlConnection|String]</param>
        /// <param name="Comm">执行命令[String|SqlCommand]</param>
        /// <param name="pr">参数</param>
        /// <returns>SqlDataReader</returns>
        public static SqlDataReader ExecReader(object Connection, object Comm, params SqlParameter[] pr)
        {
            SqlDataReader sqlread;
            SqlConnection sqlcon = null;

            if (Examine(Connection) == "SqlConnection")
                sqlcon = Connection as SqlConnection;
            else if (Examine(Connection) == "String")
                sqlcon = new SqlConnection(Connection as string);

            if (Examine(Comm) == "String")
            {
                // Examine is called only for its side effect: an already open sqlcon is closed so
                // the Open on the next line does not throw.
                Examine(sqlcon);
                sqlcon.Open();
                SqlCommand sqlcom = new SqlCommand(Comm as string, sqlcon);
                sqlcom.CommandType = CommandType.Text;

                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(sqlcom, pr);
                // The connection stays open while the reader is read; closing the reader closes a
                // connection built here from a string, but not one passed in.
                sqlread = sqlcom.ExecuteReader(Connection is string ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                // The reader is returned with its connection open; the caller closes the reader
                // and, for a connection it passed in, that connection too.
                return sqlread;
            }
            else if (Examine(Comm) == "SqlCommand")
            {
                // Same side effect as above, before the caller's command is bound to sqlcon.
                Examine(sqlcon);
                sqlcon.Open();
                ((SqlCommand)Comm).Connection = sqlcon;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(((SqlCommand)Comm), pr);
                sqlread = ((SqlCommand)Comm).ExecuteReader(Connection is string ? CommandBehavior.CloseConnection : CommandBehavior.Default);
                return sqlread;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 返回结果集，结果集为DataSet
        /// </summary>
        /// <param name="Connection">数据库连接字符[SqlConnection|String]</param>
        /// <param name="Comm">执行命令[String|SqlCommand]</param>
        /// <param name="pr">参数</param>
        /// <returns>sql结果集</returns>
        public static DataSet ExecDataSet(object Connection, object Comm, params SqlParameter[] pr)
        {
            DataSet dstResult = new DataSet();
            SqlConnection sqlcon = null;

            if (Examine(Connection) == "SqlConnection")
                sqlcon = Connection as SqlConnection;
            else if (Examine(Connection) == "String")
                sqlcon = new SqlConnection(Connection as string);

            if (Examine(Comm) == "String")
            {
                // Closes sqlcon if it is already open, so the Open on the next line succeeds.
                Examine(sqlcon);
                sqlcon.Open();
                SqlCommand sqlcom = new SqlCommand(Comm as string, sqlcon);
                sqlcom.CommandType = CommandType.Text;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(sqlcom, pr);
                SqlDataAdapter sqlaData = new SqlDataAdapter(sqlcom);
                // With no table name, Fill puts the result sets into tables named Table, Table1
                // and so on.
                sqlaData.Fill(dstResult);
                // The connection is closed here even when the caller passed it in open.
                sqlcon.Close();
                return dstResult;
            }
            else if (Examine(Comm) == "SqlCommand")
            {
                Examine(sqlcon);
                sqlcon.Open();
                ((SqlCommand)Comm).Connection = sqlcon;
                if (Examine(pr) == "SqlParameter[]")
                    AddSqlParameter(((SqlCommand)Comm), pr);
                // The adapter uses the caller's command, now bound to sqlcon with pr appended.
                SqlDataAdapter sqlaData = new SqlDataAdapter((SqlCommand)Comm);
                sqlaData.Fill(dstResult);
                sqlcon.Close();
                return dstResult;
            }
            else if (Examine(Comm) == "NoObject")
                return null;
            else
                return null;
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="dr1">需要添加的行数据</param>
        /// <param name="dr2">数据行内容</param>
        /// <param name="ColCount">数据行列数</param>
        /// <returns>数据行</returns>
        public static DataRow SetRows(DataRow dr1, DataRow dr2, int ColCount)
        {
            // Copies columns 0 to ColCount-1 from dr2 into dr1 by position as trimmed strings, a
            // DBNull becoming an empty string; both rows need at least ColCount columns, and dr1's
            // columns must accept string values.
            for (int i = 0; i < ColCount; i++)
            {
                dr1[i] = dr2[i].ToString().Trim();
            }
            // Returns the same dr1 object it was given.
            return dr1;
        }

        /// <summary>
        /// 返回所传数据的字段集合
        /// </summary>
        /// <param name="dc">字段列</param>
        /// <returns>DataSet的column集合</returns>
        public static DataColumn[] GetCol(params string[] strCol)
        {
            // One DataColumn per name, trimmed, in argument order; the DataColumn(string)
            // constructor gives each column the string type, and no names gives an empty array.
            DataColumn[] dc = new DataColumn[strCol.Length];
            for (int i = 0; i < dc.Length; i++)
            {
                dc[i] = new DataColumn(strCol[i].Trim());
            }
            return dc;
        }

        /// <summary>
        /// 将数据集（DagaTable类型）转入到数据库中
        /// </summary>
        /// <param name="ConnectionString">数据库连接字符</param>
        /// <param name="dt">数据集</param>
        /// <param name="DBTable">数据库表名</param>
        /// <param name="StartColIndex">从数据集第几列开始转入，索引0</param>
        public static void DataTableToBase(string ConnectionString, DataTable dt, string DBTable, int StartColIndex)
        {
            String ColName = "";
            // Each row becomes its own INSERT run through ExecNonQuery with the connection string,
            // so every row opens and closes a new connection and the rows are not wrapped in a
            // transaction here.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                ColName = "";
                List<SqlParameter> prams = new List<SqlParameter>();
                for (int j = StartColIndex; j < dt.Columns.Count; j++)
                {
                    // Parameter names follow the column index, not the position in the statement:
                    // with StartColIndex 1 the first name is @p1.
                    string pname = "@p" + j;
                    // The last column gets no trailing comma; with StartColIndex 1 and three
                    // columns ColName becomes @p1,@p2.
                    if (j != dt.Columns.Count - 1)
                        ColName += (pname + ",");
                    else
                        ColName += pname;
                    // Every value is sent as trimmed text, a DBNull as an empty string, leaving
                    // conversion to the target column's type to SQL Server.
                    prams.Add(new SqlParameter(pname, (object)dt.Rows[i][j].ToString().Trim()));
                }
                // With no column list, the values fill the table's columns from the first one in
                // order; closing brackets in DBTable are doubled so the name stays inside its [ ]
                // quoting. Example: table T with columns 1 to 2 gives insert into [T]
                // values(@p1,@p2).
                string strcmd = "insert into [" + DBTable.Trim().Replace("]", "]]") + "] values(" + ColName + ")";
                ExecNonQuery(ConnectionString, strcmd, prams.ToArray());
            }
        }

        /// <summary>
        /// 根据所传递的ID值，删除数据库中该ID的数据行。
        /// </summary>
        /// <param name="ConnectionString">数据库连接字符</param>
        /// <param name="DBTable">数据库表名</param>
        /// <param name="IDCol">ID所在的列名</param>
        /// <param name="strID">ID集合</param>
        public static void DeleteArrayID(string ConnectionString, string DBTable, string IDCol, string[] strID)
        {
            // One DELETE per ID, each through ExecNonQuery on a new connection from
            // ConnectionString; an empty strID array deletes nothing.
            for (int i = 0; i < strID.Length; i++)
            {
                // Table and column names are bracket-quoted with ] doubled, and the ID travels as
                // the trimmed string @id: for table T, column ID and entry " 7 ", this runs delete
                // [T] where [ID]=@id with @id = "7".
                string strcmd = "delete [" + DBTable.Trim().Replace("]", "]]") + "] where [" + IDCol.Trim().Replace("]", "]]") + "]=@id";
                ExecNonQuery(ConnectionString, strcmd, new SqlParameter("@id", (object)strID[i].Trim()));
            }
        }




    }
}
