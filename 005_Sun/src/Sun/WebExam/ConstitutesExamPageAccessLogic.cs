/*
 * Builds randomized exam papers from a paper template. Each template parameter row gives a
 * question type, a subject spec, a difficulty, a count and total marks. The code turns the subject
 * spec into a ZSD filter, draws that many questions and splits the marks evenly among them.
 * Questions come either from in-memory DataSets set by the fourth constructor (GetExamPageXML,
 * ConstitutesExamPageXML(int)) or from SQL run through ldb against an ST_TK_ table chosen by
 * QuestionGroupID (GetExamPage, ConstitutesExamPageSingle). Type-5 questions also collect their
 * step rows from a second question source into Pr. The constructor used decides which methods have
 * the state they need.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace Sun.WebExam
{
	/// <summary>
	/// 动态组成试题接口
	/// </summary>
	public class ConstitutesExamPageAccessLogic
	{
		/// <summary>
		/// 连接字符号串
		/// </summary>
		public String ConnectionStr="";
		/// <summary>
		/// 试卷模式编号
		/// </summary>
		public String modeId = "";
        /// <summary>
        /// Runs the SQL text built in GetExamPage and ConstitutesExamPageSingle; each instance
        /// creates one and never replaces it.
        /// </summary>
        private LocalDb ldb = new LocalDb();
        /// <summary>
        /// Set only by the second and third constructors; ConstitutesExamPage(int) returns null
        /// while it is null.
        /// </summary>
        private ExamPageModeEntity epm = null;
        /// <summary>
        /// Set only by the fourth constructor. GetExamPageXML reads candidate questions from table
        /// 0 and step rows keyed by TH from table 1.
        /// </summary>
        private DataSet dsQuestionGroup=null;
        /// <summary>
        /// Table 0 holds template rows with MBID and TKH; table 1 holds parameter rows with SL, TX,
        /// ZSD, NYD and FS.
        /// </summary>
        private DataSet dsMode = null;
        private DataSet dsAllpage = null;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ConnectionString">连接字符号串</param>
		public ConstitutesExamPageAccessLogic(String ConnectionString)
        {
            // Trim is called on the argument, so a null string throws here. modeId stays empty, so
            // ConstitutesExamPage(int) returns null for instances built this way.
            ConnectionStr = ConnectionString.Trim();
        }

        /// <summary>
		/// 构造函数2
		/// </summary>
		/// <param name="ConnectionString">连接字符号串</param>
		/// <param name="ModeID">试卷模式ID</param>
		public ConstitutesExamPageAccessLogic(String ConnectionString,String ModeID)
        {
            ConnectionStr=ConnectionString.Trim();
            modeId=ModeID;
            // The template is loaded once here and kept in epm for every later
            // ConstitutesExamPage(int) call.
            ExamPageModeAccessLogic Epml = new ExamPageModeAccessLogic(ConnectionString.Trim());
            ExamPageModeEntity Epm = Epml.GetExamPageMode(ModeID.Trim(), false);
            epm = Epm;
        }
        /// <summary>
        /// 构造函数3
        /// </summary>
        /// <param name="ConnectionString">连接字符号串</param>
        /// <param name="epme">试卷模式实体</param>
        public ConstitutesExamPageAccessLogic(String ConnectionString, ExamPageModeEntity epme)
        {
            ConnectionStr = ConnectionString.Trim();
            // modeId is copied from the entity, so the non-empty check in ConstitutesExamPage(int)
            // passes without a second lookup.
            modeId = epme.ModeID;
            epm = epme;
        }
        /// <summary>
        /// 构造函数4
        /// </summary>
        /// <param name="epme">试卷模式数据</param>
        /// <param name="DsQuestionGroup">题库数据</param>
        /// <param name="dsAllPage">试卷数据</param>
        public ConstitutesExamPageAccessLogic(DataSet epme, DataSet DsQuestionGroup, DataSet dsAllPage)//生成试卷用
        {
            // ConnectionStr and modeId stay empty here. GetExamPageXML picks the template row by
            // the public modeId field, so that field must be set before generating.
            dsMode = epme;
            dsQuestionGroup = DsQuestionGroup;
            dsAllpage = dsAllPage;
        }

		#region 生成试题

        /// <summary>
        /// 生成试题
        /// </summary>
        /// <param name="count">生成套数</param>
        /// <returns>试卷集合</returns>
        public ExamPageModeListEntityCollections ConstitutesExamPageXML(int count)
        {
            ExamPageModeListEntityCollections EpmEc = new ExamPageModeListEntityCollections();
            // The non-short-circuit & evaluates both null checks. If either DataSet is missing,
            // the method returns null rather than an empty collection.
            if ((dsMode != null) & (dsQuestionGroup!=null))
            {
                // Each pass builds an independent paper. ExamPageID values are not compared across
                // papers on this path.
                for (int i = 0; i < count; i++)
                {
                    ExamPageFountainEntity Epfe = GetExamPageXML(dsMode, dsQuestionGroup);
                    EpmEc.Add(Epfe);
                }
                return EpmEc;
            }
            return null;
        }

        /// <summary>
        /// 生成单个试题XML数据
        /// </summary>
        /// <param name="DsMode">模式数据</param>
        /// <param name="DsQuestionGroup">题库数据</param>
        /// <returns></returns>
        public ExamPageFountainEntity GetExamPageXML(DataSet DsMode, DataSet DsQuestionGroup)
        {
            #region variable
            ExamPageFountainEntity Epfe = new ExamPageFountainEntity();
            // Seeding from a new Guid's hash gives each call its own sequence even when calls fall
            // in the same clock tick.
            Random Rm = new Random(Guid.NewGuid().GetHashCode());

            // Next excludes its upper bound, so the ID lies in 1000..9999998.
            Epfe.ExamPageID = Rm.Next(1000, 9999999).ToString().Trim();
            // The row is looked up in the dsMode field by the modeId field, not in the DsMode
            // argument. When no row matches, Select returns an empty array and the [0] index
            // throws.
            Epfe.ModeID = dsMode.Tables[0].Select("MBID='" + modeId + "'")[0]["MBID"].ToString().Trim();
              // Every parameter row of this template, each driving one batch of draws.
              DataRow[] direPanr = DsMode.Tables[1].Select("MBID='" + Epfe.ModeID + "'");
              // The template row's TKH becomes the paper's question group id.
              Epfe.QuestionGroupID = DsMode.Tables[0].Select("MBID='" + Epfe.ModeID + "'")[0]["TKH"].ToString();
              
             int dLength=direPanr.Length;
             // Collects TH exclusions across all parameter rows, so a question already drawn is
             // filtered out of later draws.
             string sWhere="";
              #endregion

            #region 随机出题
              for (int i = 0; i < dLength; i++)
                {


                    // SL is the number of questions for this row; int.Parse throws on blank or
                    // non-numeric text.
                    int sl = int.Parse(direPanr[i]["SL"].ToString().Trim());
                    string Tx = direPanr[i]["TX"].ToString().Trim();
                    string Zsd = direPanr[i]["ZSD"].ToString().Trim();
                    string Nyd = direPanr[i]["NYD"].ToString().Trim();
                    // Each question gets an equal share of the row's marks. For example, FS 20 and
                    // SL 5 give 4 per question, while FS 20 and SL 3 give 6.666…
                    double dFs = double.Parse(direPanr[i]["FS"].ToString().Trim()) / double.Parse(direPanr[i]["SL"].ToString().Trim());


                    // A single subject label becomes an equality filter on its ZSD code. An
                    // unrecognised value is left as is and later placed verbatim inside the
                    // filter.
                    if (Zsd.Trim() == "Windows") Zsd = "ZSD='1'";
                    else if (Zsd.Trim() == "Word") Zsd = "ZSD='2'";
                    else if (Zsd.Trim() == "Excel") Zsd = "ZSD='3'";
                    else if (Zsd.Trim() == "PowerPoint") Zsd = "ZSD='4'";
                    else if (Zsd.Trim() == "Access") Zsd = "ZSD='5'";
                    else if (Zsd.Trim() == "Internet") Zsd = "ZSD='6'";
                    else if (Zsd.Trim() == "基础试题") Zsd = "ZSD='0'";
                   
                    // The random-pick label widens the filter to every code from 0 to 6.
                    if (Zsd.Trim() == "随机抽取") Zsd = "ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
                    else
                    {
                        // A slash-separated list is converted part by part. Two labels mapped to
                        // codes 2 and 3 give "ZSD='2' or ZSD='3'": the first part replaces Zsd and
                        // later parts append with or. If the first part is unrecognised, Zsd keeps
                        // the whole original text.
                        if (Zsd.IndexOf("/") != -1)
                        {
                            string[] Len = Zsd.Split('/');
                            for (int k = 0; k < Len.Length; k++)
                            {
                                if (k != 0)
                                {
                                    if (Len[k].Trim() == "Windows") Zsd += "or ZSD='1' ";
                                    else if (Len[k].Trim() == "Word") Zsd += "or ZSD='2'";
                                    else if (Len[k].Trim() == "Excel") Zsd += "or ZSD='3'";
                                    else if (Len[k].Trim() == "PowerPoint") Zsd += "or ZSD='4'";
                                    else if (Len[k].Trim() == "Access") Zsd += "or ZSD='5'";
                                    else if (Len[k].Trim() == "Internet") Zsd += "or ZSD='6'";
                                    else if (Len[k].Trim() == "基础试题") Zsd += "or ZSD='0'";
                                }
                                else
                                {
                                    if (Len[k].Trim() == "Windows") Zsd = "ZSD='1' ";
                                    else if (Len[k].Trim() == "Word") Zsd = "ZSD='2' ";
                                    else if (Len[k].Trim() == "Excel") Zsd = "ZSD='3' ";
                                    else if (Len[k].Trim() == "PowerPoint") Zsd = "ZSD='4' ";
                                    else if (Len[k].Trim() == "Access") Zsd = "ZSD='5' ";
                                    else if (Len[k].Trim() == "Internet") Zsd = "ZSD='6' ";
                                    else if (Len[k].Trim() == "基础试题") Zsd = "ZSD='0' ";
                                }
                            }
                        }
                    }
                    // Runs SL draws, but a draw with no candidates adds nothing. A paper can
                    // therefore hold fewer questions than SL asks for.
                    for (int j = 0; j < sl; j++)
                        if (Tx != "5")
                        {
                            Rm = new Random(Guid.NewGuid().GetHashCode());
                            // Candidates must match type, difficulty and the subject filter and
                            // must not already appear in sWhere; all values are concatenated into
                            // the DataTable filter expression.
                            DataRow[] dRow = DsQuestionGroup.Tables[0].Select("TX='" + Tx + "' and NYD='" + Nyd + "' and (" + Zsd + ") " + sWhere);
                            if (dRow.Length != 0)
                            {
                                // Next(0, n) gives an index from 0 to n-1 into the candidates.
                                int Rand = Rm.Next(0, dRow.Length);
                                DataRow dr = dRow[Rand];

                                ExamPageFountainQuestionEntity Epfqe = new ExamPageFountainQuestionEntity();

                                Epfqe.GroupQuestionID = dr["TH"].ToString().Trim();
                                Epfqe.PageQuestionID = "";
                                Epfqe.QuestionImagePath = dr["TP"].ToString().Trim();
                                Epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                                // The per-question share from above, formatted with the current
                                // culture.
                                Epfqe.QuestionMark = dFs.ToString().Trim();
                                Epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                                // Difficulty and type come from the parameter row rather than the
                                // drawn row; the filter required them to be equal.
                                Epfqe.QuestionStraitGrade = Nyd;
                                Epfqe.QuestionType = Tx;
                                Epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                                Epfqe.QuestionXX2 = dr["XX2"].ToString().Trim();
                                Epfqe.QuestionXX3 = dr["XX3"].ToString().Trim();
                                Epfqe.QuestionXX4 = dr["XX4"].ToString().Trim();

                                // Excluding the drawn TH keeps later draws, in this row and in
                                // following rows, from picking it again.
                                sWhere = sWhere + "and TH<>'" + Epfqe.GroupQuestionID+"'";

                                Epfe.Questions.Add(Epfqe);
                            }
                        }
                        else
                        {
                            Rm = new Random(Guid.NewGuid().GetHashCode());
                            // Type-5 questions use the same draw, but they carry steps instead of
                            // the XX options.
                            DataRow[] dRow = DsQuestionGroup.Tables[0].Select("TX='" + Tx + "' and NYD='" + Nyd + "' and (" + Zsd + ") " + sWhere);
                            if (dRow.Length != 0)
                            {
                                int Rand = Rm.Next(0, dRow.Length);
                                DataRow dr = dRow[Rand];


                                ExamPageFountainQuestionEntity Epfqe = new ExamPageFountainQuestionEntity();

                                Epfqe.GroupQuestionID = dr["TH"].ToString().Trim();

                                // The steps are rows of table 1 with the same TH, kept in that
                                // table's order.
                                DataRow[] dRow2 = DsQuestionGroup.Tables[1].Select("TH='" + Epfqe.GroupQuestionID + "'");

                                Epfqe.PageQuestionID = "";
                                Epfqe.QuestionKen = dr["ZSD"].ToString().Trim();
                                Epfqe.QuestionMark = dFs.ToString().Trim();
                                Epfqe.QuestionMS = dr["TMMS"].ToString().Trim();
                                Epfqe.QuestionStraitGrade = Nyd;
                                Epfqe.QuestionType = Tx;


                                // For subject codes other than 6, each step keeps only its MS
                                // text; code 0 also keeps XX1 from the question row.
                                if (Epfqe.QuestionKen.Trim() != "6")
                                {
                                    string[] PrStr = new string[dRow2.Length];
                                    for (int PrCount = 0; PrCount < dRow2.Length; PrCount++)
                                        PrStr[PrCount] = dRow2[PrCount]["MS"].ToString().Trim();
                                    Epfqe.Pr = PrStr;
                                    if (Epfqe.QuestionKen.Trim() == "0") Epfqe.QuestionXX1 = dr["XX1"].ToString().Trim();
                                }
                                else
                                {
                                    // Code 6 packs MS, CZM, CS1 and CS2 into one $-separated
                                    // string per step. For example, "open", "1", "a" and "b" give
                                    // "open$1$a$b".
                                    string[] Str = new string[dRow2.Length];
                                    for (int Pr = 0; Pr < dRow2.Length; Pr++)
                                        Str[Pr] = dRow2[Pr]["MS"].ToString().Trim()+"$"+dRow2[Pr]["CZM"].ToString().Trim()+"$"+dRow2[Pr]["CS1"].ToString().Trim()+"$"+dRow2[Pr]["CS2"].ToString().Trim();
                                    Epfqe.Pr = Str;
                                 }

                                 sWhere = sWhere + "and TH<>'" + Epfqe.GroupQuestionID + "'";
                                
                                 Epfe.Questions.Add(Epfqe);
                            }
                        }


                }
            #endregion

            // Questions are ordered by parameter row, and within a row in draw order.
            return Epfe;
        }


        /// <summary>
        /// 动态组成试题XML数据
        /// </summary>
        /// <returns></returns>
        public ExamPageModeListEntityCollections ConstitutesExamPageXML()//只能学员端用
        {
            // Delegates to ExamPageAccessLogic with the fourth constructor's DataSets and modeId;
            // ConnectionStr is empty for instances built that way.
            ExamPageAccessLogic EpaL = new ExamPageAccessLogic(ConnectionStr);
            ExamPageModeListEntityCollections EpmL = EpaL.GetExamPageList(dsAllpage, dsQuestionGroup, this.modeId);
            return EpmL;
        }

        /// <summary>
		/// 生成试卷
		/// </summary>
		/// <param name="count">生成套数</param>
		/// <returns>试卷集合数</returns>
		public ExamPageModeListEntityCollections ConstitutesExamPage(int count)
		{
			ExamPageModeListEntityCollections EpmEc=new ExamPageModeListEntityCollections();
            // Needs a template id and entity, which only the second and third constructors supply;
            // otherwise the method returns null.
            if (modeId.Trim() != "" && epm != null)
			{
				for(int i=0;i<count;i++)
				{
					// Seeded from the current millisecond (0..999), so papers built in the same
					// millisecond start from the same sequence. The while loop below redraws while
					// EpmEc already returns an entry for the ID.
					Random Rm=new Random(unchecked((int)(System.DateTime.Now.Millisecond)));
					// GetExamPage returns null for a template with no parameter rows, and the ID
					// assignment below then throws.
					ExamPageFountainEntity Epfe=GetExamPage(epm);
					//给生成的试卷一个编号
					Epfe.ExamPageID=Rm.Next(1000,9999999).ToString().Trim();
					//兄容号试卷库中已经存在	
					while(EpmEc[Epfe.ExamPageID]!=null)
						Epfe.ExamPageID=Rm.Next(1000,9999999).ToString().Trim();
				    //添加到集合
					EpmEc.Add(Epfe);
				}
				return EpmEc;
			}
			return null;
		}
		/// <summary>
		/// 动态组成试题
		/// </summary>
		/// <returns>试卷实体</returns>
		public ExamPageModeListEntityCollections ConstitutesExamPage()
		{
			ExamPageAccessLogic EpaL=new ExamPageAccessLogic(ConnectionStr);
			// Delegates to ExamPageAccessLogic.GetExamPageList with the trimmed modeId; no papers
			// are built here.
			ExamPageModeListEntityCollections EpmL=EpaL.GetExamPageList(modeId.Trim());
            return EpmL;
		}
        /// <summary>
        /// 成批试卷
        /// 将产生的试卷
        /// </summary>
        /// <param name="f">记录最后一次成功产生的试卷</param>
        /// <param name="count">生成指定的张数</param>
        /// <returns>返回用于显示的包括整套试卷的数据集</returns>
        public DataSet ConstitutesExamPage(ref int f, ExamPageModeEntity epme, int count)
        {
            ManipulationDataAccessAccess Mda = new ManipulationDataAccessAccess();
            // Step rows of the whole question group, used below to expand the text of type-5
            // questions.
            DataTable dt = Mda.ManipulationQuestionSelect(epme.QuestionGroupID.Trim());

            DataSet dsg = new DataSet();
            Random Rm = new Random(unchecked((int)(DateTime.Now.Millisecond)));
            // f is -1 when count is 0. Each pass sets f to its index before building, so after an
            // exception f holds the index of the paper that failed.
            f = -1;
            for (int j = 0; j < count; j++)
            {
                f = j;
                // Papers become tables named ExamPage0, ExamPage1 and so on, which keeps the names
                // unique inside dsg.
                DataTable ExamDdate = ConstitutesExamPageSingle(epme, "ExamPage" + j.ToString().Trim());
                for (int iC = 0; iC < ExamDdate.Rows.Count; iC++)
                {
                    // For type-5 rows, the step descriptions are appended to TMMS. The first step
                    // row is labelled as preparation and later rows are numbered from 1. Three
                    // rows A, B, C add "[br]准备工作：A[br]第1步：B[br]第2步：C[br]".
                    if (ExamDdate.Rows[iC]["TX"].ToString().Trim() == "5")
                    {
                        DataRow[] DRQuestion = dt.Select("TH='" + ExamDdate.Rows[iC]["TH"].ToString().Trim() + "'");
                        String ssdt = "";
                        for (int l = 0; l < DRQuestion.Length; l++)
                        {
                            if (l == 0)
                            {
                                ssdt = "准备工作：" + DRQuestion[l]["MS"].ToString().Trim() + "[br]";
                            }
                            else
                            {
                                ssdt = ssdt + "第" + l.ToString() + "步：" + DRQuestion[l]["MS"].ToString().Trim() + "[br]";
                            }
                        }
                        ExamDdate.Rows[iC]["TMMS"] = ExamDdate.Rows[iC]["TMMS"].ToString().Trim() + "[br]" + ssdt;
                    }
                }

                // ConstitutesExamPageSingle returns a copy with no owning DataSet, so it can be
                // added here.
                dsg.Tables.Add(ExamDdate);

            }

            return dsg;//用于显示的。
        }
    	
		/// <summary>
		/// 生成单个试卷
		/// </summary>
		/// <param name="epme">生成试卷依照条件</param>
		/// <returns>试卷实体</returns>
		public ExamPageFountainEntity GetExamPage(ExamPageModeEntity epme)
		{
			ExamPageFountainEntity Epfe = new ExamPageFountainEntity();

			Epfe.ModeID = epme.ModeID;
			Epfe.QuestionGroupID = epme.QuestionGroupID.Trim();
			Epfe.ExamPageMark = epme.PageMark.Trim();

			String sFilter = "";
			string ssTableName="";
			// Group ids 1 and 2 map to fixed table names; any other id is appended to ST_TK_ and
			// placed directly in the SQL.
			if (epme.QuestionGroupID.Trim() == "1")
				ssTableName = "ST_TK_SYS";
			else if (epme.QuestionGroupID.Trim() == "2")
				ssTableName = "ST_TK_USER";
			else
				ssTableName = "ST_TK_" + epme.QuestionGroupID.Trim();

            ManipulationDataAccessAccess Mda = new ManipulationDataAccessAccess();
            // Step rows for type-5 questions, matched by TH below.
            DataTable dt = Mda.ManipulationQuestionSelect(epme.QuestionGroupID.Trim());


			// With no parameter rows, the method returns null.
			if(epme.PageParams.Count != 0)
			{
				//随机生成
				for(int i=0;i< epme.PageParams.Count;i++)
				{
					string sTX = epme.PageParams[i].QuestionType.Trim();

					string sZSD = epme.PageParams[i].Ken.Trim();
					
					string sNYD = epme.PageParams[i].StraitGrade.Trim();
					string sSL = "";

					
					sSL = epme.PageParams[i].QuestionCount.Trim();
					// Marks per question are QuestionMark divided by the count; for example, 10
					// over 4 gives 2.5.
					double dFs = Convert.ToDouble(epme.PageParams[i].QuestionMark)/int.Parse(epme.PageParams[i].QuestionCount.Trim());
					
					// Same subject-to-code mapping as GetExamPageXML. The random-pick filter here
					// has surrounding spaces, which Trim removes when it goes into the query.
					if (sZSD.Trim() == "Windows") sZSD = "ZSD='1'";
					else if (sZSD.Trim() == "Word") sZSD = "ZSD='2'";
					else if (sZSD.Trim() == "Excel") sZSD = "ZSD='3'";
					else if (sZSD.Trim() == "PowerPoint") sZSD = "ZSD='4'";
					else if (sZSD.Trim() == "Access") sZSD = "ZSD='5'";
					else if (sZSD.Trim() == "Internet") sZSD = "ZSD='6'";
					else if (sZSD.Trim() == "基础试题") sZSD = "ZSD='0'";
					
					if(sZSD.Trim() == "随机抽取")
					{
						sZSD = " ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
					}
					else
					{
						if(sZSD.IndexOf("/") != -1)
						{
							
							string [] Len=sZSD.Split('/');
							for(int k = 0;k < Len.Length;k++)
							{
								if(k != 0)
								{
									if(Len[k].Trim() == "Windows") sZSD += "or ZSD='1' ";
									else if(Len[k].Trim() == "Word") sZSD += "or ZSD='2'";
									else if(Len[k].Trim() == "Excel") sZSD += "or ZSD='3'";
									else if(Len[k].Trim() == "PowerPoint") sZSD += "or ZSD='4'";
									else if(Len[k].Trim() == "Access") sZSD += "or ZSD='5'";
									else if(Len[k].Trim() == "Internet") sZSD += "or ZSD='6'";
									else if(Len[k].Trim() == "基础试题") sZSD += "or ZSD='0'";
								}
								else
								{
									if(Len[k].Trim() == "Windows") sZSD = "ZSD='1' ";
									else if(Len[k].Trim() == "Word") sZSD = "ZSD='2' ";
									else if(Len[k].Trim() == "Excel") sZSD = "ZSD='3' ";
									else if(Len[k].Trim() == "PowerPoint") sZSD = "ZSD='4' ";
									else if(Len[k].Trim() == "Access") sZSD = "ZSD='5' ";
									else if(Len[k].Trim() == "Internet") sZSD = "ZSD='6' ";
									else if(Len[k].Trim() == "基础试题") sZSD = "ZSD='0' ";
								}
							}
						}
					}
					// Takes the first SL rows ordered by rnd(TH). TX and NYD have their quotes
					// doubled; sSL, the table name and the ZSD filter go in as built. sFilter
					// carries unquoted "and TH<>" exclusions from earlier parameter rows, so later
					// rows skip questions already drawn.
					String strSqlordel = "select top " + sSL + " *,rnd(" + (-System.DateTime.Now.Millisecond) + ") from " + ssTableName + " where ((" + sZSD.Trim() + ") and TX='" + sTX.Replace("'", "''") + "'and NYD='" 
						+ sNYD.Replace("'", "''") + "') " + sFilter.Trim() + " order by rnd(TH)" ;
					DataSet retds;
					// Exec4DS fills retds, and only its first table is read below.
					ldb.Exec4DS(strSqlordel, "tbl",out retds);
					// Every returned row is used. When the pool is smaller than SL, fewer rows
					// come back.
					for (int j = 0; j < retds.Tables[0].Rows.Count; j++)
						if (retds.Tables[0].Rows[j]["TX"].ToString().Trim() != "5")
						{
							ExamPageFountainQuestionEntity Epfqe = new ExamPageFountainQuestionEntity();

							Epfqe.GroupQuestionID = retds.Tables[0].Rows[j]["TH"].ToString().Trim();
							Epfqe.PageQuestionID = "";
							Epfqe.QuestionImagePath = retds.Tables[0].Rows[j]["TP"].ToString().Trim();
							Epfqe.QuestionKen = retds.Tables[0].Rows[j]["ZSD"].ToString().Trim();
							Epfqe.QuestionMark = dFs.ToString().Trim();
							Epfqe.QuestionMS = retds.Tables[0].Rows[j]["TMMS"].ToString().Trim();
							// Unlike GetExamPageXML, difficulty and type are read from the
							// returned row.
							Epfqe.QuestionStraitGrade = retds.Tables[0].Rows[j]["NYD"].ToString().Trim();
							Epfqe.QuestionType = retds.Tables[0].Rows[j]["TX"].ToString().Trim();
							Epfqe.QuestionXX1 = retds.Tables[0].Rows[j]["XX1"].ToString().Trim();
							Epfqe.QuestionXX2 = retds.Tables[0].Rows[j]["XX2"].ToString().Trim();
							Epfqe.QuestionXX3 = retds.Tables[0].Rows[j]["XX3"].ToString().Trim();
							Epfqe.QuestionXX4 = retds.Tables[0].Rows[j]["XX4"].ToString().Trim();

							sFilter=sFilter+" and TH<>"+Epfqe.GroupQuestionID;

							Epfe.Questions.Add(Epfqe);
						}
						else
						{
							
							ExamPageFountainQuestionEntity Epfqe = new ExamPageFountainQuestionEntity();

							Epfqe.GroupQuestionID = retds.Tables[0].Rows[j]["TH"].ToString().Trim();
							Epfqe.PageQuestionID = "";
							Epfqe.QuestionKen = retds.Tables[0].Rows[j]["ZSD"].ToString().Trim();
							Epfqe.QuestionMark = dFs.ToString().Trim();
							Epfqe.QuestionMS = retds.Tables[0].Rows[j]["TMMS"].ToString().Trim();
							Epfqe.QuestionStraitGrade = retds.Tables[0].Rows[j]["NYD"].ToString().Trim();
							Epfqe.QuestionType = retds.Tables[0].Rows[j]["TX"].ToString().Trim();

                            // Steps for this type-5 question come from dt, in the order dt holds
                            // them.
                            DataRow[] dRow2 = dt.Select("TH='" + Epfqe.GroupQuestionID.Trim() + "'");

							if(Epfqe.QuestionKen.Trim() != "6")
							{
								string [] PrStr = new string[dRow2.Length];
                                for (int PrCount = 0; PrCount < dRow2.Length; PrCount++)
                                    PrStr[PrCount] = dRow2[PrCount]["MS"].ToString().Trim();
								// XX1 is kept only for subject code 0.
								if(Epfqe.QuestionKen.Trim() == "0") Epfqe.QuestionXX1 = retds.Tables[0].Rows[j]["XX1"].ToString().Trim();
							
								Epfqe.Pr = PrStr;
							}
							else
							{
								// Code 6 packs MS, CZM, CS1 and CS2 per step with $ separators,
								// the same format as GetExamPageXML.
								string [] str = new string[dRow2.Length];
                                for (int lCount = 0; lCount < dRow2.Length; lCount++)
                                    str[lCount] = dRow2[lCount]["MS"].ToString().Trim() + "$" + dRow2[lCount]["CZM"].ToString().Trim() + "$" + dRow2[lCount]["CS1"].ToString().Trim() + "$" + dRow2[lCount]["CS2"].ToString().Trim();
								Epfqe.Pr = str;
							}

							sFilter=sFilter+" and TH<>"+Epfqe.GroupQuestionID;

							Epfe.Questions.Add(Epfqe);						
						}
					
                    
				}
                
				// Returns once all parameter rows are processed; a paper may be empty if no query
				// returned rows.
				return Epfe;
			}
		
			return null;
		}

		/// <summary>
		/// 生成试题
		/// </summary>
		/// <param name="epme">生成试卷依照条件</param>
		/// <returns>试卷实体</returns>
		public DataTable ConstitutesExamPageSingle(ExamPageModeEntity epme,String TableName)
		{
			string ssTableName="";
			if (epme.QuestionGroupID.Trim() == "1")
				ssTableName = "ST_TK_SYS";
			else if (epme.QuestionGroupID.Trim() == "2")
				ssTableName = "ST_TK_USER";
			else
				ssTableName = "ST_TK_" + epme.QuestionGroupID.Trim();
			// Gets one table per parameter row, and all rows are later merged into table 0.
			DataSet dsInfo = new DataSet();

			if (epme.PageParams.Count != 0)
			{
				//随机生成


				for (int i = 0; i < epme.PageParams.Count; i++)
				{
					string sTX = epme.PageParams[i].QuestionType.Trim();

					string sZSD =epme.PageParams[i].Ken.Trim();
					string sNYD = epme.PageParams[i].StraitGrade.Trim();
					string sSL="";
				
					sSL=epme.PageParams[i].QuestionCount.Trim();
					double dFs=Convert.ToDouble(epme.PageParams[i].QuestionMark)/int.Parse(epme.PageParams[i].QuestionCount.Trim());
					if (sZSD.Trim() == "Windows") sZSD = "ZSD='1'";
					else if (sZSD.Trim() == "Word") sZSD = "ZSD='2'";
					else if (sZSD.Trim() == "Excel") sZSD = "ZSD='3'";
					else if (sZSD.Trim() == "PowerPoint") sZSD = "ZSD='4'";
					else if (sZSD.Trim() == "Access") sZSD = "ZSD='5'";
					else if (sZSD.Trim() == "Internet") sZSD = "ZSD='6'";
					else if (sZSD.Trim() == "基础试题") sZSD = "ZSD='0'";
					if(sZSD.Trim() == "随机抽取")
					{
						sZSD = "ZSD='0' or ZSD='1' or ZSD='2' or ZSD='3' or ZSD='4' or ZSD='5' or ZSD='6' ";
					}
					else
					{
						if(sZSD.IndexOf("/") != -1)
						{
							string [] Len=sZSD.Split('/');
							for(int k = 0;k < Len.Length;k++)
							{
								if(k != 0)
								{
									if(Len[k].Trim() == "Windows") sZSD += "or ZSD='1'";
									else if(Len[k].Trim() == "Word") sZSD += "or ZSD='2'";
									else if(Len[k].Trim() == "Excel") sZSD += "or ZSD='3'";
									else if(Len[k].Trim() == "PowerPoint") sZSD += "or ZSD='4'";
									else if(Len[k].Trim() == "Access") sZSD += "or ZSD='5'";
									else if(Len[k].Trim() == "Internet") sZSD += "or ZSD='6'";
									else if(Len[k].Trim() == "基础试题") sZSD += "or ZSD='0'";
								}
								else
								{
									if(Len[k].Trim() == "Windows") sZSD = "ZSD='1' ";
									else if(Len[k].Trim() == "Word") sZSD = "ZSD='2' ";
									else if(Len[k].Trim() == "Excel") sZSD = "ZSD='3' ";
									else if(Len[k].Trim() == "PowerPoint") sZSD = "ZSD='4' ";
									else if(Len[k].Trim() == "Access") sZSD = "ZSD='5' ";
									else if(Len[k].Trim() == "Internet") sZSD = "ZSD='6' ";
									else if(Len[k].Trim() == "基础试题") sZSD = "ZSD='0' ";
								}
							}
						}
					}

					// Same query shape as GetExamPage, but without exclusions between rows;
					// duplicates are removed after each query instead.
					String strSqlordel = "select top " + sSL + " *,rnd(" + (-System.DateTime.Now.Millisecond) + ") from " + ssTableName + " where TX='" + sTX.Replace("'", "''") + "' and (" 
					+ sZSD.Trim() +	") and NYD='" + sNYD.Replace("'", "''") + "' order by rnd(TH)" ;

					DataSet retds;
					ldb.Exec4DS(strSqlordel, "tbl",out retds);
					// FS is added as a column holding the per-question mark, so the merged table
					// carries each question's score.
					retds.Tables[0].Columns.Add(new DataColumn("FS"));
					for (int j = 0; j < retds.Tables[0].Rows.Count;j++)
					{
						retds.Tables[0].Rows[j]["FS"] = dFs.ToString().Trim();
					}
					int j1 = i;
                    // Naming each table by its parameter index keeps the names unique inside
                    // dsInfo.
                    retds.Tables[0].TableName = j1.ToString();
					// Removes rows whose TH already appears in an earlier table. j2 is decremented
					// after RemoveAt so the row that shifted into that index is checked next.
					for(int j=0;j< dsInfo.Tables.Count;j++)
					{
						
						for(int j2=0;j2<retds.Tables[0].Rows.Count;j2++)
						{
							if(dsInfo.Tables[j].Select("TH='"+retds.Tables[0].Rows[j2]["TH"].ToString()+"'").Length!=0)      //如果已经有此题目号
							{
								retds.Tables[0].Rows.RemoveAt(j2);
								j2--;
							}
						}
					}
					// A copy is added because retds.Tables[0] still belongs to retds, and a
					// DataTable can belong to only one DataSet.
					dsInfo.Tables.Add(retds.Tables[0].Copy());
				}




				// Rows of tables 1..n are appended to table 0 by column position, starting at
				// index 1, as trimmed strings. Position works because every table comes from the
				// same SELECT * on one table plus FS.
				for(int i = 0;i<dsInfo.Tables.Count;i++)
				{
					for(int k = 0;k<dsInfo.Tables[i].Rows.Count;k++)
					{
						if(i != 0)
						{
							DataRow row = dsInfo.Tables[0].NewRow();

							for(int j = 1;j<dsInfo.Tables[0].Columns.Count;j++)
							{
                                // A row in Deleted state is skipped by advancing k, and reaching
                                // the row count stops copying values for that table.
                                if (dsInfo.Tables[i].Rows[k].RowState == DataRowState.Deleted)
                                {
                                    k++;
                                }
                                if (k == dsInfo.Tables[i].Rows.Count)
                                {
                                    break;
                                }
								row[j] = dsInfo.Tables[i].Rows[k][j].ToString().Trim();
							}
							dsInfo.Tables[0].Rows.Add(row);
						}
					}
				}


				// Table 0 takes the caller's name, for example ExamPage2.
				dsInfo.Tables[0].TableName = TableName.Trim();
			}
		
			// Returns a copy of table 0. With no parameter rows, dsInfo has no tables and this
			// index throws.
			return dsInfo.Tables[0].Copy();
		}
		#endregion
		
	}
}
