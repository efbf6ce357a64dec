using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Sun.WebExam;
using Sun.WebExam.BusinessEntity.ExamPageEntity;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;
using Sun.WebExam.Classes;
using Sun.WebExam.DataAccess;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Xunit;
using Db = Sun.WebExam.LocalDb;

namespace SunWebExam.Tests
{
    /// <summary>The Jet SQL the data classes send, run on the shipped SysaLio.mdb (stubs/OleDb).</summary>
    public class JetDialectTests
    {
        /// <summary>
        /// Each statement goes through its own Db instance.
        /// </summary>
        private static void Run(params string[] sql)
        {
            foreach (string s in sql)
                new Db().ExecCommand(s);
        }

        private static DataTable Query(string sql)
        {
            DataSet ds;
            new Db().Exec4DS(sql, "t", out ds);
            return ds.Tables["t"];
        }

        /// <summary>
        /// The bank is deleted first so a leftover from an aborted run does not fail the insert,
        /// which is asserted.
        /// </summary>
        private static QuestionGroupDataAccessAccess NewBank(int id)
        {
            QuestionGroupDataAccessAccess groups = new QuestionGroupDataAccessAccess(Access.strConnn);
            groups.QuestionGroupDelete(id);
            QuestionGroupEntity bank = new QuestionGroupEntity();
            bank.questionGroupID = id;
            bank.questionGroupName = "测试题库";
            Assert.True(groups.QuestionGroupInsert(bank));
            return groups;
        }

        /// <summary>
        /// Type "1" and grade "0" match the rule used by the random paper test, so only the ken
        /// decides which questions qualify.
        /// </summary>
        private static QuestionEntity Question(string text, string ken)
        {
            QuestionEntity q = new QuestionEntity();
            q.questionContent = text;
            q.questionType = "1";
            q.ken = ken;
            q.straitGrade = "0";
            return q;
        }

        [Fact]
        public void BankTablesNumberQuestionsAndDeleteTheirStepsWithThem()
        {
            QuestionGroupDataAccessAccess groups = NewBank(97);
            string[] ids = new string[2];
            for (int i = 0; i < 2; i++)
            {
                QuestionEntity q = Question("操作" + i, "2");
                ManipulationEntity step = new ManipulationEntity("", "21", "步骤" + i, "", "", "", "", "", "", "", "");
                step.NotTally = "0";
                q.Mec.Add(step);
                ids[i] = ManipulationDataAccessAccess.ManipulationQuestionAdd(q, "97");
            }
            // Numbering in a fresh bank starts at 1.
            Assert.Equal(new[] { "1", "2" }, ids);

            // Deleting question 1 also deletes its step, so only the step of question 2 remains.
            Access.DeleteArrayID(Access.strConnn, "ST_TK_97", new[] { "1" });
            DataTable steps = ManipulationDataAccessAccess.ManipulationQuestionSelect(Access.strConnn, "97");
            Assert.Equal(new[] { 2 }, steps.Rows.Cast<DataRow>().Select(r => (int)r["TH"]).ToArray());

            Assert.True(groups.QuestionGroupDelete(97));
            Assert.Empty(QuestionGroupDataAccessAccess.QuestionGroupCheck(Access.strConnn).Tables[0].Select("DM='97'"));
        }

        [Fact]
        public void RandomPaperTakesTheRuleCountOfDistinctQuestionsOfItsTopic()
        {
            QuestionGroupDataAccessAccess groups = NewBank(98);
            QuestionDataAccessAccess questions = new QuestionDataAccessAccess("98");
            // Five questions have ken "2" and two have ken "3". The "Word" rule draws only from
            // the five, so 3 distinct picks out of 5.
            for (int i = 0; i < 7; i++)
                questions.QuestionInsert(Question("题" + i, i < 5 ? "2" : "3"));
            ExamPageModeEntity mode = new ExamPageModeEntity();
            mode.ModeID = "1";
            mode.QuestionGroupID = "98";
            mode.PageMark = "9";
            ExamPageModeParamEntity rule = new ExamPageModeParamEntity();
            rule.QuestionType = "1";
            rule.StraitGrade = "0";
            rule.Ken = "Word";
            rule.QuestionMark = "9";
            rule.QuestionCount = "3";
            mode.PageParams.Add(rule);

            ExamPageFountainEntity paper = new ConstitutesExamPageAccessLogic(Access.strConnn).GetExamPage(mode);
            // The bank is removed before asserting, so a failing assert does not leave it behind.
            groups.QuestionGroupDelete(98);

            Assert.Equal(3, paper.Questions.Count);
            string[] picked = Enumerable.Range(0, 3).Select(i => paper.Questions[i].GroupQuestionID).ToArray();
            Assert.Equal(3, picked.Distinct().Count());
            Assert.All(Enumerable.Range(0, 3), i => Assert.Equal("2", paper.Questions[i].QuestionKen));
        }

        [Fact]
        public void SittingTimesWrittenAsTextCompareAsDates()
        {
            Run("delete from ks_kcsj where kch=9");
            ExamTimeClass times = new ExamTimeClass();
            DateTime now = DateTime.Now;
            // Times are written as DateTime.ToString text. Sitting 91 ended 300 days ago, and
            // sitting 92 spans now.
            times.GenNewExamTime("T3", "9", 91, now.AddDays(-301).ToString(), now.AddDays(-300).ToString());
            times.GenNewExamTime("T3", "9", 92, now.AddDays(-40).ToString(), now.AddDays(40).ToString());

            Assert.Equal(new object[] { "92" }, new SceneClass().GetCurrentExamTime(9).ToArray());
            // Two sittings were stored under 9.
            Assert.Equal(2, times.GetMaxExamNumb("9"));
            // Only 91, whose end is past, is removed.
            times.ClearExpired();
            DataTable left = Query("select kc, kssj from ks_kcsj where kch=9");
            Assert.Equal(92, (int)left.Rows.Cast<DataRow>().Single()["kc"]);
            // ToString drops sub-second precision, so the stored date equals the text that was
            // written.
            Assert.Equal(now.AddDays(-40).ToString(), ((DateTime)left.Rows[0]["kssj"]).ToString());
            Run("delete from ks_kcsj where kch=9");
        }

        [Fact]
        public void CandidateStatesAreSpelledOutByNestedIif()
        {
            // The codes kszt '1', zxzt '9' and sfpf '1' must come back as the words asserted
            // below.
            Run("delete from xs_jbxx where xjh='T3'", "delete from xs_ksxx where xjh='T3'",
                "insert into xs_jbxx(xjh,xxdm,xm,xb) values('T3','T3','张三','男')",
                "insert into xs_ksxx(xjh,zkzh,kszt,zxzt,sfpf) values('T3','T3Z','1','9','1')");

            DataRow row = new ExamClass().ReadExamTimeInfo().Tables["KCI"].Select("xjh='T3'").Single();
            Assert.Equal(new object[] { "续考", "已交卷", "已评分" }, new[] { row["kszt"], row["zxzt"], row["sfpf"] });
            Run("delete from xs_jbxx where xjh='T3'", "delete from xs_ksxx where xjh='T3'");
        }

        [Fact]
        public void RegradingUpdatesTheScoreRowThroughReorderedParameters()
        {
            Run("delete from CJ_CJQD where ZKZH='T3Z'");
            GradeClass grade = new GradeClass();
            XmlDocument answers = new XmlDocument();
            answers.LoadXml("<p><q TX='1' DF='2'/><q TX='5' DF='3'/></p>");
            // The second call with the same ZKZH must update the row, not add one, since Single
            // fails on two rows. Type 1 scores 4 and type 5 scores 5. That gives ZF 9, and 9 of 10
            // is PercentScore 90.
            grade.StatAchievement(answers, "T3Z", "T3", "10");
            answers.LoadXml("<p><q TX='1' DF='4'/><q TX='5' DF='5'/></p>");
            grade.StatAchievement(answers, "T3Z", "T3", "10");

            DataRow score = Query("select * from CJ_CJQD where ZKZH='T3Z'").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "T3", 4.0, 5.0, 9.0, 90.0 }, new[] { score["KSH"], score["XZT1"], score["CZT"], score["ZF"], score["PercentScore"] });
            Run("delete from CJ_CJQD where ZKZH='T3Z'");
        }

        [Fact]
        public void StudentsExportedToExcelAreImportedBack()
        {
            Ui.Arm();
            FmMain.TheMain = new Form();
            Run("delete from xs_jbxx where xxdm='T3'");
            string file = Path.Combine(Path.GetTempPath(), "T3考生.xls");
            FmStudentInfor form = new FmStudentInfor();
            Ui.Get<SaveFileDialog>(form, "ofdOutput").FileName = file;
            DataTable students = Ui.Get<DataSet>(form, "ds").Tables.Add("XS_KSXX");
            foreach (string column in new[] { "xjh", "xxdm", "xm", "xb", "bh" })
                students.Columns.Add(column);
            students.Rows.Add("T3A", "T3", "李四", "1", "01");
            // An empty bh must come back as an empty string, hence the trailing space in the
            // expected text.
            students.Rows.Add("T3B", "T3", "王五", "2", "");
            Ui.Call(form, "ExportToExcel");
            form.Dispose();
            FmMain.TheMain.Dispose();
            Assert.Empty(Ui.Messages);

            // strXXDM is static. Imported rows take school T3, which the query and cleanup select
            // on.
            ImportClass.strXXDM = "T3";
            Func<bool, CheckBox> box = on => new CheckBox { Checked = on };
            Func<string, TextBox> text = name => new TextBox { Text = name };
            // Only the first four columns are mapped, by their headings. Sex codes "1" and "2"
            // come back as 男 and 女.
            new ImportClass().ImportFromExcel(file, box(true), box(true), box(true), box(true), box(false),
                text("学籍号"), text("姓名"), text("性别"), text("类别号"), text(""));

            DataTable read = Query("select xjh,xm,xb,bh from xs_jbxx where xxdm='T3' order by xjh");
            Assert.Equal(new[] { "T3A 李四 男 01", "T3B 王五 女 " },
                read.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            Run("delete from xs_jbxx where xxdm='T3'");
        }
    }
}
