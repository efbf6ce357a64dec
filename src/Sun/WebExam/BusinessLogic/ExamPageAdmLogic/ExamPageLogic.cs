/*
 * Business layer for exam papers. ExamPageAccessLogic and ExamPageLogic both implement
 * IExamPageLogic over different data-access classes, with matching method bodies. Add, delete,
 * update and the selects pass straight to the data-access object made by the connection-string
 * constructor. GetExamPage joins a paper's header row, its paper-question rows, the question-bank
 * rows and, for type "5" questions, manipulation rows into one ExamPageFountainEntity, and
 * GetExamPageList builds one such entity per paper of a mode. ExamPagePrintWord needs no database
 * and writes text entries and image paths into a Word document through WordApp.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.BusinessLogic.WordHelper;
using Sun.WebExam.BusinessEntity.WordTextFont;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.DataAccess.ExamPageAdm;
using Sun.WebExam.ExamPointShow.ExamAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;

namespace Sun.WebExam.BusinessLogic.ExamPageAdmLogic
{
    public class ExamPageAccessLogic : IExamPageLogic
    {
        /// <summary>
        /// Only the connection-string constructor creates this object. After the parameterless
        /// constructor it stays null, so that instance is only usable for ExamPagePrintWord.
        /// </summary>
        private ExamPageAccessDataAccess eppp;
        /// <summary>
        /// This field is static and GetExamPage reads it, so constructing another instance with a
        /// different string redirects earlier instances as well.
        /// </summary>
        public static string ConnectionString = "";
        public EditExamPage eppShow;

        /// <summary>
        /// A trimmed entry starting with "[" is treated as an image path by cutting its first and
        /// last characters, so "[pic.png]" becomes pic.png. A missing file gets a placeholder line
        /// instead. An empty or whitespace-only entry makes Substring(0,1) throw.
        /// </summary>
        public void ExamPagePrintWord(string savePath, TextFontEntityCollections tfee)
        {

            WordApp wa = new WordApp();
            wa.Open();
            try
            {
            for (Int32 i = 0; i < tfee.Count; i++)
            {
                if(tfee[i].strTextContent.Trim().Substring(0,1)=="[")
                {
                    string str = tfee[i].strTextContent.Trim();
                    str = str.Substring(1, str.Length - 2);
                    if (File.Exists(str))
                    {
                        wa.InsertImage(str);
                        wa.InsertText("\n");
                    }
                    else
                    {
                        wa.InsertText("[未找到图片]\n");
                    }
                }
                else
                {
                    // Non-image entries are passed as the whole entry object, not just the string.
                    wa.InsertText(tfee[i]);
                }
            }
            // The document is saved before Word is closed, and Quit runs even if something above
            // throws.
            wa.SaveAs(savePath.Trim());
            }
            finally
            {
                wa.Quit();
            }
        }
        public ExamPageAccessLogic()
        {
        }
        public ExamPageAccessLogic(string connectionstring)
        {
            ConnectionString = connectionstring;
            eppp = new ExamPageAccessDataAccess(ConnectionString);
        }
        public bool ExamPageAdmAdd(ExamPageFountainEntity epe)
        {
            return eppp.ExamPageAdmAdd(epe);
        }

        public bool ExamPageDelect(string ExamPageID)
        {
            return eppp.ExamPageDelect(ExamPageID.Trim());
        }

        public bool ExamPageUpdate(ExamPageFountainEntity epe)
        {
            return eppp.ExamPageUpdate(epe);
        }

        public System.Data.DataSet ExamPageSelect()
        {
            return eppp.ExamPageSelect();
        }

        public System.Data.DataSet ExamPageSelectXQ()
        {
            return eppp.ExamPageXQ();
        }
        /// <summary>
        /// Each matching paper goes through GetExamPage, which again runs ExamPageSelect,
        /// ExamPageSelectXQ and the question query. The cost therefore grows with the number of
        /// papers; the overload below works from preloaded data sets instead.
        /// </summary>
        public ExamPageModeListEntityCollections GetExamPageList(string ModeID)
        {
            ExamPageModeListEntityCollections epmlecs = new ExamPageModeListEntityCollections();
            DataSet dses = ExamPageSelect();
            DataRow[] drs = dses.Tables[0].Select("MBID='" + ModeID.Trim() + "'");
            for (Int32 i = 0; i < drs.Length; i++)
            {
                ExamPageFountainEntity epfe = GetExamPage(drs[i]["SJH"].ToString().Trim());
                epmlecs.Add(epfe);
            }
            return epmlecs;
        }
         /// <summary>
         /// Expects dsAllPage to hold paper rows in Tables[0] and paper-question rows in Tables[1].
         /// dsQueGroup must hold question rows in Tables[0] and manipulation rows in Tables[1].
         /// </summary>
         public ExamPageModeListEntityCollections GetExamPageList(DataSet dsAllPage, DataSet dsQueGroup, string ModeID)
        {
            ExamPageModeListEntityCollections epmlecs = new ExamPageModeListEntityCollections();
            DataRow[] drs = dsAllPage.Tables[0].Select("MBID='" + ModeID.Trim() + "'");
            for (Int32 i = 0; i < drs.Length; i++)
            {
                ExamPageFountainEntity epfe = GetExamPage(dsAllPage,dsQueGroup, drs[i]["SJH"].ToString().Trim());
                epmlecs.Add(epfe);
            }
            return epmlecs;
        }
         /// <summary>
         /// Builds the same entity as GetExamPage(string), but with no database call. dsQueGroup
         /// must already hold the question bank that this paper's TKH refers to.
         /// </summary>
         public ExamPageFountainEntity GetExamPage(DataSet dsAllPage, DataSet dsQueGroup,string ID)
         {
             // Indexing [0] throws IndexOutOfRangeException when no row has this SJH. The same
             // holds below for a GTH that has no question row with a matching TH.
             DataRow dr = dsAllPage.Tables[0].Select("SJH='" + ID.Trim() + "'")[0];
             DataRow[] drs = dsAllPage.Tables[1].Select("SJH='" + ID.Trim() + "'");
             string tableName = "";
             if (dr["TKH"].ToString().Trim() == "1")
                 tableName = "SYS";
             else if (dr["TKH"].ToString().Trim() == "2")
                 tableName = "USER";
             else
                 tableName = dr["TKH"].ToString().Trim();
             DataSet ds = dsQueGroup;
             DataTable dt = dsQueGroup.Tables[1].Copy();
             ExamPageFountainEntity epfe = new ExamPageFountainEntity();
             epfe.ModeID = dr["MBID"].ToString().Trim();
             epfe.ExamPageID = ID.Trim();
             epfe.QuestionGroupID = dr["TKH"].ToString().Trim();
             // For each paper-question row, GTH is looked up as TH in the question rows. PTH and
             // FS come from the paper row, and all other fields come from the question row.
             for (Int32 i = 0; i < drs.Length; i++)
             {
                 ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                 DataRow drque = ds.Tables[0].Select("TH='" + drs[i]["GTH"].ToString().Trim() + "'")[0];
                 epfqe.GroupQuestionID = drs[i]["GTH"].ToString().Trim();
                 epfqe.PageQuestionID = drs[i]["PTH"].ToString().Trim();
                 epfqe.QuestionImagePath = drque["TP"].ToString().Trim();
                 epfqe.QuestionKen = drque["ZSD"].ToString().Trim();
                 epfqe.QuestionMark = drs[i]["FS"].ToString().Trim();
                 epfqe.QuestionMS = drque["TMMS"].ToString().Trim();
                 epfqe.QuestionStraitGrade = drque["NYD"].ToString().Trim();
                 epfqe.QuestionType = drque["TX"].ToString().Trim();
                 epfqe.QuestionXX1 = drque["XX1"].ToString().Trim();
                 epfqe.QuestionXX2 = drque["XX2"].ToString().Trim();
                 epfqe.QuestionXX3 = drque["XX3"].ToString().Trim();
                 epfqe.QuestionXX4 = drque["XX4"].ToString().Trim();
                 // Type "5" questions carry their manipulation rows in Pr, in Select order. When
                 // QuestionKen is "6", each entry joins MS, CZM, CS1 and CS2 with "$", so
                 // "a","b","1","2" gives "a$b$1$2"; otherwise an entry is MS alone. With no
                 // matching rows, Pr is an empty array.
                 if (epfqe.QuestionType == "5")
                 {

                     DataRow[] drsMan = dt.Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                     if (epfqe.QuestionKen.Trim() != "6")
                     {
                         string[] manN = new string[drsMan.Length];
                         for (Int32 j = 0; j < manN.Length; j++)
                         {
                             manN[j] = drsMan[j]["MS"].ToString().Trim();
                         }
                         epfqe.Pr = manN;
                     }
                     else
                     {
                         string[] manN = new string[drsMan.Length];
                         for (Int32 j = 0; j < manN.Length; j++)
                         {
                             manN[j] = drsMan[j]["MS"].ToString().Trim() + "$" + drsMan[j]["CZM"].ToString().Trim() + "$" + drsMan[j]["CS1"].ToString().Trim() + "$" + drsMan[j]["CS2"].ToString().Trim();
                         }
                         epfqe.Pr = manN;
                     }
                 }
                 epfe.Questions.Add(epfqe);
             }
             return epfe;
         }

       /// <summary>
       /// Loads everything itself: all papers, all paper-question rows, the whole question table
       /// for this paper's bank and the manipulation table. It then filters them in memory with
       /// DataTable.Select.
       /// </summary>
       public ExamPageFountainEntity GetExamPage(string ID)
        {
            DataSet ds = ExamPageSelect();
            DataRow dr = ds.Tables[0].Select("SJH='"+ID.Trim()+"'")[0];
            DataSet dses = ExamPageSelectXQ();
            DataRow[] drs = dses.Tables[0].Select("SJH='"+ID.Trim()+"'");
            string tableName = "";
            // TKH "1" maps to table SYS and "2" to USER. Any other value is used as the table name
            // as it stands, so TKH "7" queries a table named 7.
            if (dr["TKH"].ToString().Trim() == "1")
                tableName = "SYS";
            else if (dr["TKH"].ToString().Trim() == "2")
                tableName = "USER";
            else
                tableName = dr["TKH"].ToString().Trim();
            QuestionDataAccessAccess qa = new QuestionDataAccessAccess(tableName);
            // Sets static connection strings before the question query runs. They stay set for
            // every later user of those classes.
            QuestionGroupDataAccessAccess.oleDbConnectionString = ConnectionString.Trim();
            qa.ConnectionString = ConnectionString.Trim();
            DataSet dsQue = qa.QuestionSelect();
            DataTable dtMan = ManipulationLogicAccess.GetManipulationTable(tableName);
            ExamPageFountainEntity epfe = new ExamPageFountainEntity();
            epfe.ModeID = dr["MBID"].ToString().Trim();
            epfe.ExamPageID = ID.Trim();
            epfe.QuestionGroupID = dr["TKH"].ToString().Trim();
            for (Int32 i = 0; i < drs.Length; i++)
            {
                ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                DataRow drque = dsQue.Tables[0].Select("TH='"+drs[i]["GTH"].ToString().Trim()+"'")[0];
                epfqe.GroupQuestionID = drs[i]["GTH"].ToString().Trim();
                epfqe.PageQuestionID = drs[i]["PTH"].ToString().Trim();
                epfqe.QuestionImagePath = drque["TP"].ToString().Trim();
                epfqe.QuestionKen = drque["ZSD"].ToString().Trim();
                epfqe.QuestionMark = drs[i]["FS"].ToString().Trim();
                epfqe.QuestionMS = drque["TMMS"].ToString().Trim();
                epfqe.QuestionStraitGrade = drque["NYD"].ToString().Trim();
                epfqe.QuestionType = drque["TX"].ToString().Trim();
                epfqe.QuestionXX1 = drque["XX1"].ToString().Trim();
                epfqe.QuestionXX2 = drque["XX2"].ToString().Trim();
                epfqe.QuestionXX3 = drque["XX3"].ToString().Trim();
                epfqe.QuestionXX4 = drque["XX4"].ToString().Trim();
                if (epfqe.QuestionType == "5")
                {
                    DataRow[] drsMan = dtMan.Select("TH='" +epfqe.GroupQuestionID.Trim() + "'");
                    if (epfqe.QuestionKen.Trim() != "6")
                    {
                        string[] manN = new string[drsMan.Length];
                        for (Int32 j = 0; j < manN.Length; j++)
                        {
                            manN[j] = drsMan[j]["MS"].ToString().Trim();
                        }
                        epfqe.Pr = manN;
                    }
                    else
                    {
                        string[] manN = new string[drsMan.Length];
                        for (Int32 j = 0; j < manN.Length; j++)
                        {
                            manN[j] = drsMan[j]["MS"].ToString().Trim() + "$" + drsMan[j]["CZM"].ToString().Trim() + "$" + drsMan[j]["CS1"].ToString().Trim() + "$" + drsMan[j]["CS2"].ToString().Trim();
                        }
                        epfqe.Pr = manN;
                    }
                }
                epfe.Questions.Add(epfqe);
            }
            return epfe;
        }
    }
    /// <summary>
    /// Exposes the same public behaviour as ExamPageAccessLogic, but over ExamPageDataAccess,
    /// QuestionDataAccess and ManipulationLogic. It has no GetExamPageList overload for preloaded
    /// data sets.
    /// </summary>
    public class ExamPageLogic : IExamPageLogic
    {
        private ExamPageDataAccess eppp;
        public static string ConnectionString = "";

        public void ExamPagePrintWord(string savePath, TextFontEntityCollections tfee)
        {
            WordApp wa = new WordApp();
            wa.Open();
            try
            {
            for (Int32 i = 0; i < tfee.Count; i++)
            {
                string content = tfee[i].strTextContent.Trim();
                if (content.Substring(0, 1) == "[")
                {
                    // Drops the first and last characters whether or not the last one is "]", so
                    // "[a.png" yields "a.pn".
                    string imagePath = content.Substring(1, content.Length - 2);
                    if (File.Exists(imagePath))
                    {
                        wa.InsertImage(imagePath);
                        wa.InsertText("\n");
                    }
                    else
                    {
                        wa.InsertText("[未找到图片]\n");
                    }
                }
                else
                {
                    wa.InsertText(tfee[i]);
                }
            }
            wa.SaveAs(savePath.Trim());
            }
            finally
            {
                wa.Quit();
            }
        }
        public ExamPageLogic()
        {
        }
        public ExamPageLogic(string connectionstring)
        {
            ConnectionString = connectionstring;
            // Creates the data-access object. The parameterless constructor leaves it null, which
            // limits that instance to ExamPagePrintWord.
            eppp = new ExamPageDataAccess(ConnectionString);
        }
        public bool ExamPageAdmAdd(ExamPageFountainEntity epe)
        {
            return eppp.ExamPageAdmAdd(epe);
        }

        public bool ExamPageDelect(string ExamPageID)
        {
            return eppp.ExamPageDelect(ExamPageID.Trim());
        }

        public bool ExamPageUpdate(ExamPageFountainEntity epe)
        {
            return eppp.ExamPageUpdate(epe);
        }

        public System.Data.DataSet ExamPageSelect()
        {
            return eppp.ExamPageSelect();
        }

        public System.Data.DataSet ExamPageSelectXQ()
        {
            return eppp.ExamPageXQ();
        }
        public ExamPageModeListEntityCollections GetExamPageList(string ModeID)
        {
            ExamPageModeListEntityCollections epmlecs = new ExamPageModeListEntityCollections();
            DataRow[] drs = ExamPageSelect().Tables[0].Select("MBID='" + ModeID.Trim() + "'");
            foreach (DataRow pageRow in drs)
            {
                epmlecs.Add(GetExamPage(pageRow["SJH"].ToString().Trim()));
            }
            return epmlecs;
        }
        /// <summary>
        /// Resolves TKH to a table name the same way as the other class: "1" to SYS, "2" to USER,
        /// and anything else as it stands. A missing SJH or GTH row makes [0] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public ExamPageFountainEntity GetExamPage(string ID)
        {
            DataRow dr = ExamPageSelect().Tables[0].Select("SJH='" + ID.Trim() + "'")[0];
            DataRow[] drs = ExamPageSelectXQ().Tables[0].Select("SJH='" + ID.Trim() + "'");
            string groupID = dr["TKH"].ToString().Trim();
            string tableName;
            if (groupID == "1")
                tableName = "SYS";
            else if (groupID == "2")
                tableName = "USER";
            else
                tableName = groupID;
            QuestionDataAccess qa = new QuestionDataAccess(tableName);
            qa.ConnectionString = ConnectionString.Trim();
            DataSet dsQue = qa.QuestionSelect();
            // Sets ManipulationDataAccess's static connection string just before
            // GetManipulationTable, to the same value used for the question query.
            ManipulationDataAccess.ConnectionString = ConnectionString;
            DataTable dtMan = ManipulationLogic.GetManipulationTable(tableName);
            ExamPageFountainEntity epfe = new ExamPageFountainEntity();
            epfe.ModeID = dr["MBID"].ToString().Trim();
            epfe.ExamPageID = ID.Trim();
            epfe.QuestionGroupID = groupID;
            foreach (DataRow pageQuestion in drs)
            {
                string groupQuestionID = pageQuestion["GTH"].ToString().Trim();
                DataRow drque = dsQue.Tables[0].Select("TH='" + groupQuestionID + "'")[0];
                ExamPageFountainQuestionEntity epfqe = new ExamPageFountainQuestionEntity();
                epfqe.GroupQuestionID = groupQuestionID;
                epfqe.PageQuestionID = pageQuestion["PTH"].ToString().Trim();
                epfqe.QuestionImagePath = drque["TP"].ToString().Trim();
                epfqe.QuestionKen = drque["ZSD"].ToString().Trim();
                epfqe.QuestionMark = pageQuestion["FS"].ToString().Trim();
                epfqe.QuestionMS = drque["TMMS"].ToString().Trim();
                epfqe.QuestionStraitGrade = drque["NYD"].ToString().Trim();
                epfqe.QuestionType = drque["TX"].ToString().Trim();
                epfqe.QuestionXX1 = drque["XX1"].ToString().Trim();
                epfqe.QuestionXX2 = drque["XX2"].ToString().Trim();
                epfqe.QuestionXX3 = drque["XX3"].ToString().Trim();
                epfqe.QuestionXX4 = drque["XX4"].ToString().Trim();
                if (epfqe.QuestionType == "5")
                {
                    DataRow[] drsMan = dtMan.Select("TH='" + epfqe.GroupQuestionID.Trim() + "'");
                    // QuestionKen "6" switches each entry to the MS$CZM$CS1$CS2 form; otherwise an
                    // entry holds only MS.
                    bool withParameters = epfqe.QuestionKen.Trim() == "6";
                    string[] manN = new string[drsMan.Length];
                    for (Int32 j = 0; j < manN.Length; j++)
                    {
                        string text = drsMan[j]["MS"].ToString().Trim();
                        if (withParameters)
                        {
                            text += "$" + drsMan[j]["CZM"].ToString().Trim()
                                + "$" + drsMan[j]["CS1"].ToString().Trim()
                                + "$" + drsMan[j]["CS2"].ToString().Trim();
                        }
                        manN[j] = text;
                    }
                    epfqe.Pr = manN;
                }
                epfe.Questions.Add(epfqe);
            }
            return epfe;
        }
    }
}
