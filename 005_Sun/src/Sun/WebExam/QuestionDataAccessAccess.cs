/*
 * Queries one question group's tables through LocalDb. The group ID passed to the constructor or
 * the QuestionGroupID property is normalised: "1" becomes SYS, "2" becomes USER, anything else is
 * kept. QuestionSelect() returns the ST_TK_ rows together with the ST_CZT_ rows in a table named
 * M, and QuestionSelect(ID) fetches one ST_TK_ row by its TH value. Go doubles single quotes in
 * text.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace Sun.WebExam
{
	public class QuestionDataAccessAccess
	{
		#region "private const members" 
		private string questionGroupID;
		private static string ReturnGroupID(string s)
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
		#endregion 
		#region "public properties"
		public string QuestionGroupID
		{
			get{return questionGroupID;}
			set
			{
				if(value.Trim()=="1") 				    
					questionGroupID="SYS";
				else
					if(value.Trim()=="2") 				    
						questionGroupID="USER";
				    else
						questionGroupID=value;
			}
		}
		private LocalDb ldb = new LocalDb();
		public string ConnectionString 
		{
			get{return Connection.Trim();}
			// Assignment only takes effect while Connection is empty, so the first non-empty value
			// sticks.
			set{if(Connection=="") Connection = value;}
		}
		
		public string Connection = "";
		#endregion
		#region "constructor"
		public QuestionDataAccessAccess(string QuestionGroupID)
		{
			if(QuestionGroupID!=null)
			{
				if(QuestionGroupID.Trim()=="1")
					questionGroupID="SYS";
				else if(QuestionGroupID.Trim()=="2")
						   questionGroupID="USER";
			    else
				questionGroupID=QuestionGroupID;
			    
			}
			else
			{
				Connection="";
				// Goes through the property setter, which stores an empty group ID, so the queries
				// then target tables named ST_TK_ and ST_CZT_ with no suffix.
				QuestionGroupID="";
			}
		}
		#endregion
		#region "Database operate"
		public string Go(string s)//添加对'的处理方法
		{
			int indexFrom=0;
			if(s!=null)
			{
				while(s.Trim().IndexOf("'",indexFrom)>=0)
				{
					// Skips past the quote just doubled: for "it's", the quote at 2 gives
					// indexFrom 4, a quote is inserted at 3 giving "it''s", and the search resumes
					// at 4 and finds none. The string is trimmed only when it holds a quote.
					indexFrom=s.Trim().IndexOf("'",indexFrom)+2;
					s=s.Trim().Insert(indexFrom-1,"'");					
				}
			}
			return s;
		}
		public DataSet QuestionSelect()
		{
			/*TH,LXID,ZL,JDID,DEGREE,SC,CR,FSA,FSB,RIGHTANSWER,S5,KEY*/	
			string commtext="select * from [ST_TK_"+questionGroupID.Trim()+"]";
			string commtext1="select * from [ST_CZT_"+questionGroupID.Trim()+"]";
			DataSet ds;
			ldb.Exec4DS(commtext,"tbl",out ds);
			DataSet ds1;
			ldb.Exec4DS(commtext1,"tbl",out ds1);
			ds1.Tables[0].TableName="M";
			// Both queries fill a table named tbl, so the second is renamed M first to avoid a
			// name clash; Copy is needed because a DataTable can belong to only one DataSet.
			ds.Tables.Add(ds1.Tables[0].Copy());
			return ds;
		}
		public DataRow QuestionSelect(string ID)
		{
			string commText;
			DataSet ds;
			commText="select * from [ST_TK_"+questionGroupID.Trim()+"] where TH=?";
			OleDbParameter para=new OleDbParameter("TH",ID);
			ldb.Exec4DS(commText,"tbl",new OleDbParameter[]{para},out ds);
			// No row with that TH makes Rows[0] throw instead of returning null.
			return ds.Tables[0].Rows[0];
		}
		#endregion
	}
}
