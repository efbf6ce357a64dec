/*
 * Reads and writes exam paper templates. A template row goes to KS_SJMB under a randomly drawn
 * number, and its rules go to KS_SJCS, one row per parameter. Ini loads templates, papers and
 * rules into one DataSet linked by MBID; the constructor runs it, and so does each GetExamPageMode
 * call, so reads see current rows. GetExamPageMode then builds an ExamPageModeEntity holding the
 * template's rules and, unless told not to, every paper of the template with its questions.
 * GetModeKen and GetModeStraitGrade return a template's distinct ZSD or NYD values as
 * comma-separated text.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace Sun.WebExam
{
    /// <summary>
    /// 组卷规则数据层
    /// </summary>
    public class ExamPageModeAccessAccess
    {
        /// <summary>
        /// Passed on to the per-paper data-access objects created in GetExamPageMode.
        /// </summary>
        public string ConnectionString = "";
        private LocalDb ldb = new LocalDb();
        /// <summary>
        /// Rebuilt by Ini with tables ExamPageMode, ExamPage and ExamPageParam and the relation
        /// ParamDre.
        /// </summary>
        private DataSet DsExamPageMode = null;
        public ExamPageModeAccessAccess(string connectionString)
        {
            ConnectionString = connectionString;
            Ini();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes, e.g. it's becomes it''s; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 只允许数字进入SQL语句
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            // "12" stays "12", while "12a" or an empty string becomes NULL, and MBID=NULL matches
            // no row in SQL.
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        /// <summary>
        /// 初始化对象
        /// </summary>
        private void Ini()
        {
            //初始化保存题库的DataSet
            //增加组卷模板表
            try
            {
                DsExamPageMode = new DataSet();
                // The fresh DataSet is replaced by ExamPageModeSelect's result, whose table is
                // named ExamPageMode. The other two tables are added as copies because a DataTable
                // can belong to only one DataSet.
                DsExamPageMode = ExamPageModeSelect();
                //增加组卷表
                DsExamPageMode.Tables.Add(ExamPageSelect().Tables["ExamPage"].Copy());
                //增加组卷参数表
                DsExamPageMode.Tables.Add(ExamPageParamSelect().Tables["ExamPageParam"].Copy());
                //参数表与组卷模板表的字段设置
                DataRelation paramDre = new DataRelation("ParamDre",
                    DsExamPageMode.Tables["ExamPageMode"].Columns["MBID"],
                    DsExamPageMode.Tables["ExamPageParam"].Columns["MBID"],
                    false);
                // The final false argument creates no constraints, so rule rows whose MBID has no
                // template row do not stop the relation from being added. Any exception here is
                // swallowed, so DsExamPageMode may lack tables or the relation; both
                // GetExamPageMode overloads catch their own failures and return null.
                DsExamPageMode.Relations.Add(paramDre);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 增加试卷组卷规则
        /// </summary>
        /// <param name="epme"></param>
        /// <returns></returns>
        public bool ExamPageModeAdd(ExamPageModeEntity epme)
        {

            Random nm = new Random();
            // Next's upper bound is exclusive, so numbers run from 1000 to 9999998.
            int TH = nm.Next(1000, 9999999);

            DataSet ldstpe = ExamPageModeSelect();

            //判断是否已经存在该模板编号
            while (ldstpe.Tables[0].Select("MBID=" + TH.ToString().Trim()).Length != 0)
                TH = nm.Next(1000, 9999999);

            // The number is redrawn until no loaded KS_SJMB row has that MBID. It is then written
            // back into the caller's entity, so after the call the entity holds the new template
            // number.
            epme.ModeID = TH.ToString().Trim();
            // MBID is inserted unquoted, as a number; the other fields go in as quoted, escaped
            // text.
            string sql1 = "insert into KS_SJMB(MBID,MBMC,TKH,ZFS,MBLX,ZSD) values(" + epme.ModeID.Trim() + ",'" + SqlText(epme.ModeName) + "','" + SqlText(epme.QuestionGroupID.Trim()) + "','" + SqlText(epme.PageMark.Trim()) + "','" + SqlText(epme.ModeType.Trim()) + "','" + SqlText(epme.ModeKens.Trim()) + "')";

            // The result depends only on ExecScalar's value being positive; the rule inserts below
            // do not affect it.
            bool b = ldb.ExecScalar(sql1) > 0;

            for (int i = 0; i < epme.PageParams.Count; i++)
            {
                //然后需要将这些添加到组卷参数表里面去
                string sql2 = "insert into KS_SJCS(MBID,TX,NYD,ZSD,FS,SL) values('" + epme.ModeID.Trim() + "','" + SqlText(epme.PageParams[i].QuestionType.Trim()) + "','" + SqlText(epme.PageParams[i].StraitGrade.Trim()) + "','" + SqlText(epme.PageParams[i].Ken.Trim()) + "','" + SqlText(epme.PageParams[i].QuestionMark.Trim()) + "','" + SqlText(epme.PageParams[i].QuestionCount) + "')";
                // Each rule row carries the new MBID as quoted text; QuestionCount is escaped but
                // not trimmed.
                ldb.ExecCommand(sql2);
               
            }

            return b;
        }

        /// <summary>
        /// 删除组卷模板
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public bool ExamPageModeDelete(String ExamPageModeID)
        {
            // SqlNumber keeps the statement numeric; a non-numeric ID becomes MBID=NULL, deletes
            // nothing, and the method returns false.
            string sql = "delete from KS_SJMB where MBID=" + SqlNumber(ExamPageModeID.Trim());

            return (ldb.ExecCommand(sql) > 0 ? true : false);
        }

        /// <summary>
        /// 查询所有的组卷模板
        /// </summary>
        /// <returns></returns>
        public DataSet ExamPageModeSelect()
        {

            string sql = "select * from KS_SJMB";
            DataSet ldstpe = new DataSet();
            // The table name ExamPageMode is what Ini and GetExamPageMode look up.
            ldb.Exec4DS(sql, "ExamPageMode", out ldstpe);
            return ldstpe;
        }
       /// <summary>
       /// 查询所有组卷记录
       /// </summary>
       /// <returns></returns>
        public DataSet ExamPageSelect()
        {
            string sql ="select * from KS_SJ";
            DataSet dsStudents = new DataSet();
            // Named ExamPage so Ini can find it when copying it into DsExamPageMode.
            ldb.Exec4DS(sql, "ExamPage", out dsStudents);
            return dsStudents;
        }
        /// <summary>
        /// 查询组卷参数
        /// </summary>
        /// <returns></returns>
        public DataSet ExamPageParamSelect()
        {
            string sql = "select * from KS_SJCS";
            DataSet dsStudents = new DataSet();
            // Named ExamPageParam, the child table of the ParamDre relation.
            ldb.Exec4DS(sql, "ExamPageParam", out dsStudents);
            return dsStudents;
        }
     
        /// <summary>
        /// 根据编辑码来查询对应的组卷模板
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID)
        {
            try
            {
                // Reloads all three tables on every call, so rows written since construction are
                // seen; the copy below keeps the ParamDre relation.
                Ini();
                //怎样获取试卷
                DataSet dsAllPage = DsExamPageMode.Copy();
                DataRow[] drPageMode = dsAllPage.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");
                // An unknown number leaves drPageMode empty, and this index throws; the catch
                // turns that, and any other failure, into a null result.
                DataRow modeRow = drPageMode[0];
                ExamPageModeEntity epme = new ExamPageModeEntity();

                //设置模板的基本信息
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = modeRow["MBMC"].ToString().Trim();
                epme.QuestionGroupID = modeRow["TKH"].ToString().Trim();
                epme.PageMark = modeRow["ZFS"].ToString().Trim();
                epme.ModeKens = modeRow["ZSD"].ToString().Trim();
                epme.ModeType = modeRow["MBLX"].ToString().Trim();
                DataRow[] drExamPage = dsAllPage.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                // Number of papers with this MBID, as text, e.g. "3".
                epme.ModeExamPageCount = drExamPage.Length.ToString().Trim();
             
                for (int i = 0; i < drExamPage.Length; i++)
                {
                    //设置组卷规则的组卷方式
                    ExamPageFountainEntity epe = new ExamPageFountainEntity();
                    epe.ExamPageID = drExamPage[i]["SJH"].ToString().Trim();
                    epe.ModeID = drExamPage[i]["MBID"].ToString().Trim();
                    epe.QuestionGroupID = drExamPage[i]["TKH"].ToString().Trim();
                    epe.ExamPageMark = drExamPage[i]["ZFS"].ToString().Trim();

                    //设置每个组卷对应的组卷项目
                    ExamPageAccessDataAccess epa = new ExamPageAccessDataAccess(ConnectionString);
                    // The detail table and the question bank are queried again for each paper of
                    // the template.
                    QuestionDataAccessAccess qdda = new QuestionDataAccessAccess(epe.QuestionGroupID.Trim());
                    qdda.Connection = ConnectionString.Trim();
                    DataSet dsExamPageXQ = epa.ExamPageXQ();
                    DataSet questiondstpe = qdda.QuestionSelect();
                    ManipulationDataAccessAccess mdda = new ManipulationDataAccessAccess();
                    DataTable dtAllMainptRow = mdda.ManipulationQuestionSelect(epe.QuestionGroupID.Trim());

                    DataRow[] drPageXQ = dsExamPageXQ.Tables[0].Select("SJH='" + epe.ExamPageID.Trim() + "'");
                    for (int j = 0; j < drPageXQ.Length; j++)
                    {
                        ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                        epfqe.GroupQuestionID = drPageXQ[j]["GTH"].ToString().Trim();
                        epfqe.PageQuestionID = drPageXQ[j]["PTH"].ToString().Trim();
                        epfqe.QuestionMark = drPageXQ[j]["FS"].ToString().Trim();
                        epfqe.QuestionType = drPageXQ[j]["TX"].ToString().Trim();
                        DataRow[] drs = questiondstpe.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                        // Detail rows whose GTH matches no TH in the bank are left out, so a paper
                        // can hold fewer questions than it has KS_SJXQ rows.
                        if (drs.Length != 0)
                        {
                            DataRow drsd = drs[0];
                            // Type "5" is read from the bank row, and here Pr holds only MS
                            // values, with no "$" joining.
                            if (drsd["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] drMainRow = dtAllMainptRow.Select("TH='" + drsd["TH"].ToString().Trim() + "'");
                                string[] strP = new string[drMainRow.Length];
                                for (int h = 0; h < drMainRow.Length; h++)
                                    strP[h] = drMainRow[h]["MS"].ToString().Trim();

                                epfqe.Pr = strP;
                            }
                            epfqe.QuestionMS = drsd["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = drsd["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = drsd["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = drsd["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = drsd["XX4"].ToString().Trim();
                            epfqe.QuestionKen = drsd["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = drsd["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = drsd["TP"].ToString().Trim();
                            epe.Questions.Add(epfqe);
                        }
                    }
                    // A paper is added to PageList even when none of its questions were found.
                    epme.PageList.Add(epe);

                }
                //添加参数

                DataRow[] the_drw = modeRow.GetChildRows(dsAllPage.Relations["ParamDre"]);
                //获取该模板的所有组卷参数
                for (int i = 0; i < the_drw.Length; i++)
                {


                    //设置组卷模板的组卷参数
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    // Rules are the child rows of the template row through ParamDre, that is,
                    // KS_SJCS rows with the same MBID.
                    epmpe.ID = the_drw[i]["ID"].ToString().Trim();
                    epmpe.QuestionType = the_drw[i]["TX"].ToString().Trim();
                    epmpe.StraitGrade = the_drw[i]["NYD"].ToString().Trim();
                    epmpe.Ken = the_drw[i]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = the_drw[i]["FS"].ToString().Trim();
                    epmpe.QuestionCount = the_drw[i]["SL"].ToString().Trim();

                    epme.PageParams.Add(epmpe);

                }
                return epme;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 当没有组卷项目的时候
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <param name="bRoleValue">是否需要加载组卷项目</param>
        /// <returns></returns>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID,bool bRoleValue)
        {
            // Works like the one-argument overload, except that a false bRoleValue skips building
            // PageList.
            try
            {
                Ini();

                //怎样获取试卷
                DataSet dsAllPage = DsExamPageMode.Copy();
                DataRow[] drPageMode = dsAllPage.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");
                DataRow modeRow = drPageMode[0];
                ExamPageModeEntity epme = new ExamPageModeEntity();

                //设置模板的基本信息
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = modeRow["MBMC"].ToString().Trim();
                epme.QuestionGroupID = modeRow["TKH"].ToString().Trim();
                epme.PageMark = modeRow["ZFS"].ToString().Trim();
                epme.ModeType = modeRow["MBLX"].ToString().Trim();
                epme.ModeKens = modeRow["ZSD"].ToString().Trim();
                DataRow[] drExamPage = dsAllPage.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                epme.ModeExamPageCount = drExamPage.Length.ToString().Trim();

                // When false, PageList stays empty even if papers exist, while ModeExamPageCount
                // above still holds their number, e.g. "3".
                if (bRoleValue)
                {
                    for (int i = 0; i < drExamPage.Length; i++)
                    {
                        //设置组卷规则的组卷方式
                        ExamPageFountainEntity epe = new ExamPageFountainEntity();
                        epe.ExamPageID = drExamPage[i]["SJH"].ToString().Trim();
                        epe.ModeID = drExamPage[i]["MBID"].ToString().Trim();
                        epe.QuestionGroupID = drExamPage[i]["TKH"].ToString().Trim();
                        epe.ExamPageMark = drExamPage[i]["ZFS"].ToString().Trim();

                        //设置每个组卷对应的组卷项目
                        ExamPageAccessDataAccess epa = new ExamPageAccessDataAccess(ConnectionString);
                        QuestionDataAccessAccess qdda = new QuestionDataAccessAccess(epe.QuestionGroupID.Trim());
                        qdda.Connection = ConnectionString.Trim();
                        DataSet dsExamPageXQ = epa.ExamPageXQ();
                        DataSet questiondstpe = qdda.QuestionSelect();
                        ManipulationDataAccessAccess mdda = new ManipulationDataAccessAccess();
                        DataTable dtAllMainptRow = mdda.ManipulationQuestionSelect(epe.QuestionGroupID.Trim());

                        DataRow[] drPageXQ = dsExamPageXQ.Tables[0].Select("SJH='" + epe.ExamPageID.Trim() + "'");
                        for (int j = 0; j < drPageXQ.Length; j++)
                        {
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = drPageXQ[j]["GTH"].ToString().Trim();
                            epfqe.PageQuestionID = drPageXQ[j]["PTH"].ToString().Trim();
                            epfqe.QuestionMark = drPageXQ[j]["FS"].ToString().Trim();
                            epfqe.QuestionType = drPageXQ[j]["TX"].ToString().Trim();
                            DataRow[] drs = questiondstpe.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                            // As in the single-argument overload, detail rows whose question no
                            // longer exists are skipped.
                            if (drs.Length == 0)
                                continue;
                            DataRow drsd = drs[0];
                            if (drsd["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] drMainRow = dtAllMainptRow.Select("TH='" + drsd["TH"].ToString().Trim() + "'");
                                string[] strP = new string[drMainRow.Length];
                                for (int h = 0; h < drMainRow.Length; h++)
                                    strP[h] = drMainRow[h]["MS"].ToString().Trim();

                                epfqe.Pr = strP;
                            }
                            epfqe.QuestionMS = drsd["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = drsd["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = drsd["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = drsd["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = drsd["XX4"].ToString().Trim();
                            epfqe.QuestionKen = drsd["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = drsd["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = drsd["TP"].ToString().Trim();
                            epe.Questions.Add(epfqe);
                        }
                        epme.PageList.Add(epe);

                    }
                }
                //添加参数

                DataRow[] the_drw = modeRow.GetChildRows(dsAllPage.Relations["ParamDre"]);
                //获取该模板的所有组卷参数
                for (int i = 0; i < the_drw.Length; i++)
                {
                    //设置组卷模板的组卷参数
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    // Rules are loaded whatever bRoleValue is.
                    epmpe.ID = the_drw[i]["ID"].ToString().Trim();
                    epmpe.QuestionType = the_drw[i]["TX"].ToString().Trim();
                    epmpe.StraitGrade = the_drw[i]["NYD"].ToString().Trim();
                    epmpe.Ken = the_drw[i]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = the_drw[i]["FS"].ToString().Trim();
                    epmpe.QuestionCount = the_drw[i]["SL"].ToString().Trim();

                    epme.PageParams.Add(epmpe);

                }
                return epme;
            }

            catch
            {
                // Null for an unknown template number or any failure during loading.
                return null;
            }
        }
        /// <summary>
        /// 获取组卷规则的相应的知识点
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public string GetModeKen(string ExamPageModeID)
        {
            DataSet dsKen=new DataSet();
            string strKens = "";
            //获取该模板的知识点，以逗号分隔返回
            string strSql = "select distinct ZSD from KS_SJCS where MBID=" + SqlNumber(ExamPageModeID.Trim()) + "";
            ldb.Exec4DS(strSql, "tbl", out dsKen);
            //遍历所有的记录
            for (int i = 0; i < dsKen.Tables[0].Rows.Count; i++)
            {
                // A comma follows every value but the last, so rows "a", "b", "c" give "a,b,c";
                // one row gives just "a", and no rows give "".
                if (i != dsKen.Tables[0].Rows.Count - 1)
                    strKens += dsKen.Tables[0].Rows[i]["ZSD"].ToString().Trim() + ",";
                else
                    strKens += dsKen.Tables[0].Rows[i]["ZSD"].ToString().Trim();
            }
            return strKens;

        }
        /// <summary>
        /// 获取组卷规则的相应的年级段
        /// </summary>
        /// <param name="ExamPageModeID"></param>
        /// <returns></returns>
        public string GetModeStraitGrade(string ExamPageModeID)
        {
            DataSet dsKen = new DataSet();
            string strKens = "";
            //获取该模板的年级段，以逗号分隔返回
            string strSql = "select distinct NYD from KS_SJCS where MBID=" + SqlNumber(ExamPageModeID.Trim()) + "";
            ldb.Exec4DS(strSql, "tbl", out dsKen);
            //遍历所有的记录
            for (int i = 0; i < dsKen.Tables[0].Rows.Count; i++)
            {
                // Joined like GetModeKen, e.g. NYD values "1" and "2" give "1,2".
                if (i != dsKen.Tables[0].Rows.Count - 1)
                    strKens += dsKen.Tables[0].Rows[i]["NYD"].ToString().Trim() + ",";
                else
                    strKens += dsKen.Tables[0].Rows[i]["NYD"].ToString().Trim();
            }
            return strKens;

        }

    }
}
