/*
 * Stores and reads "manipulation" questions for a question group, keeping one question row plus
 * one operation row per entry in qe.Mec. Group IDs "1" and "2" become the table suffixes SYS and
 * USER, and any other ID is used as given. The new question goes in through QuestionDataAccess
 * first, and only then does ManipulationQuestionAdd read back its number from the current highest
 * TH. When qe.ken is "1", each operation also gets folders or empty files under the application's
 * startup folder. Every query runs on one static connection string, which is read once from
 * QuestionGroupDataAccess.
 */
using System;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
    public class ManipulationDataAccess
    {
        /// <summary>
        /// Both branches return QuestionGroupDataAccess.SqlConnectionString, so the result is null
        /// exactly when that value is null.
        /// </summary>
        public static string conn()
        {
            if (QuestionGroupDataAccess.SqlConnectionString != null)
                return QuestionGroupDataAccess.SqlConnectionString;
            else
                return null;
        }
        public static string ConnectionString
        {
            get
            {
                return connectionString;
            }
            // An assignment takes effect only while QuestionGroupDataAccess has no connection
            // string, so a shared string cannot be overridden here.
            set
            {
                if (QuestionGroupDataAccess.SqlConnectionString == null)
                {
                    connectionString = value;
                }
            }
        }
        public ManipulationDataAccess()
        {

        }

        /// <summary>
        /// Set once during type initialization, so later changes to
        /// QuestionGroupDataAccess.SqlConnectionString are not seen unless the setter runs.
        /// </summary>
        private static string connectionString = conn();
        /// <summary>
        /// Replaced on every ManipulationQuestionAdd call and shared by all callers of this static
        /// class.
        /// </summary>
        private static QuestionDataAccess qda;
        public static string GetQuestionID(string GroupID)
        {
            // An empty table gives DBNull, which Convert.ToString turns into "", so the first
            // number is "1". Otherwise a max of 7 returns "8".
            string sql = "select max(TH) from [ST_TK_" + ReturnGroupID(GroupID) + "]";
            string max = Convert.ToString(SqlServer.ExecScalar(connectionString, sql));
            if (max.Trim() == "")
                return "1";
            return (int.Parse(max) + 1).ToString();
        }

        private static void CreateDir(string path)
        {
            Directory.CreateDirectory(path);
        }
        private static void CreateFile(string path)
        {
            // An existing file is truncated to zero length. A new one first gets its parent
            // folder, taken up to the last backslash.
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(path.Substring(0, path.LastIndexOf("\\")));
                File.Create(path).Close();
            }
            else
            {
                File.Create(path).Close();
            }
        }
        private static void CreateWindowsDir(ManipulationEntity me, string QuestionGroup)
        {
            string path;
            string path2;
            path = Application.StartupPath + "\\" + QuestionGroup + "\\" + me.QuestionManipulationID.Trim() + "\\" + me.Para1;

            path2 = Application.StartupPath + "\\" + QuestionGroup + "\\" + me.QuestionManipulationID.Trim() + "\\" + me.Para2;
            // The & and | operators do not short-circuit, so every int.Parse runs, and a
            // non-numeric ManipulationID throws. IDs 11 to 17 make Para1 a folder, and any other
            // ID makes it an empty file.
            if (int.Parse(me.ManipulationID.Trim()) >= 11 & int.Parse(me.ManipulationID.Trim()) <= 17)
                CreateDir(path);
            else
                CreateFile(path);
            // For IDs 14, 16, 110 and 112, Para2 also becomes a folder. For example, 14 gives
            // folders for both Para1 and Para2.
            if (int.Parse(me.ManipulationID.Trim()) == 14 | int.Parse(me.ManipulationID.Trim()) == 16 | int.Parse(me.ManipulationID.Trim()) == 110 | int.Parse(me.ManipulationID.Trim()) == 112)
                CreateDir(path2);

        }
        private static string ReturnGroupID(string s)
        {
            string s1 = "";
            if (s.Trim() == "1")
            {
                s1 = "SYS";
                return s1.Trim();
            }
            else if (s.Trim() == "2")
            {
                s1 = "USER";
                return s1.Trim();
            }
            else
            {
                // Unmatched IDs are returned untrimmed, unlike the comparisons above.
                return s;
            }
        }
        public static string ManipulationQuestionAdd(QuestionEntity qe, string GroupID)
        {
            qda = new QuestionDataAccess(GroupID);
            // The description and Para1 to Para8 are passed through Go before both inserts, so the
            // question row and the operation rows see the same values.
            for (int i = 0; i < qe.Mec.Count; i++)
            {
                qe.Mec[i].ManipulationDescribing = QuestionDataAccess.Go(qe.Mec[i].ManipulationDescribing);
                qe.Mec[i].Para1 = QuestionDataAccess.Go(qe.Mec[i].Para1);
                qe.Mec[i].Para2 = QuestionDataAccess.Go(qe.Mec[i].Para2);
                qe.Mec[i].Para3 = QuestionDataAccess.Go(qe.Mec[i].Para3);
                qe.Mec[i].Para4 = QuestionDataAccess.Go(qe.Mec[i].Para4);
                qe.Mec[i].Para5 = QuestionDataAccess.Go(qe.Mec[i].Para5);
                qe.Mec[i].Para6 = QuestionDataAccess.Go(qe.Mec[i].Para6);
                qe.Mec[i].Para7 = QuestionDataAccess.Go(qe.Mec[i].Para7);
                qe.Mec[i].Para8 = QuestionDataAccess.Go(qe.Mec[i].Para8);
            }
            qda.QuestionInsert(qe);
            // Runs after QuestionInsert, so the new max plus one, minus one, is the highest TH,
            // which is taken as the inserted question's number.
            string QuestionID = (int.Parse(GetQuestionID(GroupID)) - 1).ToString().Trim();


            for (int i = 0; i < qe.Mec.Count; i++)
            {
                qe.Mec[i].QuestionManipulationID = QuestionID.Trim();
                if (qe.ken.Trim() == "1")
                    CreateWindowsDir(qe.Mec[i], ReturnGroupID(GroupID));
                string sql;
                // ManipulationID and NotTally go through Go only here, while the other fields were
                // converted in the first loop.
                sql = "insert into [ST_CZT_" + ReturnGroupID(GroupID) + "](TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8,SFJF) values('" + qe.Mec[i].QuestionManipulationID.Trim() + "','" + qe.Mec[i].ManipulationDescribing.Trim() + "','" + QuestionDataAccess.Go(qe.Mec[i].ManipulationID).Trim()
                    + "','" + qe.Mec[i].Para1 + "','" + qe.Mec[i].Para2 + "','" + qe.Mec[i].Para3 + "','" + qe.Mec[i].Para4 + "','" + qe.Mec[i].Para5 + "','" + qe.Mec[i].Para6 + "','" + qe.Mec[i].Para7 + "','" + qe.Mec[i].Para8 + "','" + QuestionDataAccess.Go(qe.Mec[i].NotTally) + "')";


                SqlServer.ExecNonQuery(connectionString, sql);
            }


            return QuestionID.Trim();

        }
        public static DataTable ManipulationQuestionSelect(string GroupID)
        {

            string sql = "select * from [ST_CZT_" + ReturnGroupID(GroupID) + "]";
            DataSet ds = SqlServer.ExecDataSet(connectionString, sql);
            // The result table is renamed so callers can find it by the name "ManipulationTable".
            ds.Tables[0].TableName = "ManipulationTable";

            return ds.Tables[0];

        }
        /// <summary>
        /// Same as the overload above, but it queries the supplied connection string instead of the
        /// static one.
        /// </summary>
        public static DataTable ManipulationQuestionSelect(string ConnectionString, string GroupID)
        {

            string sql = "select * from [ST_CZT_" + ReturnGroupID(GroupID) + "]";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, sql);
            ds.Tables[0].TableName = "ManipulationTable";

            return ds.Tables[0];

        }
    }
}
