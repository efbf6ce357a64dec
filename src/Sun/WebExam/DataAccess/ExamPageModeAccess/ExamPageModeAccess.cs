/*
 * Reads and writes exam page templates in KS_SJMB and their parameter rows in KS_SJCS, and builds
 * a template entity together with its exam pages (KS_SJ) and their questions. The constructor
 * stores the connection string and builds a cached DataSet of three tables, linked by the ParamDre
 * relation on MBID. The update method and both read methods rebuild that cache first, so they see
 * the database as it is when they are called. Add and update write the template row, plus one
 * KS_SJCS row per PageParams entry, through SqlServer.ExecNonQuery. The read methods catch every
 * exception and return null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.ExamPageAdm;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;

namespace Sun.WebExam.DataAccess.ExamPageModeAccess
{
    public class ExamPageModeAccess : IExamPageModeAccess
    {
        /// <summary>
        /// Static, so every instance shares one value; constructing any instance replaces the
        /// string used by all existing instances too.
        /// </summary>
        public static string ConnectionString = "";

        /// <summary>
        /// Cache built by Ini with tables ExamPageMode (KS_SJMB), ExamPage (KS_SJ) and
        /// ExamPageParam (KS_SJCS), and relation ParamDre from ExamPageMode.MBID to
        /// ExamPageParam.MBID.
        /// </summary>
        private DataSet DsExamPageMode = null;

        public ExamPageModeAccess(string connectionString)
        {
            ConnectionString = connectionString;
            // Loads the cache at once; a failure during the load is caught inside Ini, so it never
            // escapes the constructor.
            Ini();
        }

        private void Ini()
        {
            // Any exception, such as a missing table or column, is caught and ignored; the cache
            // then holds whatever was built before the failure, and later lookups through it may
            // fail.
            try
            {
                DsExamPageMode = new DataSet();

                // The DataSet returned by ExamPageModeSelect becomes the cache itself, with its
                // table already named ExamPageMode.
                DsExamPageMode = ExamPageModeSelect();
                // Copy is needed because a DataTable can belong to only one DataSet; adding the
                // table that still sits in the returned DataSet would throw.
                DsExamPageMode.Tables.Add(ExamPageSelect().Tables["ExamPage"].Copy());
                DsExamPageMode.Tables.Add(ExamPageParamSelect().Tables["ExamPageParam"].Copy());

                // Passing false creates no constraints, so duplicate MBIDs in the parent table and
                // parameter rows with no matching template do not make the add fail.
                DataRelation dre = new DataRelation("ParamDre", DsExamPageMode.Tables["ExamPageMode"].Columns["MBID"], DsExamPageMode.Tables["ExamPageParam"].Columns["MBID"], false);
                DsExamPageMode.Relations.Add(dre);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Inserts a new template under a freshly chosen MBID and writes that ID back into
        /// epme.ModeID so the caller can read it. Then inserts one KS_SJCS row per PageParams
        /// entry. Returns true when the template insert affected a row; the parameter inserts do
        /// not affect the result.
        /// </summary>
        public bool ExamPageModeAdd(ExamPageModeEntity epme)
        {
            Random newNum = new Random();
            // Next(1000, 9999999) yields 1000 through 9999998 inclusive.
            int iD = newNum.Next(1000, 9999999);
            DataSet ds = ExamPageModeSelect();
            // Draws again while any row read just above already has that MBID; if 4321 is taken, a
            // new number is drawn until a free one turns up.
            while (ds.Tables[0].Select("MBID=" + iD.ToString().Trim()).Length > 0)
                iD = newNum.Next(1000, 9999999);
            epme.ModeID = iD.ToString().Trim();
            string sql = "insert into KS_SJMB(MBID,MBMC,TKH,ZFS,MBLX,ZSD) values(@MBID,@MBMC,@TKH,@ZFS,@MBLX,@ZSD)";
            // ModeName is the only template field that may be null, and it is stored as an empty
            // string; the other fields are trimmed, so they must be non-null.
            bool isSuccess = SqlServer.ExecNonQuery(ConnectionString, sql, new SqlParameter[] {
                new SqlParameter("@MBID", epme.ModeID.Trim()),
                new SqlParameter("@MBMC", epme.ModeName ?? ""),
                new SqlParameter("@TKH", epme.QuestionGroupID.Trim()),
                new SqlParameter("@ZFS", epme.PageMark.Trim()),
                new SqlParameter("@MBLX", epme.ModeType.Trim()),
                new SqlParameter("@ZSD", epme.ModeKens.Trim()) }) > 0;
            // Parameter rows are written even when the template insert reported no affected row.
            // QuestionCount is the only parameter field that may be null, and it is stored as an
            // empty string.
            for (int i = 0; i < epme.PageParams.Count; i++)
            {
                string sqlParam = "insert into KS_SJCS(MBID,TX,NYD,ZSD,FS,SL) values(@MBID,@TX,@NYD,@ZSD,@FS,@SL)";
                SqlServer.ExecNonQuery(ConnectionString, sqlParam, new SqlParameter[] {
                    new SqlParameter("@MBID", epme.ModeID.Trim()),
                    new SqlParameter("@TX", epme.PageParams[i].QuestionType.Trim()),
                    new SqlParameter("@NYD", epme.PageParams[i].StraitGrade.Trim()),
                    new SqlParameter("@ZSD", epme.PageParams[i].Ken.Trim()),
                    new SqlParameter("@FS", epme.PageParams[i].QuestionMark.Trim()),
                    new SqlParameter("@SL", epme.PageParams[i].QuestionCount ?? "") });
            }
            return isSuccess;
        }

        /// <summary>
        /// Deletes one template row by trimmed ID and returns true when at least one row was
        /// removed; its KS_SJCS rows are not touched here.
        /// </summary>
        public bool ExamPageModeDelete(string ExamPageModeID)
        {
            string sql = "delete from KS_SJMB where MBID=@MBID";
            return SqlServer.ExecNonQuery(ConnectionString, sql, new SqlParameter[] { new SqlParameter("@MBID", ExamPageModeID.Trim()) }) > 0;
        }

        public void ExamPageModeDelete(string[] ExamPageModeIDA)
        {
            // Deletes every KS_SJMB row whose MBID is in the array, through
            // SqlServer.DeleteArrayID; no result is returned.
            SqlServer.DeleteArrayID(ConnectionString, "KS_SJMB", "MBID", ExamPageModeIDA);
        }

        /// <summary>
        /// Replaces a template's parameter rows and rewrites its fields. It refreshes the cache,
        /// deletes the current KS_SJCS rows found through ParamDre, and updates TKH and ZFS on
        /// KS_KSXX rows with the same MBID. It then inserts the new PageParams rows and updates
        /// KS_SJMB last. The return value reflects only that last update.
        /// </summary>
        public bool ExamPageModeUpdate(ExamPageModeEntity epme)
        {
            // The cache must be current, so that the child rows found below are the ones in
            // KS_SJCS now.
            Ini();
            // Throws IndexOutOfRangeException when no template has this ModeID, before anything is
            // written, since this method has no catch. A template with three KS_SJCS rows gives
            // numCount 3, and iDsA then holds their three ID values.
            int numCount = DsExamPageMode.Tables["ExamPageMode"].Select("MBID='" + epme.ModeID.Trim() + "'")[0].GetChildRows("ParamDre").Length;
            string[] iDsA = new string[numCount];
            for (int i = 0; i < numCount; i++)
                iDsA[i] = DsExamPageMode.Tables["ExamPageMode"].Select("MBID='" + epme.ModeID.Trim() + "'")[0].GetChildRows("ParamDre")[i]["ID"].ToString().Trim();
            // Deleting the old rows before inserting means the template ends up with exactly the
            // rows in PageParams, not the old rows plus the new ones.
            SqlServer.DeleteArrayID(ConnectionString, "KS_SJCS", "ID", iDsA);

            // KS_KSXX rows tied to this MBID take on the template's new TKH and ZFS.
            string sqlExamPageMode = "update KS_KSXX set TKH=@TKH,ZFS=@ZFS where MBID=@MBID";
            SqlServer.ExecNonQuery(ConnectionString, sqlExamPageMode, new SqlParameter[] {
                new SqlParameter("@TKH", epme.QuestionGroupID.Trim()),
                new SqlParameter("@ZFS", epme.PageMark.Trim()),
                new SqlParameter("@MBID", epme.ModeID.Trim()) });

            // Built here but executed only after the parameter inserts below.
            string sql = "update KS_SJMB set MBMC=@MBMC, TKH=@TKH, ZFS=@ZFS, MBLX=@MBLX,ZSD=@ZSD where MBID=@MBID";
            for (int i = 0; i < epme.PageParams.Count; i++)
            {
                string sqlParam = "insert into KS_SJCS(MBID,TX,NYD,ZSD,FS,SL) values(@MBID,@TX,@NYD,@ZSD,@FS,@SL)";
                SqlServer.ExecNonQuery(ConnectionString, sqlParam, new SqlParameter[] {
                    new SqlParameter("@MBID", epme.ModeID.Trim()),
                    new SqlParameter("@TX", epme.PageParams[i].QuestionType.Trim()),
                    new SqlParameter("@NYD", epme.PageParams[i].StraitGrade.Trim()),
                    new SqlParameter("@ZSD", epme.PageParams[i].Ken.Trim()),
                    new SqlParameter("@FS", epme.PageParams[i].QuestionMark.Trim()),
                    new SqlParameter("@SL", epme.PageParams[i].QuestionCount ?? "") });
            }

            // ModeName is trimmed here, so a null ModeName throws at this point, after the
            // parameter rows have already been replaced.
            return SqlServer.ExecNonQuery(ConnectionString, sql, new SqlParameter[] {
                new SqlParameter("@MBMC", epme.ModeName.Trim()),
                new SqlParameter("@TKH", epme.QuestionGroupID.Trim()),
                new SqlParameter("@ZFS", epme.PageMark.Trim()),
                new SqlParameter("@MBLX", epme.ModeType.Trim()),
                new SqlParameter("@ZSD", epme.ModeKens.Trim()),
                new SqlParameter("@MBID", epme.ModeID.Trim()) }) > 0;
        }

        public DataSet ExamPageModeSelect()
        {
            string sql = "select * from KS_SJMB";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql);
            // Renames the first table to ExamPageMode, the name Ini and the lookups use; the two
            // methods below do the same with ExamPage and ExamPageParam.
            ds.Tables[0].TableName = "ExamPageMode";
            return ds;
        }

        public DataSet ExamPageSelect()
        {
            string sql = "select * from KS_SJ";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql);
            ds.Tables[0].TableName = "ExamPage";
            return ds;
        }

        public DataSet ExamPageParamSelect()
        {
            string sql = "select * from KS_SJCS";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql);
            ds.Tables[0].TableName = "ExamPageParam";
            return ds;
        }

        /// <summary>
        /// Builds the full template: fields from KS_SJMB, one page entity per KS_SJ row with the
        /// same MBID, each filled with its questions, and the parameter rows. Any exception,
        /// including having no template with this ID, yields null.
        /// </summary>
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID)
        {
            try
            {
                Ini();
                // Works on a copy so nothing below changes the cached DataSet; the copy keeps the
                // ParamDre relation, which is read by name at the end.
                DataSet ds = DsExamPageMode.Copy();
                DataRow[] dr = ds.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");

                DataRow r = dr[0];
                ExamPageModeEntity epme = new ExamPageModeEntity();
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = r["MBMC"].ToString().Trim();
                epme.QuestionGroupID = r["TKH"].ToString().Trim();
                epme.PageMark = r["ZFS"].ToString().Trim();
                epme.ModeKens = r["ZSD"].ToString().Trim();
                epme.ModeType = r["MBLX"].ToString().Trim();
                DataRow[] rExamPage = ds.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                // Counts the matching KS_SJ rows, so two pages give "2".
                epme.ModeExamPageCount = rExamPage.Length.ToString().Trim();

                for (int examPageIndex = 0; examPageIndex < rExamPage.Length; examPageIndex++)
                {
                    ExamPageFountainEntity epfe = new ExamPageFountainEntity();
                    epfe.ExamPageID = rExamPage[examPageIndex]["SJH"].ToString().Trim();
                    epfe.ModeID = rExamPage[examPageIndex]["MBID"].ToString().Trim();
                    epfe.QuestionGroupID = rExamPage[examPageIndex]["TKH"].ToString().Trim();
                    epfe.ExamPageMark = rExamPage[examPageIndex]["ZFS"].ToString().Trim();

                    // These accessors are created for each page, and ExamPageXQ and QuestionSelect
                    // run again for every page; the question set depends on the page's TKH.
                    ExamPageDataAccess epeda = new ExamPageDataAccess(ConnectionString);
                    QuestionDataAccess qda = new QuestionDataAccess(epfe.QuestionGroupID.Trim());
                    qda.ConnectionString = ConnectionString.Trim();

                    DataSet dt = epeda.ExamPageXQ();
                    DataSet dsQ = qda.QuestionSelect();

                    DataTable driveTable = ManipulationDataAccess.ManipulationQuestionSelect(ConnectionString, epfe.QuestionGroupID.Trim());

                    // Rows of ExamPageXQ's first table whose SJH equals the page ID; each one
                    // yields a question entity with GTH, PTH, FS and TX.
                    DataRow[] daXQ = dt.Tables[0].Select("SJH='" + epfe.ExamPageID.Trim() + "'");
                    for (int eqIndex = 0; eqIndex < daXQ.Length; eqIndex++)
                    {
                        ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                        epfqe.GroupQuestionID = daXQ[eqIndex]["GTH"].ToString().Trim();
                        epfqe.PageQuestionID = daXQ[eqIndex]["PTH"].ToString().Trim();
                        epfqe.QuestionMark = daXQ[eqIndex]["FS"].ToString().Trim();
                        epfqe.QuestionType = daXQ[eqIndex]["TX"].ToString().Trim();

                        // Looks the question up in the page's question set by TH equal to GTH.
                        // Only the first match is used, and a question with no match is left out
                        // of the page entirely.
                        DataRow[] rq = dsQ.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                        if(rq.Length > 0)
                        {
                            DataRow r1 = rq[0];
                            // For a question whose TX is "5", Pr gets the MS values of every
                            // driveTable row with the same TH, in table order. Other questions
                            // leave Pr as the entity sets it.
                            if (r1["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] daCZ = driveTable.Select("TH='" + r1["TH"].ToString().Trim() + "'");
                                string[] DriveDescribing = new string[daCZ.Length];

                                for (int i = 0; i < daCZ.Length; i++)
                                    DriveDescribing[i] = daCZ[i]["MS"].ToString().Trim();

                                epfqe.Pr = DriveDescribing;
                            }
                            epfqe.QuestionMS = r1["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = r1["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = r1["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = r1["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = r1["XX4"].ToString().Trim();
                            epfqe.QuestionKen = r1["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = r1["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = r1["TP"].ToString().Trim();

                            epfe.Questions.Add(epfqe);
                        }
                    }
                    epme.PageList.Add(epfe);
                }
                // Parameter rows come through the ParamDre relation, meaning the ExamPageParam
                // rows with this MBID, copied field by field including their ID.
                DataRow[] daParams = r.GetChildRows(ds.Relations["ParamDre"]);
                for (int daParamIndex = 0; daParamIndex < daParams.Length; daParamIndex++)
                {
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    epmpe.ID = daParams[daParamIndex]["ID"].ToString().Trim();
                    epmpe.QuestionType = daParams[daParamIndex]["TX"].ToString().Trim();
                    epmpe.StraitGrade = daParams[daParamIndex]["NYD"].ToString().Trim();
                    epmpe.Ken = daParams[daParamIndex]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = daParams[daParamIndex]["FS"].ToString().Trim();
                    epmpe.QuestionCount = daParams[daParamIndex]["SL"].ToString().Trim();

                    epme.PageParams.Add(epmpe);
                }

                return epme;
            }
            catch
            {
                return null;
            }
        }

        //获得试卷模板，b为是否获取试卷列表信息
        public ExamPageModeEntity GetExamPageMode(string ExamPageModeID, bool b)
        {
            // Works like the single-argument overload, but builds the page list only when b is
            // true.
            try
            {
                Ini();
                DataSet ds = DsExamPageMode.Copy();
                DataRow[] dr = ds.Tables["ExamPageMode"].Select("MBID='" + ExamPageModeID.Trim() + "'");

                DataRow r = dr[0];
                ExamPageModeEntity epme = new ExamPageModeEntity();
                epme.ModeID = ExamPageModeID.Trim();
                epme.ModeName = r["MBMC"].ToString().Trim();
                epme.QuestionGroupID = r["TKH"].ToString().Trim();
                epme.PageMark = r["ZFS"].ToString().Trim();
                epme.ModeType = r["MBLX"].ToString().Trim();
                epme.ModeKens = r["ZSD"].ToString().Trim();
                DataRow[] rExamPage = ds.Tables["ExamPage"].Select("MBID='" + epme.ModeID + "'");
                epme.ModeExamPageCount = rExamPage.Length.ToString().Trim();

                // With b false, PageList stays empty, yet ModeExamPageCount still holds the number
                // of KS_SJ rows and the parameters are still loaded.
                if (b)
                {
                    for (int examPageIndex = 0; examPageIndex < rExamPage.Length; examPageIndex++)
                    {
                        ExamPageFountainEntity epfe = new ExamPageFountainEntity();
                        epfe.ExamPageID = rExamPage[examPageIndex]["SJH"].ToString().Trim();
                        epfe.ModeID = rExamPage[examPageIndex]["MBID"].ToString().Trim();
                        epfe.QuestionGroupID = rExamPage[examPageIndex]["TKH"].ToString().Trim();
                        epfe.ExamPageMark = rExamPage[examPageIndex]["ZFS"].ToString().Trim();

                        ExamPageDataAccess epeda = new ExamPageDataAccess(ConnectionString);
                        // This branch uses QuestionDataAccessAccess and sets its Connection
                        // property, where the other overload uses QuestionDataAccess and
                        // ConnectionString.
                        QuestionDataAccessAccess qda = new QuestionDataAccessAccess(epfe.QuestionGroupID.Trim());
                        qda.Connection = ConnectionString.Trim();

                        DataSet dt = epeda.ExamPageXQ();
                        DataSet dsQ = qda.QuestionSelect();

                        DataTable driveTable = ManipulationDataAccess.ManipulationQuestionSelect(ConnectionString, epfe.QuestionGroupID.Trim());

                        DataRow[] daXQ = dt.Tables[0].Select("SJH='" + epfe.ExamPageID.Trim() + "'");
                        for (int eqIndex = 0; eqIndex < daXQ.Length; eqIndex++)
                        {
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = daXQ[eqIndex]["GTH"].ToString().Trim();
                            epfqe.PageQuestionID = daXQ[eqIndex]["PTH"].ToString().Trim();
                            epfqe.QuestionMark = daXQ[eqIndex]["FS"].ToString().Trim();
                            epfqe.QuestionType = daXQ[eqIndex]["TX"].ToString().Trim();

                            DataRow[] rq = dsQ.Tables[0].Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                            // Questions with no match in the question set are skipped, as in the
                            // other overload.
                            if (rq.Length == 0)
                                continue;
                            DataRow r1 = rq[0];
                            if (r1["TX"].ToString().Trim() == "5")
                            {
                                DataRow[] daCZ = driveTable.Select("TH='" + r1["TH"].ToString().Trim() + "'");
                                string[] DriveDescribing = new string[daCZ.Length];

                                for (int i = 0; i < daCZ.Length; i++)
                                    DriveDescribing[i] = daCZ[i]["MS"].ToString().Trim();

                                epfqe.Pr = DriveDescribing;
                            }

                            epfqe.QuestionMS = r1["TMMS"].ToString().Trim();
                            epfqe.QuestionXX1 = r1["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = r1["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = r1["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = r1["XX4"].ToString().Trim();
                            epfqe.QuestionKen = r1["ZSD"].ToString().Trim();
                            epfqe.QuestionStraitGrade = r1["NYD"].ToString().Trim();
                            epfqe.QuestionImagePath = r1["TP"].ToString().Trim();

                            epfe.Questions.Add(epfqe);
                        }
                        epme.PageList.Add(epfe);
                    }
                }
                DataRow[] daParams = r.GetChildRows(ds.Relations["ParamDre"]);
                for (int daParamIndex = 0; daParamIndex < daParams.Length; daParamIndex++)
                {
                    ExamPageModeParamEntity epmpe = new ExamPageModeParamEntity();
                    epmpe.ID = daParams[daParamIndex]["ID"].ToString().Trim();
                    epmpe.QuestionType = daParams[daParamIndex]["TX"].ToString().Trim();
                    epmpe.StraitGrade = daParams[daParamIndex]["NYD"].ToString().Trim();
                    epmpe.Ken = daParams[daParamIndex]["ZSD"].ToString().Trim();
                    epmpe.QuestionMark = daParams[daParamIndex]["FS"].ToString().Trim();
                    epmpe.QuestionCount = daParams[daParamIndex]["SL"].ToString().Trim();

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
        /// Returns the template's distinct KS_SJCS ZSD values joined by commas, with no trailing
        /// comma. Rows giving A and B produce "A,B", and a template with no parameter rows gives an
        /// empty string. The order is whatever the query returns.
        /// </summary>
        public string GetModeKen(string ExamPageModeID)
        {
            string sql = "select distinct(ZSD) from KS_SJCS where MBID=@MBID";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql, new SqlParameter[] { new SqlParameter("@MBID", ExamPageModeID.Trim()) });
            string s = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Every value but the last is followed by a comma.
                if (i != ds.Tables[0].Rows.Count - 1)
                    s = s + ds.Tables[0].Rows[i]["ZSD"].ToString().Trim() + ",";
                else
                    s += ds.Tables[0].Rows[i]["ZSD"].ToString().Trim();
            }
            return s;
        }

        /// <summary>
        /// Joins the distinct NYD values the same way as GetModeKen, returning an empty string when
        /// there are no rows.
        /// </summary>
        public string GetModeStraitGrade(string ExamPageModeID)
        {
            string sql = "select distinct(NYD) from KS_SJCS where MBID=@MBID";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql, new SqlParameter[] { new SqlParameter("@MBID", ExamPageModeID.Trim()) });
            string s = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i != ds.Tables[0].Rows.Count - 1)
                    s = s + ds.Tables[0].Rows[i]["NYD"].ToString().Trim() + ",";
                else
                    s += ds.Tables[0].Rows[i]["NYD"].ToString().Trim();
            }
            return s;
        }
    }
}
