using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sun.WebExam;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Xunit;

namespace SunWebExam.Tests
{
    public class FmMainTests
    {
        /// <summary>
        /// SchoolID is static and outlives a form, so it is cleared first. This lets the failed
        /// login be checked against an empty value that no earlier test left behind.
        /// </summary>
        [Fact]
        public void LoginRefusesWrongPasswordAndLetsTheSiteAccountIn()
        {
            Ui.Arm();
            FmMain.SchoolID = "";
            FmMain main = new FmMain();
            main.txtSchoolID.Text = "0001";
            main.txtPassword.Text = "wrong";
            Ui.Click(main, "btnLogin_Click");
            // A wrong password yields exactly one message. It sets no school and builds no menu.
            Assert.Single(Ui.Messages);
            Assert.Equal("", FmMain.SchoolID);
            Assert.Null(main.Menu);

            // The password that equals the school ID is the one that is let in.
            main.txtPassword.Text = "0001";
            Ui.Click(main, "btnLogin_Click");
            Assert.Equal("0001", FmMain.SchoolID);
            Assert.NotNull(main.Menu);
            main.Dispose();
        }

        [Fact]
        public void DataInitializeAsksThenEmptiesTheSiteDataButKeepsTheAccountAndTheSystemBanks()
        {
            Ui.Arm();
            FmMain.SchoolID = "0001";
            FmMain main = new FmMain();
            LocalDb db = new LocalDb();
            QuestionGroupDataAccessAccess qg = new QuestionGroupDataAccessAccess(LocalDb.strConn);
            // The bank is deleted before it is inserted, so a leftover from an aborted run cannot
            // make the insert fail.
            qg.QuestionGroupDelete(9170);
            qg.QuestionGroupInsert(new QuestionGroupEntity { questionGroupID = 9170, questionGroupName = "T17题库" });
            string folder = Path.Combine(Application.StartupPath, "9170");
            Directory.CreateDirectory(folder);
            db.ExecCommand(new[] { "insert into xs_jbxx(xjh,xxdm,xm) values('T17J','0001','考生')", "insert into xs_ksxx(xjh,zkzh,ksh) values('T17J','T17Z','T17E')",
                "insert into KS_KSXX(KSH,KSMC) values('T17E','T17考试')", "insert into KS_SJMB(MBID,MBMC,TKH) values('T17M','T17模板','9170')",
                "insert into ks_paper(ExamneeID,ExamID) values('T17Z','T17E')" });
            string[] tables = { "xs_jbxx", "xs_ksxx", "KS_KSXX", "KS_SJMB", "ks_paper" };
            Func<string, int> count = sql => db.ExecScalar("select count(*) from " + sql);
            // This is the row total of the system and user banks before initializing. They must
            // come through unchanged.
            int system = count("[ST_TK_SYS]") + count("[ST_TK_USER]");

            // Answering No leaves every table filled. ST_TK_9170 still exists, since counting it
            // returns 0 rather than throwing.
            Ui.Reply = DialogResult.No;
            Ui.Click(main, "menuDataInitialize_Click");
            Assert.All(tables, t => Assert.NotEqual(0, count(t)));
            Assert.Equal(0, count("[ST_TK_9170]"));
            Assert.Equal("0001", FmMain.SchoolID);

            Ui.Reply = DialogResult.Yes;
            Ui.Click(main, "menuDataInitialize_Click");
            Assert.All(tables, t => Assert.Equal(0, count(t)));
            // Answering Yes drops the site bank's table, so any query on it throws.
            Assert.ThrowsAny<Exception>(() => count("[ST_TK_9170]"));
            Assert.False(Directory.Exists(folder));
            Assert.Equal(2, count("ST_TKXX where DM in ('1','2')"));
            Assert.Equal(system, count("[ST_TK_SYS]") + count("[ST_TK_USER]"));
            // The school is logged out, yet the same account logs in again afterwards.
            Assert.Equal("", FmMain.SchoolID);
            main.txtSchoolID.Text = "0001";
            main.txtPassword.Text = "0001";
            Ui.Click(main, "btnLogin_Click");
            Assert.Equal("0001", FmMain.SchoolID);
            main.Dispose();
        }
    }
}
