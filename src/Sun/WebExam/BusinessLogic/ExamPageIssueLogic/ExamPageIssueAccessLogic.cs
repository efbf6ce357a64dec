/*
 * Builds exam papers for candidates on disk and issues them for an exam. The main path is
 * ExamPageIssue(string). It finds the candidate's KSH in XS_KSXX and builds or reuses a
 * ConstitutesExamPageAccessLogic held in cpa, which composes papers from the database, or from XML
 * files under questionPath\DownLoad\UniExaminfo when the KSH starts with "U". StartIssueExamPage
 * then copies question images, draws one paper at random, and ConPage writes it through CreateXml
 * and copies task folders through CopyFile. ExamIDD, cpa and pagesouse persist between calls. The
 * DataSet route needs ConstitutesExamPage(ref int, ...) before ExamPageIssues, because that call
 * fills dsExamPageset and pathFileroot.
 */
using System;
using System.Data;
using System.IO;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.SystemDirIO;
using System.Xml;
using System.Text;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;
using Sun.WebExam.BusinessLogic.ExamInfoLogic;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;

namespace Sun.WebExam.BusinessLogic.ExamPageIssueLogic
{
	/// <summary>
	/// 试卷下发
	/// </summary>
	public class ExamPageIssueAccessLogic : IExamPageIssueLogic, IDisposable
	{
        #region 变量定义
        /// <summary>
        ///数据库连接
        /// </summary>
		private string ConnectionString = "";
        /// <summary>
        ///生成的试卷
        /// </summary>
		private DataSet dsExamPageset = new DataSet();
        /// <summary>
        ///考试编号
        /// </summary>
		private string ExamIDD = "";
        /// <summary>
        ///试卷路径
        /// </summary>
		private string pathFileroot = "";
        /// <summary>
        ///题库题目路径
        /// </summary>
		private string pathQuestiongroup = "";
        /// <summary>
        /// Composer kept between calls to ExamPageIssue(string). It is cleared and rebuilt whenever
        /// the candidate's KSH differs from ExamIDD, and reused while consecutive candidates share
        /// the same KSH. The pagesouse value stored at rebuild time decides which compose overload
        /// the reuse branch calls later, so cpa and pagesouse must always be changed together.
        /// </summary>
        private ConstitutesExamPageAccessLogic cpa;
        /// <summary>
        ///考试路径
        /// </summary>
        private string mainPath = "";
        /// <summary>
        ///题库题目路径
        /// </summary>
        private string questionPath = "";
        /// <summary>
        /// 计算分数的方式
        /// </summary>
        private bool pagesouse = true;
        /// <summary>
        ///异常信息
        /// </summary>
        public string exp = "";
        #endregion
        #region Ctor
        /// <summary>
        /// Only stores the three values; nothing is read or created here. Papers are later written
        /// under MainPath\ExamPage\KSH\certificate. QuestionPath is the question root for database
        /// exams and the parent of DownLoad\UniExaminfo for exams whose KSH starts with "U".
        /// </summary>
        public ExamPageIssueAccessLogic(string connectionstring, string MainPath, string QuestionPath)
        {
            // mainPath and questionPath are used by ExamPageIssue(string) and the three-argument
            // ExamPageIssue. The DataSet route uses pathFileroot and pathQuestiongroup instead,
            // which ConstitutesExamPage sets.
            this.mainPath = MainPath;
            this.ConnectionString = connectionstring;
            this.questionPath = QuestionPath;
        }
        #endregion
        #region  试卷下发

        /// <summary>
		/// 根据准考证号下发已生成的试卷
		/// </summary>
		/// <returns></returns>
		public bool ExamPageIssues(ref int svalue,params string[] CertificateID)
		{
            // pathFileroot is empty until ConstitutesExamPage(ref int, ...) has run. Calling this
            // method first therefore returns false without querying the database.
            if (pathFileroot != "")
            {
                // The whole XS_KSXX table is loaded and filtered in memory. Only CertificateID[0]
                // decides the KSH, and every ID passed in is then issued under that one KSH.
                DataSet DswXs_KsxxInFor = Sun.WebExam.DataAccess.Access.ExecDataSet(ConnectionString, "select * from XS_KSXX");
                // Select returns an empty array when no row has this ZKZH. The Length test below
                // turns that case into false instead of an index error.
                DataRow[] Rms = DswXs_KsxxInFor.Tables[0].Select("ZKZH='" + CertificateID[0] + "'");
                string ss = "";
                if(Rms.Length>0)
                    ss= Rms[0]["KSH"].ToString().Trim();
                else
                    return false;
                // A matching row whose KSH is blank after trimming also counts as not found.
                if (ss == "")
                    return false;

                // ExamIDD is shared with ExamPageIssue(string). That method compares it with the
                // next candidate's KSH to decide whether cpa can be reused, so setting it here
                // also affects that check.
                ExamIDD = ss;
                // The older DataSet-based StartIssueExamPage receives svalue as its ref counter.
                // It leaves svalue at the index of the last certificate processed, or -1 when the
                // array is empty.
                this.StartIssueExamPage(ref svalue, dsExamPageset, pathFileroot, pathQuestiongroup, ExamIDD, CertificateID);
                return true;
            }
            else
            {

                // Reached only when no DataSet of papers has been prepared by ConstitutesExamPage.
                return false;
            }
		}
        #endregion
        #region 设备生成试卷下发
        /// <summary>
        ///设备生成试卷下发
        /// </summary>
        /// <param name="fvalue">成功个数</param>
        /// <param name="tvalue">失败个数</param>
        /// <param name="CertificateID">准考证号</param>
        /// <returns></returns>
        public bool ExamPageIssue(ref int fvalue, ref int tvalue, string CertificateID)
        {
            //考试编号
            DataSet DswXs_KsxxInFor = Sun.WebExam.DataAccess.Access.ExecDataSet(this.ConnectionString, "select * from XS_KSXX where ZKZH='" + (CertificateID ?? "").Replace("'", "''") + "'") ;
            // Select(...)[0] throws IndexOutOfRangeException when no row matches the certificate.
            // Nothing in this method catches it, so an unknown certificate ends the call with an
            // exception instead of false.
            string kds = DswXs_KsxxInFor.Tables[0].Select("ZKZH='" + CertificateID + "'")[0]["KSH"].ToString().Trim();
            ExamIDD = kds;


            // Exam information is loaded for every exam and filtered by the KSH just found. The
            // MBID of that row names the template passed to ConstitutesExamPage.
            IExamInfoLogic iExamInfoLogic = new Sun.WebExam.BusinessLogic.ExamInfoLogic.ExamInfoAccessLogic(this.ConnectionString);
            DataSet DsT_Ks_KsxxInfor = iExamInfoLogic.ExamInfoSelectAll();
            // If the KSH has no row in the exam table, the [0] index throws here as well.
            string eexamPageTempID = DsT_Ks_KsxxInfor.Tables[0].Select("KSH='" + kds.Trim() + "'")[0]["MBID"].ToString().Trim();



            //创建并下发答卷
            this.ConstitutesExamPage(ref tvalue, eexamPageTempID, 1, mainPath + "\\ExamPage\\", this.questionPath);
            // Order matters. ConstitutesExamPage, called just above, fills dsExamPageset and
            // pathFileroot, which ExamPageIssues needs or it returns false at once. tvalue is
            // handed to that call as its ref int.
            string[] cerid =new string[1];
            cerid[0] = CertificateID;
            // The bool from ExamPageIssues is not passed on. fvalue ends as 0 for this single
            // certificate, or stays -1 if nothing was issued.
            ExamPageIssues(ref fvalue, cerid);
            // True means only that the steps above completed without an exception.
            return true;
        }
        #endregion
        #region 试卷下发
        /// <summary>
        ///根据准考证号重新生成试卷
        /// </summary>
        /// <returns></returns>
        public bool ExamPageIssue(string CertitficateID)
        {
            // All work below runs in one try block. A missing row, a missing XML file, an empty
            // KSH or any composer error makes the method return false and leaves the failure text
            // in exp.
            try
            {
                ///考试编号
                string kksh;
                // Folder for exams whose KSH starts with "U". The exam, template and question-bank
                // XML files are read from here, and it is also the question root passed to
                // StartIssueExamPage.
                string path = this.questionPath + @"\DownLoad\" + @"UniExaminfo";
                //获取考试编号
                DataSet DswXs_KsxxInFor = Sun.WebExam.DataAccess.Access.ExecDataSet(ConnectionString, "select * from XS_KSXX where ZKZH='" + (CertitficateID ?? "").Replace("'", "''") +"'" );
                // Same KSH lookup as the other overloads. When no row matches, the [0] index
                // throws and the catch returns false.
                kksh = DswXs_KsxxInFor.Tables[0].Select("ZKZH='" + CertitficateID + "'")[0]["KSH"].ToString().Trim();
                ///判断是否是一场考试
                if (ExamIDD != kksh || cpa == null)
                {
                    // Rebuild branch. ExamIDD is updated and cpa cleared first. If anything fails
                    // before a new composer is assigned, cpa stays null and the next call rebuilds
                    // instead of reusing the previous exam's composer.
                    ExamIDD = kksh;
                    cpa = null;
                    // Substring(0, 1) throws on an empty KSH, and the catch turns that into false.
                    // A KSH starting with "U" takes the XML branch below; every other KSH is read
                    // from the database.
                    if (ExamIDD.Trim().Substring(0, 1) != "U")
                    {
                        //查找考试编号
                        IExamInfoLogic iExamInfoLogic = new Sun.WebExam.BusinessLogic.ExamInfoLogic.ExamInfoAccessLogic(this.ConnectionString);
                        // ExamInfoSelectAll returns all exam rows. The candidate's exam is picked
                        // by Select on the trimmed KSH, and each Select below repeats that same
                        // filter.
                        DataSet DsT_Ks_KsxxInfor = iExamInfoLogic.ExamInfoSelectAll();

                        string eexamPageTempID = DsT_Ks_KsxxInfor.Tables[0].Select("KSH='" + kksh.Trim() + "'")[0]["MBID"].ToString().Trim();
                        // pagesouse is true only when CJFS is exactly "0" after trimming. It
                        // chooses ConstitutesExamPage(1) instead of the parameterless overload,
                        // both here and in every later reuse call for this exam.
                        pagesouse = DsT_Ks_KsxxInfor.Tables[0].Select("KSH='" + kksh.Trim() + "'")[0]["CJFS"].ToString().Trim() == "0";

                        //查找考试模板表的数据
                        cpa = new ConstitutesExamPageAccessLogic(this.ConnectionString, eexamPageTempID.Trim());

                        ExamPageModeListEntityCollections epmlec;

                        if (pagesouse)
                        {
                            epmlec = cpa.ConstitutesExamPage(1);
                        }
                        else
                        {
                            epmlec = cpa.ConstitutesExamPage();
                            // An empty collection from the parameterless overload means no paper
                            // could be composed, so nothing is written and false is returned.
                            if (epmlec.Count == 0)
                                return false;

                        }

                        // Papers go under mainPath\ExamPage. This branch copies question files
                        // from questionPath, while the XML branch below copies them from path.
                        this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", this.questionPath, ExamIDD, CertitficateID);
                        return true;
                    }
                    else
                    {
                        // path points at the download folder, which is also the root that
                        // images and task folders are copied from.

                        System.Data.DataSet ckds = new DataSet();
                        // ks_ksxx.xml takes the place of the exam table. Its first table must
                        // contain a row for this KSH, or the [0] index below throws.
                        ckds.ReadXml(path + "\\ks_ksxx.xml");

                        // MBID, CJFS and TKH are read from that row just as the database branch
                        // reads MBID and CJFS from the exam table.
                        string eexamPageTempID = ckds.Tables[0].Select("KSH='" + ExamIDD.Trim() + "'")[0]["MBID"].ToString().Trim();
                        pagesouse = ckds.Tables[0].Select("KSH='" + kksh.Trim() + "'")[0]["CJFS"].ToString().Trim() == "0";
                        // TKH is mapped as QuestionGG maps bank numbers: "1" gives SYS, "2" gives
                        // USER, and any other value is used unchanged. For example, TKH "7" leads
                        // to st_tk_7.xml and st_czt_7.xml.
                        string sjk = (ckds.Tables[0].Select("KSH='" + ExamIDD.Trim() + "'")[0]["TKH"].ToString().Trim() == "1" ? "SYS" : (ckds.Tables[0].Select("KSH='" + ExamIDD.Trim() + "'")[0]["TKH"].ToString().Trim() == "2" ? "USER" : ckds.Tables[0].Select("KSH='" + ExamIDD.Trim() + "'")[0]["TKH"].ToString().Trim()));
                        System.Data.DataSet cdss = new DataSet();
                        System.Data.DataSet ctsKs_tkds = new DataSet();
                        System.Data.DataSet cdsst_czt = new DataSet();
                        System.Data.DataSet cdsKs_sj = new DataSet();
                        System.Data.DataSet cdsKs_sjxq = new DataSet();
                        // The question-bank file is required. Without it the method returns false
                        // before any composer is built, and cpa stays null.
                        if (System.IO.File.Exists(path + "\\st_tk_" + sjk + ".xml"))
                            ctsKs_tkds.ReadXml(path + "\\st_tk_" + sjk + ".xml");
                        else
                            return false;
                        if (System.IO.File.Exists(path + "\\st_czt_" + sjk + ".xml"))
                            cdsst_czt.ReadXml(path + "\\st_czt_" + sjk + ".xml");
                        // The first table of st_czt is renamed GroupM and added as a copy. A
                        // DataTable that already belongs to one DataSet cannot be added to
                        // another, so the copy is what joins ctsKs_tkds.
                        cdsst_czt.Tables[0].TableName = "GroupM";
                        ctsKs_tkds.Tables.Add(cdsst_czt.Tables[0].Copy());

                        // ks_sjmb.xml and ks_sjcs.xml together form the template DataSet. The
                        // first table of ks_sjcs.xml joins it under the name ModePr, again as a
                        // copy for the same ownership reason.
                        cdss.ReadXml(path + "\\ks_sjmb.xml");
                        DataSet ccz = new DataSet();
                        ccz.ReadXml(path + "\\ks_sjcs.xml");
                        int zs = ccz.Tables[0].Rows.Count;
                        ccz.Tables[0].TableName = "ModePr";
                        cdss.Tables.Add(ccz.Tables[0].Copy());

                        if (pagesouse)
                        {
                            // In this mode cdsKs_sj is passed to the composer still empty. Only
                            // the other branch loads ks_sj.xml and ks_sjxq.xml into it.
                            cpa = new Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic.ConstitutesExamPageAccessLogic(cdss, ctsKs_tkds, cdsKs_sj);
                            // This constructor takes DataSets and no template id, so modeId has to
                            // be set before ConstitutesExamPageXML is called.
                            cpa.modeId = eexamPageTempID.Trim();
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPageXML(1);
                            // A null or empty result both end the call with false. cpa keeps the
                            // new composer, so the next call for the same KSH goes through the
                            // reuse branch.
                            if (epmlec == null || epmlec.Count == 0)
                                return false;
                            // path is passed as the question root, so images and task folders are
                            // copied from the download folder and not from questionPath.
                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", path, ExamIDD, CertitficateID);
                            return true;
                        }
                        else
                        {
                            // ks_sj.xml is read first; the first table of ks_sjxq.xml is then
                            // renamed PagePr and added to it as a copy, for the same reason as
                            // GroupM.
                            cdsKs_sj.ReadXml(path + "\\ks_sj.xml");
                            cdsKs_sjxq.ReadXml(path + "\\ks_sjxq.xml");
                            cdsKs_sjxq.Tables[0].TableName = "PagePr";
                            cdsKs_sj.Tables.Add(cdsKs_sjxq.Tables[0].Copy());

                            cpa = new Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic.ConstitutesExamPageAccessLogic(cdss, ctsKs_tkds, cdsKs_sj);
                            cpa.modeId = eexamPageTempID.Trim();
                            // The parameterless XML overload works from the ks_sj data loaded
                            // above, while the pagesouse branch calls ConstitutesExamPageXML(1)
                            // with that DataSet left empty.
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPageXML();
                            if (epmlec == null || epmlec.Count == 0)
                                return false;
                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", path, ExamIDD, CertitficateID);
                            return true;
                        }
                    }

                }
                //根据获取共用信息重新生成试卷下发
                else
                {
                    // Reuse branch. cpa and pagesouse come from the last rebuild for this KSH. The
                    // "U" test is repeated so that the same family of compose calls, database or
                    // XML, is used as when cpa was built.
                    if (ExamIDD.Trim().Substring(0, 1) != "U")
                    {
                        if (pagesouse)
                        {
                            // Each call composes afresh from the cached composer. Consecutive
                            // candidates of one exam can therefore get different papers without
                            // this method re-reading the exam and template data.
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPage(1);
                            if (epmlec == null)
                                return false;
                            if (epmlec.Count == 0)
                                return false;
                            // Database exams copy question files from questionPath, as in the
                            // rebuild branch.
                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", this.questionPath, ExamIDD, CertitficateID);
                        }
                        else
                        {
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPage();
                            if (epmlec == null)
                                return false;
                            if (epmlec.Count == 0)
                                return false;

                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", this.questionPath, ExamIDD, CertitficateID);

                        }

                        // True is returned only after StartIssueExamPage has finished writing the
                        // paper for this candidate.
                        return true;
                    }
                    else
                    {
                        if (pagesouse)
                        {
                            // The XML compose family is kept for "U" exams, matching the composer
                            // built from the DataSets in the rebuild branch.
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPageXML(1);
                            if (epmlec == null)
                                return false;
                            if (epmlec.Count == 0)
                                return false;
                            // As at build time, question files for "U" exams are taken from path,
                            // the download folder.
                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", path, ExamIDD, CertitficateID);
                        }
                        else
                        {
                            ExamPageModeListEntityCollections epmlec = cpa.ConstitutesExamPageXML();
                            if (epmlec == null)
                                return false;
                            if (epmlec.Count == 0)
                                return false;
                            this.StartIssueExamPage(epmlec, this.mainPath + "\\ExamPage\\", path, ExamIDD, CertitficateID);


                        }

                        return true;

                    }
                }
            }
            catch (Exception e)
            {
                // exp keeps the message and stack trace of the last failure. It is not cleared
                // when a later call succeeds, so it only describes the most recent failed call.
                exp = e.Message + "\n" + e.StackTrace;
                // Every exception inside the try ends here, so callers see only false and must
                // read exp for the reason.
                return false;
            }

        }
        #endregion
        #region 试卷试题处理
        /// <summary>
        ///试卷试题处理
        /// </summary>
        /// <param name="EpList">试卷集合</param>
        /// <param name="PathStr">试卷下发路径</param>
        /// <param name="QuestionGroupPath">试题下发路径</param>
        /// <param name="ExamID"></param>
        /// <param name="CertificateID"></param>
        public void StartIssueExamPage(ExamPageModeListEntityCollections EpList, string PathStr, string QuestionGroupPath, string ExamID, params string[] CertificateID)
        {
            // PathStr is trimmed once. Each certificate ID is trimmed separately when the
            // candidate folder is built.
            string pathst = PathStr.Trim();
            int num = CertificateID.Length;
            string kshh = ExamID.Trim();
            // Each certificate is issued on its own: one ImageCopy and one ConPage per ID, and
            // RandomPage draws a separate paper for each.
            for (int i = 0; i < num; i++)
            {
                string stid=CertificateID[i].Trim();
                // Images go to PathStr\KSH\Images, a folder shared by every candidate of the exam.
                // Repeating the call for each certificate adds nothing once the files exist,
                // because existing images are skipped.
                this.ImageCopy(pathst+"\\"+kshh,QuestionGroupPath,EpList);
                // The candidate folder is PathStr, a backslash, the KSH and the certificate joined
                // as strings. For example, "C:\M\ExamPage\", "E1" and "9" give
                // "C:\M\ExamPage\\E1\9". ExamID reaches ConPage untrimmed.
                this.ConPage(pathst + "\\" + kshh + "\\" +stid.Trim(), RandomPage(EpList),QuestionGroupPath.Trim(),ExamID, CertificateID[i]);
            }


        }
        /// <summary>
        ///题库目录名
        /// </summary>
        /// <param name="ss">题库编号</param>
        /// <returns></returns>
        private string QuestionGG(string ss)
        {
            // Maps a bank number to its folder name. "1" gives "SYS", "2" gives "USER", and any
            // other value, such as "35", is returned unchanged as the folder name.
            return ss == "1" ? "SYS" : (ss == "2" ? "USER" : ss);
        }
        #region 图片copy流程
        /// <summary>
        /// 图片copy流程
        /// </summary>
        /// <param name="TPath"></param>
        /// <param name="questionPath"></param>
        /// <param name="epList"></param>
        private void ImageCopy(string TPath,string questionPath,ExamPageModeListEntityCollections epList)
        {
            // Every paper in epList is visited, not only the one later drawn. The shared Images
            // folder therefore holds the images of all candidate papers.
            for (int n = 0; n < epList.Count; n++)
            {
                // The bank folder depends on each paper's QuestionGroupID, so papers from
                // different banks read from different subfolders of questionPath.
                string spath = questionPath + "\\" + QuestionGG(epList[n].QuestionGroupID.Trim());
                for (int i = 0; i < epList[n].Questions.Count; i++)
                {
                    // Questions with a blank image name are skipped. The Images folder is created
                    // only when at least one image is named; CreateDirectory does nothing when the
                    // folder already exists.
                    if (epList[n].Questions[i].QuestionImagePath.Trim() != "")
                    {
                        string sspath = TPath + @"\" + "Images";
                        System.IO.Directory.CreateDirectory(sspath);

                        // A copy happens only when the target is absent and the source
                        // questionPath\bank\GroupQuestionID\image exists. A missing source is
                        // skipped silently. Targets use the bare image name, so two questions
                        // naming the same file share the first copy.
                        if (System.IO.File.Exists(sspath + @"\" + epList[n].Questions[i].QuestionImagePath.Trim()) == false && System.IO.File.Exists(spath + @"\" + epList[n].Questions[i].GroupQuestionID.Trim() + @"\" + epList[n].Questions[i].QuestionImagePath.Trim()) == true)
                            System.IO.File.Copy(spath + @"\" + epList[n].Questions[i].GroupQuestionID.Trim() + @"\" + epList[n].Questions[i].QuestionImagePath.Trim(), sspath + @"\" + epList[n].Questions[i].QuestionImagePath.Trim());
                    }
                }
            }
        }
        #endregion
        #region 判断应该抽取那一套试卷
	    /// <summary>
	    /// 判断应该抽取那一套试卷
	    /// </summary>
	    /// <param name="p"></param>
	    /// <returns></returns>
        private ExamPageFountainEntity RandomPage(ExamPageModeListEntityCollections p)
        {
            // The seed is the millisecond part of the current time, a value from 0 to 999.
            System.Random r = new Random(System.DateTime.Now.Millisecond);

            // Next(0, p.Count) returns an index from 0 to Count-1; for three papers it returns 0,
            // 1 or 2. Count must be at least 1 for p[y] to name a paper.
            int y = r.Next(0, p.Count);

            return p[y];
        }
	    #endregion
        #region 生成下发试卷
 
        /// <summary>
        ///2008-01-11编辑 生成下发试卷
        /// </summary>
        /// <param name="PagePath">考试路径</param>
        /// <param name="Page">试卷列表</param>
        /// <param name="QuestionGroupPath">试题下发路径，不带题库类型名称</param>
        private void ConPage(string PagePath, ExamPageFountainEntity Page, string QuestionGroupPath, string ExamID, string CerID)
        {
            //创建考生试卷文件夹
            System.IO.Directory.CreateDirectory(PagePath);
            ///修改为判断通用机考试题加密方式的试卷生成
            CreateXml(ExamID, CerID, PagePath + @"\" + "Paper_" + CerID.Trim() + ".epp", ref Page);
            ///将相关题目复制
            CopyFile(QuestionGroupPath, PagePath, ref Page);
            
           
            


        }
        /// <summary>
        ///2008-01-03 通用机考编辑 创建试卷XML
        /// </summary>
        /// <param name="ExamID">考试编号</param>
        /// <param name="CerID">准考证号</param>
        /// <param name="FilePath">XML路径</param>
        /// <param name="ExamPage">试卷列表</param>
        public static void CreateXml(string ExamID,string CerID, string FilePath, ref ExamPageFountainEntity ExamPage)
        {
            //创建xml文档
            XmlTextWriter writer = new XmlTextWriter(FilePath, System.Text.Encoding.GetEncoding("GB2312"));
            // A skeleton file holding only an empty CJ_CJXQ root is written and closed, then
            // loaded back, so the paper can be built as an XmlDocument. An existing file at
            // FilePath is overwritten.
            writer.WriteStartElement("CJ_CJXQ");
            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
            //创建Xml指针
            XmlDocument doc = new XmlDocument();
            // After loading, doc.ChildNodes[0] is the CJ_CJXQ root. WriteStartDocument was never
            // called, so no declaration node comes before it.
            doc.Load(FilePath);

            //创建试卷Xml属性
            XmlAttribute SJHAttr = doc.CreateAttribute("SJH");
            // The root gets SJH from the paper id, then ZKZH from the certificate and KSH from the
            // exam, appended in that order.
            SJHAttr.Value = (ExamPage.ExamPageID.Trim());
            XmlAttribute StudentIDNumberAttr = doc.CreateAttribute("ZKZH");
            StudentIDNumberAttr.Value = CerID.Trim();
            XmlAttribute ExamIDAttr = doc.CreateAttribute("KSH");
            ExamIDAttr.Value = ExamID.Trim();
            doc.DocumentElement.Attributes.Append(SJHAttr);

            doc.DocumentElement.Attributes.Append(StudentIDNumberAttr);
            doc.DocumentElement.Attributes.Append(ExamIDAttr);

            ///题目序号重排
            ///
            int xh = 0;

			
            //创建试卷Xml试题属性
            for (int j = 0; j < ExamPage.Questions.Count; j++)
            {
                //判断题目的类型
                if (ExamPage.Questions[j].QuestionType.Trim() == "1")
                {

                    // Questions are emitted in five passes, one per QuestionType "1" to "5". All
                    // type 1 questions come first in collection order, then type 2, and so on;
                    // other types are not written. The xh counter is shared: blank types [2, 1, 1]
                    // make the type 1 questions 1 and 2 and the type 2 question 3.
                    XmlElement TMElement = doc.CreateElement("TM");

                    XmlAttribute THAttr = doc.CreateAttribute("TH");
                    
                    // TH carries GroupQuestionID. That is also the subfolder name under the bank
                    // folder from which ImageCopy and CopyFile read the question's files.
                    THAttr.Value = ExamPage.Questions[j].GroupQuestionID.Trim();

                    XmlAttribute SXHAttr = doc.CreateAttribute("SXH");                //题目顺序号
                    // An existing PageQuestionID is kept. A blank one gets the next xh and is
                    // written back onto the question object. CopyFile later uses it as the
                    // candidate's folder name, so CreateXml must run before CopyFile.
                    if (ExamPage.Questions[j].PageQuestionID.Trim() != "")
                        SXHAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                    else
                    {
                        xh++;
                        ExamPage.Questions[j].PageQuestionID = xh.ToString().Trim();
                        SXHAttr.Value = xh.ToString();
                    }

                    XmlAttribute TXAttr = doc.CreateAttribute("TX");                    //题目类型
                    TXAttr.Value = ExamPage.Questions[j].QuestionType.Trim();

                    XmlAttribute ZSDAttr = doc.CreateAttribute("ZSD");                  //题目知识点
                    ZSDAttr.Value = ExamPage.Questions[j].QuestionKen.Trim();

                    XmlAttribute FSAttr = doc.CreateAttribute("FS");
                    FSAttr.Value = ExamPage.Questions[j].QuestionMark.Trim();

                    TMElement.Attributes.Append(THAttr);
                    TMElement.Attributes.Append(SXHAttr);
                    TMElement.Attributes.Append(TXAttr);
                    TMElement.Attributes.Append(ZSDAttr);
                    TMElement.Attributes.Append(FSAttr);



                    // TMMS holds the question text. Its TP attribute names the image that
                    // ImageCopy placed in the exam's Images folder; it is blank when the question
                    // has no image.
                    XmlElement TMMSElement = doc.CreateElement("TMMS");               //题目描述
                    XmlAttribute TPAttr = doc.CreateAttribute("TP");                 //题目图片
                    TMMSElement.InnerText = ExamPage.Questions[j].QuestionMS.Trim();
                    TPAttr.Value = ExamPage.Questions[j].QuestionImagePath.Trim();


                    TMMSElement.Attributes.Append(TPAttr);


                    // Exactly four XX options are written from XX1 to XX4, blank ones included, so
                    // an option's position always matches its index.
                    XmlElement XXSElement = doc.CreateElement("XXS");//选项组
                    XmlElement XX1Element = doc.CreateElement("XX");
                    XX1Element.InnerText = ExamPage.Questions[j].QuestionXX1.Trim();


                    XmlElement XX2Element = doc.CreateElement("XX");
                    XX2Element.InnerText = ExamPage.Questions[j].QuestionXX2.Trim();


                    XmlElement XX3Element = doc.CreateElement("XX");
                    XX3Element.InnerText = ExamPage.Questions[j].QuestionXX3.Trim();


                    XmlElement XX4Element = doc.CreateElement("XX");
                    XX4Element.InnerText = ExamPage.Questions[j].QuestionXX4.Trim();


                    XXSElement.AppendChild(XX1Element);
                    XXSElement.AppendChild(XX2Element);
                    XXSElement.AppendChild(XX3Element);
                    XXSElement.AppendChild(XX4Element);


                    TMElement.AppendChild(TMMSElement);
                    TMElement.AppendChild(XXSElement);

                    // The finished TM is appended to the root.
                    doc.ChildNodes[0].AppendChild(TMElement);
                }
            }
            for (int j = 0; j < ExamPage.Questions.Count; j++)
            {
                if (ExamPage.Questions[j].QuestionType.Trim() == "2")
                {
                    // Type 2 questions use the same layout as type 1: the same five attributes,
                    // TMMS with TP, and four XX options.
                    XmlElement TMElement = doc.CreateElement("TM");


                    XmlAttribute THAttr = doc.CreateAttribute("TH");
                    THAttr.Value = ExamPage.Questions[j].GroupQuestionID.Trim();


                    XmlAttribute SXHAttr = doc.CreateAttribute("SXH");
                    // Same numbering rule as the first pass; xh continues from wherever that pass
                    // left it.
                    if (ExamPage.Questions[j].PageQuestionID.Trim() != "")
                        SXHAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                    else
                    {
                        xh++;
                        ExamPage.Questions[j].PageQuestionID = xh.ToString().Trim();
                        SXHAttr.Value = xh.ToString();
                    
                    }



                    XmlAttribute TXAttr = doc.CreateAttribute("TX");
                    TXAttr.Value = ExamPage.Questions[j].QuestionType.Trim();


                    XmlAttribute ZSDAttr = doc.CreateAttribute("ZSD");
                    ZSDAttr.Value = ExamPage.Questions[j].QuestionKen.Trim();

                    XmlAttribute FSAttr = doc.CreateAttribute("FS");
                    FSAttr.Value = ExamPage.Questions[j].QuestionMark.Trim();


                    TMElement.Attributes.Append(THAttr);
                    TMElement.Attributes.Append(SXHAttr);
                    TMElement.Attributes.Append(TXAttr);
                    TMElement.Attributes.Append(ZSDAttr);
                    TMElement.Attributes.Append(FSAttr);



                    XmlElement TMMSElement = doc.CreateElement("TMMS");
                    XmlAttribute TPAttr = doc.CreateAttribute("TP");
                    TMMSElement.InnerText = ExamPage.Questions[j].QuestionMS.Trim();
                    TPAttr.Value = ExamPage.Questions[j].QuestionImagePath.Trim();
                    TMMSElement.Attributes.Append(TPAttr);



                    // Four options again, blank ones kept, so type 2 answers index options the
                    // same way as type 1.
                    XmlElement XXSElement = doc.CreateElement("XXS");//选项组
                    XmlElement XX1Element = doc.CreateElement("XX");
                    XX1Element.InnerText = ExamPage.Questions[j].QuestionXX1.Trim();


                    XmlElement XX2Element = doc.CreateElement("XX");
                    XX2Element.InnerText = ExamPage.Questions[j].QuestionXX2.Trim();


                    XmlElement XX3Element = doc.CreateElement("XX");
                    XX3Element.InnerText = ExamPage.Questions[j].QuestionXX3.Trim();


                    XmlElement XX4Element = doc.CreateElement("XX");
                    XX4Element.InnerText = ExamPage.Questions[j].QuestionXX4.Trim();


                    XXSElement.AppendChild(XX1Element);
                    XXSElement.AppendChild(XX2Element);
                    XXSElement.AppendChild(XX3Element);
                    XXSElement.AppendChild(XX4Element);


                    TMElement.AppendChild(TMMSElement);
                    TMElement.AppendChild(XXSElement);

                    doc.ChildNodes[0].AppendChild(TMElement);
                }
            }


            for (int j = 0; j < ExamPage.Questions.Count; j++)
            {
                if (ExamPage.Questions[j].QuestionType.Trim() == "3")
                {
                    // Type 3 questions carry the fixed option pair 对 and 错 in place of XX1 to XX4,
                    // whose texts are not read for this type.
                    XmlElement TMElement = doc.CreateElement("TM");


                    XmlAttribute THAttr = doc.CreateAttribute("TH");
                    THAttr.Value = ExamPage.Questions[j].GroupQuestionID.Trim();

                    XmlAttribute SXHAttr = doc.CreateAttribute("SXH");
                    // Same numbering rule; xh continues from the earlier passes.
                    if (ExamPage.Questions[j].PageQuestionID.Trim() != "")
                        SXHAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                    else
                    {
                        xh++;
                        ExamPage.Questions[j].PageQuestionID = xh.ToString().Trim();
                        SXHAttr.Value = xh.ToString();

                    }

                    XmlAttribute TXAttr = doc.CreateAttribute("TX");
                    TXAttr.Value = ExamPage.Questions[j].QuestionType.Trim();


                    XmlAttribute ZSDAttr = doc.CreateAttribute("ZSD");
                    ZSDAttr.Value = ExamPage.Questions[j].QuestionKen.Trim();

                    XmlAttribute FSAttr = doc.CreateAttribute("FS");
                    FSAttr.Value = ExamPage.Questions[j].QuestionMark.Trim();


                    TMElement.Attributes.Append(THAttr);
                    TMElement.Attributes.Append(SXHAttr);
                    TMElement.Attributes.Append(TXAttr);
                    TMElement.Attributes.Append(ZSDAttr);
                    TMElement.Attributes.Append(FSAttr);




                    XmlElement TMMSElement = doc.CreateElement("TMMS");
                    XmlAttribute TPAttr = doc.CreateAttribute("TP");
                    TMMSElement.InnerText = ExamPage.Questions[j].QuestionMS.Trim();
                    TPAttr.Value = ExamPage.Questions[j].QuestionImagePath.Trim();
                    TMMSElement.Attributes.Append(TPAttr);


                    XmlElement XXSElement = doc.CreateElement("XXS");//选项组
                    XmlElement XX1Element = doc.CreateElement("XX");
                    // 对 is always the first option and 错 the second.
                    XX1Element.InnerText = "对";


                    XmlElement XX2Element = doc.CreateElement("XX");
                    XX2Element.InnerText = "错";

                    XXSElement.AppendChild(XX1Element);
                    XXSElement.AppendChild(XX2Element);

                    TMElement.AppendChild(TMMSElement);
                    TMElement.AppendChild(XXSElement);

                    doc.ChildNodes[0].AppendChild(TMElement);

                }
            }



            //ks_tmz对应的考核--多选题
            for (int j = 0; j < ExamPage.Questions.Count; j++)
            {
                if (ExamPage.Questions[j].QuestionType.Trim() == "4")
                {
                    // Type 4 questions share the attribute and TMMS layout of the earlier passes;
                    // only the option list differs.
                    XmlElement TMElement = doc.CreateElement("TM");


                    XmlAttribute THAttr = doc.CreateAttribute("TH");
                    THAttr.Value = ExamPage.Questions[j].GroupQuestionID.Trim();

                    XmlAttribute SXHAttr = doc.CreateAttribute("SXH");
                    if (ExamPage.Questions[j].PageQuestionID.Trim() != "")
                        SXHAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                    else
                    {
                        xh++;
                        ExamPage.Questions[j].PageQuestionID = xh.ToString().Trim();
                        SXHAttr.Value = xh.ToString();

                    }



                    XmlAttribute TXAttr = doc.CreateAttribute("TX");
                    TXAttr.Value = ExamPage.Questions[j].QuestionType.Trim();


                    XmlAttribute ZSDAttr = doc.CreateAttribute("ZSD");
                    ZSDAttr.Value = ExamPage.Questions[j].QuestionKen.Trim();

                    XmlAttribute FSAttr = doc.CreateAttribute("FS");
                    FSAttr.Value = ExamPage.Questions[j].QuestionMark.Trim();


                    TMElement.Attributes.Append(THAttr);
                    TMElement.Attributes.Append(SXHAttr);
                    TMElement.Attributes.Append(TXAttr);
                    TMElement.Attributes.Append(ZSDAttr);
                    TMElement.Attributes.Append(FSAttr);




                    XmlElement TMMSElement = doc.CreateElement("TMMS");
                    XmlAttribute TPAttr = doc.CreateAttribute("TP");
                    TMMSElement.InnerText = ExamPage.Questions[j].QuestionMS.Trim();
                    TPAttr.Value = ExamPage.Questions[j].QuestionImagePath.Trim();
                    TMMSElement.Attributes.Append(TPAttr);


                    XmlElement XXSElement = doc.CreateElement("XXS");//选项组
                    XmlElement XX1Element = doc.CreateElement("XX");
                    // Only the number of options is recorded. The first XX is always added, and
                    // XX2 to XX4 only when the matching text is not blank; none carries text. For
                    // example, XX1 "a", XX2 "b" and blank XX3 and XX4 give two empty XX elements.
                    XXSElement.AppendChild(XX1Element);
                    if (ExamPage.Questions[j].QuestionXX2.Trim() != "")
                    {
                        XmlElement XX2Element = doc.CreateElement("XX");
                        XXSElement.AppendChild(XX2Element);
                    }

                    if (ExamPage.Questions[j].QuestionXX3.Trim() != "")
                    {
                        XmlElement XX3Element = doc.CreateElement("XX");
                        XXSElement.AppendChild(XX3Element);
                    }

                    if (ExamPage.Questions[j].QuestionXX4.Trim() != "")
                    {
                        XmlElement XX4Element = doc.CreateElement("XX");
                        XXSElement.AppendChild(XX4Element);
                    }



                    TMElement.AppendChild(TMMSElement);
                    TMElement.AppendChild(XXSElement);

                    doc.ChildNodes[0].AppendChild(TMElement);



                }
            }
            //5-操作题
            for (int j = 0; j < ExamPage.Questions.Count; j++)
            {
                if (ExamPage.Questions[j].QuestionType.Trim() == "5")
                {
                    // Type 5 questions are laid out according to ZSD (QuestionKen): the values "0"
                    // to "6" each get their own handling below.
                    XmlElement TMElement = doc.CreateElement("TM");


                    XmlAttribute THAttr = doc.CreateAttribute("TH");
                    THAttr.Value = ExamPage.Questions[j].GroupQuestionID.Trim();

                    XmlAttribute SXHAttr = doc.CreateAttribute("SXH");
                    // Same numbering rule. The PageQuestionID fixed here also names the folder
                    // CopyFile creates or fills for this question.
                    if (ExamPage.Questions[j].PageQuestionID.Trim() != "")
                        SXHAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                    else
                    {
                        xh++;
                        ExamPage.Questions[j].PageQuestionID = xh.ToString().Trim();
                        SXHAttr.Value = xh.ToString();

                    }

                    XmlAttribute TXAttr = doc.CreateAttribute("TX");
                    TXAttr.Value = ExamPage.Questions[j].QuestionType.Trim();


                    XmlAttribute ZSDAttr = doc.CreateAttribute("ZSD");
                    ZSDAttr.Value = ExamPage.Questions[j].QuestionKen.Trim();

                    XmlAttribute FSAttr = doc.CreateAttribute("FS");
                    FSAttr.Value = ExamPage.Questions[j].QuestionMark.Trim();

                    string pageQuestionGroupID = "";
                    // WJ is added only when ZSD is not "0". Its default is the PageQuestionID, the
                    // folder CopyFile prepares for this question.
                    if (ExamPage.Questions[j].QuestionKen.Trim() != "0")
                    {

                        XmlAttribute WJAttr = doc.CreateAttribute("WJ");
                        WJAttr.Value = ExamPage.Questions[j].PageQuestionID.Trim();
                        if (ExamPage.Questions[j].QuestionKen.Trim() == "2")
                        {
                            if (ExamPage.Questions[j].Pr.Length != 0)
                            {
                                string al = ExamPage.Questions[j].Pr[0].Trim();
                                // For ZSD "2" or "3", WJ becomes PageQuestionID, two backslashes
                                // (the verbatim string keeps both), then the text between the
                                // first "(" and the last ")" of Pr[0]. For example, PageQuestionID
                                // "4" and Pr[0] "open(a.doc)" give Substring(5, 5), so WJ is
                                // "4\\a.doc".
                                WJAttr.Value = ExamPage.Questions[j].PageQuestionID + @"\\" + al.Substring(al.IndexOf("(") + 1, al.LastIndexOf(")") - 1 - al.IndexOf("("));
                                pageQuestionGroupID = WJAttr.Value;
                            }
                        }
                        else if (ExamPage.Questions[j].QuestionKen.Trim() == "3")
                        {
                            if (ExamPage.Questions[j].Pr.Length != 0)
                            {
                                string al = ExamPage.Questions[j].Pr[0].Trim();
                                WJAttr.Value = ExamPage.Questions[j].PageQuestionID + @"\\" + al.Substring(al.IndexOf("(") + 1, al.LastIndexOf(")") - 1 - al.IndexOf("("));
                                pageQuestionGroupID = WJAttr.Value;
                            }
                        }

                        // WJ is appended before TH, so when present it is the first attribute on
                        // the TM element.
                        TMElement.Attributes.Append(WJAttr);
                    }

                    TMElement.Attributes.Append(THAttr);
                    TMElement.Attributes.Append(SXHAttr);
                    TMElement.Attributes.Append(TXAttr);
                    TMElement.Attributes.Append(ZSDAttr);
                    TMElement.Attributes.Append(FSAttr);




                    XmlElement TMMSElement = doc.CreateElement("TMMS");
                    string a = "";

                    #region
                    // Builds the step text from Pr. For ZSD "2" or "3", Pr[0] supplied the WJ file
                    // and is skipped, so the remaining steps are numbered from 1: Pr ["x(a.doc)",
                    // "bold", "save"] gives "[br]第1步：bold[br]第2步：save". Other ZSD values number
                    // Pr[g] as step g+1.
                    for (int g = 0; g < ExamPage.Questions[j].Pr.Length; g++)
                    {
                        if (g == 0)
                        {
                            if (ExamPage.Questions[j].QuestionKen.Trim() == "2" || ExamPage.Questions[j].QuestionKen.Trim() == "3")
                                a += "";
                            else if (ExamPage.Questions[j].QuestionKen.Trim() == "6")
                            {

                                // ZSD "6" entries are split on '$': part 0 is the step text and
                                // part 1 is a code. Each entry needs at least two parts or
                                // czmAssem[1] throws.
                                string[] czmAssem = ExamPage.Questions[j].Pr[g].Trim().Split('$');
                                string czm = czmAssem[1];
                                string als;
                                // Codes "66" to "69" have the saving note appended to the step
                                // text; any other code shows the text alone.
                                if (czm.Trim() != "66" && czm.Trim() != "67" && czm.Trim() != "68" && czm.Trim() != "69")///如果不是这几个csm则认为不是文件型csm
                                {
                                    als = ExamPage.Questions[j].Pr[g].Trim().Split('$')[0];
                                    a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + als;
                                }
                                else
                                {
                                    als = ExamPage.Questions[j].Pr[g].Trim().Split('$')[0]+@"(要求文件保存在[D]下面)";
                                    a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + als;
                                }


                            }
                            else
                                a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + ExamPage.Questions[j].Pr[g].Trim();
                        }
                        else if (ExamPage.Questions[j].QuestionKen.Trim() == "2" || ExamPage.Questions[j].QuestionKen.Trim() == "3")
                            a = a + @"[br]" + @"第" + g.ToString() + @"步：" + ExamPage.Questions[j].Pr[g].Trim();
                        else if (ExamPage.Questions[j].QuestionKen.Trim() == "6")
                        {
                            // Same split and code test as for the first entry, applied to every
                            // later ZSD "6" entry and numbered g+1.
                            string[] czmAssem = ExamPage.Questions[j].Pr[g].Trim().Split('$');
                            string czm = czmAssem[1];
                            string als;
                            if (czm.Trim() != "66" && czm.Trim() != "67" && czm.Trim() != "68" && czm.Trim() != "69")///如果不是这几个csm则认为不是文件型csm
                            {
                                als = ExamPage.Questions[j].Pr[g].Trim().Split('$')[0];
                                a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + als;
                            }
                            else
                            {
                                als = ExamPage.Questions[j].Pr[g].Trim().Split('$')[0]+@"(要求文件保存在[D]下面)";
                                a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + als;
                            }

                        }
                        else
                            a = a + @"[br]" + @"第" + (g + 1).ToString() + @"步：" + ExamPage.Questions[j].Pr[g].Trim();
                    }
                    #endregion
                    // TMMS is set and attached only for ZSD "0" to "6". Any other value leaves the
                    // TM element without a TMMS child.
                    if (ExamPage.Questions[j].QuestionKen.Trim() == "1")
                    {
                        TMMSElement.InnerText = a;
                        TMElement.AppendChild(TMMSElement);
                    }
                    else

                        if (ExamPage.Questions[j].QuestionKen.Trim() == "2")
                        {
                            TMMSElement.InnerText = a;
                            TMElement.AppendChild(TMMSElement);
                        }
                        else
                            if (ExamPage.Questions[j].QuestionKen.Trim() == "3")
                            {
                                TMMSElement.InnerText = a;
                                TMElement.AppendChild(TMMSElement);
                            }
                            else
                                if (ExamPage.Questions[j].QuestionKen.Trim() == "4")
                                {

                                    TMMSElement.InnerText = a;
                                    TMElement.AppendChild(TMMSElement);
                                }
                                else
                                    if (ExamPage.Questions[j].QuestionKen.Trim() == "5")
                                    {

                                        TMMSElement.InnerText = a;
                                        TMElement.AppendChild(TMMSElement);
                                    }
                                    else
                                        if (ExamPage.Questions[j].QuestionKen.Trim() == "0")
                                        {
                                            // ZSD "0" gets a fixed TMMS text. Its XXS holds
                                            // QuestionMS first and QuestionXX1 second, and no step
                                            // text is used.
                                            TMMSElement.InnerText = "这是一道文字录入题";
                                            XmlElement XXSElement = doc.CreateElement("XXS");
                                            XmlElement XX1Element = doc.CreateElement("XX");
                                            XX1Element.InnerText = ExamPage.Questions[j].QuestionMS.Trim();
                                            XmlElement XX2Element = doc.CreateElement("XX");
                                            XX2Element.InnerText = ExamPage.Questions[j].QuestionXX1.Trim();
                                            XXSElement.AppendChild(XX1Element);
                                            XXSElement.AppendChild(XX2Element);

                                            TMElement.AppendChild(TMMSElement);
                                            TMElement.AppendChild(XXSElement);
                                        }
                                        else
                                            if (ExamPage.Questions[j].QuestionKen.Trim() == "6")
                                            {
                                                // ZSD "6" gets the numbered steps as TMMS plus one
                                                // XX per Pr entry, in Pr order.
                                                TMMSElement.InnerText = a;

                                                XmlElement XXSElement = doc.CreateElement("XXS");
                                                for (int n = 0; n < ExamPage.Questions[j].Pr.Length; n++)
                                                {
                                                    XmlElement XX1Element = doc.CreateElement("XX");
                                                    // Each Pr entry here needs at least four '$' parts,
                                                    // because sns[2] and sns[3] are read.
                                                    string[] sns = ExamPage.Questions[j].Pr[n].Trim().Split('$');


                                                    string snsa1 = sns[2].Trim();
                                                    string snsa2 = sns[3].Trim();
                                                    if (snsa1.Trim().Length > 9 && snsa1.IndexOf(@"://", 0, 9) != -1)
                                                        snsa1 = snsa1.Substring(snsa1.IndexOf(@"://", 0, 9) + 3, snsa1.Length - snsa1.IndexOf(@"://", 0, 9) - 3);
                                                    if (snsa2.Trim().Length > 9 && snsa2.IndexOf(@"://", 0, 9) != -1)
                                                        snsa2 = snsa2.Substring(snsa2.IndexOf(@"://", 0, 9) + 3, snsa2.Length - snsa2.IndexOf(@"://", 0, 9) - 3);

                                                    // The option text is the code, the first value and
                                                    // the second value joined by single spaces.
                                                    XX1Element.InnerText = ExamPage.Questions[j].Pr[n].Trim().Split('$')[1].Trim() + " " + snsa1 + " " + snsa2;

                                                    XXSElement.AppendChild(XX1Element);
                                                }
                                                TMElement.AppendChild(TMMSElement);
                                                TMElement.AppendChild(XXSElement);
                                            }


                    // The TM element is appended to the root for every type 5 question, whatever
                    // its ZSD.
                    doc.ChildNodes[0].AppendChild(TMElement);
                }

                // CryptoFile.Write receives the document by ref together with FilePath, the same
                // path the skeleton was written to.
                CryptoFile cryptFile = new CryptoFile();
                cryptFile.Write(ref doc,FilePath);
            }
        }
        #endregion
        #region 试题copy流程
        /// <summary>
        ///试题copy流程
        /// </summary>
        /// <param name="QuestionPath">题库路径</param>
        /// <param name="PagePath">考试路径</param>
        /// <param name="Page">试卷</param>
        private void CopyFile(string QuestionPath, string PagePath, ref ExamPageFountainEntity Page)
        {
            string pathss = "";
            // Same mapping as QuestionGG: "1" gives SYS, "2" gives USER, and any other group id is
            // used as the folder name unchanged.
            if (Page.QuestionGroupID.Trim() == "1")
                pathss = "SYS";
            else if (Page.QuestionGroupID.Trim() == "2")
                pathss = "USER";
            else
                pathss = Page.QuestionGroupID.Trim();

            string ssxx = QuestionPath + @"\" + pathss;
            for (int j = 0; j < Page.Questions.Count; j++)
            {
                // Only type 5 questions get a folder in the candidate's directory; all other types
                // need no files here.
                if (Page.Questions[j].QuestionType.Trim() == "5")
                {
                        string ss;
                        string sss;
                        // For ZSD "1", "2" or "3", the bank folder named by GroupQuestionID is
                        // copied whole into PagePath\PageQuestionID. That target matches the
                        // default WJ value and, for "2" and "3", the folder part of WJ.
                        if (Page.Questions[j].QuestionKen.Trim() == "2" || Page.Questions[j].QuestionKen.Trim() == "3" || Page.Questions[j].QuestionKen.Trim() == "1")
                        {
                            ss = QuestionPath.Trim() + @"\" + pathss + @"\" + Page.Questions[j].GroupQuestionID;

                            sss = PagePath + @"\" + Page.Questions[j].PageQuestionID;

                            // A missing source folder is skipped, and the candidate then gets no
                            // folder for that question.
                            if (System.IO.Directory.Exists(ss))///如果文件夹存在
                                SystemDirectoryIO.CopyDirectory(ss, sss);
                        }

                    // For ZSD "4", "5" or "6", an empty folder PagePath\PageQuestionID is created
                    // instead of copying anything from the bank.
                    if (Page.Questions[j].QuestionKen.Trim() == "4" || Page.Questions[j].QuestionKen.Trim() == "5" || Page.Questions[j].QuestionKen.Trim() == "6")
                    {
                        sss = PagePath + @"\" + Page.Questions[j].PageQuestionID;
                        if (!System.IO.Directory.Exists(sss))
                            System.IO.Directory.CreateDirectory(sss);
                    }
                }
            }
        }
      

        #endregion
        #endregion
        #region 废弃函数
        /// <summary>
        /// 试卷下发--废弃
        /// </summary>
        /// <param name="fvalue"></param>
        /// <param name="ExamPageDS"></param>
        /// <param name="PathStr"></param>
        /// <param name="QuestionGroupPath"></param>
        /// <param name="ExamID"></param>
        /// <param name="CertificateID"></param>
        /// 
        public void StartIssueExamPage(ref int fvalue, DataSet ExamPageDS, string PathStr, string QuestionGroupPath,string ExamID, params string[] CertificateID)
        {
            string pathst = PathStr.Trim();
            int num = CertificateID.Length;
            // fvalue starts at -1 and is set to i on each pass. For three certificates it ends at
            // 2; with none it stays -1.
            fvalue = -1;

            IExamInfoLogic iExamInfoLogic = new Sun.WebExam.BusinessLogic.ExamInfoLogic.ExamInfoAccessLogic(this.ConnectionString);
            DataSet DsT_Ks_KsxxInfor = iExamInfoLogic.ExamInfoSelectAll();
            // TKH of the exam row picks the bank. The [0] index throws when ExamID has no row in
            // the exam table.
            string sjk = DsT_Ks_KsxxInfor.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["TKH"].ToString().Trim();
            string st_tk = "";
            string ssjk = "";
            // Bank number "1" maps to ST_TK_SYS, "2" to ST_TK_USER, and any other value is
            // appended to ST_TK_ as it is.
            if (sjk.Trim() == "1")
                st_tk = "ST_TK_SYS";
            else if (sjk.Trim() == "2")
                st_tk = "ST_TK_USER";
            else
                st_tk = "ST_TK_" + sjk.Trim();
            // kshh is the KSH of the row found by that same KSH, so it equals the trimmed ExamID
            // and names the exam folder.
            string kshh = DsT_Ks_KsxxInfor.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["KSH"].ToString().Trim();

            // The operation-step table for the bank is loaded once and filtered per question by TH
            // inside the loop.
            DataTable st_cztdt = ManipulationDataAccessAccess.ManipulationQuestionSelect(ConnectionString.Trim(), sjk.Trim());

            for (int i = 0; i < num; i++)
            {
                fvalue = i;

                string certid = CertificateID[i].Trim();
                // Each certificate seeds its own Random with 20 × (millisecond + 3); a millisecond
                // of 7 gives the seed 200. Next picks one of the DataSet's tables as that
                // candidate's paper.
                Random ranss = new Random(20 * (System.DateTime.Now.Millisecond + 3));
                int numkk = ranss.Next(0, ExamPageDS.Tables.Count);

                // The chosen table is copied, so the TMMS and XX1 edits below change only this
                // candidate's copy and never the shared tables.
                DataTable ExsDs = ExamPageDS.Tables[numkk].Copy();
                //创建文件夹
                string paths = pathst.Trim() + @"\" + kshh  + @"\" + certid.Trim();
                System.IO.Directory.CreateDirectory(paths);
                // Six subfolders are always created under the candidate folder: windows, word,
                // excel, powerpoint, access and internet.
                for (int j = 1; j <= 6; j++)
                {
                    string mms="";
                    if (j.ToString() == "1")
                        mms = @"windows";
                    else if (j.ToString() == "2")
                        mms = @"word";
                    else if (j.ToString() == "3")
                        mms = @"excel";
                    else if (j.ToString() == "4")
                        mms = @"powerpoint";
                    else if (j.ToString() == "5")
                        mms = @"access";
                    else if (j.ToString() == "6")
                        mms = @"internet";
                    System.IO.Directory.CreateDirectory(paths + @"\" + mms);
                }
                #region 条件改变题目的文字描述
                for (int j = 0; j < ExsDs.Rows.Count; j++)
                {
                    // Only rows whose TX is "5" are changed; every other row is left as in the
                    // copied table.
                    if (ExsDs.Rows[j]["TX"].ToString().Trim() == "5")///如果是操作题
                    {
                        DataRow[] ryss = st_cztdt.Select("TH='" + ExsDs.Rows[j]["TH"].ToString().Trim() + "'");
                        string kss = "";
                        for (int n = 0; n < ryss.Length; n++)
                        {
                            // The first matching step row becomes a preparation line and later
                            // rows become numbered steps. MS values "p", "a" and "b" give
                            // "准备工作：p[br]第1步：a[br]第2步：b[br]".
                            if (n == 0)
                                kss = @"准备工作：" + ryss[n]["MS"].ToString().Trim() + @"[br]";
                            else
                                kss = kss + @"第" + n.ToString() + @"步：" + ryss[n]["MS"].ToString().Trim() + @"[br]";
                        }
                        // The step text is appended to the existing TMMS after a [br] separator.
                        ExsDs.Rows[j]["TMMS"] = ExsDs.Rows[j]["TMMS"].ToString().Trim() + @"[br]" + kss;

                        #region word
                        if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "2")
                        {
                            string pspath = paths + @"\" + @"word" + @"\";
                            string ss = "";
                            string sss = "";
                            for (int n = 0; n < ryss.Length; n++)
                            {
                                // When a step row's CZM has "0" as its second character, ss
                                // becomes the file-name part of ryss[0]'s CS1, the text after the
                                // last backslash; "C:\t\a.doc" gives "a.doc". CZM must be at least
                                // two characters long.
                                if (ryss[n]["CZM"].ToString().Substring(1, 1).Trim() == "0")
                                {
                                    string sn = ryss[0]["CS1"].ToString().Trim();
                                    ss = sn.Substring(sn.LastIndexOf(@"\") + 1, sn.Length - sn.LastIndexOf(@"\") - 1);
                                }
                            }
                            sss = ss;
                            int numh = 0;
                            // The bank number is mapped to a folder name with the same rule as
                            // QuestionGG.
                            if (sjk == "1")
                                ssjk = "SYS";
                            else if (sjk == "2")
                                ssjk = "USER";
                            else
                                ssjk = sjk.Trim();
                            // If the name is already taken in the word folder, a number goes
                            // before the last dot until a free name is found. With "a.doc" and
                            // "a1.doc" present, sss becomes "a2.doc".
                            if (System.IO.File.Exists(pspath + sss.Trim()))
                            {
                                while (System.IO.File.Exists(pspath + sss.Trim()))
                                {
                                    numh++;
                                    sss = ss.Insert(ss.LastIndexOf("."), numh.ToString());
                                }
                                // The file is copied from QuestionGroupPath\bank\TH\ss under the
                                // new name sss, so earlier candidates' files in the folder are
                                // kept.
                                System.IO.File.Copy(QuestionGroupPath + @"\" + ssjk.Trim() + @"\" + ExsDs.Rows[j]["TH"].ToString() + @"\" + ss, pspath + sss.Trim(), true);
                            }
                            else
                                System.IO.File.Copy(QuestionGroupPath + @"\" + ssjk.Trim() + @"\" + ExsDs.Rows[j]["TH"].ToString() + @"\" + ss, pspath + sss.Trim());

                            // XX1 records the candidate's relative file path, and every occurrence
                            // of the original name in TMMS is replaced with the new one.
                            ExsDs.Rows[j]["XX1"] = @"word" + @"\" + sss.Trim();
                            ExsDs.Rows[j]["TMMS"] = ExsDs.Rows[j]["TMMS"].ToString().Trim().Replace(ss, sss);
                        }
                        #endregion
                        #region excel
                        else if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "3")
                        {
                            // Excel questions follow the same steps as word questions, only with
                            // the excel subfolder as target.
                            string pspath = paths + @"\" + @"excel" + @"\";
                            string ss = "";
                            string sss = "";
                            for (int n = 0; n < ryss.Length; n++)
                            {
                                if (ryss[n]["CZM"].ToString().Substring(1, 1).Trim() == "0")
                                {
                                    string sn = ryss[0]["CS1"].ToString().Trim();
                                    ss = sn.Substring(sn.LastIndexOf(@"\") + 1, sn.Length - sn.LastIndexOf(@"\") - 1);
                                }
                            }
                            sss = ss;
                            int numh = 0;
                            if (sjk == "1")
                                ssjk = "SYS";
                            else if (sjk == "2")
                                ssjk = "USER";
                            else
                                ssjk = sjk.Trim();
                            // Same free-name search as for word files, for example "b.xls"
                            // becoming "b1.xls" when "b.xls" already exists.
                            if (System.IO.File.Exists(pspath + sss.Trim()))
                            {
                                while (System.IO.File.Exists(pspath + sss.Trim()))
                                {
                                    numh++;
                                    sss = ss.Insert(ss.LastIndexOf("."), numh.ToString());
                                }
                                System.IO.File.Copy(QuestionGroupPath + @"\" + ssjk.Trim() + @"\" + ExsDs.Rows[j]["TH"].ToString() + @"\" + ss, pspath + sss.Trim(), true);
                            }
                            else
                                System.IO.File.Copy(QuestionGroupPath + @"\" + ssjk.Trim() + @"\" + ExsDs.Rows[j]["TH"].ToString() + @"\" + ss, pspath + sss.Trim());


                            // XX1 points into the excel folder, and TMMS is renamed the same way
                            // as for word files.
                            ExsDs.Rows[j]["XX1"] = @"excel" + @"\" + sss.Trim();
                            ExsDs.Rows[j]["TMMS"] = ExsDs.Rows[j]["TMMS"].ToString().Trim().Replace(ss, sss);
                        }
                        #endregion
                        else
                        {
                            // For the other ZSD values, XX1 only names the matching subfolder and
                            // no file is copied; ZSD values outside "1" to "6" leave XX1
                            // unchanged.
                            if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "1")
                                ExsDs.Rows[j]["XX1"] = @"windows";
                            else if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "4")
                                ExsDs.Rows[j]["XX1"] = @"powerpoint";
                            else if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "5")
                                ExsDs.Rows[j]["XX1"] = @"access";
                            else if (ExsDs.Rows[j]["ZSD"].ToString().Trim() == "6")
                                ExsDs.Rows[j]["XX1"] = @"internet";
                        }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Prepares the DataSet route. It loads the template ModeID, composes count papers into
        /// dsExamPageset, and stores the two roots. It must run before ExamPageIssues, which
        /// returns false while pathFileroot is empty.
        /// </summary>
        public void ConstitutesExamPage(ref int f,string ModeID,int count,string PathFileRoot,string PathQuestionGroup)
        {
            IExamPageModeLogic epmal = new Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic.ExamPageModeAccessLogic(this.ConnectionString);
            Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme = epmal.GetExamPageMode(ModeID.Trim());
            IConstitutesExamPageLogic cep = new ConstitutesExamPageAccessLogic(this.ConnectionString);
            // dsExamPageset is replaced, not merged, so only papers from the latest template are
            // issued. f is passed by ref to the composer.
            dsExamPageset = cep.ConstitutesExamPage(ref f, epme, count);
            // Both paths are trimmed before they are stored. A non-empty PathFileRoot is what lets
            // ExamPageIssues proceed.
            pathFileroot = PathFileRoot.Trim();
            pathQuestiongroup = PathQuestionGroup.Trim();

        }
        public void StartIssueExamPage(ref int f, IConstitutesExamPageLogic cep, Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme, string PathStr,string ExamID,params string[] CertificateID)
        {
        }
        #endregion
        #region IDisposable members
        public void Dispose()
        {
            // Dispose only requests a garbage collection. It releases no field of this object and
            // does not reset cpa or ExamIDD.
            GC.Collect();
        }
        #endregion
	}
}
