using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Sun.WebExam;
using Sun.WebExam.Classes;
using Sun.WebExam.Forms;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>阅卷评分 (FmTestGrade): exam T9 with its own banks, papers and candidate folders.</summary>
    public class TestGradeTests
    {
        static readonly string Root = Application.StartupPath;
        readonly Sun.WebExam.Classes.LocalDb db = new Sun.WebExam.Classes.LocalDb();

        // Single right (2) and wrong (0), multiple "AB" of "ABD" (2.67), true/false right (2), fill-in exact
        // "beijing|广州" (1 of 2 → 2) and fuzzy "绿|绿" (one accepted answer counts once → 2), Windows: folder
        // made, file not deleted (5 of 10), Access: file, table, field, but not the row (6 of 8), Word (0).
        const string Paper = "<CJ_CJXQ ZKZH='{0}' KSH='T9'>" +
            "<TM TH='T9S1' TX='1' FS='2'><TMMS/><XXS><XX KSDA='B'/></XXS></TM>" +
            "<TM TH='T9S2' TX='1' FS='2'><TMMS/><XXS><XX KSDA='A'/></XXS></TM>" +
            "<TM TH='T9M1' TX='2' FS='4'><TMMS/><XXS><XX KSDA='A'/><XX KSDA='B'/><XX/></XXS></TM>" +
            "<TM TH='T9J1' TX='3' FS='2'><TMMS/><XXS><XX KSDA='1'/><XX/></XXS></TM>" +
            "<TM TH='T9F1' TX='4' FS='4'><TMMS/><XXS><XX KSDA='beijing'/><XX KSDA='广州'/></XXS></TM>" +
            "<TM TH='T9F2' TX='4' FS='4'><TMMS/><XXS><XX KSDA='绿'/><XX KSDA='绿'/></XXS></TM>" +
            "<TM WJ='3' TH='T9W1' TX='5' ZSD='1' FS='10'><TMMS/></TM>" +
            "<TM WJ='5' TH='T9A1' TX='5' ZSD='5' FS='8'><TMMS/></TM>" +
            "<TM WJ='6\\\\a.doc' TH='T9D1' TX='5' ZSD='2' FS='5'><TMMS/></TM></CJ_CJXQ>";

        void Exec(string sql, params object[] values)
        {
            OleDbParameter[] p = new OleDbParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
                p[i] = new OleDbParameter("@p" + i, values[i]);
            db.ExecCommand(sql, p);
        }

        void TryExec(string sql)
        {
            try { db.ExecCommand(sql); } catch { }
        }

        /// <summary>Exam T9 with its template, banks ST_TK_T9/ST_CZT_T9, and no candidates of its own yet.</summary>
        void MakeExam()
        {
            Directory.CreateDirectory(Path.Combine(Root, "UpLoad"));
            if (Directory.Exists(Path.Combine(Root, "ExamPage", "T9")))
                Directory.Delete(Path.Combine(Root, "ExamPage", "T9"), true);
            foreach (string t in new[] { "xs_ksxx", "ks_paper", "CJ_CJQD" })
                db.ExecCommand("delete from " + t + " where " + (t == "ks_paper" ? "ExamID" : "KSH") + "='T9'");
            TryExec("delete from ks_ksxx where ksh='T9'");
            TryExec("delete from ks_sjmb where mbid='T9'");
            Exec("insert into ks_ksxx (ksh,ksmc,mbid,tkh,zfs,qybz) values(@p0,@p1,@p2,@p3,@p4,@p5)", "T9", "评分测试", "T9", "T9", 100, "1");
            Exec("insert into ks_sjmb (mbid,mbmc,tkh,zfs) values(@p0,@p1,@p2,@p3)", "T9", "评分测试", "T9", 100);
            TryExec("drop table ST_TK_T9");
            TryExec("drop table ST_CZT_T9");
            db.ExecCommand("create table ST_TK_T9 (TH varchar(20),DA varchar(20),XX1 varchar(50),XX2 varchar(50),XX3 varchar(50),XX4 varchar(50))");
            db.ExecCommand("create table ST_CZT_T9 (TH varchar(20),MS varchar(255),CZM varchar(10),CS1 varchar(50),CS2 varchar(50),CS3 varchar(50),CS4 varchar(50),CS5 varchar(50),CS6 varchar(50),CS7 varchar(50),CS8 varchar(50),SFJF varchar(10))");
            foreach (string[] r in new[] { new[] { "T9S1", "B", "", "" }, new[] { "T9S2", "C", "", "" }, new[] { "T9M1", "ABD", "", "" },
                new[] { "T9J1", "1", "", "" }, new[] { "T9F1", "1", "北京,Beijing", "上海" }, new[] { "T9F2", "0", "红", "绿" } })
                Exec("insert into ST_TK_T9 (TH,DA,XX1,XX2,XX3,XX4) values(@p0,@p1,@p2,@p3,'','')", r[0], r[1], r[2], r[3]);
            foreach (string[] r in new[] { new[] { "T9W1", "11", "", "新建", "" }, new[] { "T9W1", "19", "a.txt", "", "" },
                new[] { "T9A1", "40", "xs.mdb", "", "" }, new[] { "T9A1", "41", "student", "", "" }, new[] { "T9A1", "42", "name", "文本", "10" },
                new[] { "T9A1", "43", "name=李四,", "", "" }, new[] { "T9D1", "20", "a.doc", "", "" }, new[] { "T9D1", "21", "标题", "黑体", "" } })
                Exec("insert into ST_CZT_T9 (TH,CZM,CS1,CS2,CS3) values(@p0,@p1,@p2,@p3,@p4)", r[0], r[1], r[2], r[3], r[4]);
        }

        /// <summary>A candidate who has handed in, with the folders of the operation questions.</summary>
        void MakeCandidate(string zkzh)
        {
            Exec("insert into xs_ksxx (xjh,zkzh,xxdm,ksh,sfpf,zxzt) values(@p0,@p1,@p2,@p3,'0','9')", zkzh, zkzh, "0001", "T9");
            string dir = Path.Combine(Root, "ExamPage", "T9", zkzh);
            Directory.CreateDirectory(Path.Combine(dir, "3", "新建"));
            File.WriteAllText(Path.Combine(dir, "3", "a.txt"), "x");
            Directory.CreateDirectory(Path.Combine(dir, "6"));
            File.WriteAllText(Path.Combine(dir, "6", "a.doc"), "x");
            Directory.CreateDirectory(Path.Combine(dir, "5"));
            using (OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "5", "xs.mdb")))
            {
                con.Open();
                new OleDbCommand("create table student (name varchar(10))", con).ExecuteNonQuery();
                new OleDbCommand("insert into student (name) values('张三')", con).ExecuteNonQuery();
            }
        }

        DataRow Score(string zkzh)
        {
            DataSet ds;
            db.ExecDS("select * from CJ_CJQD where ZKZH='" + zkzh + "' and KSH='T9'", out ds, "c");
            return ds.Tables[0].Rows.Count == 1 ? ds.Tables[0].Rows[0] : null;
        }

        static FmTestGrade Open()
        {
            FmMain.SchoolID = "0001";
            FmTestGrade fm = new FmTestGrade();
            Ui.Call(fm, "FmTestGrade_Load", null, EventArgs.Empty);
            return fm;
        }

        [Fact]
        public void GradeScoresObjectiveAndOperationQuestionsIntoCJ_CJQD()
        {
            Ui.Arm();
            MakeExam();
            MakeCandidate("T9000001");
            Exec("insert into ks_paper (ExamneeID,ExamID,paper,updatetime) values(@p0,@p1,@p2,@p3)",
                "T9000001", "T9", SecurityNs.Security.Encode(string.Format(Paper, "T9000001")), DateTime.Now);
            using (FmTestGrade fm = Open())
                Ui.Click(fm, "btnGrade_Click");

            DataRow r = Score("T9000001");
            Assert.NotNull(r);
            Assert.Equal(new[] { 2, 2.67, 4, 2, 11, 21.67, 21.67 },
                new[] { "XZT1", "XZT2", "TKT", "PDT", "CZT", "ZF", "PercentScore" }.Select(c => Convert.ToDouble(r[c])).ToArray());
            Assert.Equal("1", db.ExecuteScalar("select sfpf from xs_ksxx where zkzh='T9000001'").ToString());
            XmlDocument doc = new CryptoFile().Read(Path.Combine(Root, "ExamPage", "T9", "T9000001", "Paper_T9000001.epp"));
            Assert.Equal("0.00", doc.SelectSingleNode("/CJ_CJXQ/TM[@TH='T9D1']/@DF").Value);
            Assert.Equal("6.00", doc.SelectSingleNode("/CJ_CJXQ/TM[@TH='T9A1']/@DF").Value);
            Assert.True(File.Exists(Path.Combine(Root, "UpLoad", (db.ExecuteScalar("select xxdm from xx_kdxx") ?? "-1") + "temp.xml")));
        }

        [Fact]
        public void GradeTempAfterGradeInTheSameWindowGradesTempPapersAndLogsBrokenOnes()
        {
            Ui.Arm();
            MakeExam();
            foreach (string z in new[] { "T9000002", "T9000003", "T9000004" })
                MakeCandidate(z);
            Exec("insert into ks_paper (ExamneeID,ExamID,paper,updatetime) values(@p0,@p1,@p2,@p3)",
                "T9000004", "T9", SecurityNs.Security.Encode(string.Format(Paper, "T9000004")), DateTime.Now);
            LocalDb2 temp = new LocalDb2();
            temp.ExecCommand("delete from ks_paper where ExamID='T9'");
            foreach (string[] p in new[] { new[] { "T9000002", string.Format(Paper, "T9000002") }, new[] { "T9000003", "损坏" } })
                temp.ExecCommand("insert into ks_paper (ExamneeID,ExamID,paper,updatetime) values(@p0,'T9',@p1,@p2)", new[] {
                    new OleDbParameter("@p0", p[0]), new OleDbParameter("@p1", p[1]), new OleDbParameter("@p2", DateTime.Now) });
            using (FmTestGrade fm = Open())
            {
                Ui.Click(fm, "btnGrade_Click");
                Assert.NotNull(Score("T9000004"));
                Assert.Null(Score("T9000002"));
                Ui.Click(fm, "btnGradeTemp_Click");

                Assert.DoesNotContain(Ui.Messages, m => m.StartsWith("评分意外终止"));
                Assert.Equal(21.67, Convert.ToDouble(Score("T9000002")["ZF"]));
                Assert.Null(Score("T9000003"));
                Assert.Contains("T9000003号考生: 答卷损坏！", Ui.Get<RichTextBox>(fm, "rchDetail").Text);
                Assert.True(Ui.Get<Button>(fm, "btnDetail").Visible);
                Ui.Click(fm, "btnDetail_Click");
                Ui.Click(fm, "btnDetail_Click");
                Assert.Equal(376, fm.Height);
            }
        }

        [Fact]
        public void LoadKeepsTheBanksOfEveryUnifiedExam()
        {
            Ui.Arm();
            string dir = Path.Combine(Root, "DownLoad", "UniExaminfo");
            Directory.CreateDirectory(dir);
            try
            {
                foreach (string n in new[] { "1", "2" })
                {
                    TryExec("delete from ks_ksxx where ksh='U9" + n + "'");
                    db.ExecCommand("delete from xs_ksxx where ksh='U9" + n + "'");
                    Exec("insert into ks_ksxx (ksh,ksmc,tkh,zfs) values(@p0,@p1,@p2,@p3)", "U9" + n, "联考", "9" + n, 100);
                    Exec("insert into xs_ksxx (xjh,zkzh,xxdm,ksh,sfpf,zxzt) values(@p0,@p0,'0001',@p1,'0','1')", "U9" + n + "01", "U9" + n);
                    foreach (string t in new[] { "st_tk_9", "st_czt_9" })
                    {
                        DataSet ds = new DataSet();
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
                        Assert.Equal("U91Q", ds.Tables["U91"].Rows[0]["TH"]);
                        Assert.Equal("U92Q", ds.Tables["U92"].Rows[0]["TH"]);
                    }
                }
            }
            finally
            {
                db.ExecCommand("delete from xs_ksxx where ksh like 'U9_'");
                TryExec("delete from ks_ksxx where ksh like 'U9_'");
                foreach (string f in Directory.GetFiles(dir, "*_9?.xml"))
                    File.Delete(f);
            }
        }
    }
}
