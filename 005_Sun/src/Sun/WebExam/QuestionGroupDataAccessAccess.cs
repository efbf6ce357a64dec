/*
 * Loads a question group's ST_TK_ and ST_CZT_ tables into one DataSet as TK and CZT, reading group
 * "1" as SYS and "2" as USER, and reads the ST_TKXX table, all through LocalDb.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace Sun.WebExam
{
	public class QuestionGroupDataAccessAccess
	{
		private LocalDb ldb = new LocalDb();
		public QuestionGroupDataAccessAccess()
		{}
		
		public DataSet QuestionGroupSelect(string ID)
		{
			string ID1="";
			// Unlike the other group mappings, the fallback value here is trimmed too.
			if(ID.Trim()=="1")
				ID1="SYS";
			else if(ID.Trim()=="2")
				ID1="USER";
			else
				ID1=ID.Trim();
            string commtext="select * from ST_TK_"+ID1;
			string commtext1="SELECT * from ST_CZT_"+ID1;
			DataSet ds = new DataSet();
			ldb.Exec4DS(commtext,"tbl",out ds);
			DataSet ds1 = new DataSet();
			ldb.Exec4DS(commtext1,"tbl",out ds1);
			ds.Tables[0].TableName="TK";
			ds1.Tables[0].TableName="CZT";
			// Copy lets the CZT table join a second DataSet; renaming both tables first keeps the
			// two tbl names apart.
			ds.Tables.Add(ds1.Tables[0].Copy());
			return ds;
		}

		public DataSet QuestionGroupCheck()
		{
			string commtext="SELECT * from ST_TKXX";
			DataSet ds = new DataSet();
			ldb.Exec4DS(commtext,"tbl",out ds);
			return ds;
		}
		public DataSet QuestionGroupCheck(string ConnectionString)
		{
			string commtext="SELECT * from ST_TKXX";
			DataSet ds = new DataSet();
			ldb.Exec4DS(commtext,"tbl",out ds);
			return ds;
		}
	}
}
