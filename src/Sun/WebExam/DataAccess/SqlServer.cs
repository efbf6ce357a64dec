/*
 * Runs SQL Server commands, stored procedures and queries through ADO.NET in two styles. Instance
 * methods share one connection field that Open creates from the "SUNCDAS" configuration entry and
 * reopens whenever it is closed; Close or Dispose ends it. Static methods take either a connection
 * object or a connection-string object, open it for the one call and close it again, except when a
 * reader is returned. The remaining statics build parameters, copy row values, pick unused random
 * IDs and insert or delete DataTable rows one statement at a time.
 */
using System;
using System.Data; 
using System.Data.SqlClient;

namespace Sun.WebExam.DataAccess
{
	/// <summary>
	/// SqlServer 的摘要说明。
	/// </summary>
	public class SqlServer:IDisposable
	{
		/// <summary>
		/// Created on the first Open and reused by every instance call until Dispose sets it back
		/// to null.
		/// </summary>
		private SqlConnection con;
		//连接串在程序的配置文件(App.config)里
		public static  string connstr=System.Configuration.ConfigurationManager.ConnectionStrings["SunWebExam"].ConnectionString;
		//存储过程

		public int RunProc(string procName)
		{
			// CreateCommand opens the connection and appends a "ReturnValue" parameter after the
			// caller's parameters. The procedure's return code stays readable from that parameter
			// after Close.
			SqlCommand cmd=CreateCommand(procName,null);
			cmd.ExecuteNonQuery();
			this.Close();
			return (int)cmd.Parameters["ReturnValue"].Value;
		}
		//重载上面,执行带参数的存储过程
		public int RunProc(string procName,SqlParameter[] prams)  
		{
			SqlCommand cmd=CreateCommand(procName,prams);
			cmd.ExecuteNonQuery();
			this.Close();
			return (int)cmd.Parameters["ReturnValue"].Value;
		}
		//重载,用于返回数据
		public void RunProc(string procName,out SqlDataReader dataReader)
		{
			SqlCommand cmd=CreateCommand(procName,null);
			// CloseConnection ties the shared connection's lifetime to this reader: closing the
			// reader closes the connection, and the next instance call reopens it through Open.
			dataReader=cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}
		//重载，用于返回带参数的数据
		public void RunProc(string procName,SqlParameter[] prams,out SqlDataReader dataReader)
		{
			SqlCommand cmd=CreateCommand(procName,prams);
			dataReader=cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}
		//创建一个Command
		private SqlCommand CreateCommand(string procName,SqlParameter[] prams)
		{
			//打开连接
			this.Open();
			//定义SqlCommand对象
			SqlCommand cmd=new SqlCommand(procName,con);
			//定义为存储过程
			cmd.CommandType=CommandType.StoredProcedure;
			//如果参数有定义
			if(prams!=null)
			{
				//读取
				foreach(SqlParameter parameter in prams)
					cmd.Parameters.Add(parameter);
			}
			//返回值
			cmd.Parameters.Add(new SqlParameter("ReturnValue",SqlDbType.Int,4,ParameterDirection.ReturnValue,false,0,0,String.Empty,DataRowVersion.Default,null));
			//返回command对象
			return cmd;
		}

		//执行SQL语句（无返回参数）
		public void ExecCommand(string commtext)
		{
			// The connection is left open after the statement, so the caller ends it with Close or
			// Dispose.
			this.Open();
			SqlCommand cmd=new SqlCommand(commtext,con);
			cmd.CommandType=CommandType.Text;
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		//执行SQL语句（带参数）
		public void ExecCommand(string commtext,SqlParameter[] prams)
		{
			this.Open();
			SqlCommand cmd=new SqlCommand(commtext,con);
			cmd.CommandType=CommandType.Text;
			if(prams!=null)
			{
				//读取
				foreach(SqlParameter parameter in prams)
					cmd.Parameters.Add(parameter);
			}
			cmd.ExecuteNonQuery();
			cmd.Dispose();
		}

		//执行SQL语句（有返回值）
		public  int ExecScalar(string CommText)
		{
			this.Open();
			SqlCommand cmd=new SqlCommand(CommText,con);
			cmd.CommandType=CommandType.Text;
			object result=cmd.ExecuteScalar();
			// A missing row or a NULL yields 0. Any other value must already be a boxed int, or
			// the cast throws InvalidCastException.
			return (result!=null && result!=DBNull.Value)?(int)result:0;
		}
		//执行SQL语句（有返回值,带参数）
		public  int ExecScalar(string CommText,SqlParameter[] prams)
		{
			this.Open();
			SqlCommand cmd=new SqlCommand(CommText,con);
			cmd.CommandType=CommandType.Text;
			if(prams!=null)
			{
				//读取
				foreach(SqlParameter parameter in prams)
					cmd.Parameters.Add(parameter);
			}
			object result=cmd.ExecuteScalar();
			return (result!=null && result!=DBNull.Value)?(int)result:0;
		}

		//执行SQL语句（有返回值）
		public string SelectMax(string CommText)
		{
			this.Open();
			SqlCommand cmd=new SqlCommand(CommText,con);
			cmd.CommandType=CommandType.Text;
			// With no rows ExecuteScalar returns null and ToString throws. A NULL value comes back
			// as an empty string.
			return cmd.ExecuteScalar().ToString();
		}

		//执行SQL查询（返回一个SqlReader对象）
		public void ExecQuery(string commtext,out SqlDataReader dr)
		{
			this.Open();
			SqlCommand cmd=new SqlCommand(commtext,con);
			cmd.CommandType=CommandType.Text;
			dr=cmd.ExecuteReader(CommandBehavior.CloseConnection);
			cmd.Dispose();
		}

		//打开连接
		private void Open()
		{
			if(con==null)
			{
				string connectionString=System.Configuration.ConfigurationManager.ConnectionStrings["SUNCDAS"].ConnectionString;
				con=new SqlConnection(connectionString);
				con.Open();
			}
			// Also reopens a connection that Close, or a reader opened with CloseConnection, left
			// closed.
			if(con.State==ConnectionState.Closed)
				con.Open();
		}

		//关闭连接
		public void Close()
		{
			if(con!=null)
				con.Close();
		}
		//释放连接
		public void Dispose()
		{
			if(con!=null)
			{
				// Clearing the field makes the next Open build a fresh connection, so the object
				// stays usable after Dispose.
				con.Dispose();
				con=null;
			}
		}

		//参数
		public SqlParameter MakeInParam(String ParamName,SqlDbType DbType,Int32 Size,Object Value)
		{
			return MakeParam(ParamName,DbType,Size,ParameterDirection.Input,Value);
		}

		public SqlParameter MakeOutParam(String ParamName,SqlDbType DbType,Int32 Size)
		{
			return MakeParam(ParamName,DbType,Size,ParameterDirection.Output,null);
		}

		public SqlParameter MakeReturnParam(String ParamName,SqlDbType DbType,Int32 Size)
		{
			return MakeParam(ParamName,DbType,Size,ParameterDirection.ReturnValue,null);
		} 

		public SqlParameter MakeParam(String ParamName,SqlDbType DbType,Int32 Size,ParameterDirection Direction,Object Value)
		{
			SqlParameter Param;
			// A size of 0 or less uses the constructor without a size, leaving SqlClient to infer
			// it.
			if(Size>0)
				Param=new SqlParameter(ParamName,DbType,Size);
			else
				Param=new SqlParameter(ParamName,DbType);
			Param.Direction=Direction;
			// Value is skipped only for an Output parameter with a null value; Input and
			// ReturnValue parameters get the value, null included.
			if(!(Direction==ParameterDirection.Output) || Value!= null)
				Param.Value=Value;
			return Param;
		}			 	   	   		   		


		//返回DataSet
		public void Exec4DS(string CmdText,string TableName,out DataSet DS)
		{
			this.Open();
			DS=new DataSet();
			SqlDataAdapter dt=new SqlDataAdapter(CmdText,con);
			// Fill leaves a connection in the state it found it, so the connection opened just
			// above stays open afterwards.
			dt.Fill(DS,TableName);
		}

		//带参数
		public void Exec4DS(string cmdtext,string tablename,SqlParameter[] prams,out DataSet ds)
		{
			this.Open();
			ds=new DataSet();
			SqlCommand cmd=new SqlCommand(cmdtext,con);
			cmd.CommandType=CommandType.Text;
			if(prams!=null)
			{
				//读取
				foreach(SqlParameter parameter in prams)
					cmd.Parameters.Add(parameter);
			}
			SqlDataAdapter dat=new SqlDataAdapter(cmd);
			dat.Fill(ds,tablename);
		}

		public void ExecXDS(string[] sqlCmds,string[] TableNames,out DataSet DS)
		{
			this.Open();
			DS=new DataSet();
			// Each command fills the table named at the same index, so TableNames needs at least
			// as many entries as sqlCmds.
			for(int i=0;i<sqlCmds.Length;i++)
			{
				SqlDataAdapter sda=new SqlDataAdapter(sqlCmds[i],con);
				sda.Fill(DS,TableNames[i]);
			}
		}

		#region Exec SPs
		//替代SQLHelper实现执行存储过程
		private static string Examine(Object Resource)
		{
			// A null or an object whose text is empty counts as "NoObject". An open SqlConnection
			// passed in is closed here as a side effect, which is why ExecReader and the others
			// call Examine(dbconn) before opening.
			if (Resource==null || Resource.ToString()=="")
				return "NoObject";
			else if(Resource.GetType().Name=="string" || Resource.GetType().Name=="String")
				return "String";
			else if(Resource.GetType().Name=="SqlCommand")
				return "SqlCommand";
			else if(Resource.GetType().Name=="SqlConnection")
			{
				if (((SqlConnection)Resource).State==ConnectionState.Open)
					((SqlConnection)Resource).Close();
				return "SqlConnection";
			}
			else if(Resource.GetType().Name=="SqlParameter[]")
				return "SqlParameter[]";
			else
				return "NUll";
		}

		private static void AddSqlParameter(SqlCommand cmd,SqlParameter[] sp)
		{
			foreach(SqlParameter prams in sp)
				cmd.Parameters.Add(prams);
		}

		public static object ExecScalar(Object Connection,Object Comm,params SqlParameter[] pr)
		{
			object rv;
			SqlConnection dbconn = null;

			// A value that is neither a connection nor a non-empty string leaves dbconn null, and
			// the first Open then throws NullReferenceException.
			if(Examine(Connection)=="SqlConnection")
				dbconn=(Connection as SqlConnection);
			else if (Examine(Connection)=="String")
				dbconn =new SqlConnection(Connection as string);

			if(Examine(Comm)=="String")
			{
				//再检验连接
				dbconn.Open();
				SqlCommand cmd = new SqlCommand(Comm as string,dbconn);
				cmd.CommandType = CommandType.Text;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter(cmd,pr);
				rv=cmd.ExecuteScalar();
				//关闭连接
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="SqlCommand")
			{
				dbconn.Open();
				((SqlCommand)Comm).Connection = dbconn;   //change the connection;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter((SqlCommand)Comm,pr);
				rv = ((SqlCommand)Comm).ExecuteScalar();
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="NoObject")
				return null;
			else
				return null;
		}

		public static string Go(string s)
		{
			int index=0;
			if(s!=null)
				while(s.Trim().IndexOf("'",index)>=0)
				{
					// Skips past the quote just found and inserts a second one after it, so the
					// new quote isn't matched again. Example: "a'b" finds index 1, sets index to
					// 3, inserts at 2 to give "a''b", and the next search from 3 finds nothing. A
					// string without quotes is returned untrimmed.
					index=s.Trim().IndexOf("'",index)+2;
					s=s.Trim().Insert(index-1,"'");
				}
			return s;
		}

		public static int ExecNonQuery(Object Connection,Object Comm,params SqlParameter[] pr)
		{
			int rv;
			SqlConnection dbconn = null;

			if(Examine(Connection)=="SqlConnection")
				dbconn=(Connection as SqlConnection);
			else if (Examine(Connection)=="String")
				dbconn =new SqlConnection(Connection as string);

			if(Examine(Comm)=="String")
			{
				//再检验连接
				dbconn.Open();
				SqlCommand cmd = new SqlCommand(Comm as string,dbconn);
				cmd.CommandType = CommandType.Text;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter(cmd,pr);
				rv=cmd.ExecuteNonQuery();
				//关闭连接
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="SqlCommand")
			{
				dbconn.Open();
				((SqlCommand)Comm).Connection = dbconn;   //change the connection;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter((SqlCommand)Comm,pr);
				rv = ((SqlCommand)Comm).ExecuteNonQuery();
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="NoObject")
				return 0;
			else
				return 0;
		}

		public static SqlDataReader ExecReader(Object Connection,Object Comm,params SqlParameter[] pr)
		{
			SqlDataReader rv;
			SqlConnection dbconn = null;

			if(Examine(Connection)=="SqlConnection")
				dbconn=(Connection as SqlConnection);
			else if (Examine(Connection)=="String")
				dbconn =new SqlConnection(Connection as string);

			if(Examine(Comm)=="String")
			{
				Examine(dbconn);
				dbconn.Open();
				SqlCommand cmd = new SqlCommand(Comm as string,dbconn);
				cmd.CommandType = CommandType.Text;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter(cmd,pr);
				// The connection is closed with the reader only when this method built it from a
				// string; a caller-supplied connection stays open after the reader closes.
				rv=cmd.ExecuteReader(Connection is string?CommandBehavior.CloseConnection:CommandBehavior.Default);

				return rv;
			}
			else if(Examine(Comm)=="SqlCommand")
			{
				Examine(dbconn);
				dbconn.Open();
				((SqlCommand)Comm).Connection = dbconn;   //change the connection;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter((SqlCommand)Comm,pr);
				rv = ((SqlCommand)Comm).ExecuteReader(Connection is string?CommandBehavior.CloseConnection:CommandBehavior.Default);
				
				return rv;
			}
			else if(Examine(Comm)=="NoObject")
				return null;
			else
				return null;
		}

		public static DataSet ExecDataSet(Object Connection,Object Comm,params SqlParameter[] pr)
		{
			DataSet rv = new DataSet();
			SqlConnection dbconn = null;

			if(Examine(Connection)=="SqlConnection")
				dbconn=(Connection as SqlConnection);
			else if (Examine(Connection)=="String")
				dbconn =new SqlConnection(Connection as string);

			if(Examine(Comm)=="String")
			{
				Examine(dbconn);
				dbconn.Open();
				SqlCommand cmd = new SqlCommand(Comm as string,dbconn);
				cmd.CommandType = CommandType.Text;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter(cmd,pr);
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				// Fill puts the results in tables with the default names Table, Table1 and so on.
				da.Fill(rv);
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="SqlCommand")
			{
				Examine(dbconn);
				dbconn.Open();
				((SqlCommand)Comm).Connection = dbconn;   //change the connection;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter((SqlCommand)Comm,pr);
				SqlDataAdapter da = new SqlDataAdapter((SqlCommand)Comm);
				da.Fill(rv);
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="NoObject")
				return null;
			else
				return null;
		}

		public static DataSet ExecDataSetProc(Object Connection,Object Comm,params SqlParameter[] pr)
		{
			DataSet rv = new DataSet();
			SqlConnection dbconn = null;

			if(Examine(Connection)=="SqlConnection")
				dbconn=(Connection as SqlConnection);
			else if (Examine(Connection)=="String")
				dbconn =new SqlConnection(Connection as string);

			if(Examine(Comm)=="String")
			{
				Examine(dbconn);
				dbconn.Open();
				SqlCommand cmd = new SqlCommand(Comm as string,dbconn);
				cmd.CommandType = CommandType.StoredProcedure;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter(cmd,pr);
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(rv);
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="SqlCommand")
			{
				Examine(dbconn);
				dbconn.Open();
				((SqlCommand)Comm).Connection = dbconn;   //change the connection;
				((SqlCommand)Comm).CommandType=CommandType.StoredProcedure;
				if(Examine(pr)=="SqlParameter[]")
					AddSqlParameter((SqlCommand)Comm,pr);
				SqlDataAdapter da = new SqlDataAdapter((SqlCommand)Comm);
				da.Fill(rv);
				dbconn.Close();
				return rv;
			}
			else if(Examine(Comm)=="NoObject")
				return null;
			else
				return null;
		}
		#endregion

		//自定义函数

		//DataRow赋值
		public static DataRow SetRows(DataRow dr1,DataRow dr2,int ColCount)
		{
			for(int i=0;i<ColCount;i++)
				dr1[i]=dr2[i].ToString().Trim();
			return dr1;
		}

		//验证ID是否存在
		public static int ValidateID(DataTable dt,string IDname)
		{
			Random rd=new Random();
			// Next's upper bound is exclusive, so the IDs range over 1000 to 9999998. IDname must
			// carry its own comparison: "ID=" gives the filter "ID='4821'". The loop draws again
			// while any row matches.
			int ID=rd.Next(1000,9999999);
			while(dt.Select(IDname+"'"+ID.ToString().Trim()+"'").Length!=0)
				ID=rd.Next(1000,9999999);
			return ID;
		}
	

		/// <summary>
		/// 创建字段
		/// </summary>
		/// <param name="strCol"></param>
		/// <returns></returns>
		public static DataColumn[] GetCol(params string[] strCol)
		{
			DataColumn[] dc=new DataColumn[strCol.Length];
			for(int i=0;i<dc.Length;i++)
				dc[i]=new DataColumn(strCol[i].Trim());
			return dc;
		}

		 //DataTableToBase
		//参数：ConnectionString
		//DataTable
		//DBTable
		//添加列起使索引
		public static void DataTableToBase(string ConnectionString,DataTable dt,string DBTable,int StartColIndex)
		{
			string CmdText="";
			for(int i=0;i<dt.Rows.Count;i++)
			{
				CmdText="";
				// Columns from StartColIndex to the last one become @p parameters named by column
				// index. Example: 4 columns and StartColIndex 1 give "insert into T
				// values(@p1,@p2,@p3)". Every value is sent as trimmed text.
				SqlParameter[] prams=new SqlParameter[Math.Max(dt.Columns.Count-StartColIndex,0)];
				for(int j=StartColIndex;j<dt.Columns.Count;j++)
				{
					prams[j-StartColIndex]=new SqlParameter("@p"+j,dt.Rows[i][j].ToString().Trim());
					if(j!=(dt.Columns.Count-1))
						CmdText=CmdText+"@p"+j+",";
					else
						CmdText=CmdText+"@p"+j;
				}
				string strValues="insert into "+DBTable.Trim()+" values("+CmdText+")";
				// Each row runs as its own statement on its own connection built from the string,
				// so rows inserted earlier stay if a later row fails.
				ExecNonQuery(ConnectionString,strValues,prams);
			}
		}

		public static void DeleteArrayID(string ConnectionString,string DBTable,string[] strID)
		{
			for(int i=0;i<strID.Length;i++)
			{
				string strValues="delete ["+DBTable.Trim()+"] where TH=@ID";
                // One delete per ID, always on the TH column; the table name goes inside square
                // brackets.
                ExecNonQuery(ConnectionString,strValues,new SqlParameter("@ID",strID[i].Trim()));
			}
		}

		public static void DeleteArrayID(string ConnectionString,string DBTable,string IDName,string[] strID)
		{
			for(int i=0;i<strID.Length;i++)
			{
				string strValues="delete ["+DBTable.Trim()+"] where "+IDName+"=@ID";
				ExecNonQuery(ConnectionString,strValues,new SqlParameter("@ID",strID[i].Trim()));
			}
		}

		
		public static void DataTableToBase(string ConnectionString,DataRow[] dra,string DBTable,int StartColIndex,int ColLength,string strCol)
		{
			string CmdText="";
			int endCol=ColLength;
			for(int i=0;i<dra.Length;i++)
			{
				CmdText="";
				SqlParameter[] prams=new SqlParameter[Math.Max(endCol-StartColIndex,0)];
				// Uses columns StartColIndex through ColLength-1, so strCol must name exactly that
				// many target columns in the same order.
				for(int j=StartColIndex;j<endCol;j++)
				{
					prams[j-StartColIndex]=new SqlParameter("@p"+j,dra[i][j].ToString().Trim());
					if(j!=(endCol-1))
						CmdText=CmdText+"@p"+j+",";
					else
						CmdText=CmdText+"@p"+j;
				}
				string strValues="insert into "+DBTable.Trim()+"("+strCol+") values("+CmdText+")";
				ExecNonQuery(ConnectionString,strValues,prams);
			}
		}

		public static DataSet CompoundingDataSet(params DataTable[] dt)
		{
			DataSet ds=new DataSet();
			for(int i=0;i<dt.Length;i++)
				ds.Tables.Add(dt[i].Copy());
			return ds;
		}
		
	}
}
