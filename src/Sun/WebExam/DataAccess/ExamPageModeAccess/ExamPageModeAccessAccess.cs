/*
 * Reads and writes exam-paper templates in an Access database over OLE DB: templates in KS_SJMB,
 * the papers built from them in KS_SJ, and each template's parameters in KS_SJCS. The constructor
 * stores the connection string and builds the cached DataSet. ExamPageModeUpdate and both
 * GetExamPageMode overloads rebuild that cache on every call, so they work from the database as it
 * is at call time. GetExamPageMode assembles a template entity from the cache, adding papers with
 * questions joined from KS_SJXQ and the question bank, and adding parameters through the ParamDre
 * relation. Writes go straight to the database with positional "?" parameters, so the argument
 * order must follow the placeholder order.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Sun.WebExam.BusinessEntity .ExamPageEntity ;
using Sun.WebExam.BusinessEntity .ExamPageModeEntity ;
using Sun.WebExam.DataAccess .QuestionGroupAdmin ;
using Sun.WebExam.DataAccess .ExamPageAdm ;

namespace Sun.WebExam.DataAccess.ExamPageModeAccess 
{
    /// <summary>
    /// Access store for paper templates (KS_SJMB), their papers (KS_SJ) and parameters (KS_SJCS);
    /// it keeps a cached DataSet joining them.
    /// </summary>
    public class ExamPageModeAccessAccess : IExamPageModeAccess
	{
        /// <summary>
        /// Stays null until Ini first runs, and each Ini call replaces it with a new DataSet rather
        /// than updating it.
        /// </summary>
        DataSet DsExamPageMode = null;
        /// <summary>
        /// ConnectionString is static and shared, and SelectByModeID reads it, so a new instance
        /// changes the database for every other instance.
        /// </summary>
        public static string ConnectionString = "";

        /// <summary>
        /// Ini runs in the constructor, so creating an instance already reads all three tables from
        /// the database.
        /// </summary>
        public ExamPageModeAccessAccess(string connectionString)
        {
            // This assignment must come before Ini, because the select methods that Ini calls read
            // the static field.
            ConnectionString = connectionString;
            Ini();
        }

        /// <summary>
        /// Rebuilds the cache: templates, papers and parameters under fixed table names, linked by
        /// MBID through the "ParamDre" relation. Any failure is swallowed, leaving a partial cache
        /// that later lookups fail on.
        /// </summary>
        private void  Ini()
        {
            try
            {
                // If ExamPageModeSelect throws on the next line, the cache is left as this empty
                // DataSet, and lookups by table name then fail.
                this.DsExamPageMode = new DataSet();
                // The returned DataSet becomes the cache itself and holds the "ExamPageMode"
                // table; the other two tables are copied into it.
                this.DsExamPageMode = this.ExamPageModeSelect();
                // Copy() is needed because a DataTable cannot belong to two DataSets.
                this.DsExamPageMode.Tables.Add(this.ExamPageSelect().Tables["ExamPage"].Copy());
                this.DsExamPageMode.Tables.Add(this.ExamPageParamSelect().Tables["ExamPageParam"].Copy());
                // The false argument adds no constraints, so parameter rows whose MBID has no
                // template are allowed.
                DataRelation dre = new DataRelation("ParamDre", this.DsExamPageMode.Tables["ExamPageMode"].Columns["MBID"], this.DsExamPageMode.Tables["ExamPageParam"].Columns["MBID"], false);
                // The paper table gets no relation, so papers are found later by filtering on MBID
                // with Select.
                this.DsExamPageMode.Relations.Add(dre);
            }
            catch
            { 
            }            
        }
		#region IExamPageModeAccess 成员

		/// <summary>
		/// The entity's ModeID is overwritten with the generated ID, so the caller can read the new
		/// key from epme after the call.
		/// </summary>
		public bool ExamPageModeAdd(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
		{
			Random rd=new Random ();
			// The new template ID is a random number from 1000 to 9999998; it is redrawn until no
			// existing MBID matches.
			int NextID=rd.Next (1000,9999999);
			// The uniqueness check runs against one snapshot of KS_SJMB taken before the loop. The
			// filter compares MBID unquoted, as a number; for example, NextID 4711 gives the
			// filter "MBID=4711".
			DataSet ds=ExamPageModeSelect ();
			while (ds.Tables[0].Select("MBID="+NextID.ToString ().Trim ()).Length!=0)
			{
				NextID=rd.Next (1000,9999999);
			}
			epme.ModeID=NextID.ToString ().Trim ();
			// Only ModeName is null-coalesced and left untrimmed; every other field is trimmed, so
			// a null in any of them throws before anything is inserted.
			string strsql="insert into KS_SJMB(MBID,MBMC,TKH,ZFS,MBLX,ZSD) values(?,?,?,?,?,?)";
            // The result reflects only the KS_SJMB insert; parameter inserts that follow are not
            // checked.
            bool flag = Access.ExecNonQuery(ConnectionString, strsql, new OleDbParameter[] { new OleDbParameter("?", epme.ModeID.Trim ()), new OleDbParameter("?", epme.ModeName ?? ""), new OleDbParameter("?", epme.QuestionGroupID.Trim ()), new OleDbParameter("?", epme.PageMark .Trim ()), new OleDbParameter("?", epme.ModeType .Trim ()), new OleDbParameter("?", epme.ModeKens .Trim ()) }) > 0;
			// Each PageParams entry becomes one KS_SJCS row under the new MBID, and a null
			// QuestionCount is stored as "". With an empty list, the template is stored without
			// parameters.
			for (int i=0;i <epme.PageParams.Count ;i++)
			{
				string strsql_pp="insert into KS_SJCS(MBID,TX,NYD,ZSD,FS,SL) values(?,?,?,?,?,?)";
                Access.ExecNonQuery(ConnectionString, strsql_pp, new OleDbParameter[] { new OleDbParameter("?", epme.ModeID.Trim ()), new OleDbParameter("?", epme.PageParams[i].QuestionType.Trim ()), new OleDbParameter("?", epme.PageParams[i].StraitGrade.Trim ()), new OleDbParameter("?", epme.PageParams[i].Ken .Trim ()), new OleDbParameter("?", epme.PageParams[i].QuestionMark.Trim ()),
                            new OleDbParameter("?", epme.PageParams[i].QuestionCount ?? "") });
			}
			return flag;
		}

		/// <summary>
		/// Only the KS_SJMB row is removed, and rows in KS_SJCS or KS_SJ that carry this MBID are
		/// left as they are. The result is true when the reported row count is above zero.
		/// </summary>
		public bool ExamPageModeDelete(string ExamPageModeID)
		{
            string sql_del_qwp = "delete from KS_SJMB where MBID=?";
            return Access.ExecNonQuery(ConnectionString, sql_del_qwp, new OleDbParameter[] { new OleDbParameter("?", ExamPageModeID.Trim()) }) > 0;
        }

        /// <summary>
        /// The array overload hands the table, key column and IDs to Access.DeleteArrayID and
        /// returns no result.
        /// </summary>
        public void ExamPageModeDelete(string[] ExamPageModeIDA)
        {
            Access.DeleteArrayID(ConnectionString, "KS_SJMB", "MBID", ExamPageModeIDA);
        }

		public bool ExamPageModeUpdate(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
		{
            // Reloads the cache so the child parameter rows are current; if MBID has no template,
            // indexing [0] throws.
            this.Ini();
            // This filter quotes MBID as text, while ExamPageModeAdd compares it as a number. The
            // count is the number of KS_SJCS rows linked to the template through ParamDre.
            int ccont=DsExamPageMode.Tables["ExamPageMode"].Select("MBID='" + epme.ModeID.Trim() + "'")[0].GetChildRows("ParamDre").Length;
            // ess gets one slot per existing parameter row; for example, three child rows give
            // three IDs to delete.
            string[] ess=new string[ccont];
            for (int i=0;i <ccont ;i++)
            {
                // The template row is looked up again on each pass, and the value read is the "ID"
                // column of the i-th child parameter row.
                ess[i]=DsExamPageMode.Tables["ExamPageMode"].Select("MBID='" + epme.ModeID.Trim() + "'")[0].GetChildRows("ParamDre")[i]["ID"].ToString().Trim();    
            }
            // All existing parameter rows of the template are deleted by ID, then rebuilt from
            // epme.PageParams below.
            Access.DeleteArrayID(ConnectionString,"KS_SJCS","ID",ess);
			// Sessions that use this template get the new TKH and total score ZFS before the
			// template row itself is updated.
			string ss="update KS_KSXX set TKH=?,ZFS=? where MBID=?";
            // The values bind in the order TKH, ZFS, then MBID, which matches the three "?"
            // placeholders in ss.
            Access.ExecNonQuery(ConnectionString,ss,new OleDbParameter[] { new OleDbParameter("?", epme.QuestionGroupID.Trim ()), new OleDbParameter("?", epme.PageMark .Trim ()), new OleDbParameter("?", epme.ModeID.Trim ()) });
            string str="update KS_SJMB set MBMC=?, TKH=?, ZFS=?, MBLX=?,ZSD=? where MBID=?";
            // These parameters are built here but used only in the final statement, after the
            // parameter rows have been reinserted.
            OleDbParameter[] str_params = new OleDbParameter[] { new OleDbParameter("?", epme.ModeName.Trim()), new OleDbParameter("?", epme.QuestionGroupID.Trim ()), new OleDbParameter("?", epme.PageMark.Trim ()), new OleDbParameter("?", epme.ModeType.Trim ()), new OleDbParameter("?", epme.ModeKens.Trim ()), new OleDbParameter("?", epme.ModeID.Trim ()) };
			// The parameter rows are rebuilt under the same MBID, one per PageParams entry, with a
			// null QuestionCount stored as "".
			for (int i=0;i <epme.PageParams.Count ;i++)
			{
				string strsql_pp="insert into KS_SJCS(MBID,TX,NYD,ZSD,FS,SL) values(?,?,?,?,?,?)";
                Access.ExecNonQuery(ConnectionString, strsql_pp, new OleDbParameter[] { new OleDbParameter("?", epme.ModeID.Trim ()), new OleDbParameter("?", epme.PageParams[i].QuestionType.Trim ()), new OleDbParameter("?", epme.PageParams[i].StraitGrade.Trim ()), new OleDbParameter("?", epme.PageParams[i].Ken .Trim ()), new OleDbParameter("?", epme.PageParams[i].QuestionMark.Trim ()),
                    new OleDbParameter("?", epme.PageParams[i].QuestionCount ?? "") });
			}
            // The template row is updated last; the return value reflects only this update.
            return Access.ExecNonQuery(ConnectionString, str, str_params) > 0;
		}

		/// <summary>
		/// Every template is returned, in one table renamed so that it can be looked up by name.
		/// </summary>
		public DataSet ExamPageModeSelect()
		{
			string strsql="select * from KS_SJMB";
			DataSet ds=Access.ExecDataSet(ConnectionString,strsql);
			// The fixed table names are what Ini and the GetExamPageMode methods look up.
			ds.Tables[0].TableName="ExamPageMode";
			return ds;
		}

		/// <summary>
		/// All KS_SJ papers are read here, and Ini later filters them by MBID.
		/// </summary>
		public DataSet ExamPageSelect()
		{
			string strsql="select * from KS_SJ";
			DataSet ds=Access.ExecDataSet(ConnectionString,strsql);
			ds.Tables[0].TableName="ExamPage";
			return ds;
		}

		/// <summary>
		/// All KS_SJCS rows are read here, and the ParamDre relation later links them to their
		/// template.
		/// </summary>
		public DataSet ExamPageParamSelect()
		{
			string strsql="select * from KS_SJCS";
			DataSet ds=Access.ExecDataSet(ConnectionString,strsql);
			ds.Tables[0].TableName="ExamPageParam";
			return ds;
		}

        /// <summary>
        /// 根据指定的试卷模版ID获取指定的试卷模版对象
        /// </summary>
        /// <param name="ExamPageModeID">试卷模版ID</param>
        /// <returns></returns>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID)
        {
            // Any exception, such as an unknown template ID or a missing column, makes the method
            // return null instead of throwing.
            try
            {
                //重新构建DsExamPageMode
                Ini();
                // The entity is built from a copy, so reads here leave the cache alone.
                // DataSet.Copy also copies relations, which is why ds.Relations["ParamDre"] can be
                // found further down.
                DataSet ds = DsExamPageMode.Copy();
                DataRow[] drs_mode = ds.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");
                // If no template has this MBID, indexing the empty array throws, and the catch
                // turns that into null.
                DataRow dr_mode = drs_mode[0];


                ExamPageModeEntity epme = new ExamPageModeEntity();
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = dr_mode["MBMC"].ToString().Trim();
                epme.QuestionGroupID = dr_mode["TKH"].ToString().Trim();
                epme.PageMark = dr_mode["ZFS"].ToString().Trim();
                epme.ModeKens = dr_mode["ZSD"].ToString().Trim();
                epme.ModeType = dr_mode["MBLX"].ToString().Trim();
                // The paper count is stored as text; for example, three KS_SJ rows with this MBID
                // give "3".
                DataRow[] drs_page = ds.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                epme.ModeExamPageCount = drs_page.Length.ToString().Trim();
                //查询试卷列表
                for (int i = 0; i < drs_page.Length; i++)
                {
                    //试卷
                    ExamPageFountainEntity epfe = new ExamPageFountainEntity();
                    epfe.ExamPageID = drs_page[i]["SJH"].ToString().Trim();
                    epfe.ModeID = drs_page[i]["MBID"].ToString().Trim();
                    epfe.QuestionGroupID = drs_page[i]["TKH"].ToString().Trim();
                    epfe.ExamPageMark = drs_page[i]["ZFS"].ToString().Trim();

                    //数据库连接
                    ExamPageAccessDataAccess epmeda = new ExamPageAccessDataAccess(ConnectionString);
                    // Questions are read per paper from that paper's TKH, so papers of one
                    // template may use different question banks.
                    QuestionDataAccessAccess qda = new QuestionDataAccessAccess(epfe.QuestionGroupID.Trim());
                    // The question reader is built with the paper's TKH and then given the
                    // connection; both must be set before QuestionSelect runs.
                    qda.Connection = ConnectionString.Trim();
                    //DataAccess
                    DataSet DS_XQ = epmeda.ExamPageXQ();
                    DataSet DS_ALL = qda.QuestionSelect();
                    // Option rows are loaded once per paper, for that paper's question bank.
                    DataTable DT_Option = ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionString, epfe.QuestionGroupID.Trim());

                    DataRow[] dr1 = DS_XQ.Tables[0].Select("SJH='" + epfe.ExamPageID.Trim() + "'");
                    for (int j = 0; j < dr1.Length; j++)
                    {
                        ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                        epfqe.GroupQuestionID = dr1[j]["GTH"].ToString().Trim();
                        epfqe.PageQuestionID = dr1[j]["PTH"].ToString().Trim();
                        epfqe.QuestionMark = dr1[j]["FS"].ToString().Trim();
                        epfqe.QuestionType = dr1[j]["TX"].ToString().Trim();

                        // The question's GTH is matched against TH in the bank, and only the first
                        // match is used.
                        DataRow[] dr2 = DS_ALL.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                        // Question rows with no match in the bank are skipped, so a paper can end
                        // up with fewer questions than KS_SJXQ lists.
                        if (dr2.Length != 0)
                        {
                            DataRow dr = dr2[0];
                            // Only rows with TX "5" have their option texts (MS) gathered into Pr,
                            // in the order the option table returns them.
                            if (dr["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] drs = DT_Option.Select("TH='" + dr["TH"].ToString().Trim() + "'");
                                string[] options = new string[drs.Length];
                                for (int k = 0; k < drs.Length; k++)
                                {
                                    options[k] = drs[k]["MS"].ToString().Trim();
                                }
                                // For other question types, Pr is left as the entity's default
                                // value.
                                epfqe.Pr = options;
                            }
                            // The text, the four options, ZSD, NYD and TP are copied for every
                            // matched question, whatever its type.
                            epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = dr["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = dr["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = dr["XX4"].ToString().Trim();
                            epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = dr["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = dr["TP"].ToString().Trim();

                            epfe.Questions.Add(epfqe);
                        }
                    }

                    // A paper is added even when none of its KS_SJXQ rows matched the bank,
                    // leaving it with no questions.
                    epme.PageList.Add(epfe);
                }
                //查看试卷模版参数列表
                DataRow[] drs_param = dr_mode.GetChildRows (ds.Relations["ParamDre"]);
                // Each child row of the template through ParamDre becomes one parameter entity,
                // and its ID is kept so that ExamPageModeUpdate can later delete it.
                for (int i = 0; i < drs_param.Length; i++)
                {
                    //试卷参数
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    epmpe.ID = drs_param[i]["ID"].ToString().Trim();
                    epmpe.QuestionType = drs_param[i]["TX"].ToString().Trim();
                    epmpe.StraitGrade = drs_param[i]["NYD"].ToString().Trim();
                    epmpe.Ken = drs_param[i]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = drs_param[i]["FS"].ToString().Trim();
                    epmpe.QuestionCount = drs_param[i]["SL"].ToString().Trim();
                    epme.PageParams.Add(epmpe);
                }


                // The returned entity comes from the copied cache, so changing it does not affect
                // DsExamPageMode.
                return epme;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// 根据指定的试卷模版ID获取指定的试卷模版对象
        /// </summary>
        /// <param name="ExamPageModeID">试卷模版ID</param>
        /// <param name="b">是否查询试卷列表</param>
        /// <returns></returns>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID, bool b)
        {
            // Works like the one-argument overload, but with b false the paper loop is skipped;
            // ModeExamPageCount and the parameters are filled in either case.
            try
            {
                //重新构建DsExamPageMode
                Ini();
                DataSet ds = DsExamPageMode.Copy();
                DataRow[] drs_mode = ds.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");
                DataRow dr_mode = drs_mode[0];


                ExamPageModeEntity epme = new ExamPageModeEntity();
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = dr_mode["MBMC"].ToString().Trim();
                epme.QuestionGroupID = dr_mode["TKH"].ToString().Trim();
                epme.PageMark = dr_mode["ZFS"].ToString().Trim();
                epme.ModeType = dr_mode["MBLX"].ToString().Trim();
                epme.ModeKens = dr_mode["ZSD"].ToString().Trim();
                DataRow[] drs_page = ds.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                epme.ModeExamPageCount = drs_page.Length.ToString().Trim();
                // When b is false, PageList stays as the entity created it, and no question-bank
                // or option queries run.
                if (b)
                {
                    //查询试卷列表
                    for (int i = 0; i < drs_page.Length; i++)
                    {
                        //试卷
                        ExamPageFountainEntity epfe = new ExamPageFountainEntity();
                        epfe.ExamPageID = drs_page[i]["SJH"].ToString().Trim();
                        epfe.ModeID = drs_page[i]["MBID"].ToString().Trim();
                        epfe.QuestionGroupID = drs_page[i]["TKH"].ToString().Trim();
                        epfe.ExamPageMark = drs_page[i]["ZFS"].ToString().Trim();

                        //数据库连接
                        ExamPageAccessDataAccess epmeda = new ExamPageAccessDataAccess(ConnectionString);
                        QuestionDataAccessAccess qda = new QuestionDataAccessAccess(epfe.QuestionGroupID.Trim());
                        qda.Connection = ConnectionString.Trim();
                        //DataAccess
                        DataSet DS_XQ = epmeda.ExamPageXQ();
                        DataSet DS_ALL = qda.QuestionSelect();
                        DataTable DT_Option = ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionString, epfe.QuestionGroupID.Trim());

                        DataRow[] dr1 = DS_XQ.Tables[0].Select("SJH='" + epfe.ExamPageID.Trim() + "'");
                        for (int j = 0; j < dr1.Length; j++)
                        {
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = dr1[j]["GTH"].ToString().Trim();
                            epfqe.PageQuestionID = dr1[j]["PTH"].ToString().Trim();
                            epfqe.QuestionMark = dr1[j]["FS"].ToString().Trim();
                            epfqe.QuestionType = dr1[j]["TX"].ToString().Trim();

                            DataRow[] dr2 = DS_ALL.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                            // As in the one-argument overload, a missing bank question is skipped.
                            if (dr2.Length == 0)
                                continue;
                            DataRow dr = dr2[0];
                            if (dr["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] drs = DT_Option.Select("TH='" + dr["TH"].ToString().Trim() + "'");
                                string[] options = new string[drs.Length];
                                for (int k = 0; k < drs.Length; k++)
                                {
                                    options[k] = drs[k]["MS"].ToString().Trim();
                                }
                                epfqe.Pr = options;
                            }
                            epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = dr["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = dr["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = dr["XX4"].ToString().Trim();
                            epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = dr["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = dr["TP"].ToString().Trim();

                            epfe.Questions.Add(epfqe);
                        }

                        epme.PageList.Add(epfe);
                    }
                }
                //查看试卷模版参数列表
                DataRow[] drs_param = dr_mode.GetChildRows (ds.Relations["ParamDre"]);
                for (int i = 0; i < drs_param.Length; i++)
                {
                    //试卷参数
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    epmpe.ID = drs_param[i]["ID"].ToString().Trim();
                    epmpe.QuestionType = drs_param[i]["TX"].ToString().Trim();
                    epmpe.StraitGrade = drs_param[i]["NYD"].ToString().Trim();
                    epmpe.Ken = drs_param[i]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = drs_param[i]["FS"].ToString().Trim();
                    epmpe.QuestionCount = drs_param[i]["SL"].ToString().Trim();
                    epme.PageParams.Add(epmpe);
                }


                // The template fields and parameter list are filled in both cases; only PageList
                // depends on b.
                return epme;
            }
            catch 
            {
                // A missing template or any failed query gives null here, as in the other
                // overload.
                return null;
            }
        }
        /// <summary>
        /// Returns the distinct ZSD values of the template's parameters joined by commas, e.g.
        /// "a,b"; returns "" when there are none.
        /// </summary>
        public string GetModeKen (string ExamPageModeID)
        {
            // The query has no ORDER BY, so the order of the values in the result is whatever the
            // provider returns.
            string sql="select distinct ZSD from KS_SJCS where MBID=?";
            DataSet ds=SelectByModeID(sql,ExamPageModeID.Trim ());
            string result="";
            for (int i=0;i <ds.Tables[0].Rows .Count;i++)
            {
                // Every value except the last gets a trailing comma; for example, rows x, y and z
                // give "x,y,z", and a single row gives just its value.
                if (i!=ds.Tables[0].Rows .Count -1)
                {
                    result+=ds.Tables[0].Rows[i]["ZSD"].ToString().Trim() +",";
                }
                else
                {
                    result+=ds.Tables[0].Rows[i]["ZSD"].ToString().Trim();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Same as GetModeKen but for NYD; it returns "" when the template has no parameters.
        /// </summary>
        public string GetModeStraitGrade(string ExamPageModeID)
        {
            // This builds the string the same way as GetModeKen; for example, NYD rows 1 and 2
            // give "1,2".
            string sql="select distinct NYD from KS_SJCS where MBID=?";
            DataSet ds=SelectByModeID(sql,ExamPageModeID.Trim ());
            string result="";
            for (int i=0;i <ds.Tables[0].Rows .Count;i++)
            {
                if (i!=ds.Tables[0].Rows .Count -1)
                {
                    result+=ds.Tables[0].Rows[i]["NYD"].ToString().Trim() +",";
                }
                else
                {
                    result+=ds.Tables[0].Rows[i]["NYD"].ToString().Trim();
                }
            }
            return result;
        }

		#endregion

        /// <summary>
        /// Uses the static ConnectionString; the single "?" binds modeID by position. The
        /// connection and adapter are disposed on exit.
        /// </summary>
        private static DataSet SelectByModeID(string sql, string modeID)
        {
            // A new DataSet is returned on each call, so callers share no state through it.
            DataSet ds = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            using (OleDbDataAdapter da = new OleDbDataAdapter(sql, conn))
            {
                // The mode ID is bound as the single positional "?" and is the only parameter the
                // query takes.
                da.SelectCommand.Parameters.Add(new OleDbParameter("?", modeID));
                // Fill opens the closed connection itself and closes it again when done, so no
                // explicit Open call is needed.
                da.Fill(ds);
            }
            return ds;
        }
    }
}
