/*
 * Reads the operation-question table, named ST_CZT_ plus a group suffix, through LocalDb. Group
 * "1" maps to SYS, "2" to USER, and any other value is used as given. GetManipulationTable runs
 * the single-argument query and copies the result into a new table of text columns.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace Sun.WebExam
{
	public class ManipulationDataAccessAccess
	{
		private LocalDb ldb = new LocalDb();
		public ManipulationDataAccessAccess()
		{}

		
		public DataTable ManipulationQuestionSelect(string GroupID)
		{
			/*ID,GroupID,Response,innertextpath,BiaoHao,StudentName,KaoHao,Grade,DateTime,TeacherName,
			Result,ManipulationHelp,QuestionInfo,StudentAnswerDetails*/
			string commText="select * from [ST_CZT_"+ReturnGroupID(GroupID)+"]";
			DataSet ds;
			ldb.Exec4DS(commText,"ManipulationTable",out ds);
			return ds.Tables[0];
		}
		
		public DataTable ManipulationQuestionSelect(string ConnectionString,string  GroupID)
		{
			/*ID,GroupID,Response,innertextpath,BiaoHao,StudentName,KaoHao,Grade,DateTime,TeacherName,
			Result,ManipulationHelp,QuestionInfo,StudentAnswerDetails*/
			string commText="select * from [ST_CZT_"+ReturnGroupID(GroupID)+"]";
			DataSet ds;
			ldb.Exec4DS(commText,"ManipulationTable",out ds);
			return ds.Tables[0];
		}	
		/// <summary>
		/// The input is trimmed only for the comparison, so any other value comes back untrimmed,
		/// e.g. " 3 " stays " 3 ".
		/// </summary>
		private string ReturnGroupID(string s)
		{
			string num="";
			if(s.Trim()=="1")
			{
				num="SYS";
				return num.Trim();
			}
			if(s.Trim()=="2")
			{
				num="USER";
				return num.Trim();
			}
			return s;
		}
		public DataTable GetManipulationTable(string QuestionGroupID)
		{
			DataTable DT;
			DataTable dt;
			DT=ManipulationQuestionSelect(QuestionGroupID);
			dt=new DataTable("ManipulationTable");
			
			// Columns added by name alone default to string type, and ToString turns DBNull into
			// an empty string, so the copy holds only text.
			for (int i=0;i<DT.Columns.Count;i++)
				dt.Columns.Add(DT.Columns[i].ColumnName);
			for (int i=0;i<DT.Rows.Count;i++)
			{
				DataRow dr=dt.NewRow();
				for (int j=0;j<DT.Columns.Count;j++)
					dr[j]=DT.Rows[i][j].ToString();	
				dt.Rows.Add(dr);
			}
			return dt;
		}

	}
}
