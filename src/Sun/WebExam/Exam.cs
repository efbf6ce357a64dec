/*
 * Issues per-candidate exam papers and looks up exam and candidate records. Lookups run SQL
 * against the local database held in ldb. ExamPageIssue finds the candidate's exam, then builds a
 * list of candidate papers in one of two ways: through the database when the exam ID does not
 * start with "U", or from encrypted XML files in DownLoad\UniExaminfo when it does.
 * StartIssueExamPage picks one paper at random per candidate and copies its images under
 * ExamPage\<exam ID>. ConPage then writes the paper file through CreateXml and copies the
 * operation-question folders through CopyFile. CreateXml must run before CopyFile, because it
 * fills in the PageQuestionID values that CopyFile uses as folder names.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Sun.WebExam.BusinessLogic.SystemDirIO;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;
namespace Sun.WebExam
{
	public class Exam
	{
		/// <summary>
		/// Root folder under which the Data, DownLoad and ExamPage folders are resolved.
		/// </summary>
		private string WorkPath;
		private LocalDb ldb=new LocalDb();
		private Lorririx.API.Classes.CryptoFile crypt=new Lorririx.API.Classes.CryptoFile();
		public Exam(string _path)
		{
			this.WorkPath=_path;
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
			// O'Neil becomes O''Neil. Null passes through, and string concatenation then turns it
			// into an empty literal.
			return value==null?null:value.Replace("'","''");
		}
		/// <summary>
		/// 登录检查
		/// </summary>
		/// <returns></returns>
		public DataSet LoginCheck(string ExamneeID,string StudentID)
		{
			DataSet info;
			// A row matches on either the ZKZH value or the XJH value, so a candidate can be found
			// with only one of the two IDs.
			string sg="select * from XS_KSXX where ZKZH = '"+SqlText(ExamneeID)+"' or XJH ='"+SqlText(StudentID)+"'";
			this.ldb.Exec4DS(sg,"XS_KSXX",out info);
			return info;
		}
		/// <summary>
		/// 获得考试信息
		/// </summary>
		/// <returns></returns>
		public bool GetExamInfo(string ExamneeID,string StudentID, string computerName,out DataSet info)
		{
			try
			{
				// Three queries filled into one DataSet. The first gets the enabled exams
				// (QYBZ='1') whose KSRQ–JSRQ range contains the current time, using the # date
				// delimiters of Jet SQL. The second gets the candidate's rows by ZKZH or XJH. The
				// third gets the rows assigned to this computer name with ZXZT of 1 or 2.
				string[] sql=new string[]{"select KSH,KSMC,KSSJ,ZFS,DLFS from KS_KSXX where #"+DateTime.Now+"# between KSRQ and JSRQ and QYBZ = '1'",
											 "select XJH,ZKZH,KSH,KCH,KC,JSJM,ZWH,YKSJ,KSZT,ZXZT from XS_KSXX where ZKZH='"+SqlText(ExamneeID)+"' or XJH='"+SqlText(StudentID)+"'",
											 "select KSH,KC from XS_KSXX where JSJM='"+SqlText(computerName)+"' and (ZXZT='1' or ZXZT='2')"};
				// Table names matched by position to the queries above; callers read the results
				// as info.Tables["exam"], ["examinee"] and ["computer"].
				string[] tab={"exam","examinee","computer"};
				this.ldb.ExecXDS(sql,tab,out info);
				return true;
						
			}
			catch
			{
				// Any failure reports false with a null DataSet instead of throwing.
				info=null;
				return false;
			}
			finally
			{
				// Runs on both success and failure, so the connection opened by ExecXDS is always
				// released.
				this.ldb.Close();
			}

		}
		/// <summary>
		/// 通过考生准考证获得用户的考试编号
		/// </summary>
		/// <param name="CertitficateID">用户的准考证号</param>
		/// <returns></returns>
		public string GetExamIdByCertitficateID(string CertitficateID)
		{
			string sql="select KSH from XS_KSXX where ZKZH='"+SqlText(CertitficateID)+"'";
			object o=this.ldb.ExecuteScalar(sql);
			if(o!=null)
				return o.ToString().Trim();

			// No matching row yields an empty string rather than null.
			return "";
		}
		/// <summary>
		/// 查询出考试情况表里面的所有记录
		/// </summary>
		/// <returns></returns>
		public DataSet ExamInfoSelectAll()
		{
			string sql="select *  from KS_KSXX";
			DataSet DS=new DataSet();
			this.ldb.Exec4DS(sql,"KS_KSXX",out DS);
			return DS;
		}
		/// <summary>
		/// 试卷发放
		/// </summary>
		/// <param name="CertitficateID"></param>
		/// <returns></returns>
		public bool ExamPageIssue(string CertitficateID)
		{
			try
			{
				
				// An empty result from the lookup makes Substring(0,1) below throw, and the catch
				// at the end rethrows that with the issue-failure message appended.
				string ModelID,ExamID=GetExamIdByCertitficateID(CertitficateID);
				string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+this.WorkPath+"\\Data\\SysaLio.mdb;Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
                // IDs starting with "U" take their exam data from the downloaded XML files. All
                // other IDs use the local database at Data\SysaLio.mdb under WorkPath.
                if (ExamID.Substring(0, 1) != "U")
                {
                    DataSet ds = ExamInfoSelectAll();
                    // Select(...)[0] expects exactly one KS_KSXX row for this exam. If there is
                    // none, indexing throws and the catch turns it into the failure exception.
                    ModelID = ds.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["MBID"].ToString().Trim();
                    // CJFS "0" selects the ConstitutesExamPage(1) overload. Any other value uses
                    // the parameterless overload, whose empty result stops the issue with false.
                    bool okupset = ds.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["CJFS"].ToString().Trim() == "0";//该题目是否更新
                    ConstitutesExamPageAccessLogic exam = new ConstitutesExamPageAccessLogic(connStr, ModelID.Trim());
                    ExamPageModeListEntityCollections EpList;
                    if (okupset)
                         EpList = exam.ConstitutesExamPage(1);
                   else
                   {
                       EpList = exam.ConstitutesExamPage();
                       if (EpList.Count == 0) return false;
                   }
                    // Local exams read question-group folders from WorkPath itself.
                    StartIssueExamPage(EpList, WorkPath + "\\ExamPage", WorkPath, ExamID, CertitficateID);
                    return true;
                }
                else
                {


                    Lorririx.API.Classes.CryptoFile crypto = new Lorririx.API.Classes.CryptoFile();
                    string DownLoadPath = this.WorkPath + "\\DownLoad\\UniExaminfo";
                    DataSet dsxx = new DataSet();
                    dsxx = crypto.ReadXml(DownLoadPath + "\\ks_ksxx.xml");
                    ModelID = dsxx.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["MBID"].ToString().Trim();
                    bool okupset = dsxx.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["CJFS"].ToString().Trim() == "0";//该题目是否更新 
                    string tkh = dsxx.Tables[0].Select("KSH='" + ExamID.Trim() + "'")[0]["TKH"].ToString().Trim();
                    // TKH values 1 and 2 map to the SYS and USER question-bank names, the same
                    // mapping as QuestionGG. Other values are used as they are to form file names
                    // such as st_tk_<name>.xml.
                    if (tkh == "1")
                        tkh = "SYS";
                    else if (tkh == "2")
                        tkh = "USER";
                    DataSet dsmodel = new DataSet();
                    DataSet dspage = new DataSet();
                    DataSet dstk = new DataSet();
                    DataSet dsgroup = new DataSet();
                    DataSet dsgroupxq = new DataSet();
                    DataSet dsswxx = new DataSet();
                    // Without the question-bank file no paper can be built, so the method returns
                    // false. The group file st_czt_ is read only when present.
                    if (File.Exists(DownLoadPath + "\\st_tk_" + tkh + ".xml"))
                        dstk = crypto.ReadXml(DownLoadPath + "\\st_tk_" + tkh + ".xml");
                    else
                        return false;
                    if (File.Exists(DownLoadPath + "\\st_czt_" + tkh + ".xml"))
                        dsgroup = crypto.ReadXml(DownLoadPath + "\\st_czt_" + tkh + ".xml");
                    dsgroup.Tables[0].TableName = "GroupM";
                    // Copy() is required because a DataTable already owned by one DataSet cannot
                    // be added to another. The table is renamed GroupM first so it can be found by
                    // that name in dstk.
                    dstk.Tables.Add(dsgroup.Tables[0].Copy());
                    dsmodel = crypto.ReadXml(DownLoadPath + "\\ks_sjmb.xml");
                    dspage = crypto.ReadXml(DownLoadPath + "\\ks_sjcs.xml");

                    // Renamed ModePr and merged into dsmodel, so the paper-building logic gets the
                    // model and its parameters from one DataSet.
                    dspage.Tables[0].TableName = "ModePr";
                    dsmodel.Tables.Add(dspage.Tables[0].Copy());
                    ConstitutesExamPageAccessLogic exam;
                    ExamPageModeListEntityCollections EpList;
                    if (okupset)
                    {
                        // On this path dsgroupxq is still the empty DataSet created above, since
                        // ks_sj.xml is loaded only in the else branch.
                        exam = new ConstitutesExamPageAccessLogic(dsmodel, dstk, dsgroupxq);
                        exam.modeId = ModelID.Trim();
                        EpList = exam.ConstitutesExamPageXML(1);

                    }
                    else
                    {
                        dsgroupxq = crypto.ReadXml(DownLoadPath + "\\ks_sj.xml");
                        dsswxx = crypto.ReadXml(DownLoadPath + "\\ks_sjxq.xml");
                        // ks_sjxq.xml's table joins the ks_sj.xml data as PagePr, in the same way
                        // as GroupM and ModePr above.
                        dsswxx.Tables[0].TableName = "PagePr";
                        dsgroupxq.Tables.Add(dsswxx.Tables[0].Copy());

                        exam = new ConstitutesExamPageAccessLogic(dsmodel, dstk, dsgroupxq);
                        exam.modeId = ModelID.Trim();
                        EpList = exam.ConstitutesExamPageXML();
                    }

                    if (EpList == null || EpList.Count == 0)
                        return false;
                    // Downloaded exams read question-group folders, and therefore images and
                    // operation files, from DownLoadPath instead of WorkPath.
                    StartIssueExamPage(EpList, WorkPath + "\\ExamPage", DownLoadPath, ExamID, CertitficateID);
                    return true;
                }
			}
			catch(Exception ex)
			{
				// Wraps every failure, including lookups that find no row, in a new exception
				// carrying the original message plus the failure text.
				throw new Exception(ex.Message+"试卷发放失败2！");
			}
            
		}
		/// <summary>
		/// 试卷发放
		/// </summary>
		/// <param name="CertitficateID"></param>
		/// <returns></returns>
		private void StartIssueExamPage(ExamPageModeListEntityCollections EpList,string PathStr,string QuestionGroupPath,string ExamID, params string[] CertificateID)
		{
			string path=PathStr.Trim();
	
			// Each ID in the params array gets its own randomly chosen paper. ExamPageIssue passes
			// a single ID.
			int CerCount=CertificateID.Length;
			string examid=ExamID.Trim();
			for(int i=0;i<CerCount;i++)
			{
				string CerID=CertificateID[i].Trim();
				// Images go to one Images folder per exam shared by all candidates, and files
				// already there are not copied again.
				ImageCopy(path+"\\"+examid,QuestionGroupPath,EpList);
				ConPage(path+"\\"+examid+"\\"+CerID.Trim(),RandomPage(EpList),QuestionGroupPath.Trim(),ExamID,CertificateID[i]);
				// Clears attributes on the candidate's folder after it has been filled.
				File.SetAttributes(path+"\\"+examid+"\\"+CerID.Trim(),FileAttributes.Normal );
			}
		}
		/// <summary>
		/// 获得题组路径
		/// </summary>
		/// <returns></returns>
		private string QuestionGG(string ss)
		{
			// Maps QuestionGroupID 1 to the SYS folder and 2 to USER. Any other ID is used as the
			// folder name itself.
			if(ss=="1")
				return "SYS";
			else if(ss=="2")
				return "USER";
			else
				return ss;
		}
		/// <summary>
		/// 复制题库中的图片
		/// </summary>
		/// <param name="TPath"></param>
		private void ImageCopy(string TPath, string questionPath, ExamPageModeListEntityCollections epList)
		{
			for(int i=0;i<epList.Count;i++)
			{
				// Source layout is <questionPath>\<group folder>\<GroupQuestionID>\<image file>.
				string QGGpath=questionPath+"\\"+QuestionGG(epList[i].QuestionGroupID.Trim());
				for(int j=0;j<epList[i].Questions.Count;j++)
					if(epList[i].Questions[j].QuestionImagePath.Trim()!="")
					{
						string ImPath=TPath	+"\\Images";
						// CreateDirectory does nothing when the folder already exists, so
						// repeating this per question is harmless.
						Directory.CreateDirectory(ImPath);
						if(!File.Exists(ImPath+"\\"+epList[i].Questions[j].QuestionImagePath.Trim()))
						{
							// A missing source image is skipped silently and leaves no copy.
							if(File.Exists(QGGpath+"\\"+epList[i].Questions[j].GroupQuestionID.Trim()+"\\"+epList[i].Questions[j].QuestionImagePath.Trim()))
								File.Copy(QGGpath+"\\"+epList[i].Questions[j].GroupQuestionID.Trim()+"\\"+epList[i].Questions[j].QuestionImagePath.Trim(),ImPath+"\\"+epList[i].Questions[j].QuestionImagePath.Trim());
						}
					}
			}
		
		}
		/// <summary>
		/// 为考生随机取出一张卷子
		/// </summary>
		/// <returns></returns>
		private ExamPageFountainEntity RandomPage(ExamPageModeListEntityCollections p)
		{
			// The seed is the current millisecond (0–999), and Next's upper bound is exclusive, so
			// the index falls in 0..Count-1.
			Random rd=new Random(DateTime.Now.Millisecond);
			int rdn=rd.Next(0,p.Count);
			return p[rdn];

		}
		/// <summary>
		/// 为每个考生创建一张试卷
		/// </summary>
		/// <param name="PagePath"></param>
		/// <param name="Page"></param>
		private void ConPage(string PagePath,ExamPageFountainEntity Page, string QuestionGroupPath,string ExamID, string CerID)
		{
			// Must exist before CreateXml writes Paper_<CerID>.epp into it.
			Directory.CreateDirectory(PagePath);
			CreateXml(ExamID,CerID, PagePath+"\\Paper_"+CerID.Trim()+".epp",ref Page);
			// Runs after CreateXml because CreateXml assigns PageQuestionID to questions that lack
			// one, and those IDs name the folders created here. Page is passed by ref so both
			// calls work on the same variable.
			CopyFile(QuestionGroupPath,PagePath,ref Page);
		}
/// <summary>
/// 复制文件
/// </summary>
/// <param name="QuestionPath"></param>
/// <param name="PagePath"></param>
/// <param name="Page"></param>
		private void CopyFile(string QuestionPath,string PagePath,ref ExamPageFountainEntity Page)
		{
			// Same group-to-folder mapping as QuestionGG.
			string QGGpath = "";
			if (Page.QuestionGroupID.Trim() == "1")
				QGGpath = "SYS";
			else if (Page.QuestionGroupID.Trim() == "2")
				QGGpath = "USER";
            else
                QGGpath = Page.QuestionGroupID.Trim();
			string mulu = QuestionPath + "\\" + QGGpath;
			for (int i = 0; i < Page.Questions.Count; i++)
			{
				// Only type 5 (operation) questions have file folders. Other types are handled
				// entirely in the XML.
				if (Page.Questions[i].QuestionType.Trim() == "5")
				{
                   
					// For ken 1–4 the question's source folder is copied into a folder named by
					// PageQuestionID. A missing source folder is skipped. The non-short-circuit |
					// still gives the plain OR result.
					if (Page.Questions[i].QuestionKen.Trim()=="2" | Page.Questions[i].QuestionKen.Trim()=="3" | Page.Questions[i].QuestionKen.Trim()=="1" | Page.Questions[i].QuestionKen.Trim()=="4")
					{
                       
						
						string oldfile=QuestionPath.Trim()+"\\"+QGGpath+"\\"+Page.Questions[i].GroupQuestionID;
						string newfile=PagePath+"\\"+ Page.Questions[i].PageQuestionID;
                      
						if (Directory.Exists(oldfile))
							SystemDirectoryIO.CopyDirectory(oldfile, newfile);
					
					}
					// Ken 5 and 6 questions get an empty folder under the same naming.
					if (Page.Questions[i].QuestionKen.Trim()=="5" | Page.Questions[i].QuestionKen.Trim()=="6")
					{
						string newfile=PagePath+"\\"+ Page.Questions[i].PageQuestionID;
						if(!Directory.Exists(newfile))
							Directory.CreateDirectory(newfile);
					}
				}
			}
        }
		/// <summary>
		/// 创建试卷XML文件
		/// </summary>
		/// <param name="FilePath"></param>
		/// <param name="Page"></param>
		public void CreateXml(string ExamID, string CerID, string FilePath, ref ExamPageFountainEntity ExamPage)
		{
			// Writes a bare CJ_CJXQ root in GB2312 and then reloads it, so the rest of the method
			// can edit it as an XmlDocument.
			XmlTextWriter xmlWriter= new XmlTextWriter(FilePath, Encoding.GetEncoding("GB2312"));
			xmlWriter.WriteStartElement("CJ_CJXQ"); 
			xmlWriter.WriteEndElement(); 
			xmlWriter.Flush(); 
			xmlWriter.Close(); 
			XmlDocument xmldoc = new XmlDocument();
			
			xmldoc.Load(FilePath);


			//試卷號
			XmlAttribute SJH=xmldoc.CreateAttribute("SJH");
			SJH.Value=ExamPage.ExamPageID.Trim();
			//准考证号，也可以认为是考生ID号
			XmlAttribute ZKZH=xmldoc.CreateAttribute("ZKZH");
			ZKZH.Value=CerID.Trim();
			//考试号
			XmlAttribute KSH=xmldoc.CreateAttribute("KSH");
			KSH.Value=ExamID.Trim();
			//在根节点中添加属性
			xmldoc.DocumentElement.Attributes.Append(SJH);
			xmldoc.DocumentElement.Attributes.Append(ZKZH); 
			xmldoc.DocumentElement.Attributes.Append(KSH);

			// The root element, which receives every TM node.
			XmlNode root=xmldoc.ChildNodes[0];
			// Sequence counter shared by all question types, so assigned SXH numbers run on across
			// the whole paper in write order.
			int number=0;
			//题型1至4依次写入
			string[] choiceTypes={"1","2","3","4"};
			// Questions are grouped by type 1, 2, 3, then 4, keeping their original order within
			// each type.
			foreach(string type in choiceTypes)
			{
				for(int i=0;i<ExamPage.Questions.Count;i++)
				{
					if(ExamPage.Questions[i].QuestionType.Trim()!=type)
						continue;
					XmlElement TM=CreateQuestionNode(xmldoc,ExamPage,i,ref number);
					XmlElement TMMS=xmldoc.CreateElement("TMMS");
					XmlAttribute TP=xmldoc.CreateAttribute("TP");
					TMMS.InnerText=ExamPage.Questions[i].QuestionMS.Trim();
					TP.Value=ExamPage.Questions[i].QuestionImagePath.Trim();
					TMMS.Attributes.Append(TP);
					XmlElement XXS=xmldoc.CreateElement("XXS");
					// Type 3 always gets the two fixed judgement options.
					if(type=="3")
					{
						AppendOption(xmldoc,XXS,"对");
						AppendOption(xmldoc,XXS,"错");
					}
					else if(type=="4")
					{
						// Type 4 writes empty XX nodes only: one always, plus one per non-empty
						// XX2, XX3 and XX4. A question with XX2 and XX3 filled therefore gets
						// three empty options.
						AppendOption(xmldoc,XXS,null);
						if(ExamPage.Questions[i].QuestionXX2.Trim()!="")
							AppendOption(xmldoc,XXS,null);
						if(ExamPage.Questions[i].QuestionXX3.Trim()!="")
							AppendOption(xmldoc,XXS,null);
						if(ExamPage.Questions[i].QuestionXX4.Trim()!="")
							AppendOption(xmldoc,XXS,null);
					}
					else
					{
						// Other choice types always get four options, even when some texts are
						// empty.
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionXX1.Trim());
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionXX2.Trim());
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionXX3.Trim());
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionXX4.Trim());
					}
					TM.AppendChild(TMMS);
					TM.AppendChild(XXS);
					root.AppendChild(TM);
				}
			}

			//操作题
			for(int i=0;i<ExamPage.Questions.Count;i++)
			{
				// Operation questions come after all choice questions and continue the same SXH
				// numbering.
				if(ExamPage.Questions[i].QuestionType.Trim()=="5")
				{
					string ken=ExamPage.Questions[i].QuestionKen.Trim();
					XmlElement TM=CreateQuestionNode(xmldoc,ExamPage,i,ref number);
					if(ken!="0")
					{
						XmlAttribute WJ=xmldoc.CreateAttribute("WJ");
						WJ.Value=ExamPage.Questions[i].PageQuestionID.Trim();
						// For ken 2–4, WJ takes the text between the first "(" and the last ")" of
						// Pr[0]. For example, Pr[0] "abc(doc1.txt)" with PageQuestionID 7 gives
						// 7\\doc1.txt; the C# literal "\\\\" is two backslashes.
						if((ken=="2"||ken=="3"||ken=="4") && ExamPage.Questions[i].Pr.Length!=0)
						{
							string first=ExamPage.Questions[i].Pr[0].Trim();
							WJ.Value=ExamPage.Questions[i].PageQuestionID+"\\\\"+first.Substring(first.IndexOf("(")+1,first.LastIndexOf(")")-1-first.IndexOf("("));
						}
						// Prepend places WJ before the attributes added by CreateQuestionNode.
						TM.Attributes.Prepend(WJ);
					}

					//操作步骤
					string steps="";
					for(int j=0;j<ExamPage.Questions[i].Pr.Length;j++)
					{
						// For ken 2–4, Pr[0] carries the file name, so it is left out and the
						// remaining steps are numbered from 1 using j. Other kens number every
						// entry as j+1.
						if(ken=="2"||ken=="3"||ken=="4")
						{
							if(j!=0)
								steps+="[br]第"+j.ToString()+"步："+ExamPage.Questions[i].Pr[j].Trim();
						}
						else if(ken=="6")
							steps+="[br]第"+(j+1).ToString()+"步："+StepText(ExamPage.Questions[i].Pr[j]);
						else
							steps+="[br]第"+(j+1).ToString()+"步："+ExamPage.Questions[i].Pr[j].Trim();
					}

					XmlElement TMMS=xmldoc.CreateElement("TMMS");
					// Ken values outside 0–6 produce a TM node with no TMMS.
					if(ken=="1"||ken=="2"||ken=="3"||ken=="4"||ken=="5")
					{
						TMMS.InnerText=steps;
						TM.AppendChild(TMMS);
					}
					else if(ken=="0")
					{
						// Ken 0 (text entry) stores QuestionMS and QuestionXX1 as its two options
						// instead of steps.
						TMMS.InnerText="这是一道文字录入题";
						XmlElement XXS=xmldoc.CreateElement("XXS");
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionMS.Trim());
						AppendOption(xmldoc,XXS,ExamPage.Questions[i].QuestionXX1.Trim());
						TM.AppendChild(TMMS);
						TM.AppendChild(XXS);
					}
					else if(ken=="6")
					{
						TMMS.InnerText=steps;
						XmlElement XXS=xmldoc.CreateElement("XXS");
						for(int j=0;j<ExamPage.Questions[i].Pr.Length;j++)
						{
							// Each ken 6 entry is '$'-separated. Parts 1–3 form one option, with
							// any scheme prefix stripped from parts 2 and 3, and entries with
							// fewer than four parts throw.
							string[] parts=ExamPage.Questions[i].Pr[j].Trim().Split('$');
							string from=StripScheme(parts[2].Trim());
							string to=StripScheme(parts[3].Trim());
							AppendOption(xmldoc,XXS,parts[1].Trim()+" "+from+" "+to);
						}
						TM.AppendChild(TMMS);
						TM.AppendChild(XXS);
					}
					root.AppendChild(TM);
				}
				Lorririx.API.Classes.CryptoFile cryptoFile=new Lorririx.API.Classes.CryptoFile();
				// This write runs once per pass of the outer loop, so the file is rewritten after
				// each question and the last pass holds the full paper. With no questions it is
				// never called, and the file keeps the bare root.
				cryptoFile.Write(ref xmldoc,FilePath);
			}
		}
		/// <summary>
		/// 创建题目节点及其属性
		/// </summary>
		private XmlElement CreateQuestionNode(XmlDocument xmldoc,ExamPageFountainEntity ExamPage,int index,ref int number)
		{
			XmlElement TM=xmldoc.CreateElement("TM");
			//题号
			XmlAttribute TH=xmldoc.CreateAttribute("TH");
			TH.Value=ExamPage.Questions[index].GroupQuestionID.Trim();
			//顺序号
			XmlAttribute SXH=xmldoc.CreateAttribute("SXH");
			// An existing PageQuestionID is kept. Otherwise the shared counter is incremented and
			// the number is written back to the question so CopyFile can use it as a folder name.
			if(ExamPage.Questions[index].PageQuestionID.Trim()!="")
				SXH.Value=ExamPage.Questions[index].PageQuestionID.Trim();
			else
			{
				number++;
				ExamPage.Questions[index].PageQuestionID=number.ToString().Trim();
				SXH.Value=number.ToString();
			}
			//题型
			XmlAttribute TX=xmldoc.CreateAttribute("TX");
			TX.Value=ExamPage.Questions[index].QuestionType.Trim();
			XmlAttribute ZSD=xmldoc.CreateAttribute("ZSD");
			ZSD.Value=ExamPage.Questions[index].QuestionKen.Trim();
			//分数
			XmlAttribute FS=xmldoc.CreateAttribute("FS");
			FS.Value=ExamPage.Questions[index].QuestionMark.Trim();
			TM.Attributes.Append(TH);
			TM.Attributes.Append(SXH);
			TM.Attributes.Append(TX);
			TM.Attributes.Append(ZSD);
			TM.Attributes.Append(FS);
			return TM;
		}
		/// <summary>
		/// 添加一个选项节点
		/// </summary>
		private void AppendOption(XmlDocument xmldoc,XmlElement XXS,string text)
		{
			XmlElement XX=xmldoc.CreateElement("XX");
			// Null text gives an empty XX element, as used for type 4 options.
			if(text!=null)
				XX.InnerText=text;
			XXS.AppendChild(XX);
		}
		/// <summary>
		/// 获得操作步骤的说明
		/// </summary>
		private string StepText(string pr)
		{
			// parts[0] is the step text and parts[1] a code. Codes 66–69 get a suffix telling the
			// candidate to save in the question folder. Input with no '$' throws on parts[1].
			string[] parts=pr.Trim().Split('$');
			string code=parts[1].Trim();
			if(code!="66" && code!="67" && code!="68" && code!="69")
				return parts[0];
			return parts[0]+"(要求保存在题目文件夹下)";
		}
		/// <summary>
		/// 去掉路径前面的协议部分
		/// </summary>
		private string StripScheme(string s)
		{
			if(s.Trim().Length>9)
			{
				int pos=s.IndexOf("://",0,9);
				if(pos!=-1)
					return s.Substring(pos+3);
			}
			return s;
		}
	}
}
