/*
 * Manages question groups in an OLE DB database. Each group is a row in ST_TKXX plus two tables of
 * its own: ST_TK_<id> for questions and ST_CZT_<id> for operation steps, which are tied to the
 * questions by a foreign key. Insert adds the row and then creates both tables, delete removes the
 * row and drops both tables, and select reads both tables into one DataSet. All instance methods
 * use one static connection string, and each constructor call overwrites it.
 */
using System;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using System.Data;
using System.Data.OleDb;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
    public class QuestionGroupDataAccessAccess : IQuestionGroupDataAccess
    {
        /// <summary>
        /// Trims the input and maps "1" to "SYS" and "2" to "USER". Any other input comes back
        /// untrimmed, so " 7 " stays " 7 ".
        /// </summary>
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
                return s;
            }
        }
        /// <summary>
        /// Shared by every instance. Methods trim it on each use rather than when it is stored.
        /// </summary>
        public  static  string oleDbConnectionString = "";
       public static string OleDbConnectionString
        {
            get
            {
                return oleDbConnectionString;
            }
            set
            {
                oleDbConnectionString = value;
            }
        }

        /// <summary>
        /// This writes the shared static field, so constructing a second instance with another
        /// connection string also redirects the first.
        /// </summary>
        public QuestionGroupDataAccessAccess(string ConnectionString)
        {
            oleDbConnectionString = ConnectionString;
        }
        public bool QuestionGroupInsert(QuestionGroupEntity qg)
        {
            string ID = qg.questionGroupID.ToString().Trim();
            string Name = qg.questionGroupName.Trim();
            int ok = 0;
            int ok2 = 0;
            int ok3 = 0;
            string createQuestionFormTable;
            string createManipulationFormTable;
            string sql1 = "insert into ST_TKXX(DM,MC) values(@QuestionGroupID,@QuestionGroupName)";
            // Table names come from the group ID, so group 5 gets ST_TK_5 and ST_CZT_5. TH is the
            // autonumber question key.
            createQuestionFormTable = "CREATE TABLE [ST_TK_" + ID + "] ([TH] counter PRIMARY KEY not null,[TMMS] Memo ,[XX1] text(200) null,";
            string createQuestionFormTable2 = "[XX2] text(200),[XX3] text(200),[XX4] text(200),";
            string createQuestionFormTable3 = "[TX] text(1),[ZSD] text(2),[NYD] text(1),";
            string createQuestionFormTable4 = "[TP] text(200),[DA] text(200))";
            createQuestionFormTable = createQuestionFormTable + createQuestionFormTable2 + createQuestionFormTable3 + createQuestionFormTable4;
            createManipulationFormTable = "CREATE TABLE [ST_CZT_" + ID + "] ([ID] counter PRIMARY KEY not null ,[TH] INTEGER ,[MS] Memo,";
            string createManipulationFormTable2 = "[CZM] INTEGER ,[CS1] text(200),[CS2] text(200) ,[CS3] text(200) ,";
            string createManipulationFormTable3 = "[CS4] text(200) ,[CS5] text(200) ,[CS6] text(200),";
            // The step table's TH references ST_TK_<id> with cascading update and delete.
            // ST_TK_<id> must therefore exist before this statement runs.
            string createManipulationFormTable4 = "[CS7] text(200),[CS8] text(200),[SFJF] INTEGER,CONSTRAINT [FK_ST_TK_" + ID + "]  FOREIGN KEY (TH) REFERENCES  ST_TK_" + ID + "  ON UPDATE CASCADE ON DELETE CASCADE)";
            createManipulationFormTable = createManipulationFormTable + createManipulationFormTable2 + createManipulationFormTable3 + createManipulationFormTable4;
            OleDbParameter para1 = new OleDbParameter("@QuestionGroupID", qg.questionGroupID.ToString().Trim());

            OleDbParameter para2 = new OleDbParameter("@QuestionGroupName", qg.questionGroupName.Trim());


            // The three statements run as separate calls in this order. An exception in any of
            // them returns false, and nothing here undoes the steps that already ran.
            try
            {
                ok = Access.ExecNonQuery(oleDbConnectionString.Trim(), sql1, para1, para2);
                ok2 = Access.ExecNonQuery(oleDbConnectionString.Trim(), createQuestionFormTable);
                ok3 = Access.ExecNonQuery(oleDbConnectionString.Trim(), createManipulationFormTable);
            }
            catch
            {
                return false;
            }

            return true;
        }
        public bool QuestionGroupDelete(int ID)
        {
            // DM is compared as text, so the integer ID is quoted.
            string sql1 = "delete from [ST_TKXX] where DM='" + ID.ToString().Trim() + "';";
            string sql2 = "drop table [ST_TK_" + ID + "]";
            string sql3 = "drop table [ST_CZT_" + ID + "]";
            try
            {
                int ok1 = Access.ExecNonQuery(oleDbConnectionString.Trim(), sql1.Trim());
                // ST_CZT_<id> is dropped first because its foreign key references ST_TK_<id>.
                int ok2 = Access.ExecNonQuery(oleDbConnectionString.Trim(), sql3.Trim());
                int ok3 = Access.ExecNonQuery(oleDbConnectionString.Trim(), sql2.Trim());
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true only when at least one row changed. Unlike insert and delete, exceptions
        /// are not caught here.
        /// </summary>
        public bool QuestionGroupUpdate(string QuestionName, string ID)
        {
            string sql;

            sql = "update ST_TKXX set MC='" + QuestionDataAccessAccess.Go(QuestionName.Trim()) + "' where DM='" + QuestionDataAccessAccess.Go(ID) + "'";


            int ok = Access.ExecNonQuery(oleDbConnectionString.Trim(), sql);
            return ok > 0;
        }
        public DataSet QuestionGroupSelect(string ID)
        {
            // Same mapping as ReturnGroupID, except that other IDs are always trimmed here.
            string NewID = "";
            if (ID.Trim() == "1")
                NewID = "SYS";
            else if (ID.Trim() == "2")
                NewID = "USER";
            else
                NewID = ID.Trim();



            // Doubling "]" keeps the ID inside the bracketed table name.
            string Tk = "select * from [ST_TK_" + NewID.Replace("]", "]]") + "]";

            string Czt = "SELECT * from [ST_CZT_" + NewID.Replace("]", "]]") + "]";

            DataSet dsTk = new DataSet();
            dsTk = Access.ExecDataSet(oleDbConnectionString.Trim(), Tk);

            DataSet dsCzt = new DataSet();
            dsCzt = Access.ExecDataSet(oleDbConnectionString.Trim(), Czt);

            // The result holds two tables, TK and CZT. CZT is copied because a DataTable can
            // belong to only one DataSet at a time.
            dsTk.Tables[0].TableName = "TK";
            dsCzt.Tables[0].TableName = "CZT";
            dsTk.Tables.Add(dsCzt.Tables[0].Copy());
            return dsTk;
        }
        public DataSet QuestionGroupCheck()
        {
            string Dm = "SELECT * from ST_TKXX";

            DataSet dsDm = new DataSet();
            dsDm = Access.ExecDataSet(oleDbConnectionString.Trim(), Dm);


            return dsDm;
        }
        /// <summary>
        /// Takes its own connection string instead of the shared field, so it works before any
        /// instance has been constructed.
        /// </summary>
        public static DataSet QuestionGroupCheck(string ConnectionString)
        {
            string Dm = "SELECT * from ST_TKXX";

            DataSet dsDm = new DataSet();
            dsDm = Access.ExecDataSet(ConnectionString.Trim(), Dm);


            return dsDm;
        }
    }
}
