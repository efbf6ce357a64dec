/*
 * Stores and rebuilds exam papers. ExamPageAccessDataAccess writes a paper header row to KS_SJ and
 * one KS_SJXQ row per question, and reads both tables whole into DataSets; ExamPageAccessLogic
 * forwards to it and turns those rows back into ExamPageFountainEntity objects. Saving a paper
 * number that already exists goes through delete-then-add, so ExamPageAdmAdd and ExamPageUpdate
 * call each other. Reading joins each detail row's GTH to a question bank row by TH and, for type
 * "5" questions, gathers extra text from a second table into Pr. The logic class must be built
 * with a connection string before any data call, since only that constructor creates its
 * data-access object.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using System.Data.SqlClient;

namespace Sun.WebExam
{
	/// <summary>
	/// 组卷数据层
	/// </summary>
	public class ExamPageAccessDataAccess
	{
		/// <summary>
		/// Every SQL statement in this class runs through this one LocalDb instance.
		/// </summary>
		private LocalDb ldb = new LocalDb();

        /// <summary>
        /// The connection string is not stored; queries depend on ldb alone.
        /// </summary>
        public ExamPageAccessDataAccess(string connectionstring)
		{
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value stays inside its quoted SQL literal, e.g.
			// O'Neil becomes O''Neil; null stays null, and concatenating null gives an empty
			// literal ''.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 只允许数字进入SQL语句
		/// </summary>
		private static string SqlNumber(string value)
		{
			long number;
			// long.TryParse accepts an optional sign and surrounding spaces, so " 42 " yields "42"
			// and "-5" yields "-5"; anything else, including empty or null, becomes the SQL
			// keyword NULL.
			return long.TryParse(value, out number) ? number.ToString() : "NULL";
		}

		/// <summary>
		/// 添加组卷
		/// </summary>
		/// <param name="epe"></param>
		/// <returns></returns>
		public bool ExamPageAdmAdd(ExamPageFountainEntity epe)
		{
           
            // Loads every KS_SJ row so the paper number can be checked in memory rather than with
            // a filtered query.
            DataSet dsPage = ExamPageSelect();

			bool b=false;
			//判断表中是否已经存在组卷信息
			DataRow[] drsStudent=dsPage.Tables[0].Select("SJH='"+epe.ExamPageID.Trim()+"'");
			// For a number already present the work goes to ExamPageUpdate, which deletes the
			// header and calls back into this method; by then the row is gone, so the insert path
			// runs there, while this outer call still returns false.
			if(drsStudent.Length!=0)
			{
				ExamPageUpdate(epe);
				return b;
			}
			
			string sql1="insert into KS_SJ(SJH,MBID,TKH,ZFS) values('"+SqlText(epe.ExamPageID.Trim())+"','"+SqlText(epe.ModeID.Trim())+"','"+SqlText(epe.QuestionGroupID.Trim())+"','"+SqlText(epe.ExamPageMark.Trim())+"')";
			
			// Only the header insert decides the result; the affected-row counts of the detail
			// inserts below are not checked.
			b=(ldb.ExecCommand(sql1)>0?true:false);
			
			// Writes one KS_SJXQ row per question, in collection order, each keyed by the same
			// trimmed paper number.
			for(int i=0;i<epe.Questions.Count;i++)
			{
				string sql2="insert into KS_SJXQ(SJH,TX,PTH,GTH,FS) values('"+SqlText(epe.ExamPageID.Trim())+"','"+SqlText(epe.Questions[i].QuestionType.Trim())+"','"+SqlText(epe.Questions[i].PageQuestionID.Trim())+"','"+SqlText(epe.Questions[i].GroupQuestionID.Trim())+"','"+SqlText(epe.Questions[i].QuestionMark.Trim())+"')";
                ldb.ExecCommand(sql2);								
			}

			return b;		
		}
        /// <summary>
		/// 删除组卷
		/// </summary>
		/// <param name="ExamPageID"></param>
		/// <returns></returns>
		public bool ExamPageDelect(String ExamPageID)
		{
			// The paper number is quoted as text, the same way it is written on insert.
			string sql="delete from KS_SJ where SJH='" + SqlText(ExamPageID.Trim()) + "'";
			// True when at least one header row was removed.
			return (ldb.ExecCommand(sql)>0?true:false);
		}
		
		/// <summary>
		/// 更新组卷内容
		/// </summary>
		/// <param name="epe"></param>
		/// <returns></returns>
		public bool ExamPageUpdate(ExamPageFountainEntity epe)
		{
			//删除数据库的组卷信息
			ExamPageDelect(epe.ExamPageID.Trim());
			//再添加
			return ExamPageAdmAdd(epe);
		}
		/// <summary>
		/// 查询所有的组卷信息
		/// </summary>
		/// <returns></returns>
		public DataSet ExamPageSelect()
		{
            string sql = "select * from KS_SJ";
			DataSet dsStudents=new DataSet();
			// Exec4DS assigns the out parameter, so the DataSet created just above is replaced by
			// the one it returns, whose table is named KS_SJ.
			ldb.Exec4DS(sql,"KS_SJ",out dsStudents);
			return dsStudents;
		}
        /// <summary>
        /// Returns every KS_SJXQ detail row in a table named KS_SJXQ; callers filter by SJH
        /// themselves.
        /// </summary>
        public DataSet ExamPageXQ()
        {
            //有主健的选择查询
            string sql = "select * from KS_SJXQ";
            DataSet dsStudents = new DataSet();
            ldb.Exec4DS(sql, "KS_SJXQ", out dsStudents);
            return dsStudents;
        }
	}

	/// <summary>
	/// 组卷的逻辑处理类
	/// </summary>
	public class ExamPageAccessLogic
	{
		/// <summary>
		/// Created only by the connection-string constructor below.
		/// </summary>
		private ExamPageAccessDataAccess eppp=null;
		private string ConnectionString="";
		/// <summary>
		/// Leaves eppp null, so any data call on an instance made this way throws
		/// NullReferenceException.
		/// </summary>
		public ExamPageAccessLogic()
		{
		}
		public ExamPageAccessLogic(string connectionstring)
		{
			ConnectionString=connectionstring;
			eppp=new ExamPageAccessDataAccess(ConnectionString);
			
		}
		
		public bool ExamPageAdmAdd(ExamPageFountainEntity epe)
		{
			return eppp.ExamPageAdmAdd(epe);
		}
		public bool ExamPageDelect(String ExamPageID)
		{
			return eppp.ExamPageDelect(ExamPageID.Trim());
		}
		public bool ExamPageUpdate(ExamPageFountainEntity epe)
		{
			return eppp.ExamPageUpdate(epe);
		}
		
		public DataSet ExamPageSelect()
		{
			return eppp.ExamPageSelect();
		}
		
		public DataSet ExamPageSelectXQ()
		{
			return eppp.ExamPageXQ();
		}
		//获取模板对应的组卷列表
		public ExamPageModeListEntityCollections GetExamPageList(String ModeID)
		{
			// Rows whose MBID equals the template number are taken in Select order, and each paper
			// is rebuilt through GetExamPage(ID), which queries the database again for every
			// paper.
			ExamPageModeListEntityCollections eplClol=new ExamPageModeListEntityCollections();
			DataSet dsallpage=ExamPageSelect();
			DataRow[] drMode=dsallpage.Tables[0].Select("MBID='"+ModeID.Trim()+"'");
			for(int i=0;i<drMode.Length;i++)
			{
				ExamPageFountainEntity epe = GetExamPage(drMode[i]["SJH"].ToString().Trim());
				eplClol.Add(epe);
			}
			return eplClol;
		}

		

		/// <summary>
		/// Gives the same result as the overload above but builds each paper from the caller's
		/// preloaded DataSets, so no query runs per paper; both DataSets must have the layout that
		/// GetExamPage(DataSet, DataSet, string) reads.
		/// </summary>
		public ExamPageModeListEntityCollections GetExamPageList(DataSet dsAllPage,DataSet dsQueGroup, String ModeID)
		{
			ExamPageModeListEntityCollections eplClol=new ExamPageModeListEntityCollections();
			DataRow[] drMode=dsAllPage.Tables[0].Select("MBID='"+ModeID.Trim()+"'");
			for(int i=0;i<drMode.Length;i++)
			{
				ExamPageFountainEntity epe = GetExamPage(dsAllPage, dsQueGroup, drMode[i]["SJH"].ToString().Trim());
				eplClol.Add(epe);
			}
			return eplClol;
		}
        public ExamPageFountainEntity GetExamPage(DataSet dsAllPage, DataSet dsQueGroup, string ID)
        {
            // Expects dsAllPage.Tables[0] to hold KS_SJ rows and Tables[1] the KS_SJXQ rows; an
            // unknown paper number leaves Select empty, and the [0] index throws
            // IndexOutOfRangeException.
            DataRow PageRow = dsAllPage.Tables[0].Select("SJH='" + ID.Trim() + "'")[0];
            DataRow[] PageXQ = dsAllPage.Tables[1].Select("SJH='" + ID.Trim() + "'");

            DataSet dqAllQuestion = dsQueGroup;
            // dsQueGroup.Tables[0] is searched as the question bank by TH, and Tables[1] supplies
            // rows with MS, CZM, CS1 and CS2; filtering runs on this copy, not on the caller's
            // table.
            DataTable dtAllMainptRow = dsQueGroup.Tables[1].Copy();

            ExamPageFountainEntity epe = new ExamPageFountainEntity();
            epe.ModeID = PageRow["MBID"].ToString().Trim();
            epe.ExamPageID = ID.Trim();
            epe.QuestionGroupID = PageRow["TKH"].ToString().Trim();
            for (int i = 0; i < PageXQ.Length; i++)
            {
                //具有主键试存在唯一性
                ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                //利用试卷的信息查询题库的数组
                DataRow drQuestion = dqAllQuestion.Tables[0].Select("TH='" + PageXQ[i]["GTH"].ToString().Trim() + "'")[0];

                // Every detail row must match a bank row by TH, or the [0] above throws; the mark
                // comes from the detail row, while text, options, type and image come from the
                // bank row.
                epfqe.GroupQuestionID = PageXQ[i]["GTH"].ToString().Trim();
                epfqe.PageQuestionID = PageXQ[i]["PTH"].ToString().Trim();
                epfqe.QuestionImagePath = drQuestion["TP"].ToString().Trim();
                epfqe.QuestionKen = drQuestion["ZSD"].ToString().Trim();
                epfqe.QuestionMark = PageXQ[i]["FS"].ToString().Trim();
                epfqe.QuestionMS = drQuestion["TMMS"].ToString().Trim();
                epfqe.QuestionStraitGrade = drQuestion["NYD"].ToString().Trim();
                epfqe.QuestionType = drQuestion["TX"].ToString().Trim();
                epfqe.QuestionXX1 = drQuestion["XX1"].ToString().Trim();
                epfqe.QuestionXX2 = drQuestion["XX2"].ToString().Trim();
                epfqe.QuestionXX3 = drQuestion["XX3"].ToString().Trim();
                epfqe.QuestionXX4 = drQuestion["XX4"].ToString().Trim();
                // Only type "5" questions receive Pr, built from all rows that share their TH;
                // other questions leave Pr null.
                if (epfqe.QuestionType == "5")
                {
                    DataRow[] drMainRow = dtAllMainptRow.Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                    // When ZSD is not "6", each Pr entry is MS alone; otherwise MS, CZM, CS1 and
                    // CS2 are joined with "$", so row values a, b, c, d give "a$b$c$d".
                    if (epfqe.QuestionKen.Trim() != "6")
                    {
                        string[] strP = new string[drMainRow.Length];
                        for (int j = 0; j < strP.Length; j++)
                            strP[j] = drMainRow[j]["MS"].ToString().Trim();
                        epfqe.Pr = strP;
                    }
                    else
                    {
                        string[] strP = new string[drMainRow.Length];
                        for (int j = 0; j < strP.Length; j++)
                            strP[j] = drMainRow[j]["MS"].ToString().Trim() + "$" + drMainRow[j]["CZM"].ToString().Trim() + "$" + drMainRow[j]["CS1"].ToString().Trim() + "$" + drMainRow[j]["CS2"].ToString().Trim();
                        epfqe.Pr = strP;
                    }
                }
                epe.Questions.Add(epfqe);
            }
           
            return epe;
        }

        public ExamPageFountainEntity GetExamPage(String ID)
        {
           
            DataSet dsAllPage = ExamPageSelect();
            DataRow PageRow=dsAllPage.Tables[0].Select("SJH='"+ID.Trim()+"'")[0];
            
            DataSet dsAllPageXQ = ExamPageSelectXQ();
            DataRow[] PageXQ = dsAllPageXQ.Tables[0].Select("SJH='" + ID.Trim() + "'");

            //设置试卷题库的连接字段
            string TotalString="";
            // TKH "1" maps to "SYS" and "2" to "USER"; any other value is passed on as it stands,
            // e.g. "7" stays "7".
            if(PageRow["TKH"].ToString().Trim()=="1")
                TotalString="SYS";
            else if(PageRow["TKH"].ToString().Trim()=="2")
                TotalString="USER";
            else
                TotalString=PageRow["TKH"].ToString().Trim();
            
            
           
            QuestionDataAccessAccess qdda=new QuestionDataAccessAccess(TotalString);

            // The logic class's own connection string is handed to the question access object,
            // trimmed.
            qdda.ConnectionString = ConnectionString.Trim();

            DataSet dqAllQuestion = qdda.QuestionSelect();

            ManipulationDataAccessAccess mdda = new ManipulationDataAccessAccess();
            DataTable dtAllMainptRow=mdda.GetManipulationTable(TotalString);
            
            
            ExamPageFountainEntity epe=new ExamPageFountainEntity();
            epe.ModeID=PageRow["MBID"].ToString().Trim();
            epe.ExamPageID=ID.Trim();
            epe.QuestionGroupID=PageRow["TKH"].ToString().Trim();
            // Each question is built exactly as in the DataSet overload, but from tables fetched
            // for this one paper.
            for(int i=0;i<PageXQ.Length;i++)
            {
                //具有主键试存在唯一性
                ExamPageFountainQuestionEntity epfqe=new ExamPageFountainQuestionEntity();
                //利用试卷的信息查询题库的数组
                DataRow drQuestion=dqAllQuestion.Tables[0].Select("TH='"+PageXQ[i]["GTH"].ToString().Trim()+"'")[0];
                
                epfqe.GroupQuestionID=PageXQ[i]["GTH"].ToString().Trim();
                epfqe.PageQuestionID=PageXQ[i]["PTH"].ToString().Trim();
                epfqe.QuestionImagePath=drQuestion["TP"].ToString().Trim();
                epfqe.QuestionKen=drQuestion["ZSD"].ToString().Trim();
                epfqe.QuestionMark=PageXQ[i]["FS"].ToString().Trim();
                epfqe.QuestionMS=drQuestion["TMMS"].ToString().Trim();
                epfqe.QuestionStraitGrade=drQuestion["NYD"].ToString().Trim();
                epfqe.QuestionType=drQuestion["TX"].ToString().Trim();
                epfqe.QuestionXX1=drQuestion["XX1"].ToString().Trim();
                epfqe.QuestionXX2=drQuestion["XX2"].ToString().Trim();
                epfqe.QuestionXX3=drQuestion["XX3"].ToString().Trim();
                epfqe.QuestionXX4=drQuestion["XX4"].ToString().Trim();
                if(epfqe.QuestionType=="5")
                {
                    DataRow[] drMainRow=dtAllMainptRow.Select("TH='"+epfqe.GroupQuestionID.Trim()+"'");
                    if(epfqe.QuestionKen.Trim() !="6")
                    {
                        string[] strP=new string[drMainRow.Length];
                        for(int j=0;j<strP.Length;j++)
                            strP[j]=drMainRow[j]["MS"].ToString().Trim();
                        epfqe.Pr=strP;
                    }
                    else
                    {
                        string[] strP=new string[drMainRow.Length];
                        for(int j=0;j<strP.Length;j++)
                            strP[j]=drMainRow[j]["MS"].ToString().Trim() + "$" + drMainRow[j]["CZM"].ToString().Trim() + "$" + drMainRow[j]["CS1"].ToString().Trim() + "$" + drMainRow[j]["CS2"].ToString().Trim();
                        epfqe.Pr=strP;
                    }
                }
                epe.Questions.Add(epfqe);
            }
            return epe;
         }
    }
}
