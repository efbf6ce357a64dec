/*
 * Stores exam papers and their questions in the SQL Server tables KS_SJ and KS_SJXQ through the
 * SqlServer helper, using named parameters. Add, delete and update call each other: adding an
 * existing SJH becomes a delete followed by an add, and an update is always a delete followed by
 * an add. ExamPageSelect and ExamPageXQ return whole tables, with no filter by paper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Sun.WebExam.BusinessEntity .ExamPageEntity ;
using Sun.WebExam.DataAccess .QuestionGroupAdmin ;
namespace Sun.WebExam.DataAccess.ExamPageAdm
{
	public class ExamPageDataAccess:IExamPageDataAccess 
	{
        /// <summary>
        /// Static: every instance uses the connection string of the most recently constructed one.
        /// </summary>
        public static string ConnectionString = "";
		public ExamPageDataAccess(string connectionstring)
		{
			ConnectionString =connectionstring;
		}
		#region IExamPageDataAccess 成员


		public bool ExamPageAdmAdd(Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity epe)
		{
			
			DataSet ds=this.ExamPageSelect();
			bool flag=false;
			DataRow[] dr_a1=ds.Tables[0].Select("SJH='"+ epe.ExamPageID.Trim()+"'");
			if (dr_a1.Length!=0)
			{
				
				//更新操作
				ExamPageUpdate(epe);
				// Returns false after replacing an existing paper, since the result of
				// ExamPageUpdate is dropped.
				return flag;
			}
			//添加操作
			//添加到试卷表中
			string sql_Add_Paper="insert into KS_SJ(SJH,MBID,TKH,ZFS) values(@SJH,@MBID,@TKH,@ZFS)";
			flag= SqlServer.ExecNonQuery(ConnectionString,sql_Add_Paper,new SqlParameter[] { new SqlParameter("@SJH", epe.ExamPageID.Trim()), new SqlParameter("@MBID", epe.ModeID.Trim()), new SqlParameter("@TKH", epe.QuestionGroupID.Trim()), new SqlParameter("@ZFS", epe.ExamPageMark .Trim ()) })>0;
			//插入试卷相关题目
			for (int i=0;i <epe.Questions.Count;i++)
			{
				string sql_Add_qwp="insert into KS_SJXQ(SJH,TX,PTH,GTH,FS) values(@SJH,@TX,@PTH,@GTH,@FS)";
				SqlServer.ExecNonQuery(ConnectionString,sql_Add_qwp,new SqlParameter[] { new SqlParameter("@SJH", epe.ExamPageID.Trim()), new SqlParameter("@TX", epe.Questions[i].QuestionType.Trim()), new SqlParameter("@PTH", epe.Questions[i].PageQuestionID .Trim ()), new SqlParameter("@GTH", epe.Questions[i].GroupQuestionID.Trim ()), new SqlParameter("@FS", epe.Questions[i].QuestionMark.Trim ()) });
			}
			
			return flag;

		}

      

		public bool ExamPageDelect(string ExamPageID)
		{
			//删除试卷以及相关的题目
			string sql_del_papr="delete KS_SJ where SJH=@SJH";
            // The KS_SJ row and its KS_SJXQ question rows are deleted here.
            SqlServer.ExecNonQuery(ConnectionString, "delete KS_SJXQ where SJH=@SJH", new SqlParameter[] { new SqlParameter("@SJH", ExamPageID.Trim ()) });
            bool flag = SqlServer.ExecNonQuery(ConnectionString, sql_del_papr, new SqlParameter[] { new SqlParameter("@SJH", ExamPageID.Trim ()) }) > 0;
			return flag;
		}

		public bool ExamPageUpdate(Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity epe)
		{
			//删除ExamPage再添加这个
			ExamPageDelect(epe.ExamPageID.Trim ());
			// Since the delete has just run, this add finds no existing row and inserts, returning
			// whether the KS_SJ insert affected a row.
			return ExamPageAdmAdd(epe);
		}

		public DataSet ExamPageSelect()
		{
			string strsql="select * from KS_SJ";
			return SqlServer.ExecDataSet(ConnectionString,strsql);
		}

		public DataSet ExamPageXQ()
		{
			string strsql="select * from KS_SJXQ";
			return  SqlServer.ExecDataSet(ConnectionString,strsql); 
		}

		#endregion
	}
}
