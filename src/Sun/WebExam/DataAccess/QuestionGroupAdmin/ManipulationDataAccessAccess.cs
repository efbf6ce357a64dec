/*
 * Stores operation-type exam questions for a question group in an Access database through OleDb
 * and, when asked, builds matching folders and files under the application's startup directory.
 * Group IDs "1" and "2" map to the table suffixes SYS and USER, and any other ID is used as given.
 * Adding a question inserts the question row first, then reads the highest TH to number every
 * operation row before writing them to the ST_CZT_ table. Both select methods return the whole
 * operation table renamed "ManipulationTable".
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
    public class ManipulationDataAccessAccess
    {
        /// <summary>
        /// Static and shared by all callers; each ManipulationQuestionAdd call replaces it with an
        /// accessor for that call's group.
        /// </summary>
        private static IQuestionDataAccess qda;

        public ManipulationDataAccessAccess()
        {
        }

        /// <summary>
        /// Returns the highest TH plus one. An empty table makes the scalar convert to an empty
        /// string, so the result is "1". A max of 41 gives "42". A TH that is not an integer makes
        /// int.Parse throw.
        /// </summary>
        public static string GetQuestionID(string GroupID)
        {
            string sql = "select max(TH) from [ST_TK_" + ReturnGroupID(GroupID) + "]";
            string max = Convert.ToString(Access.ExecScalar(QuestionGroupDataAccessAccess.OleDbConnectionString, sql));
            if (max.Trim() == "")
                return "1";
            return (int.Parse(max) + 1).ToString();
        }

        /// <summary>
        /// " 2 " gives "USER". "ABC" comes back untrimmed, which gives table names such as
        /// ST_TK_ABC.
        /// </summary>
        private static string ReturnGroupID(string s)
        {
            string groupID = "";
            if (s.Trim() == "1")
            {
                groupID = "SYS";
                return groupID.Trim();
            }
            else if (s.Trim() == "2")
            {
                groupID = "USER";
                return groupID.Trim();
            }
            else
                return s;
        }

        private static void CreateDir(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Creates the parent folder (the text before the last backslash) and then creates the
        /// file, or truncates an existing one, to zero length. The path needs a backslash or
        /// Substring throws.
        /// </summary>
        private static void CreateFile(string path)
        {
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(path.Substring(0, path.LastIndexOf("\\")));
                File.Create(path).Dispose();
            }
            else
                File.Create(path).Dispose();
        }

        private static void CreateWindowsDir(ManipulationEntity me, string QuestionGroup)
        {
            // Para1 and Para2 are used as relative names under StartupPath\group\question number.
            string path = Application.StartupPath + "\\" + QuestionGroup + "\\" + me.QuestionManipulationID.Trim() + "\\" + me.Para1;
            string path1 = Application.StartupPath + "\\" + QuestionGroup + "\\" + me.QuestionManipulationID.Trim() + "\\" + me.Para2;
            // IDs 11 to 17 inclusive make Para1 a folder, and any other ID makes it a file. IDs
            // 14, 16, 110 and 112 also make Para2 a folder. For example, 14 gives two folders, and
            // 110 gives a Para1 file plus a Para2 folder.
            if (int.Parse(me.ManipulationID.Trim()) >= 11 && int.Parse(me.ManipulationID.Trim()) <= 17)
                CreateDir(path);
            else
                CreateFile(path);
            if (int.Parse(me.ManipulationID.Trim()) == 14 || int.Parse(me.ManipulationID.Trim()) == 16 || int.Parse(me.ManipulationID.Trim()) == 110 || int.Parse(me.ManipulationID.Trim()) == 112)
                CreateDir(path1);
        }

        public static string ManipulationQuestionAdd(QuestionEntity qe, string GroupID)
        {
            qda = new QuestionDataAccessAccess(GroupID);
            for (int i = 0; i < qe.Mec.Count; i++)
            {
                qe.Mec[i].ManipulationDescribing = QuestionDataAccessAccess.Go(qe.Mec[i].ManipulationDescribing);
                qe.Mec[i].Para1 = QuestionDataAccessAccess.Go(qe.Mec[i].Para1);
                qe.Mec[i].Para2 = QuestionDataAccessAccess.Go(qe.Mec[i].Para2);
                qe.Mec[i].Para3 = QuestionDataAccessAccess.Go(qe.Mec[i].Para3);
                qe.Mec[i].Para4 = QuestionDataAccessAccess.Go(qe.Mec[i].Para4);
                qe.Mec[i].Para5 = QuestionDataAccessAccess.Go(qe.Mec[i].Para5);
                qe.Mec[i].Para6 = QuestionDataAccessAccess.Go(qe.Mec[i].Para6);
                qe.Mec[i].Para7 = QuestionDataAccessAccess.Go(qe.Mec[i].Para7);
                qe.Mec[i].Para8 = QuestionDataAccessAccess.Go(qe.Mec[i].Para8);
            }
            qda.QuestionInsert(qe);
            // After the insert, the next ID minus one is the current highest TH. A max of 42 gives
            // "43", so s is "42".
            string s = (int.Parse(GetQuestionID(GroupID)) - 1).ToString().Trim();
            for (int i = 0; i < qe.Mec.Count; i++)
            {
                qe.Mec[i].QuestionManipulationID = s.Trim();
                // Files are written before each row's insert, so an IO exception leaves earlier
                // rows stored and skips the rest.
                if (qe.ken.Trim() == "1")
                    CreateWindowsDir(qe.Mec[i], ReturnGroupID(GroupID));
                string sql = "insert into [ST_CZT_" + ReturnGroupID(GroupID) + "](TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8,SFJF) values('" + qe.Mec[i].QuestionManipulationID.Trim() + "','" + qe.Mec[i].ManipulationDescribing.Trim() + "','" + qe.Mec[i].ManipulationID.Trim() + "','" + qe.Mec[i].Para1 + "','" + qe.Mec[i].Para2 + "','" + qe.Mec[i].Para3 + "','" + qe.Mec[i].Para4 + "','" + qe.Mec[i].Para5 + "','" + qe.Mec[i].Para6 + "','" + qe.Mec[i].Para7 + "','" + qe.Mec[i].Para8 + "','" + qe.Mec[i].NotTally + "')";
                Access.ExecNonQuery(QuestionGroupDataAccessAccess.OleDbConnectionString, sql);
            }
            return s.Trim();
        }

        public static DataTable ManipulationQuestionSelect(string GroupID)
        {
            string sql = "select * from [ST_CZT_" + ReturnGroupID(GroupID) + "]";
            DataSet ds = Access.ExecDataSet(QuestionGroupDataAccessAccess.OleDbConnectionString, sql);
            ds.Tables[0].TableName = "ManipulationTable";
            return ds.Tables[0];
        }

        /// <summary>
        /// Same query, but against the caller's connection string instead of the shared one.
        /// </summary>
        public static DataTable ManipulationQuestionSelect(string ConnectionString, string GroupID)
        {
            string sql = "select * from [ST_CZT_" + ReturnGroupID(GroupID) + "]";
            DataSet ds = Access.ExecDataSet(ConnectionString, sql);
            ds.Tables[0].TableName = "ManipulationTable";
            return ds.Tables[0];
        }
    }
}
