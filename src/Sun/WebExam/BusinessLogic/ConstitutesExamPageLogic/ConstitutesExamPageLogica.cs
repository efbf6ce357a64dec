/*
 * Builds randomized exam papers from a question bank according to a paper mode, whose PageParams
 * list one section each with a question type (TX), knowledge area text (mapped to ZSD), difficulty
 * (NYD), question count and section mark. The constructors set ConnectionStr, which is a static
 * field shared by every instance, and may also set modeId and epm. The count-based
 * ConstitutesExamPage relies on those two instance fields. GetExamPage builds one paper entity
 * from a SQL Server query per section, and attaches step rows to type 5 questions.
 * ConstitutesExamPageSingle builds one merged DataTable per paper through the OleDb helper, and
 * the DataSet overload calls it once per requested paper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
namespace Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic
{
    /// <summary>
    /// 组成试卷层
    /// </summary>
    public class ConstitutesExamPageLogica : IConstitutesExamPageLogic
    {
        /// <summary>
        /// Assigned only by the ModeID constructor, which uses it once to load epm.
        /// </summary>
        Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic.IExamPageModeLogic ModeLogic;
        // 保存连接字符串
        public static string ConnectionStr = "";
        //题型id
        private string modeId = "";
        //题型实体
        private Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epm = null;
        /// <summary>
        /// 初始化连接字符串
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        public ConstitutesExamPageLogica(string ConnectionString)
        {

            // ConnectionStr is static, so this assignment also changes the connection used by
            // every other instance.
            ConnectionStr = ConnectionString.Trim();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        /// <param name="ModeID">需要组成试卷的题型编号</param>
        public ConstitutesExamPageLogica(string ConnectionString,string ModeID)
        {
            ConnectionStr = ConnectionString.Trim();
            modeId = ModeID;
            ModeLogic = new Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic.ExamPageModeLogic(ConnectionString.Trim());
            // Whatever this returns becomes epm; if it is null, ConstitutesExamPage(int) returns
            // null.
            Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme = ModeLogic.GetExamPageMode(ModeID.Trim(), false);
            epm = epme;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        /// <param name="epme">需要试卷参数</param>
        public ConstitutesExamPageLogica(string ConnectionString,Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
        {
            ConnectionStr = ConnectionString.Trim();
            // modeId is taken from the entity, so epme must be non-null here.
            modeId = epme.ModeID;
            epm = epme;
        }
        /// <summary>
        /// 实现组成试卷接口
        /// </summary>
        /// <param name="count">需要继承试卷的套数</param>
        /// <returns>返回试卷实体集合</returns>
        public Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeListEntityCollections ConstitutesExamPage(int count)
        {
            Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeListEntityCollections epmel = new Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeListEntityCollections();
            // Both fields must be set, which only the two-argument constructors do. Otherwise the
            // method returns null rather than an empty collection.
            if (modeId.Trim() != "" && epm != null)
            {
                for (int i = 0; i < count; i++)
                {
                    // The seed is the current millisecond (0–999). Iterations within the same
                    // millisecond therefore draw the same first id, and the loop below redraws it.
                    Random rnd_ = new Random(DateTime.Now.Millisecond);
                    Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity epfe = GetExamPage(epm);
                    // Random.Next excludes its upper bound, so ids are integers from 1000 to
                    // 9999998, stored as text.
                    epfe.ExamPageID = rnd_.Next(1000, 9999999).ToString().Trim();
                    // Redraws until the id is not already in this batch. Uniqueness is checked
                    // only against the collection being built.
                    while (epmel[epfe.ExamPageID] != null)
                        epfe.ExamPageID = rnd_.Next(1000, 9999999).ToString().Trim();
                    // Overwrites the values GetExamPage set, trimming ModeID, which GetExamPage
                    // copied untrimmed.
                    epfe.ModeID = epm.ModeID.Trim();
                    epfe.QuestionGroupID = epm.QuestionGroupID.Trim();
                    epmel.Add(epfe);
                }
                return epmel;
            }
            else
                return null;

        }
        /// <summary>
        /// 实现组成试卷接口
        /// </summary>
        /// <returns>已经有的试卷</returns>
        public Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeListEntityCollections ConstitutesExamPage()
        {
          // Loads the papers already stored for modeId instead of generating new ones.
          Sun.WebExam.BusinessLogic.ExamPageAdmLogic.ExamPageLogic epl = new Sun.WebExam.BusinessLogic.ExamPageAdmLogic.ExamPageLogic(ConnectionStr);
            Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeListEntityCollections epmle = epl.GetExamPageList(modeId.Trim());
            return epmle;
        }
        /// <summary>
        /// 根据题型编号实现组成试卷接口
        /// </summary>
        /// <param name="epme">题型对象</param>
        /// <param name="count">需要组成试卷的个数</param>
        /// <returns>DataSet里面的个数为组成的试卷个数</returns>
        public DataSet ConstitutesExamPage(ref int f,Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme, int count)
        {
            // Loads the step table for the question group once and reuses it for every paper; step
            // rows are matched to questions by TH and their text is in MS.
            DataTable dt=Sun.WebExam.DataAccess.QuestionGroupAdmin.ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionStr, epme.QuestionGroupID.Trim());

            DataSet ds = new DataSet();
            Random random = new Random(DateTime.Now.Millisecond);
            // f lets the caller see progress through the ref argument: it stays -1 when count is 0
            // or less, otherwise it holds the index of the paper being built. If an exception
            // escapes, f names the paper that failed.
            f = -1;
            for (int i = 0; i < count; i++)
            {
                f = i;
                // Table names ExamPage0, ExamPage1, and so on are unique, which a DataSet requires
                // for tables it holds.
                DataTable dt1 = ConstitutesExamPageSingle(epme, "ExamPage" + i.ToString().Trim());
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    // Only type 5 questions get their step list appended to the description.
                    if (dt1.Rows[j]["TX"].ToString().Trim() == "5")
                    {
                        DataRow[] dr1 = dt.Select("TH='" + dt1.Rows[j]["TH"].ToString().Trim() + "'");
                        string ceshimiao = "";
                        // Rows r0, r1, r2 give "准备工作：r0[br]第1步：r1[br]第2步：r2[br]". The first row is
                        // the preparation line, and later rows are numbered from 1 in the order
                        // Select returns them.
                        for (int t = 0; t < dr1.Length; t++)
                        {
                            if (t == 0)
                                ceshimiao = "准备工作：" + dr1[t]["MS"].ToString().Trim() + "[br]";
                            else
                                ceshimiao = ceshimiao  +"第" + t.ToString() + "步：" + dr1[t]["MS"].ToString().Trim() + "[br]";
                        }
                        // "[br]" is the line separator used inside question text.
                        dt1.Rows[j]["TMMS"] = dt1.Rows[j]["TMMS"].ToString().Trim()+"[br]"+ceshimiao;
                    }
                }
                // dt1 is a copy with no owning DataSet, so adding it here is allowed.
                ds.Tables.Add(dt1);
            }
            return ds;
        }
        /// <summary>
        /// 获得个试卷的实体
        /// </summary>
        /// <param name="epme">组卷模式实体</param>
        public Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity GetExamPage(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
        {
            // ModeID is copied untrimmed, while the other fields are trimmed.
            Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity epfe = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity();
            epfe.ModeID = epme.ModeID;
            epfe.QuestionGroupID = epme.QuestionGroupID.Trim();
            epfe.ExamPageMark = epme.PageMark;
            string table_str = "";
            string Where_str = "";
            // Group "1" uses ST_TK_SYS and group "2" uses ST_TK_USER; any other id is appended, so
            // group "7" uses ST_TK_7.
            if (epme.QuestionGroupID.Trim() == "1")
                table_str = "ST_TK_SYS";
            else if (epme.QuestionGroupID.Trim() == "2")
                table_str = "ST_TK_USER";
            else
                table_str = "ST_TK_" + epme.QuestionGroupID.Trim();
            // Step rows for the group, looked up per type 5 question by TH.
            DataTable dt = Sun.WebExam.DataAccess.QuestionGroupAdmin.ManipulationDataAccess.ManipulationQuestionSelect(ConnectionStr, epme.QuestionGroupID.Trim());
            // With no sections the method returns null, not an empty paper.
            if (epme.PageParams.Count != 0)
            {
                for (int i = 0; i < epme.PageParams.Count; i++)
                {
                    string QuestionType = epme.PageParams[i].QuestionType.Trim();
                    string strkentype = epme.PageParams[i].Ken.Trim();
                    string strstraitgrade = epme.PageParams[i].StraitGrade.Trim();
                string count=            epme.PageParams[i].QuestionCount.Trim();
                    // Each question's mark is the section mark divided by the count: mark 20 with
                    // count "10" gives 2. The division is floating point, so a count of "0" gives
                    // an infinite or NaN mark rather than an exception, while non-numeric text
                    // makes int.Parse throw.
                    double m = Convert.ToDouble(epme.PageParams[i].QuestionMark) / int.Parse(epme.PageParams[i].QuestionCount.Trim());
                    // A single known area name becomes a ZSD filter. Any other text, including
                    // slash-separated lists, is left as it is for the checks below.
                    if (strkentype.Trim() == "Windows")
                        strkentype = "ZSD='1'";
                    else if (strkentype.Trim() == "Word")
                        strkentype = "ZSD='2'";
                    else if (strkentype.Trim() == "Excel")
                        strkentype = "ZSD='3'";
                    else if (strkentype.Trim() == "PowerPoint")
                        strkentype = "ZSD='4'";
                    else if (strkentype.Trim() == "Access")
                        strkentype = "ZSD='5'";
                    else if (strkentype.Trim() == "Internet")
                        strkentype = "ZSD='6'";
                    else if (strkentype.Trim() == "基础试题")
                        strkentype = "ZSD='0'";
                    string[] st;
                    // The all-areas value selects ZSD 0 through 6.
                    if (strkentype.Trim() == "随机抽取")
                        strkentype = " ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                    else
                    {
                        // For a list such as "Word/Excel", the first name replaces the text with
                        // "ZSD='2' " and each later name appends an or-term, giving "ZSD='2' or
                        // ZSD='3'".
                        if (strkentype.IndexOf("/") != -1)
                        {
                            st = strkentype.Split('/');
                            for (int stt = 0; stt < st.Length; stt++)
                            {
                                if (stt != 0)
                                {
                                    if (st[stt].Trim() == "Windows")
                                        strkentype = strkentype + "or ZSD='1' ";
                                    else if (st[stt].Trim() == "Word")
                                        strkentype = strkentype + "or ZSD='2'";
                                    else if (st[stt].Trim() == "Excel")
                                        strkentype = strkentype + "or ZSD='3'";
                                    else if (st[stt].Trim() == "PowerPoint")
                                        strkentype = strkentype + "or ZSD='4'";
                                    else if (st[stt].Trim() == "Access")
                                        strkentype = strkentype + "or ZSD='5'";
                                    else if (st[stt].Trim() == "Internet")
                                        strkentype = strkentype + "or ZSD='6'";
                                    else if (st[stt].Trim() == "基础试题")
                                        strkentype = strkentype + "or ZSD='0'";
                                }
                                else
                                {
                                    if (st[stt].Trim() == "Windows")
                                        strkentype = "ZSD='1' ";
                                    else if (st[stt].Trim() == "Word")
                                        strkentype = "ZSD='2' ";
                                    else if (st[stt].Trim() == "Excel")
                                        strkentype = "ZSD='3' ";
                                    else if (st[stt].Trim() == "PowerPoint")
                                        strkentype = "ZSD='4' ";
                                    else if (st[stt].Trim() == "Access")
                                        strkentype = "ZSD='5' ";
                                    else if (st[stt].Trim() == "Internet")
                                        strkentype = "ZSD='6' ";
                                    else if (st[stt].Trim() == "基础试题")
                                        strkentype = "ZSD='0' ";
                                }
                            }
                        }
                    }
                    // The query takes `count` rows in random order through newid(), filtered by
                    // type, difficulty and the ZSD group. Where_str adds " and TH<>n" for every
                    // question already chosen in earlier sections, so one paper never repeats a
                    // question.
                    string proc = "select top " +count+ " * from " + table_str + " where TX=@TX and " + "NYD=@NYD " + "and (" + strkentype.Trim() + ")" + Where_str.Trim() + " order by newid()";
                    // Only TX and NYD are bound parameters; the top count, the table name, the ZSD
                    // filter and the exclusions are concatenated text.
                    DataSet _dt = Sun.WebExam.DataAccess.SqlServer.ExecDataSet(ConnectionStr, proc, new SqlParameter[] { new SqlParameter("@TX", QuestionType), new SqlParameter("@NYD", strstraitgrade) });
                    for (int j = 0; j < _dt.Tables[0].Rows.Count; j++)
                    {
                        // Ordinary questions carry an image path and four options, XX1 to XX4.
                        if (_dt.Tables[0].Rows[j]["TX"].ToString().Trim() !="5")
                        {
                            Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainQuestionEntity epfqe = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = _dt.Tables[0].Rows[j]["TH"].ToString().Trim();
                            // PageQuestionID is left empty at this stage.
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionImagePath = _dt.Tables[0].Rows[j]["TP"].ToString().Trim();
                            epfqe.QuestionKen = _dt.Tables[0].Rows[j]["ZSD"].ToString().Trim();
                            // Every question in a section carries the same per-question mark.
                            epfqe.QuestionMark = m.ToString().Trim();
                            epfqe.QuestionMS = _dt.Tables[0].Rows[j]["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = _dt.Tables[0].Rows[j]["NYD"].ToString().Trim();
                            epfqe.QuestionType = _dt.Tables[0].Rows[j]["TX"].ToString().Trim();
                            epfqe.QuestionXX1 = _dt.Tables[0].Rows[j]["XX1"].ToString().Trim();
                            epfqe.QuestionXX2 = _dt.Tables[0].Rows[j]["XX2"].ToString().Trim();
                            epfqe.QuestionXX3 = _dt.Tables[0].Rows[j]["XX3"].ToString().Trim();
                            epfqe.QuestionXX4 = _dt.Tables[0].Rows[j]["XX4"].ToString().Trim();

                            epfe.Questions.Add(epfqe);
                        }
                        else
                        {
                            // Type 5 questions carry no image or options; their steps go into Pr
                            // instead.
                            Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainQuestionEntity epfqe = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainQuestionEntity();
                            epfqe.GroupQuestionID = _dt.Tables[0].Rows[j]["TH"].ToString().Trim();
                            epfqe.PageQuestionID = "";
                            epfqe.QuestionKen = _dt.Tables[0].Rows[j]["ZSD"].ToString().Trim();
                            epfqe.QuestionMark = m.ToString().Trim();
                            epfqe.QuestionMS = _dt.Tables[0].Rows[j]["TMMS"].ToString().Trim();
                            epfqe.QuestionStraitGrade = _dt.Tables[0].Rows[j]["NYD"].ToString().Trim();
                            epfqe.QuestionType = _dt.Tables[0].Rows[j]["TX"].ToString().Trim();
                          DataRow[] dl=  dt.Select("TH='"+epfqe.GroupQuestionID.Trim()+"'");
                          // For ZSD 6, each step packs MS, CZM, CS1 and CS2 joined by "$", such as
                          // "desc$op$a$b". For other areas, each step holds MS only.
                          if (epfqe.QuestionKen.Trim() != "6")
                          {
                              string[] solve = new string[dl.Length];
                              for (int k = 0; k < dl.Length; k++)
                              {
                                  solve[k] = dl[k]["MS"].ToString().Trim();
                              }
                              // Only ZSD 0 type 5 questions also keep option XX1.
                              if (epfqe.QuestionKen.Trim() == "0")
                                  epfqe.QuestionXX1 = _dt.Tables[0].Rows[j]["XX1"].ToString().Trim();
                              epfqe.Pr = solve;
                          }
                          else
                          {
                              string[] solve = new string[dl.Length];
                              for (int k = 0; k < dl.Length; k++)
                              {
                                  solve[k] = dl[k]["MS"].ToString().Trim() + "$" + dl[k]["CZM"].ToString().Trim() + "$" + dl[k]["CS1"].ToString().Trim() + "$" + dl[k]["CS2"].ToString().Trim();
                              }
                              epfqe.Pr = solve;
                          }

                          epfe.Questions.Add(epfqe);
                        }
                        // Records this TH so that later sections exclude it. After TH 12 and 15
                        // the text is " and TH<>12 and TH<>15".
                        Where_str = Where_str + " and TH<>" + _dt.Tables[0].Rows[j]["TH"].ToString().Trim();
                    }
                }
               
                return epfe;
            }
            else
                return null;
        }
        /// <summary>
        /// 获取随机试卷
        /// </summary>
        /// <param name="epme">传递过来的试卷模式</param>
        /// <param name="TableName">生成的表名</param>
        public DataTable ConstitutesExamPageSingle(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme, string TableName)
        {
            // Same table choice as GetExamPage.
            string table_str = "";
            if (epme.QuestionGroupID.Trim() == "1")
                table_str = "ST_TK_SYS";
            else if (epme.QuestionGroupID.Trim() == "2")
                table_str = "ST_TK_USER";
            else
                table_str = "ST_TK_" + epme.QuestionGroupID.Trim();
            // Holds one table per section; table 0 later receives every other table's rows and
            // becomes the result.
            DataSet ds_maste = new DataSet();
            if (epme.PageParams.Count != 0)
            {
                for (int i = 0; i < epme.PageParams.Count; i++)
                {
                    string QuestionType = epme.PageParams[i].QuestionType.Trim();
                    string strkentype = epme.PageParams[i].Ken.Trim();
                    string strstraitgrade = epme.PageParams[i].StraitGrade.Trim();
                    string count = epme.PageParams[i].QuestionCount.Trim();
                    // Same per-question mark as GetExamPage, stored later in the FS column.
                    double m = Convert.ToDouble(epme.PageParams[i].QuestionMark) / int.Parse(epme.PageParams[i].QuestionCount.Trim());
                    if (strkentype.Trim() == "Windows")
                        strkentype = "ZSD='1'";
                    else if (strkentype.Trim() == "Word")
                        strkentype = "ZSD='2'";
                    else if (strkentype.Trim() == "Excel")
                        strkentype = "ZSD='3'";
                    else if (strkentype.Trim() == "PowerPoint")
                        strkentype = "ZSD='4'";
                    else if (strkentype.Trim() == "Access")
                        strkentype = "ZSD='5'";
                    else if (strkentype.Trim() == "Internet")
                        strkentype = "ZSD='6'";
                    else if (strkentype.Trim() == "基础试题")
                        strkentype = "ZSD='0'";
                    if (strkentype.Trim() == "随机抽取")
                        strkentype = "ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                    else
                    {
                        if (strkentype.IndexOf("/") != -1)
                        {
                            string[] st2 = strkentype.Split('/');
                            for (int stt = 0; stt < st2.Length; stt++)
                            {
                                if (stt != 0)
                                {
                                    if (st2[stt].Trim() == "Windows")
                                        strkentype = strkentype + "or ZSD='1' ";
                                    else if (st2[stt].Trim() == "Word")
                                        strkentype = strkentype + "or ZSD='2'";
                                    else if (st2[stt].Trim() == "Excel")
                                        strkentype = strkentype + "or ZSD='3'";
                                    else if (st2[stt].Trim() == "PowerPoint")
                                        strkentype = strkentype + "or ZSD='4'";
                                    else if (st2[stt].Trim() == "Access")
                                        strkentype = strkentype + "or ZSD='5'";
                                    else if (st2[stt].Trim() == "Internet")
                                        strkentype = strkentype + "or ZSD='6'";
                                    else if (st2[stt].Trim() == "基础试题")
                                        strkentype = strkentype + "or ZSD='0'";
                                }
                                else
                                {
                                    if (st2[stt].Trim() == "Windows")
                                        strkentype = "ZSD='1' ";
                                    else if (st2[stt].Trim() == "Word")
                                        strkentype = "ZSD='2' ";
                                    else if (st2[stt].Trim() == "Excel")
                                        strkentype = "ZSD='3' ";
                                    else if (st2[stt].Trim() == "PowerPoint")
                                        strkentype = "ZSD='4' ";
                                    else if (st2[stt].Trim() == "Access")
                                        strkentype = "ZSD='5' ";
                                    else if (st2[stt].Trim() == "Internet")
                                        strkentype = "ZSD='6' ";
                                    else if (st2[stt].Trim() == "基础试题")
                                        strkentype = "ZSD='0' ";
                                }
                            }
                        }
                    }
                    // The negative millisecond is written into a rnd() call in the column list,
                    // and rows are ordered by rnd(TH). There is no TH exclusion here; duplicates
                    // across sections are removed after the query.
                    string proc = "select top " + count + " *,rnd(" + -DateTime.Now.Millisecond + ") from " + table_str + " where TX=@TX and (" + strkentype.Trim() + ") and " + "NYD=@NYD order by rnd(TH)";
                    // OleDb binds parameters by position, not name, so the array must stay in the
                    // order @TX then @NYD appear in the text.
                    DataSet _dt = Sun.WebExam.DataAccess.Access.ExecDataSet(ConnectionStr, proc, new OleDbParameter[] { new OleDbParameter("@TX", QuestionType), new OleDbParameter("@NYD", strstraitgrade) });
                    // FS holds the per-question mark for every row of this section.
                    _dt.Tables[0].Columns.Add(new DataColumn("FS"));
                    
                    for (int t = 0; t < _dt.Tables[0].Rows.Count; t++)
                    {
                       
                            _dt.Tables[0].Rows[t]["FS"] = m.ToString().Trim();
                    }
                    int strf = i;
                    // Naming each section table by its index keeps the names unique inside
                    // ds_maste.
                    _dt.Tables[0].TableName = strf.ToString();
                        // Removes any row whose TH already appears in an earlier section's table.
                        for (int tx = 0; tx < ds_maste.Tables.Count; tx++)
                        {

                            for (int ty = 0; ty < _dt.Tables[0].Rows.Count; ty++)
                            {
                                if (ds_maste.Tables[tx].Select("TH='" + _dt.Tables[0].Rows[ty]["TH"].ToString() + "'").Length != 0)
                                {
                                    _dt.Tables[0].Rows.RemoveAt(ty);
                                    // RemoveAt shifts the later rows down one place, so the index
                                    // steps back to avoid skipping the row that moved into this
                                    // slot.
                                    ty--;
                                }
                            }
                        }
                       
                            // A DataTable can belong to only one DataSet, so a copy is added
                            // instead of the table owned by _dt.
                            ds_maste.Tables.Add(_dt.Tables[0].Copy());
}
                
                // Appends the rows of tables 1 and later into table 0. Every section table has the
                // same columns because it came from the same query shape.
                for (int len_2 = 0; len_2 < ds_maste.Tables.Count; len_2++)
                {
                    for (int Tables_2 = 0; Tables_2 < ds_maste.Tables[len_2].Rows.Count; Tables_2++)
                    {
                        if (len_2 != 0)
                        {
                            DataRow dr = ds_maste.Tables[0].NewRow();
                            // Columns are copied by position as trimmed strings, starting at
                            // column 1, so column 0 stays unset in appended rows.
                            for (int cols = 1; cols < ds_maste.Tables[0].Columns.Count; cols++)
                            {
                                // Rows marked deleted are stepped over by advancing the row index.
                                if (ds_maste.Tables[len_2].Rows[Tables_2].RowState == DataRowState.Deleted)
                                    Tables_2++;
                                if (Tables_2 == ds_maste.Tables[len_2].Rows.Count)
                                {
                                    break;
                                }
                                dr[cols] = ds_maste.Tables[len_2].Rows[Tables_2][cols].ToString().Trim();
                            }
                            ds_maste.Tables[0].Rows.Add(dr);
                        }
                    }
                }
                ds_maste.Tables[0].TableName = TableName.Trim();
            }
            // Returning a copy detaches the table from ds_maste, so the caller can add it to its
            // own DataSet, as the DataSet overload does.
            return ds_maste.Tables[0].Copy();
        }
    }
}
