/*
 * Wraps a single OLE DB connection to the Jet database SysaLio.mdb in the application's Data
 * folder and runs SQL text against it, returning affected-row counts, scalars, readers or
 * DataSets. Every public method first calls Open, which creates the connection on first use and
 * reopens it when closed, so callers never open it themselves. Methods differ in what they do
 * afterwards: some close the connection, others leave it open for the next call, and ExecQuery
 * leaves the closing to the returned reader.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
namespace Sun.WebExam
{
	public class LocalDb
	{
		/// <summary>
		/// One connection per instance, created lazily by Open and reused by every later call on
		/// the same object.
		/// </summary>
		private OleDbConnection conn;
		/// <summary>
		/// Shared by all instances and built once when the type is first used, so the path follows
		/// Application.StartupPath at that moment; a later change only affects connections created
		/// afterwards.
		/// </summary>
		public static string strConn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+Application.StartupPath+"\\Data\\SysaLio.mdb;Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;";

		public LocalDb()
		{}

		/// <summary>
		/// 打开一个webData数据库连接。
		/// </summary>
		private void Open()
		{
			// The first call builds and opens the connection; later calls reopen it only when its
			// state is Closed, so an open connection is reused as it is.
			if(conn==null)
			{
				conn = new OleDbConnection(strConn);
				conn.Open();
			}
			else
				if(conn.State == ConnectionState.Closed)
					conn.Open();
		}
		/// <summary>
		/// 关闭一个webData数据库连接。
		/// </summary>
		public void Close()
		{
			// Does nothing if no method has opened a connection yet; the object is kept, so the
			// next Open reopens the same connection.
			if(conn!=null) 
				conn.Close();
		}
		/// <summary>
		/// 执行1个Sql命令
		/// </summary>
		/// <param name="commtext">Sql语句</param>
		/// <returns>执行个数</returns>
		public int ExecCommand(string commtext)
		{   
			Open();
			int rows;
			OleDbCommand comm = new OleDbCommand(commtext,conn);
			comm.CommandType = CommandType.Text;		
			// Returns the provider's affected-row count, e.g. 3 for an UPDATE that changes three
			// rows, and closes the connection before returning.
			rows=comm.ExecuteNonQuery();
			comm.Dispose();	
			conn.Close();
			return rows;		
		}
		/// <summary>
		/// 执行sql数组字符串
		/// </summary>
		/// <param name="commtexts">Sql语句数组</param>
		/// <returns>执行数量</returns>
		public int ExecCommand(string [] commtexts)
		{   
			Open();
			OleDbTransaction  mytransaction = null;
			int execNumber=0;
			try
			{
				// All statements share one transaction, so either every one commits or, at the
				// first exception, the earlier ones are rolled back.
				mytransaction = conn.BeginTransaction();
				for(int i=0;i < commtexts.Length;i++)
				{
					OleDbCommand comm = new OleDbCommand(commtexts[i],conn);
					comm.CommandType = CommandType.Text;
					comm.Transaction = mytransaction;
					comm.ExecuteNonQuery();
					comm.Dispose();
				}
				mytransaction.Commit();
				// Counts statements, not rows: three successful statements give 3 whatever they
				// changed, while any failure gives 0, as does an empty array.
				execNumber = commtexts.Length;
			}
			catch(Exception  ex)
			{
				mytransaction.Rollback();				
			}
			// The connection stays open after this method; Close releases it.
			return execNumber;
		}
		/// <summary>
		/// 执行一个带参数的Sql语句。
		/// </summary>
		/// <param name="commtext">Sql语句</param>
		/// <param name="prams">Sql参数</param>
		public  void ExecCommand(string commtext,OleDbParameter []prams)
		{	
			//open a connection;
			Open();
			OleDbCommand comm = new OleDbCommand(commtext,conn);
			comm.CommandType = CommandType.Text;
			// A null array runs the text without parameters. OLE DB binds parameters by position,
			// so the array order must match the ? placeholders in commtext.
			if(prams!=null)
			{
				foreach(OleDbParameter p in prams)
					comm.Parameters.Add(p);
			}
            comm.ExecuteNonQuery();
			comm.Dispose();				
		}
		/// <summary>
		/// 执行一条计算查询结果语句，返回查询结果（int）。
		/// </summary>
		/// <param name="CommText">计算查询结果语句</param>
		/// <returns>查询结果（int）</returns>
		public int ExecScalar(string CommText)
		{
            Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            object result = Comm.ExecuteScalar();
            // No row or a NULL value gives 0; any other result must be a boxed Int32, because a
            // value of another type, such as a Double, makes the unboxing cast throw.
            return (result != null && result != DBNull.Value) ? (int)result : 0;
			
		}

		public int ExecScalar(string CommText,OleDbParameter[] prams)
		{
			Open();
            OleDbCommand Comm = new OleDbCommand(CommText, conn);
            Comm.CommandType = CommandType.Text;
            // prams must not be null, because Length is read before the loop; an empty array adds
            // nothing.
            if (prams.Length > 0)
                foreach (OleDbParameter p in prams)
				   Comm.Parameters.Add(p);
            object result = Comm.ExecuteScalar();
            return (result != null && result != DBNull.Value) ? (int)result : 0;
		}

		public object ExecuteScalar(string CommText)
		{
			Open();
			OleDbCommand Comm = new OleDbCommand(CommText,conn);
			Comm.CommandType = CommandType.Text;
			// Returns the first column of the first row without converting it, or null when there
			// are no rows.
			return Comm.ExecuteScalar();
		}

		public void ExecQuery(string commtext,out OleDbDataReader dr)
		{	
			//open a connection;
			Open();
			OleDbCommand comm = new OleDbCommand(commtext,conn);
			comm.CommandType = CommandType.Text;
			// CloseConnection means that closing the returned reader also closes conn, so the
			// caller must close dr to release the connection.
			dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
			comm.Dispose();			
		}
		
		/// <summary>
		/// 执行一个Sql查询生成一个DataSet。
		/// </summary>
		/// <param name="CmdText">Sql语句</param>
		/// <param name="TableName">返回表</param>
		public void Exec4DS(string CmdText,string TableName,out DataSet DS)
		{
			Open();
			DS=new DataSet();
			OleDbDataAdapter adapt=new OleDbDataAdapter(CmdText,conn);
			// Fill leaves an already open connection open, so it is closed here explicitly.
			adapt.Fill(DS,TableName);
			conn.Close();
		}
		/// <summary>
		/// 带参数的DataSet
		/// </summary>
		/// <param name="cmdtext">语句</param>
		/// <param name="tablename">返回表名</param>
		/// <param name="prams">参数</param>
		/// <param name="ds">返回的DataSet为参数</param>
		public void Exec4DS(string cmdtext,string tablename,OleDbParameter[] prams,out DataSet ds)
		{
			Open();
			ds = new DataSet();
			OleDbCommand comm = new OleDbCommand(cmdtext,conn);
			comm.CommandType = CommandType.Text;
			if(prams!=null)
			{
				foreach(OleDbParameter p in prams)
					comm.Parameters.Add(p);
			}
			// The adapter uses comm as its select command, so the bound parameters apply to the
			// fill; the connection is left open.
			OleDbDataAdapter adapt= new OleDbDataAdapter(comm);
			adapt.Fill(ds,tablename);
		}


		public void ExecXDS(string []sqlCmds,string[] TableNames,out DataSet DS)
		{
			Open();
			DS=new DataSet();
			// TableNames[i] names the table that receives sqlCmds[i], so TableNames needs at least
			// as many entries; a repeated name adds the rows to the same table.
			for(int i=0;i<sqlCmds.Length;i++)
			{
				OleDbDataAdapter adapt=new OleDbDataAdapter(sqlCmds[i],conn);
				adapt.Fill(DS,TableNames[i]);
			}
		}

		public  void ExecDS(string strSql,out DataSet ds, string strTable)
		{
			ds=new DataSet();
			// An exception is caught after closing, so the caller gets an empty or partly filled
			// DataSet and no error.
			try
			{
				Open();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(strSql,conn);
				dataAdapter.Fill(ds, strTable);	
				Close();
			}
			catch
			{
				Close();
			}
		}

		public  void ExecInsert(string strSq,OleDbParameter[] Paras)
		{		
			Open();
			OleDbCommand Comm=new OleDbCommand(strSq,conn);
			Comm.CommandType=CommandType.Text;
			if(Paras!=null)
			{
				foreach (OleDbParameter p in Paras)
					Comm.Parameters.Add(p);
			}
			
			
			// Parameters bind by position as in ExecCommand, but this method closes the connection
			// afterwards.
			int resultCount = Comm.ExecuteNonQuery();
			Comm.Dispose();
			
			Close();
		}		
		/// <summary>
		/// Runs whatever statement text it is given and closes the connection afterwards.
		/// </summary>
		public  void ExecDelete(string strSq)
		{	
			Open();
			OleDbCommand Comm=new OleDbCommand(strSq,conn);
			Comm.CommandType=CommandType.Text;
			Comm.ExecuteNonQuery();
			Comm.Dispose();
			
			Close();
		}
		/// <summary>
		/// Runs a plain statement without parameters, then closes the connection.
		/// </summary>
		public void EInsert(string strSq)
		{
			Open();
			OleDbCommand Comm=new OleDbCommand(strSq,conn);
			Comm.CommandType=CommandType.Text;
			
			int resultCount = Comm.ExecuteNonQuery();
			Comm.Dispose();
			
			Close();
		}
		
		public void ExecDSTK(string [] sqlCmds,string[] strTable,out DataSet ds,ArrayList al)
		{
			Open();
			ds = new DataSet();
			for (int i=0;i<sqlCmds.Length;i++)
			{
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlCmds[i],conn);
				// Table names come from al. For example, the entry " Paper " fills table "Paper"
				// after Trim, so al needs one entry for each command.
				dataAdapter.Fill(ds,al[i].ToString().Trim());
			}
		}

		public void ExecKSXX(string [] sqlCmds,ArrayList al,out DataSet ds)
		{
			Open();
			ds = new DataSet();
			for (int i=0;i<sqlCmds.Length;i++)
			{
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter(sqlCmds[i],conn);
				// Each query fills the table named by the matching trimmed al entry; the
				// connection stays open afterwards.
				dataAdapter.Fill(ds,al[i].ToString().Trim());
			}
		}


	}//End of Class LocalDB
} //End of Namespace
