/*
 * Stores, edits and reads exam questions in per-group SQL Server tables through the SqlServer
 * helper, building each statement as text. A group ID of "1" or "2" is mapped to SYS or USER, and
 * the question table is named ST_TK_ followed by that result, with a companion ST_CZT_ table read
 * alongside it. Free-text values pass through Go before they are placed between single quotes. The
 * group and connection string are fixed at construction, so each instance works against one group.
 */
using System;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using System.Data;
using System.Data.OleDb;
namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
    public class QuestionDataAccess : IQuestionDataAccess
    {
        private string questionGroupID;
        /// <summary>
        /// Maps "1" to "SYS" and "2" to "USER" after trimming; any other input comes back unchanged
        /// and untrimmed, so " 7 " stays " 7 ".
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
        public string QuestionGroupID
        {
            get
            {
                return questionGroupID;
            }
            set
            {
                // Unlike the constructor, this path throws on null, because ReturnGroupID trims
                // its argument.
                questionGroupID = ReturnGroupID(value);
            }
        }
        public string ConnectionString
        {
            get
            {
                return Connection.Trim();
            }
            set
            {
                if (Connection == null)
                {
                    Connection = value;
                }
            }
        }
        public string Connection = "";
        /// <summary>
        /// A non-null ID is mapped the same way as in ReturnGroupID. The connection string is
        /// copied from QuestionGroupDataAccess.SqlConnectionString at this moment, so later changes
        /// to that static value do not reach this instance. A null ID leaves both the group and the
        /// connection empty.
        /// </summary>
        public QuestionDataAccess(string QuestionGroupID)
        {
            if (QuestionGroupID != null)
            {
                if (QuestionGroupID.Trim() == "1")
                {
                    questionGroupID = "SYS";
                }
                else
                    if (QuestionGroupID.Trim() == "2")
                    {
                        questionGroupID = "USER";
                    }
                    else
                    {
                        questionGroupID = QuestionGroupID;
                    }

                Connection = QuestionGroupDataAccess.SqlConnectionString;

            }
            else
            {
                Connection = "";
                // Goes through the property setter, so ReturnGroupID sees "" and stores "".
                QuestionGroupID = "";
            }

        }
        /// <summary>
        /// The next question number is one more than the largest TH in the group's table, so a
        /// maximum of 41 gives "42". An empty table yields NULL, which Convert.ToString turns into
        /// "", so the first question gets "1".
        /// </summary>
        public string GetQuestionID(string GroupID)
        {
            string sql = "select max(TH) from [ST_TK_" + ReturnGroupID(GroupID) + "]";
            string max = Convert.ToString(SqlServer.ExecScalar(Connection, sql));
            if (max.Trim() == "")
                return "1";
            return (int.Parse(max) + 1).ToString();
        }
        /// <summary>
        /// Doubles each single quote so the text can sit inside a SQL string literal. For "a'b" the
        /// quote is found at 1, n becomes 3 and a quote is inserted at 2, giving "a''b"; the next
        /// search from 3 finds nothing. Each search starts past the pair just made, so one call
        /// never doubles the same quote twice. When a quote is present the result is also trimmed,
        /// and null is returned as null.
        /// </summary>
        public static string Go(string s)
        {
            int n = 0;
            if (s != null)
                while (s.Trim().IndexOf("'", n) >= 0)
                {
                    n = s.Trim().IndexOf("'", n) + 2;
                    s = s.Trim().Insert(n - 1, "'");
                }
            return s;
        }
        /// <summary>
        /// The escaped text is written back into qu, so the caller's entity keeps the doubled
        /// quotes after the call. The values have no column list, so they are matched to the
        /// table's columns by position. Returns true when at least one row was inserted.
        /// </summary>
        public bool QuestionInsert(QuestionEntity qu)
        {
            qu.questionContent = Go(qu.questionContent.Trim());
            qu.optionA = Go(qu.optionA);
            qu.optionB = Go(qu.optionB);
            qu.optionC = Go(qu.optionC);
            qu.optionD = Go(qu.optionD);
            qu.solution = Go(qu.solution);
            string sql;
            sql = "insert into [ST_TK_" + questionGroupID.Trim() + "] values('" + qu.questionContent.Trim() + "','" + qu.optionA.Trim() + "','" + qu.optionB.Trim() + "','" + qu.optionC.Trim() + "','" + qu.optionD.Trim() + "','" + Go(qu.questionType).Trim() + "','" + Go(qu.ken).Trim() + "','" + Go(qu.straitGrade).Trim() + "','" + Go(qu.imagePath).Trim() + "','" + qu.solution.Trim() + "')";

            return SqlServer.ExecNonQuery(Connection, sql) > 0;
        }
        public bool QuestionDelete(string ID)
        {
            string sql;
            // TH is compared as a quoted string here.
            sql = "delete [ST_TK_" + questionGroupID.Trim() + "] where TH='" + Go(ID.Trim()) + "'";

            return SqlServer.ExecNonQuery(Connection, sql) > 0;
        }
        public bool QuestionUpdate(QuestionEntity qu)
        {
            qu.questionContent = Go(qu.questionContent.Trim());
            qu.optionA = Go(qu.optionA);
            qu.optionB = Go(qu.optionB);
            qu.optionC = Go(qu.optionC);
            qu.optionD = Go(qu.optionD);
            qu.solution = Go(qu.solution);
            string sql = "";

            // For question type "5" only NYD is rewritten; every other type rewrites all content
            // columns of the row.
            if (qu.questionType.Trim() == "5")
            {
                // TH goes in unquoted, so questionID must render as a number.
                sql = "update [ST_TK_" + questionGroupID.Trim() + "] set NYD='" + Go(qu.straitGrade).Trim() + "' where TH=" + qu.questionID.ToString().Trim() + "";
            }
            else
            {
                sql = "update [ST_TK_" + questionGroupID.Trim() + "] set TMMS='" + qu.questionContent.Trim() + "',XX1='" + qu.optionA.Trim() + "',XX2='" + qu.optionB.Trim() + "',XX3='" + qu.optionC.Trim() + "',XX4='" + qu.optionD.Trim() + "',TX='" + Go(qu.questionType).Trim() + "',ZSD='" + Go(qu.ken).Trim() + "',NYD='" + Go(qu.straitGrade).Trim() + "',TP='" + Go(qu.imagePath).Trim() + "',DA='" + qu.solution.Trim() + "' where TH=" + qu.questionID.ToString().Trim() + "";
            }
            return SqlServer.ExecNonQuery(Connection, sql) > 0;
        }
        /// <summary>
        /// Returns the group's ST_TK_ rows as the first table and its ST_CZT_ rows as a table named
        /// "M".
        /// </summary>
        public DataSet QuestionSelect()
        {
            string sql1 = "select * from [ST_TK_" + questionGroupID.Trim() + "]";
            string sql2 = "select * from [ST_CZT_" + questionGroupID.Trim() + "]";

            DataSet ds1 = SqlServer.ExecDataSet(Connection, sql1);
            DataSet ds2 = SqlServer.ExecDataSet(Connection, sql2);
            ds2.Tables[0].TableName = "M";
            // A DataTable can belong to only one DataSet, so a copy is added instead of ds2's own
            // table.
            ds1.Tables.Add(ds2.Tables[0].Copy());

            return ds1;
        }
        /// <summary>
        /// Throws when no row has the given TH, because Rows[0] is read without checking the row
        /// count.
        /// </summary>
        public DataRow QuestionSelect(string ID)
        {

            string sql = "select * from [ST_TK_" + questionGroupID.Trim() + "] where TH='" + Go(ID) + "'";
            DataSet ds = SqlServer.ExecDataSet(Connection, sql);

            return ds.Tables[0].Rows[0];
        }




    }
}
