/*
 * Manages question groups in SQL Server: each group is a row in ST_TKXX keyed by DM, plus two
 * per-group tables, ST_TK_<id> and ST_CZT_<id>, whose names are built from the group ID. Insert
 * adds the registry row and then creates both tables, the second with a foreign key to the first.
 * Delete removes the row and then drops ST_CZT before ST_TK. Select returns both tables in one
 * DataSet. Every instance method reads a connection string held in one static field shared by all
 * instances.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
    /// <summary>
    /// 题库管理的数据操作
    /// </summary>
    public class QuestionGroupDataAccess : IQuestionGroupDataAccess
    {
        /// <summary>
        /// 连接字符串
        /// </summary>
        static string sqlConnectionString;

        /// <summary>
        /// 取得题库ID
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string ReturnGroupID(string s)
        {
            string ss = "";
            // Only the comparison uses trimmed text: " 2 " gives "USER", but any other value comes
            // back exactly as passed, so " 7 " stays " 7 ". A null s throws at Trim.
            if (s.Trim() == "1")
            {
                ss = "SYS";
                return ss.Trim();
            }
            else if (s.Trim() == "2")
            {
                ss = "USER";
                return ss.Trim();
            }
            else
                return s;
        }


        /// <summary>
        /// 连接字符串
        /// </summary>
        public static string SqlConnectionString
        {
            get { return sqlConnectionString; }
            // The field is static, so setting it changes the connection string for every instance
            // at once.
            set { sqlConnectionString = value; }
        }

        public QuestionGroupDataAccess(string ConnectionString)
        {
            // Each new instance overwrites the shared static string, so earlier instances also
            // start using this connection string.
            sqlConnectionString = ConnectionString;
        }

        /// <summary>
        /// 插入新的题库
        /// </summary>
        /// <param name="qg">题库实体</param>
        /// <returns>是否成功创建题库表</returns>
        public bool QuestionGroupInsert(QuestionGroupEntity qg)
        {
            // The ID text is spliced straight into the table and constraint names, so an ID of 5
            // yields tables ST_TK_5 and ST_CZT_5.
            string QuestionGroupID = qg.questionGroupID.ToString().Trim();
            string QuestionGroupName = qg.questionGroupName.Trim();
            string sqlCreatTest =
                "CREATE TABLE [ST_TK_" + QuestionGroupID + "] (" +
                "[TH] [int] IDENTITY (1, 1) NOT NULL," +
                "[TMMS] [text] COLLATE Chinese_PRC_CI_AS NULL ," +
                "[XX1] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[XX2] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[XX3] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[XX4] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[TX] [char] (1) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[ZSD] [char] (2) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[NYD] [char] (1) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[TP] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[DA] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "CONSTRAINT [PK_ST_TK_" + QuestionGroupID + "] PRIMARY KEY  CLUSTERED " +
                "([TH])  ON [PRIMARY] " +
                ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
            // The foreign key on TH cascades, so deleting or renumbering a row in ST_TK_<id> also
            // deletes or updates its ST_CZT_<id> rows. ST_TK_<id> must already exist when this
            // runs.
            string sqlCreatRT =
                "CREATE TABLE [ST_CZT_" + QuestionGroupID + "] (" +
                "[ID] [int] IDENTITY (1, 1) NOT NULL PRIMARY KEY," +
                "[TH] [int] NULL ," +
                "[MS] [varchar] (400) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CZM] [int] NULL ," +
                "[CS1] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS2] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS3] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS4] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS5] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS6] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS7] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[CS8] [varchar] (200) COLLATE Chinese_PRC_CI_AS NULL ," +
                "[SFJF] [int]," +
                "CONSTRAINT [FK_ST_CZT_" + QuestionGroupID + "_ST_TK_"
                + QuestionGroupID + "] FOREIGN KEY " +
                "([TH]) REFERENCES [ST_TK_" + QuestionGroupID + "] ([TH]) ON DELETE CASCADE  ON UPDATE CASCADE " +
                ")  ON [PRIMARY]";
            // The registry row is parameterized. Table names cannot be passed as T-SQL parameters,
            // which is why the CREATE statements use concatenation.
            string sqlInsert = "insert into ST_TKXX(DM,MC) values(@QuestionGroupID,@QuestionGroupName)";

            SqlParameter p1 = new SqlParameter("@QuestionGroupID", qg.questionGroupID.ToString().Trim());
            SqlParameter p2 = new SqlParameter("@QuestionGroupName", qg.questionGroupName.Trim());

            int n1 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlInsert, p1, p2);
            // The CREATE statements run in this order because ST_CZT references ST_TK. Nothing
            // here catches exceptions, so a failing call propagates to the caller and leaves
            // earlier steps in place.
            int n2 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlCreatTest);
            int n3 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlCreatRT);

            // A zero count from any of the three calls makes the result false.
            if (n1 == 0 || n2 == 0 || n3 == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 删除题库
        /// </summary>
        /// <param name="ID">题库ID</param>
        /// <returns>是否删除成功</returns>
        public bool QuestionGroupDelete(int ID)
        {
            // ID is an int, so the concatenated text can contain only digits and an optional minus
            // sign.
            string sqlDelete = "delete ST_TKXX where DM='" + ID.ToString().Trim() + "'";
            string sqlDeleteTest = "drop table [ST_TK_" + ID.ToString().Trim() + "]";
            string sqlDeleteRT = "drop table [ST_CZT_" + ID.ToString().Trim() + "]";
            try
            {
                int n1 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlDelete.Trim());
                // ST_CZT is dropped first because SQL Server refuses to drop ST_TK while ST_CZT's
                // foreign key still references it.
                int n3 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlDeleteRT.Trim());
                int n2 = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlDeleteTest.Trim());

            }
            catch
            {
                // An exception from any of the three calls turns into false, but statements that
                // already ran are not undone.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新题库
        /// </summary>
        /// <param name="Name">题库名称</param>
        /// <param name="ID">题库ID</param>
        /// <returns>是否更新成功</returns>
        public bool QuestionGroupUpdate(string Name, string ID)
        {
            string sqlUpdate = "update ST_TKXX set MC=@Name where DM=@ID";
            SqlParameter p1 = new SqlParameter("@Name", Name.Trim());
            // A null ID becomes an empty string, which matches no DM value. A null Name still
            // throws at Trim.
            SqlParameter p2 = new SqlParameter("@ID", ID ?? "");
            int n = SqlServer.ExecNonQuery(sqlConnectionString.Trim(), sqlUpdate, p1, p2);
            // True only if at least one registry row matched the ID.
            return n > 0;
        }

        /// <summary>
        /// 并查询题库
        /// </summary>
        /// <param name="ID">题库ID</param>
        /// <returns>题库的题目和测试题数据集</returns>
        public DataSet QuestionGroupSelect(string ID)
        {
            string sID = "";
            // The IDs "1" and "2" are mapped to SYS and USER. Any other ID is trimmed and used as
            // given.
            if (ID.Trim() == "1")
                sID = "SYS";
            else if (ID.Trim() == "2")
                sID = "USER";
            else
                sID = ID.Trim();

            // Doubling "]" escapes it inside the bracketed name, so "a]b" becomes [ST_TK_a]]b].
            string sqlSelect = "select * from [ST_TK_" + sID.Replace("]", "]]") + "]";
            string sqlSelectT = "SELECT * from [ST_CZT_" + sID.Replace("]", "]]") + "]";

            DataSet ds1 = new DataSet();
            ds1 = SqlServer.ExecDataSet(sqlConnectionString.Trim(), sqlSelect);



            DataSet ds2 = new DataSet();
            ds2 = SqlServer.ExecDataSet(sqlConnectionString.Trim(), sqlSelectT);
            // Assumes each query returned at least one table. The renaming lets callers look the
            // tables up as "TK" and "CZT".
            ds1.Tables[0].TableName = "TK";
            ds2.Tables[0].TableName = "CZT";
            // Copy is required because a DataTable can belong to only one DataSet, and ds2 still
            // owns the original.
            ds1.Tables.Add(ds2.Tables[0].Copy());
            return ds1;
        }

        /// <summary>
        /// 查询有多少个题库
        /// </summary>
        /// <returns>题库数据集</returns>
        public DataSet QuestionGroupCheck()
        {
            // Returns the entire registry, one row per group.
            string text = "SELECT * from ST_TKXX";
            DataSet ds = new DataSet();
            ds = SqlServer.ExecDataSet(sqlConnectionString.Trim(), text);
            return ds;

        }

        /// <summary>
        /// 查询有多少个题库
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        /// <returns>题库数据集</returns>
        public static DataSet QuestionGroupCheck(string ConnectionString)
        {
            // This static overload takes the connection string directly and does not touch the
            // shared field, so it works before any instance is constructed.
            string text = "SELECT * from ST_TKXX";
            DataSet ds = new DataSet();
            ds = SqlServer.ExecDataSet(ConnectionString.Trim(), text);
            return ds;

        }

    }
}
