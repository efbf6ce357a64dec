/*
 * Tests the grading window FmTestGrade against a throwaway exam T9. MakeExam resets T9's rows and
 * folders, creates exam and template 9909, and rebuilds the bank tables ST_TK_T9 and ST_CZT_T9
 * with answers and operation steps. MakeCandidate adds a handed-in candidate together with answer
 * folders matching the WJ attributes of the Paper XML. Each test stores that paper in ks_paper,
 * clicks the grade buttons and reads the result from CJ_CJQD through Score. DropExam runs in
 * finally, so the exam's template, exam and candidates are removed even when an assertion fails.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Sun.WebExam;
using Sun.WebExam.Classes;
using Sun.WebExam.DataAccess;
using Sun.WebExam.Forms;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>阅卷评分 (FmTestGrade): exam T9 with its own banks, papers and candidate folders.</summary>
    public class TestGradeTests
    {
        static readonly string Root = Application.StartupPath;
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own LocalDb.
        /// </summary>
        readonly Sun.WebExam.Classes.LocalDb db = new Sun.WebExam.Classes.LocalDb();

        // Single right (2) and wrong (0), multiple "AB" of "ABD" on 4.5 (3), true/false right (2), fill-in exact
        // "beijing|广州" on 4.5 (1 of 2 → 2.25) and fuzzy "绿|绿" (one accepted answer counts once → 2), Windows: folder
        // made, file not deleted (5 of 10), Access: file, table, field, but not the row (6 of 8), Word (0).
        const string Paper = "<CJ_CJXQ ZKZH='{0}' KSH='T9'>" +
            "<TM TH='9901' TX='1' FS='2'><TMMS/><XXS><XX KSDA='B'/></XXS></TM>" +
            "<TM TH='9902' TX='1' FS='2'><TMMS/><XXS><XX KSDA='A'/></XXS></TM>" +
            "<TM TH='9903' TX='2' FS='4.5'><TMMS/><XXS><XX KSDA='A'/><XX KSDA='B'/><XX/></XXS></TM>" +
            "<TM TH='9904' TX='3' FS='2'><TMMS/><XXS><XX KSDA='1'/><XX/></XXS></TM>" +
            "<TM TH='9905' TX='4' FS='4.5'><TMMS/><XXS><XX KSDA='beijing'/><XX KSDA='广州'/></XXS></TM>" +
            "<TM TH='9906' TX='4' FS='4'><TMMS/><XXS><XX KSDA='绿'/><XX KSDA='绿'/></XXS></TM>" +
            "<TM WJ='3' TH='9907' TX='5' ZSD='1' FS='10'><TMMS/></TM>" +
            "<TM WJ='5' TH='9908' TX='5' ZSD='5' FS='8'><TMMS/></TM>" +
            "<TM WJ='6\\\\a.doc' TH='9909' TX='5' ZSD='2' FS='5'><TMMS/></TM></CJ_CJXQ>";

        /// <summary>Runs sql with {0}, {1}... replaced by the values as quoted text.</summary>
        void Exec(string sql, params object[] values)
        {
            // Each value is turned into quoted text with single quotes doubled, so O'Neil becomes
            // 'O''Neil'. The SQL must therefore use bare placeholders such as {0}, and numeric
            // columns receive text such as '9901'.
            db.ExecCommand(string.Format(sql, values.Select(v => (object)("'" + v.ToString().Replace("'", "''") + "'")).ToArray()));
        }

        void TryExec(string sql)
        {
            // Errors are swallowed so that dropping a bank table that does not exist yet does not
            // stop setup.
            try { db.ExecCommand(sql); } catch { }
        }

        /// <summary>Exam T9 with its template, banks ST_TK_T9/ST_CZT_T9, and no candidates of its own yet.</summary>
        void MakeExam()
        {
            // Removes candidate folders and graded papers left by an earlier run.
            if (Directory.Exists(Path.Combine(Root, "ExamPage", "T9")))
                Directory.Delete(Path.Combine(Root, "ExamPage", "T9"), true);
            // Old T9 rows, including earlier scores in CJ_CJQD, are deleted before the exam and
            // template are inserted again, so a rerun starts from the same rows. The exam's tkh T9
            // matches the suffix of the bank tables created below.
            db.ExecCommand(new[] { "delete from xs_ksxx where ksh='T9'", "delete from ks_paper where ExamID='T9'", "delete from CJ_CJQD where KSH='T9'",
                "delete from ks_ksxx where ksh='T9'", "delete from ks_sjmb where mbid='9909'",
                "insert into ks_ksxx (ksh,ksmc,mbid,tkh,zfs,qybz) values('T9','评分测试','9909','T9',100,'1')",
                "insert into ks_sjmb (mbid,mbmc,tkh,zfs) values('9909','评分测试','T9',100)" });
            TryExec("drop table ST_TK_T9");
            TryExec("drop table ST_CZT_T9");
            db.ExecCommand("create table ST_TK_T9 (TH INTEGER,DA text(200),XX1 text(200),XX2 text(200),XX3 text(200),XX4 text(200))");
            db.ExecCommand("create table ST_CZT_T9 (TH INTEGER,MS Memo,CZM INTEGER,CS1 text(200),CS2 text(200),CS3 text(200),CS4 text(200),CS5 text(200),CS6 text(200),CS7 text(200),CS8 text(200),SFJF INTEGER)");
            // Each row gives TH, DA, XX1 and XX2 for one objective question of the paper.
            foreach (string[] r in new[] { new[] { "9901", "B", "", "" }, new[] { "9902", "C", "", "" }, new[] { "9903", "ABD", "", "" },
                new[] { "9904", "1", "", "" }, new[] { "9905", "1", "北京,Beijing", "上海" }, new[] { "9906", "0", "红", "绿" } })
                Exec("insert into ST_TK_T9 (TH,DA,XX1,XX2,XX3,XX4) values({0},{1},{2},{3},'','')", r);
            // 9907 has two Windows steps (11 and 19), 9908 has four Access steps (40 to 43), and
            // 9909 has two Word steps (20 and 21). These fit the paper comment's 5 of 10, 6 of 8
            // and 0.
            foreach (string[] r in new[] { new[] { "9907", "11", "", "新建", "" }, new[] { "9907", "19", "a.txt", "", "" },
                new[] { "9908", "40", "xs.mdb", "", "" }, new[] { "9908", "41", "student", "", "" }, new[] { "9908", "42", "name", "文本", "10" },
                new[] { "9908", "43", "name=李四,", "", "" }, new[] { "9909", "20", "a.doc", "", "" }, new[] { "9909", "21", "标题", "黑体", "" } })
                Exec("insert into ST_CZT_T9 (TH,CZM,CS1,CS2,CS3) values({0},{1},{2},{3},{4})", r);
        }

        /// <summary>Takes exam T9's template, exam and candidates away again, so that other windows' lists don't show them.</summary>
        void DropExam()
        {
            db.ExecCommand(new[] { "delete from ks_sjmb where mbid='9909'", "delete from ks_ksxx where ksh='T9'", "delete from xs_ksxx where ksh='T9'" });
        }

        /// <summary>A candidate who has handed in, with the folders of the operation questions.</summary>
        void MakeCandidate(string zkzh)
        {
            // sfpf starts at '0' and is later checked to become '1' once the candidate is graded.
            Exec("insert into xs_ksxx (xjh,zkzh,xxdm,ksh,sfpf,zxzt) values({0},{0},'0001','T9','0','9')", zkzh);
            string dir = Path.Combine(Root, "ExamPage", "T9", zkzh);
            // The folders 3, 6 and 5 match WJ on 9907, 9909 and 9908. 新建 is created, but a.txt is
            // also written, so 9907 scores only its folder step.
            Directory.CreateDirectory(Path.Combine(dir, "3", "新建"));
            File.WriteAllText(Path.Combine(dir, "3", "a.txt"), "x");
            Directory.CreateDirectory(Path.Combine(dir, "6"));
            File.WriteAllText(Path.Combine(dir, "6", "a.doc"), "x");
            Directory.CreateDirectory(Path.Combine(dir, "5"));
            // An empty file is an empty database of the Jet stand-in.
            File.WriteAllBytes(Path.Combine(dir, "5", "xs.mdb"), new byte[0]);
            string con = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "5", "xs.mdb");
            // The database has table student with field name and the row 张三, while the bank's row
            // step expects name=李四, so only that Access step fails.
            Access.ExecNonQuery(con, "create table student (name text(10))");
            Access.ExecNonQuery(con, "insert into student (name) values('张三')");
        }

        DataRow Score(string zkzh)
        {
            DataSet ds;
            db.ExecDS("select * from CJ_CJQD where ZKZH='" + zkzh + "' and KSH='T9'", out ds, "c");
            // Returns null when there is no score row, or more than one, for the candidate.
            return ds.Tables[0].Rows.Count == 1 ? ds.Tables[0].Rows[0] : null;
        }

        static FmTestGrade Open()
        {
            // Set to the xxdm given to candidates in MakeCandidate.
            FmMain.SchoolID = "0001";
            FmTestGrade fm = new FmTestGrade();
            // Show makes the form load before a test clicks its buttons.
            fm.Show();
            return fm;
        }

        [Fact]
        public void GradeScoresObjectiveAndOperationQuestionsIntoCJ_CJQD()
        {
            Ui.Arm();
            MakeExam();
            try
            {
                MakeCandidate("T9000001");
                Exec("insert into ks_paper (ExamneeID,ExamID,paper) values({0},'T9',{1})", "T9000001", SecurityNs.Security.Encode(string.Format(Paper, "T9000001")));
                FmMain.SchoolID = "0001";
                // The menu opens FmTestGrade modally, so grading is clicked from inside the modal
                // handler, and OK closes the window.
                Ui.OnModal = f =>
                {
                    Ui.Click(f, "btnGrade_Click");
                    f.DialogResult = DialogResult.OK;
                };
                using (FmMain main = new FmMain())
                    Ui.Click(main, "menuTestGrade_Click");

                DataRow r = Score("T9000001");
                Assert.NotNull(r);
                // Single choice 2+0=2, multiple choice 3, fill-in 2.25+2=4.25, true/false 2,
                // operation 5+6+0=11; these add to 22.25, which is also the percentage of the full
                // mark of 100.
                Assert.Equal(new[] { 2, 3, 4.25, 2, 11, 22.25, 22.25 },
                    new[] { "XZT1", "XZT2", "TKT", "PDT", "CZT", "ZF", "PercentScore" }.Select(c => Convert.ToDouble(r[c])).ToArray());
                Assert.Equal("1", db.ExecuteScalar("select sfpf from xs_ksxx where zkzh='T9000001'").ToString());
                // The graded paper file records each question's score in its DF attribute,
                // formatted with two decimals.
                XmlDocument doc = new CryptoFile().Read(Path.Combine(Root, "ExamPage", "T9", "T9000001", "Paper_T9000001.epp"));
                Assert.Equal(new[] { "2.25", "2.00", "5.00", "6.00", "0.00" },
                    new[] { "9905", "9906", "9907", "9908", "9909" }.Select(th => doc.SelectSingleNode("/CJ_CJXQ/TM[@TH='" + th + "']/@DF").Value).ToArray());
                // The upload file is named after the xx_kdxx school code, or "-1" when that query
                // returns null.
                Assert.True(File.Exists(Path.Combine(Root, "UpLoad", (db.ExecuteScalar("select xxdm from xx_kdxx") ?? "-1") + "temp.xml")));
            }
            finally
            {
                DropExam();
            }
        }

        [Fact]
        public void GradeTempAfterGradeInTheSameWindowGradesTempPapersAndLogsBrokenOnes()
        {
            Ui.Arm();
            MakeExam();
            try
            {
                foreach (string z in new[] { "T9000002", "T9000003", "T9000004" })
                    MakeCandidate(z);
                // Only T9000004's paper is in the main database, encoded. T9000002's paper is
                // plain XML in LocalDb2, and T9000003 has a paper there that cannot be parsed.
                Exec("insert into ks_paper (ExamneeID,ExamID,paper) values({0},'T9',{1})", "T9000004", SecurityNs.Security.Encode(string.Format(Paper, "T9000004")));
                LocalDb2 temp = new LocalDb2();
                // Clears T9 papers left in LocalDb2 by earlier runs.
                temp.ExecCommand("delete from ks_paper where ExamID='T9'");
                temp.ExecCommand("insert into ks_paper (ExamneeID,ExamID,paper) values('T9000002','T9','" + string.Format(Paper, "T9000002").Replace("'", "''") + "')");
                temp.ExecCommand("insert into ks_paper (ExamneeID,ExamID,paper) values('T9000003','T9','损坏')");
                using (FmTestGrade fm = Open())
                {
                    // The normal grade reads only the main database, so T9000002 has no score yet.
                    Ui.Click(fm, "btnGrade_Click");
                    Assert.NotNull(Score("T9000004"));
                    Assert.Null(Score("T9000002"));
                    // Temp grading in the same window scores T9000002. The broken paper gets no
                    // score and only a line in the details box, and grading is not reported as
                    // stopped.
                    Ui.Click(fm, "btnGradeTemp_Click");

                    Assert.DoesNotContain(Ui.Messages, m => m.StartsWith("评分意外终止"));
                    Assert.Equal(22.25, Convert.ToDouble(Score("T9000002")["ZF"]));
                    Assert.Null(Score("T9000003"));
                    Assert.Contains("T9000003号考生: 答卷损坏！", Ui.Get<RichTextBox>(fm, "rchDetail").Text);
                    Assert.True(Ui.Get<Button>(fm, "btnDetail").Visible);
                    Ui.Click(fm, "btnDetail_Click");
                    Ui.Click(fm, "btnDetail_Click");
                    // After two clicks of the details button, the window's height is 376.
                    Assert.Equal(376, fm.Height);
                }
            }
            finally
            {
                DropExam();
            }
        }

        [Fact]
        public void ACandidateWhoseScoreCannotBeSavedIsCountedAsAnError()
        {
            Ui.Arm();
            MakeExam();
            try
            {
                db.ExecCommand("update ks_ksxx set zfs=null where ksh='T9'"); // no full mark to work out the percentage
                MakeCandidate("T9000005");
                Exec("insert into ks_paper (ExamneeID,ExamID,paper) values({0},'T9',{1})", "T9000005", SecurityNs.Security.Encode(string.Format(Paper, "T9000005")));
                using (FmTestGrade fm = Open())
                {
                    Ui.Click(fm, "btnGrade_Click");
                    // With no full mark, saving fails: no score row is written, sfpf stays 0, the
                    // candidate is logged in the details box and the final message reports the
                    // errors.
                    Assert.Null(Score("T9000005"));
                    Assert.Equal("0", db.ExecuteScalar("select sfpf from xs_ksxx where zkzh='T9000005'").ToString());
                    Assert.Contains("T9000005号考生: ", Ui.Get<RichTextBox>(fm, "rchDetail").Text);
                    Assert.Contains(Ui.Messages, m => m.StartsWith("评分完毕,共发生"));
                }
            }
            finally
            {
                DropExam();
            }
        }

        [Fact]
        public void LoadKeepsTheBanksOfEveryUnifiedExam()
        {
            Ui.Arm();
            // Unified exams' banks are read from encrypted XML files in DownLoad\UniExaminfo,
            // named after the table and the bank number, such as st_tk_91.xml.
            string dir = Path.Combine(Root, "DownLoad", "UniExaminfo");
            Directory.CreateDirectory(dir);
            try
            {
                foreach (string n in new[] { "1", "2" })
                {
                    Exec("delete from ks_ksxx where ksh={0}", "U9" + n);
                    Exec("delete from xs_ksxx where ksh={0}", "U9" + n);
                    // Exams U91 and U92 use banks 91 and 92, and each has one candidate whose xxdm
                    // matches the SchoolID set in Open.
                    Exec("insert into ks_ksxx (ksh,ksmc,tkh,zfs) values({0},'联考',{1},100)", "U9" + n, "9" + n);
                    Exec("insert into xs_ksxx (xjh,zkzh,xxdm,ksh,sfpf,zxzt) values({0},{0},'0001',{1},'0','1')", "U9" + n + "01", "U9" + n);
                    foreach (string t in new[] { "st_tk_9", "st_czt_9" })
                    {
                        DataSet ds = new DataSet();
                        // Each file holds one table with a single TH value, U91Q or U92Q, so it
                        // shows which exam's bank was loaded.
                        ds.Tables.Add(t + n).Columns.Add("TH");
                        ds.Tables[0].Rows.Add("U9" + n + "Q");
                        new CryptoFile().WriteXml(ds, Path.Combine(dir, t + n + ".xml"));
                    }
                }
                using (FmTestGrade fm = Open())
                {
                    foreach (string f in new[] { "dsExamTK", "dsAllOperTK" })
                    {
                        DataSet ds = Ui.Get<DataSet>(fm, f);
                        // Both DataSets hold a table for each exam, keyed U91 and U92, so loading
                        // the second exam's bank keeps the first.
                        Assert.Equal("U91Q", ds.Tables["U91"].Rows[0]["TH"]);
                        Assert.Equal("U92Q", ds.Tables["U92"].Rows[0]["TH"]);
                    }
                }
            }
            finally
            {
                db.ExecCommand("delete from xs_ksxx where ksh like 'U9_'");
                db.ExecCommand("delete from ks_ksxx where ksh like 'U9_'");
                // The pattern matches the st_tk_9n and st_czt_9n files written above.
                foreach (string f in Directory.GetFiles(dir, "*_9?.xml"))
                    File.Delete(f);
            }
        }
    }
}
