/*
 * Builds exam papers by picking random questions from a question bank according to a paper mode,
 * where each mode rule gives a TX type, an NYD value, a knowledge point filter on ZSD, a count and
 * a total mark. The in-memory path (GetExamPageXML, driven by ConstitutesExamPageXML(int)) works
 * on mode and bank tables already loaded into DataSets and picks rows with DataTable.Select and
 * Random. The entity path (GetExamPage, driven by ConstitutesExamPage(int)) and the table path
 * (ConstitutesExamPageSingle, driven by ConstitutesExamPage(ref int, ...)) run one OleDb query per
 * rule through Access.ExecDataSet, letting TOP N over a random ordering do the picking. Each path
 * turns knowledge point names, 随机抽取 or a slash list into ZSD comparisons, and tracks TH values
 * already taken so later rules do not reuse them. The constructor used decides which fields are
 * set and so which methods have their inputs, while the connection string is static and shared by
 * all instances.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;

using Sun.API;
using Sun.WebExam.DataAccess;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessEntity;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using Sun.WebExam.BusinessLogic.ExamPageAdmLogic;
using Sun.WebExam.ExamPointShow;
using Sun.WebExam.ExamPointShow.ExamAdmin;

namespace Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic
{
    /// <summary>
    /// 产生试卷逻辑类
    /// </summary>
    public class ConstitutesExamPageAccessLogic : IConstitutesExamPageLogic
    {
        /// <summary>
        /// Static, so every constructor that takes a connection string overwrites the one value all
        /// instances read; the DataSet constructor leaves whatever an earlier instance stored.
        /// </summary>
        public static string ConnectionStr = "";
        /// <summary>
        /// Set only by the constructor that takes a mode ID, which uses it once to load the mode
        /// entity.
        /// </summary>
        private IExamPageModeLogic ModeLogic;
        public ConstitutesExamPagePoint cepShow;
        /// <summary>
        /// Stays empty unless the mode ID or mode entity constructor sets it;
        /// ConstitutesExamPage(int) returns null while it is blank, and the other paths use it to
        /// find the mode.
        /// </summary>
        public string modeId = "";
        /// <summary>
        /// Mode entity whose PageParams drive the query paths; set by the mode ID and mode entity
        /// constructors and null otherwise.
        /// </summary>
        ExamPageModeEntity epm = null;
        /// <summary>
        /// Question bank for the in-memory path: table 0 holds question rows with TH, TX, NYD, ZSD,
        /// TP, TMMS and XX1 to XX4, and table 1 holds step rows with TH, MS, CZM, CS1 and CS2.
        /// </summary>
        DataSet dsQuestionGroup = null;
        /// <summary>
        /// Mode data for the in-memory path: table 0 has mode rows with MBID and TKH, and table 1
        /// has the rule rows with MBID, SL, TX, ZSD, NYD and FS.
        /// </summary>
        DataSet dsMode = null;
        /// <summary>
        /// Only handed on to ExamPageAccessLogic.GetExamPageList by the parameterless
        /// ConstitutesExamPageXML.
        /// </summary>
        DataSet dsAllpage = null;
        #region 构造函数
        /// <summary>
        /// Sets only the connection string, so ConstitutesExamPage(int) and
        /// ConstitutesExamPageXML(int) return null for an instance built this way.
        /// </summary>
        public ConstitutesExamPageAccessLogic(string ConnectionString)
        {
            ConnectionStr = ConnectionString.Trim();
        }
        public ConstitutesExamPageAccessLogic(string ConnectionString,string ModeID)
        {
            ConnectionStr = ConnectionString.Trim();
            modeId = ModeID;
            // The mode is read once here, so later edits to the stored mode are not seen by this
            // instance.
            ModeLogic = new ExamPageModeAccessLogic(ConnectionString.Trim());
            ExamPageModeEntity epme
                = ModeLogic.GetExamPageMode(ModeID.Trim(), false);
            epm = epme;
        }
        public ConstitutesExamPageAccessLogic(string ConnectionString, ExamPageModeEntity epme)
        {
            ConnectionStr = ConnectionString.Trim();
            modeId = epme.ModeID;
            epm = epme;
        }
        /// <summary>
        /// Sets only the three DataSets, so ConnectionStr keeps its static value and modeId, epm
        /// and ModeLogic stay at their defaults.
        /// </summary>
        public ConstitutesExamPageAccessLogic(DataSet epme, DataSet DsQuestionGroup, DataSet dsAllPage)
        {
            dsMode = epme;
            dsQuestionGroup = DsQuestionGroup;
            dsAllpage = dsAllPage;
        }
        #endregion

        #region 方式一
        /// <summary>
        /// 产生试卷工厂方法
        /// </summary>
        /// <param name="count">产生试卷份数</param>
        /// <returns></returns>
        public ExamPageModeListEntityCollections ConstitutesExamPageXML(int count)
        {
            ExamPageModeListEntityCollections epmlec = new ExamPageModeListEntityCollections();
            //判断
            if (dsMode != null && dsQuestionGroup != null)
            {
                for (int i = 0; i < count; i++)
                {
                    ExamPageFountainEntity epfe = GetExamPageXML(dsMode,dsQuestionGroup);
                    epmlec.Add(epfe);
                }
                return epmlec;
            }
            else
                return null;
        }
        #region 获得当前试卷方法
        /// <summary>
        /// 获得当前试卷方法
        /// </summary>
        /// <param name="epme">试卷实体</param>
        /// <returns>返回当前试卷</returns>
        public ExamPageFountainEntity GetExamPageXML(DataSet DsMode, DataSet DsQuestionGroup)
        {
            ExamPageFountainEntity epfe = new ExamPageFountainEntity();
            // Seeding from a Guid hash gives a new seed even for calls made in the same
            // millisecond, which a DateTime.Now.Millisecond seed would repeat.
            Random r = new Random(Guid.NewGuid().GetHashCode());
            //设置属性值
            epfe.ExamPageID = r.Next(1000, 9999999).ToString().Trim();
            // Reads the field dsMode and the field modeId; indexing with [0] throws
            // IndexOutOfRangeException when no mode row has that MBID.
            epfe.ModeID = dsMode.Tables[0].Select("MBID='" + modeId + "'")[0]["MBID"].ToString().Trim();
            // Each rule row of the mode adds SL questions of type TX with the given NYD and ZSD,
            // sharing the rule's FS mark between them.
            DataRow[] drss = DsMode.Tables[1].Select("MBID='" + epfe.ModeID + "'");
            epfe.QuestionGroupID = DsMode.Tables[0].Select("MBID='" + epfe.ModeID + "'")[0]["TKH"].ToString();
            int drssi = drss.Length;
            // Collects one TH exclusion per picked question and is never reset inside the rule
            // loop, so a question picked for one rule cannot be picked again by a later rule of
            // the same paper.
            string strWhere = "";
            for (int j = 0; j < drssi; j++)
            {
                // int.Parse throws FormatException on a non-numeric SL, which aborts the whole
                // paper.
                int questioncount = int.Parse(drss[j]["SL"].ToString().Trim());
                string questiontype = drss[j]["TX"].ToString().Trim();
                string questionken = drss[j]["ZSD"].ToString().Trim();
                string questionNYD = drss[j]["NYD"].ToString().Trim();
                // Marks per question divide as double, as GetExamPage does, so FS=5 with SL=2 gives
                // 2.5 per question.
                double mark = Convert.ToDouble(drss[j]["FS"].ToString().Trim()) / int.Parse(drss[j]["SL"].ToString().Trim());
                // A single known name becomes one ZSD comparison; any other text, including a
                // slash list or 随机抽取, passes through unchanged to the checks below.
                if (questionken.Trim() == "Windows")
                    questionken = "ZSD='1'";
                else if (questionken.Trim() == "Word")
                    questionken = "ZSD='2'";
                else if (questionken.Trim() == "Excel")
                    questionken = "ZSD='3'";
                else if (questionken.Trim() == "PowerPoint")
                    questionken = "ZSD='4'";
                else if (questionken.Trim() == "Access")
                    questionken = "ZSD='5'";
                else if (questionken.Trim() == "Internet")
                    questionken = "ZSD='6'";
                else if (questionken.Trim() == "基础试题")
                    questionken = "ZSD='0'";
                // 随机抽取 accepts all seven ZSD values from 0 to 6.
                if (questionken.Trim() == "随机抽取")
                    questionken = "ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                else if (questionken.IndexOf("/") != -1)
                {
                    // The first piece replaces the text and later pieces append or-terms, so
                    // 'Word/Excel' becomes ZSD='2' followed by or ZSD='3'. Unknown later pieces
                    // add nothing, and an unknown first piece leaves the raw slash text in place
                    // with later terms appended to it.
                    string[] splk = questionken.Split('/');
                    for (int i = 0; i < splk.Length; i++)
                        if (i != 0)
                        {
                            if (splk[i].Trim() == "Windows")
                                questionken += "or ZSD='1' ";
                            else if (splk[i].Trim() == "Word")
                                questionken += "or ZSD='2'";
                            else if (splk[i].Trim() == "Excel")
                                questionken += "or ZSD='3'";
                            else if (splk[i].Trim() == "PowerPoint")
                                questionken += "or ZSD='4'";
                            else if (splk[i].Trim() == "Access")
                                questionken += "or ZSD='5'";
                            else if (splk[i].Trim() == "Internet")
                                questionken += "or ZSD='6'";
                            else if (splk[i].Trim() == "基础试题")
                                questionken += "or ZSD='0'";
                        }
                        else
                            if (splk[i].Trim() == "Windows")
                                questionken = "ZSD='1' ";
                            else if (splk[i].Trim() == "Word")
                                questionken = "ZSD='2' ";
                            else if (splk[i].Trim() == "Excel")
                                questionken = "ZSD='3' ";
                            else if (splk[i].Trim() == "PowerPoint")
                                questionken = "ZSD='4' ";
                            else if (splk[i].Trim() == "Access")
                                questionken = "ZSD='5' ";
                            else if (splk[i].Trim() == "Internet")
                                questionken = "ZSD='6' ";
                            else if (splk[i].Trim() == "基础试题")
                                questionken = "ZSD='0' ";

                }
                // One draw per iteration; when no row matches, the iteration adds nothing, so a
                // paper can end up with fewer than SL questions for the rule.
                for (int i = 0; i < questioncount; i++)
                    if (questiontype != "5")
                    {
                        // A fresh Random with its own seed is made on every pass. Repeats are
                        // avoided because each drawn TH is excluded from the next Select through
                        // strWhere.
                        r = new Random(Guid.NewGuid().GetHashCode());
                        // The knowledge condition is wrapped in parentheses so its or-terms stay
                        // grouped and the TX and NYD tests apply to all of them; strWhere then
                        // appends the TH exclusions.
                        DataRow[] drsc = DsQuestionGroup.Tables[0].Select("TX='" + questiontype + "' and NYD='" + questionNYD + "' and (" + questionken + ") "+strWhere);
                        //判断
                        if (drsc.Length != 0)
                        {
                            // Next(0, Length) yields an index from 0 to Length - 1, so any
                            // candidate row can be chosen.
                            int Suiji = r.Next(0, drsc.Length);
                            DataRow dr = drsc[Suiji];
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = dr["TH"].ToString().Trim();
                            // PageQuestionID is left empty; nothing in this method numbers the
                            // questions within the paper.
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionImagePath = dr["TP"].ToString().Trim();
                            epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                            epfqe.QuestionMark = mark.ToString().Trim();
                            epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = questionNYD;
                            epfqe.QuestionType = questiontype;
                            epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = dr["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = dr["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = dr["XX4"].ToString().Trim();
                            strWhere = strWhere + "and TH<>'" + epfqe.GroupQuestionID + "'";
                            epfe.Questions.Add(epfqe);
                        }
                    }
                    else
                    {
                        // This branch fills Pr from the step rows in bank table 1 and leaves the
                        // image path and XX2 to XX4 unset; XX1 is set only when ZSD is '0'.
                        r = new Random(Guid.NewGuid().GetHashCode());
                        DataRow[] drsc = DsQuestionGroup.Tables[0].Select("TX='" + questiontype + "' and NYD='" + questionNYD + "' and (" + questionken + ") "+strWhere);
                        //判断
                        if (drsc.Length != 0)
                        {
                            int Suiji = r.Next(0, drsc.Length);
                            DataRow dr = drsc[Suiji];
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = dr["TH"].ToString().Trim();

                            // Step rows are taken in the order Select returns them, and an empty
                            // result gives an empty Pr array.
                            DataRow[] drsps = DsQuestionGroup.Tables[1].Select("TH='" + epfqe.GroupQuestionID + "'");
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                            epfqe.QuestionMark = mark.ToString().Trim();
                            epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = questionNYD;
                            epfqe.QuestionType = questiontype;
                            // For any ZSD other than '6', each Pr entry is just the MS text.
                            if (epfqe.QuestionKen.Trim() != "6")
                            {
                                string[] prs = new string[drsps.Length];
                                for (int fc = 0; fc < drsps.Length; fc++)
                                    prs[fc] = drsps[fc]["MS"].ToString().Trim();
                                 epfqe.Pr = prs;
                                if (epfqe.QuestionKen.Trim() == "0")
                                    epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                            }
                            else
                            {
                                // For ZSD '6', each Pr entry joins MS, CZM, CS1 and CS2 with '$',
                                // so MS 'a', CZM 'b', CS1 'c' and an empty CS2 give 'a$b$c$'.
                                string[] prs = new string[drsps.Length];
                                for (int ss = 0; ss < drsps.Length; ss++)
                                    prs[ss] = drsps[ss]["MS"].ToString().Trim() + "$" + drsps[ss]["CZM"].ToString().Trim() + "$" + drsps[ss]["CS1"].ToString().Trim() + "$" + drsps[ss]["CS2"].ToString().Trim();
                                epfqe.Pr = prs;
                            }
                            strWhere = strWhere + "and TH<>'" + epfqe.GroupQuestionID + "'";
                            epfe.Questions.Add(epfqe);
                        }
                    }
            }
            return epfe;
        }
        #endregion

        #endregion

        #region 方式二
        /// <summary>
        /// 产生试卷工厂方法
        /// </summary>
        /// <returns></returns>
        public ExamPageModeListEntityCollections ConstitutesExamPageXML()
        {
            // Builds the papers in ExamPageAccessLogic from the DataSets given to the DataSet
            // constructor and the current modeId; this class adds nothing to the result.
            ExamPageAccessLogic epal = new ExamPageAccessLogic(ConnectionStr);
            ExamPageModeListEntityCollections epmlec = epal.GetExamPageList(dsAllpage, dsQuestionGroup, modeId);
            return epmlec;

        }
        #endregion
      
        #region 方式三
   
        
        /// <summary>
        /// 产生试卷工厂方法
        /// </summary>
        /// <param name="count">产生试卷份数</param>
        /// <returns></returns>
        public ExamPageModeListEntityCollections ConstitutesExamPage(int count)
        {
            ExamPageModeListEntityCollections epmlec = new ExamPageModeListEntityCollections();
            // Needs a mode ID and a loaded mode entity, which only the mode ID and mode entity
            // constructors provide; otherwise the method returns null.
            if(modeId.Trim()!="" && epm!=null)
            {
                for (int i = 0; i < count; i++)
                {
                    // Seeded from the current millisecond on each pass, so passes in the same
                    // millisecond restart the same sequence and can draw the same first ID; the
                    // while loop below keeps drawing from this generator until the ID is free.
                    Random r = new Random(DateTime.Now.Millisecond);
                    // Each call runs its own queries through GetExamPage, one per rule of the
                    // mode.
                    ExamPageFountainEntity epfe = GetExamPage(epm);
                    epfe.ExamPageID = r.Next(1000, 9999999).ToString().Trim();
                    // The collection is looked up by paper ID, and a non-null result means the ID
                    // is taken, so another number is drawn.
                    while (epmlec[epfe.ExamPageID] != null)
                        epfe.ExamPageID = r.Next(1000, 9999999).ToString().Trim();
                    epmlec.Add(epfe);
                }
                return epmlec;
            }
            return null;
        }

        /// <summary>
        /// 产生试卷工厂方法
        /// </summary>
        /// <returns></returns>
        public ExamPageModeListEntityCollections ConstitutesExamPage()
        {
            // Delegates entirely to ExamPageAccessLogic.GetExamPageList for the current modeId,
            // using the static connection string.
            ExamPageAccessLogic epal = new ExamPageAccessLogic(ConnectionStr);
            ExamPageModeListEntityCollections epmlec = epal.GetExamPageList(modeId.Trim());
            return epmlec;
        }
        /// <summary>
        /// 产生当前试卷
        /// </summary>
        /// <returns></returns>
        public DataSet ConstitutesExamPage(ref int wz,ExamPageModeEntity epme,int count)
        {

            // Loaded once for all papers and searched by TH for each TX '5' question; its matching
            // rows supply the step texts in the order they are returned.
            DataTable dt = ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionStr, epme.QuestionGroupID.Trim());
            DataSet ds=new DataSet();
            Random r = new Random(DateTime.Now.Millisecond);
            // Because wz is passed by ref, the caller's variable changes as the loop runs: it is
            // -1 before the first paper and then the index of the paper being built. After an
            // exception it tells which paper failed, and after success it holds count - 1.
            wz = -1;
            for(int i=0;i<count;i++)
            {
               wz=i;
                // Each paper table gets a distinct name (ExamPage0, ExamPage1, ...) because
                // DataSet.Tables.Add rejects a second table with the same name.
                DataTable dtt = ConstitutesExamPageSingle(epme, "ExamPage"+i.ToString().Trim());
                for (int j = 0; j < dtt.Rows.Count; j++)
                {
                    if (dtt.Rows[j]["TX"].ToString().Trim() == "5")
                    {
                        DataRow[] drxs = dt.Select("TH='" + dtt.Rows[j]["TH"].ToString().Trim() + "'");
                        string mss = "";
                        // Row 0 becomes the preparation line and later rows are numbered from 1,
                        // so three step rows with MS 'a', 'b' and 'c' give
                        // '准备工作：a[br]第1步：b[br]第2步：c[br]'.
                        for (int k = 0; k < drxs.Length; k++)
                        {
                            if (k == 0)
                                mss = "准备工作：" + drxs[k]["MS"].ToString().Trim() + "[br]";
                            else
                                mss = mss + "第" + k.ToString() + "步：" + drxs[k]["MS"].ToString().Trim() + "[br]";
                        }
                        // The step text is appended to the TMMS column of the returned table after
                        // '[br]'; a question with no step rows gets only the trailing '[br]'.
                        dtt.Rows[j]["TMMS"] = dtt.Rows[j]["TMMS"].ToString().Trim()+"[br]"+mss;
                    }
                }
                ds.Tables.Add(dtt);
            }
            return ds;
        }
        #region 获得当前试卷方法
        /// <summary>
        /// 获得当前试卷方法
        /// </summary>
        /// <param name="epme">试卷实体</param>
        /// <returns>返回当前试卷</returns>
        public ExamPageFountainEntity GetExamPage(ExamPageModeEntity epme)
        {
            ExamPageFountainEntity epfe = new ExamPageFountainEntity();
            //设置属性值
            epfe.ModeID = epme.ModeID;
            epfe.QuestionGroupID = epme.QuestionGroupID.Trim();
            epfe.ExamPageMark = epme.PageMark.Trim();
            // Holds the TH exclusions across all rules, so later queries skip questions picked by
            // earlier rules; after picks 12 and 40 it reads ' and TH<>12 and TH<>40'.
            string strWhere = "";
            string strT = "";
            // QuestionGroupID picks the bank table: '1' uses ST_TK_SYS, '2' uses ST_TK_USER, and
            // anything else uses ST_TK_ plus the ID, so '7' reads ST_TK_7.
            if (epme.QuestionGroupID.Trim() == "1")
                strT = "ST_TK_SYS";
            else if (epme.QuestionGroupID.Trim() == "2")
                strT = "ST_TK_USER";
            else
                strT = "ST_TK_" + epme.QuestionGroupID.Trim();
            // Read once per paper and searched by TH to fill Pr for TX '5' questions.
            DataTable dt = ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionStr, epme.QuestionGroupID.Trim());
            // A mode with no page parameters yields null instead of an empty paper.
            if (epme.PageParams.Count != 0)
            {
                for (int i = 0; i < epme.PageParams.Count; i++)
                {
                    string strQuestionType = epme.PageParams[i].QuestionType.Trim();//试题类型
                    string strKen = epme.PageParams[i].Ken.Trim();
                    string strStraitGrade = epme.PageParams[i].StraitGrade.Trim();
                    string questionCount = "";
                    questionCount = epme.PageParams[i].QuestionCount.Trim();
                    // Like the DataSet path, this divides as double, so marks 10 with count 3
                    // gives 3.3333333333333335 and that full text is stored in QuestionMark. Count
                    // zero gives Infinity instead of throwing, because the left side is a double.
                    double iMark = Convert.ToDouble(epme.PageParams[i].QuestionMark) / int.Parse(epme.PageParams[i].QuestionCount.Trim());//题目选项
                    // Names become ZSD conditions the same way as in GetExamPageXML;
                    // CheckKenCondition later rejects any text that did not end up as ZSD
                    // comparisons with digits 0 to 6.
                    if (strKen.Trim() == "Windows")
                        strKen = "ZSD='1'";
                    else if (strKen.Trim() == "Word")
                        strKen = "ZSD='2'";
                    else if (strKen.Trim() == "Excel")
                        strKen = "ZSD='3'";
                    else if (strKen.Trim() == "PowerPoint")
                        strKen = "ZSD='4'";
                    else if (strKen.Trim() == "Access")
                        strKen = "ZSD='5'";
                    else if (strKen.Trim() == "Internet")
                        strKen = "ZSD='6'";
                    else if (strKen.Trim() == "基础试题")
                        strKen = "ZSD='0'";
                    if (strKen.Trim() == "随机抽取")
                        strKen = " ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                    else if (strKen.IndexOf("/") != -1)
                    {
                        string[] splk = strKen.Split('/');
                        for (int ssas = 0; ssas < splk.Length; ssas++)
                            if (ssas != 0)
                            {
                                if (splk[ssas].Trim() == "Windows")
                                    strKen += "or ZSD='1' ";
                                else if (splk[ssas].Trim() == "Word")
                                    strKen += "or ZSD='2'";
                                else if (splk[ssas].Trim() == "Excel")
                                    strKen += "or ZSD='3'";
                                else if (splk[ssas].Trim() == "PowerPoint")
                                    strKen += "or ZSD='4'";
                                else if (splk[ssas].Trim() == "Access")
                                    strKen += "or ZSD='5'";
                                else if (splk[ssas].Trim() == "Internet")
                                    strKen += "or ZSD='6'";
                                else if (splk[ssas].Trim() == "基础试题")
                                    strKen += "or ZSD='0'";
                            }
                            else
                            if (splk[ssas].Trim() == "Windows")
                                strKen = "ZSD='1' ";
                            else if (splk[ssas].Trim() == "Word")
                                strKen = "ZSD='2' ";
                            else if (splk[ssas].Trim() == "Excel")
                                strKen = "ZSD='3' ";
                            else if (splk[ssas].Trim() == "PowerPoint")
                                strKen = "ZSD='4' ";
                            else if (splk[ssas].Trim() == "Access")
                                strKen = "ZSD='5' ";
                            else if (splk[ssas].Trim() == "Internet")
                                strKen = "ZSD='6' ";
                            else if (splk[ssas].Trim() == "基础试题")
                                strKen = "ZSD='0' ";
                    }
                    // TOP N, with N taken from the rule's count, takes the first N rows of an
                    // ordering on rnd(TH), and that ordering is what makes the pick random. The
                    // table name is bracketed by QuoteTableName, and the knowledge text must pass
                    // CheckKenCondition before it is spliced in. strWhere sits outside the grouped
                    // condition, so its and-terms apply to every row.
                    string sql = "select top " + int.Parse(questionCount) + " *,rnd(" + -DateTime.Now.Millisecond + ") from " + QuoteTableName(strT) + " where ((" + CheckKenCondition(strKen.Trim()) + ") and TX=? and NYD=?) " + strWhere.Trim() + " order by rnd(TH)";//查询的sql语句
                    // OleDb binds ? markers by position, not by name, so these two must stay in
                    // the order TX then NYD to match the markers in the query text.
                    OleDbParameter[] sqlParams = new OleDbParameter[] { new OleDbParameter("@TX", strQuestionType), new OleDbParameter("@NYD", strStraitGrade) };
                    // One query per rule; fewer rows than the count come back when the bank has
                    // too few matching questions that are not excluded.
                    DataSet oDataSet = Access.ExecDataSet(ConnectionStr, sql, sqlParams);//试卷的dataset
                    for (int j = 0; j < oDataSet.Tables[0].Rows.Count; j++)
                    {
                        // Rows are split on TX as in the in-memory path, but here NYD and TX are
                        // copied from the returned row rather than from the rule.
                        if (oDataSet.Tables[0].Rows[j]["TX"].ToString().Trim() != "5")//判断操作题目是否是操作题
                        {
                            //准备填入题目的实体
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = oDataSet.Tables[0].Rows[j]["TH"].ToString().Trim();
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionImagePath = oDataSet.Tables[0].Rows[j]["TP"].ToString().Trim();
                            epfqe.QuestionKen = oDataSet.Tables[0].Rows[j]["ZSD"].ToString().Trim();
                            epfqe.QuestionMark = iMark.ToString().Trim();
                            epfqe.QuestionMS = oDataSet.Tables[0].Rows[j]["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = oDataSet.Tables[0].Rows[j]["NYD"].ToString().Trim();
                            epfqe.QuestionType = oDataSet.Tables[0].Rows[j]["TX"].ToString().Trim();
                            epfqe.QuestionXX1 = oDataSet.Tables[0].Rows[j]["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = oDataSet.Tables[0].Rows[j]["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = oDataSet.Tables[0].Rows[j]["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = oDataSet.Tables[0].Rows[j]["XX4"].ToString().Trim();
                            strWhere = strWhere + " and TH<>" + epfqe.GroupQuestionID;
                            epfe.Questions.Add(epfqe);
                        }
                        else
                        {
                            //准备填入题目的实体
                            ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = oDataSet.Tables[0].Rows[j]["TH"].ToString().Trim();
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionKen = oDataSet.Tables[0].Rows[j]["ZSD"].ToString().Trim();
                            epfqe.QuestionMark = iMark.ToString().Trim();
                            epfqe.QuestionMS = oDataSet.Tables[0].Rows[j]["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = oDataSet.Tables[0].Rows[j]["NYD"].ToString().Trim();
                            epfqe.QuestionType = oDataSet.Tables[0].Rows[j]["TX"].ToString().Trim();
                            DataRow[] drx = dt.Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                            // Pr is built from the step rows as in GetExamPageXML: plain MS for
                            // ZSD other than '6' and 'MS$CZM$CS1$CS2' for '6', with XX1 filled
                            // only for ZSD '0'.
                            if (epfqe.QuestionKen.Trim() != "6")
                            {
                                string[] prs = new string[drx.Length];
                                for (int fc = 0; fc < drx.Length; fc++)
                                    prs[fc] = drx[fc]["MS"].ToString().Trim();
                                if (epfqe.QuestionKen.Trim() == "0")
                                    epfqe.QuestionXX1 = oDataSet.Tables[0].Rows[j]["XX1"].ToString().Trim();
                                epfqe.Pr = prs;
                            }
                            else
                            {
                                string[] prs = new string[drx.Length];
                                for (int ss = 0; ss < drx.Length; ss++)
                                    prs[ss] = drx[ss]["MS"].ToString().Trim() + "$" + drx[ss]["CZM"].ToString().Trim() + "$" + drx[ss]["CS1"].ToString().Trim() + "$" + drx[ss]["CS2"].ToString().Trim();
                                epfqe.Pr = prs;
                            }
                            strWhere = strWhere + " and TH<>" + epfqe.GroupQuestionID;
                            epfe.Questions.Add(epfqe);
                        }
                    }
                }
                // The paper is returned even when some rules matched no rows.
                return epfe;
            }
            return null;
        }
        #endregion
        #region 修改自GetExamPage

        /// <summary>
        /// 获得当前试卷方法
        /// </summary>
        /// <param name="epme">试卷实体</param>
        /// <returns>返回当前试卷</returns>
        public DataTable ConstitutesExamPageSingle(ExamPageModeEntity epme,string TableName)
        {
            // The same bank table choice as in GetExamPage.
            string strT = "";
            if (epme.QuestionGroupID.Trim() == "1")
                strT = "ST_TK_SYS";
            else if (epme.QuestionGroupID.Trim() == "2")
                strT = "ST_TK_USER";
            else
                strT = "ST_TK_" + epme.QuestionGroupID.Trim();
            // Holds one table per rule, each named after its rule index, before they are merged
            // into table 0.
            DataSet dT = new DataSet();
            if (epme.PageParams.Count != 0)
            {
                //针对不同层规则拼装题表并合并成一个exampage表
                for (int i = 0; i < epme.PageParams.Count; i++)
                {
                    string strQuestionType = epme.PageParams[i].QuestionType.Trim();//试题类型
                    string strKen = epme.PageParams[i].Ken.Trim();
                    string strStraitGrade = epme.PageParams[i].StraitGrade.Trim();
                    string questionCount = "";
                    questionCount = epme.PageParams[i].QuestionCount.Trim();
                    // The per-question mark for this rule, stored as text in the FS column added
                    // below.
                    double iMark = Convert.ToDouble(epme.PageParams[i].QuestionMark) / int.Parse(epme.PageParams[i].QuestionCount.Trim());//题目选项
                    if (strKen.Trim() == "Windows")
                        strKen = "ZSD='1'";
                    else if (strKen.Trim() == "Word")
                        strKen = "ZSD='2'";
                    else if (strKen.Trim() == "Excel")
                        strKen = "ZSD='3'";
                    else if (strKen.Trim() == "PowerPoint")
                        strKen = "ZSD='4'";
                    else if (strKen.Trim() == "Access")
                        strKen = "ZSD='5'";
                    else if (strKen.Trim() == "Internet")
                        strKen = "ZSD='6'";
                    else if (strKen.Trim() == "基础试题")
                        strKen = "ZSD='0'";
                    if (strKen.Trim() == "随机抽取")
                        strKen = "ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                    else if (strKen.IndexOf("/") != -1)
                    {
                        string[] splk = strKen.Split('/');
                        for (int i6 = 0; i6 < splk.Length; i6++)
                            if (i6 != 0)
                            {
                                if (splk[i6].Trim() == "Windows")
                                    strKen += "or ZSD='1'";
                                else if (splk[i6].Trim() == "Word")
                                    strKen += "or ZSD='2'";
                                else if (splk[i6].Trim() == "Excel")
                                    strKen += "or ZSD='3'";
                                else if (splk[i6].Trim() == "PowerPoint")
                                    strKen += "or ZSD='4'";
                                else if (splk[i6].Trim() == "Access")
                                    strKen += "or ZSD='5'";
                                else if (splk[i6].Trim() == "Internet")
                                    strKen += "or ZSD='6'";
                                else if (splk[i6].Trim() == "基础试题")
                                    strKen += "or ZSD='0'";
                            }
                            else
                            if (splk[i6].Trim() == "Windows")
                                strKen = "ZSD='1' ";
                            else if (splk[i6].Trim() == "Word")
                                strKen = "ZSD='2' ";
                            else if (splk[i6].Trim() == "Excel")
                                strKen = "ZSD='3' ";
                            else if (splk[i6].Trim() == "PowerPoint")
                                strKen = "ZSD='4' ";
                            else if (splk[i6].Trim() == "Access")
                                strKen = "ZSD='5' ";
                            else if (splk[i6].Trim() == "Internet")
                                strKen = "ZSD='6' ";
                            else if (splk[i6].Trim() == "基础试题")
                                strKen = "ZSD='0' ";
                    }
                    // The same random TOP N query as in GetExamPage, but with TX first, so the
                    // parameter array below keeps TX before NYD to match the markers. No TH
                    // exclusions go into this SQL; duplicates are removed in memory afterwards.
                    string sql = "select top " + int.Parse(questionCount) + " *,rnd(" + -DateTime.Now.Millisecond + ") from " + QuoteTableName(strT) + " where TX=? and (" + CheckKenCondition(strKen.Trim()) + ") and NYD=? order by rnd(TH)";//查询的sql语句
                    OleDbParameter[] sqlParams = new OleDbParameter[] { new OleDbParameter("@TX", strQuestionType), new OleDbParameter("@NYD", strStraitGrade) };
                    DataSet dtt = Access.ExecDataSet(ConnectionStr, sql, sqlParams);//试卷的dataset
                    // FS is added with the DataColumn default type, string, and every row of the
                    // rule gets the same mark text, so 10 marks over 4 questions stores '2.5'.
                    dtt.Tables[0].Columns.Add(new DataColumn("FS"));
                    for (int j = 0; j < dtt.Tables[0].Rows.Count; j++)
                        dtt.Tables[0].Rows[j]["FS"] = iMark.ToString().Trim();
                    {
                        int a = i;
                        // Naming each table by its rule index keeps table names unique in dT,
                        // which DataSet.Tables.Add requires.
                        dtt.Tables[0].TableName = a.ToString();
                    }
                    // Drops rows whose TH already appears in the table of an earlier rule, so each
                    // question is kept only for the first rule that returned it.
                    for (int m = 0; m < dT.Tables.Count; m++)
                        for (int n = 0; n < dtt.Tables[0].Rows.Count; n++)
                        {
                            if(dT.Tables[m].Select("TH='"+dtt.Tables[0].Rows[n]["TH"].ToString()+"'").Length!=0)
                            {
                                // After RemoveAt the next row moves into index n, so n is stepped
                                // back to examine that row.
                                dtt.Tables[0].Rows.RemoveAt(n);
                                n--;
                            }
                        }
                    // A copy is added because a DataTable can belong to only one DataSet, and the
                    // original still belongs to dtt.
                    dT.Tables.Add(dtt.Tables[0].Copy());
                }
                //针对规则内部结果，式继续筛选，确保无重复试题并合并，得到最终试卷
                for (int rm = 0; rm < dT.Tables.Count; rm++)
                    for (int rn = 0; rn < dT.Tables[rm].Rows.Count; rn++)
                    {
                        // Rows from tables after the first are copied into table 0 column by
                        // column, starting at column 0.
                        if (rm != 0)
                        {
                            // NewRow takes table 0's schema, and values are copied by column
                            // index, which lines up because every rule table comes from the same
                            // SELECT on the same bank table plus the FS column.
                            DataRow dr = dT.Tables[0].NewRow();
                            for (int i = 0; i < dT.Tables[0].Columns.Count; i++)
                            {
                                // A row marked deleted is stepped over by moving rn on, and the
                                // copy stops once rn reaches the end of the table.
                                if (dT.Tables[rm].Rows[rn].RowState == DataRowState.Deleted)
                                    rn++;
                                if (rn == dT.Tables[rm].Rows.Count)
                                {
                                    break;
                                }
                                dr[i] = dT.Tables[rm].Rows[rn][i].ToString().Trim();
                            }
                            dT.Tables[0].Rows.Add(dr);
                        }
                    }
                // The merged paper table takes the caller's name, for example ExamPage0 from
                // ConstitutesExamPage.
                dT.Tables[0].TableName = TableName.Trim();
            }
            // A copy is returned so the caller can add it to its own DataSet while the original
            // stays in dT.
            return dT.Tables[0].Copy();
        }
        #endregion
        #endregion

        /// <summary>
        /// Brackets the bank table name for the SQL text and rejects any name containing ']', which
        /// would end the bracketed identifier early, so ST_TK_7 becomes [ST_TK_7].
        /// </summary>
        private static string QuoteTableName(string name)
        {
            if (name.IndexOf(']') != -1)
                throw new ArgumentException("题库表名无效: " + name);
            return "[" + name + "]";
        }

        /// <summary>
        /// Accepts only one or more ZSD='d' comparisons, with d from 0 to 6, joined by or with
        /// optional spaces, so "ZSD='2' or ZSD='3'" passes while an unmapped name such as 'Foo'
        /// throws ArgumentException.
        /// </summary>
        private static string CheckKenCondition(string condition)
        {
            if (!Regex.IsMatch(condition, @"^\s*ZSD='[0-6]'\s*(or\s*ZSD='[0-6]'\s*)*$"))
                throw new ArgumentException("知识点设置无效: " + condition);
            return condition;
        }
    }

}
