/*
 * Runs the exam-arrangement windows (考次安排, sittings, seats, rooms and ticket printing) against a
 * local database, with a fresh class instance for each xUnit test. The constructor deletes every
 * row the tests touch and seeds exam T6K, class T6, room 661 and six candidates; Dispose closes
 * the forms afterwards. Seated adds two sittings and seats five of the candidates, Arrange opens
 * 考次安排 on that data, and Current makes a grid row current before a handler is invoked by name.
 * Rows and Field read the database back for the assertions.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Sun.WebExam;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>
    /// 考次安排 (FmArrangeExamTime) and the windows it opens, on exam T6K, class T6, room 661 (2x2 seats,
    /// 4 places) and six candidates T6001..T6006 (tickets T6Z001..), so one run makes two sittings.
    /// </summary>
    public class ArrangeExamTimeTests : IDisposable
    {
        static readonly DateTime Begin = DateTime.Today.AddDays(1).AddHours(8); // not today: sittings keep their own date
        /// <summary>
        /// One connection per test instance; Exec, Rows and Field all go through it.
        /// </summary>
        readonly LocalDb db = new LocalDb();
        /// <summary>
        /// The form a test shows, so that Dispose can dispose it even when an assertion fails
        /// midway.
        /// </summary>
        Form opened;

        /// <summary>
        /// Runs before each test: the deletes come first so that rows left by an earlier run (also
        /// with the T6 prefixes and rooms 661/662) do not collide with the inserts. The exam runs
        /// from Begin to Begin+10h with kssj 60, which is the one-hour length later sittings get.
        /// </summary>
        public ArrangeExamTimeTests()
        {
            Ui.Arm();
            FmMain.SchoolID = "0001";
            FmMain.TheMain = new Form();
            Exec("delete from xs_jbxx where xjh like 'T6%'", "delete from xs_ksxx where xjh like 'T6%'",
                "delete from ks_kcsj where ksh='T6K'", "delete from ks_kc where kch in (661,662)", "delete from ks_kcip where kch in (661,662)",
                "delete from xx_bj where bh='T6'", "delete from ks_ksxx where ksh='T6K'", "delete from cj_cjqd where zkzh like 'T6%'",
                "delete from ks_paper where ExamneeID like 'T6%'",
                "insert into xx_bj(bh,bjmc,xxdm) values('T6','T6班','0001')",
                "insert into ks_ksxx(ksh,ksmc,ksrq,jsrq,kssj,zfs,dlfs,qybz) values('T6K','T6考试','" + Text(Begin) + "','" + Text(Begin.AddHours(10)) + "',60,100,'0','1')",
                "insert into ks_kc(kch,kcmc,ps,ls,rs) values(661,'T6考场',2,2,4)");
            // Called with the room number and the two counts of the ks_kc row just inserted,
            // before any candidate is seated.
            new PlaceClass().GenPlaceSeat("661", "2", "2");
            // The ids are built as "T600"+i, so i must stay a single digit: i=3 gives T6003 and
            // ticket T6Z003.
            for (int i = 1; i <= 6; i++)
                Exec("insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values('T600" + i + "','0001','考生" + i + "','男','T6')",
                    "insert into xs_ksxx(xjh,zkzh,xxdm,ksh,sfpf,kszt,zxzt,yksj) values('T600" + i + "','T6Z00" + i + "','0001','T6K','0','0','0',0)");
        }

        public void Dispose()
        {
            // Copied with ToList first, since disposing a form takes it out of OpenForms while the
            // loop would still be walking it.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f is FmExamNoPrint) f.Dispose();
            if (opened != null) opened.Dispose();
            FmMain.TheMain.Dispose();
        }

        /// <summary>
        /// The text form used for every date literal in the SQL here.
        /// </summary>
        static string Text(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss"); }

        void Exec(params string[] sql) { foreach (string s in sql) db.ExecCommand(s); }

        DataTable Rows(string sql) { DataSet ds; db.Exec4DS(sql, "t", out ds); return ds.Tables["t"]; }

        /// <summary>Seats T6001..T6004 in sitting 6611 of room 661 and T6005 in sitting 6612.</summary>
        void Seated()
        {
            // Two back-to-back one-hour sittings: 6611 from Begin to Begin+1h, 6612 from Begin+1h
            // to Begin+2h.
            Exec("insert into ks_kcsj(ksh,kch,kc,kssj,jssj) values('T6K',661,6611,'" + Text(Begin) + "','" + Text(Begin.AddHours(1)) + "')",
                "insert into ks_kcsj(ksh,kch,kc,kssj,jssj) values('T6K',661,6612,'" + Text(Begin.AddHours(1)) + "','" + Text(Begin.AddHours(2)) + "')");
            // The first four fill all 2x2 places of sitting 6611; the fifth reuses 1,1 in sitting
            // 6612, and T6006 is left unseated.
            string[] seats = { "1,1", "1,2", "2,1", "2,2", "1,1" };
            for (int i = 1; i <= 5; i++)
                Exec("update xs_ksxx set kch=661,kcmc='T6考场',kc=" + (i < 5 ? 6611 : 6612) + ",zwh='" + seats[i - 1] + "' where xjh='T600" + i + "'");
        }

        /// <summary>
        /// No break, so when several items match the last one is selected; when none match, the
        /// selection is left unchanged.
        /// </summary>
        static void Pick(ComboBox cb, string column, string value)
        {
            for (int i = 0; i < cb.Items.Count; i++)
                if (((DataRowView)cb.Items[i])[column].ToString().Trim() == value) cb.SelectedIndex = i;
        }

        /// <summary>Opens 考次安排 for exam T6K, room 661 and class T6.</summary>
        FmArrangeExamTime Arrange()
        {
            FmArrangeExamTime fm = new FmArrangeExamTime();
            opened = fm;
            fm.Show();
            Pick(Ui.Get<ComboBox>(fm, "cbbKSMC"), "ksh", "T6K");
            Pick(Ui.Get<ComboBox>(fm, "cbbKCMC"), "kch", "661");
            // The class entry is chosen by its text, bh and bjmc joined by '-'.
            Ui.Get<ComboBox>(fm, "cbbKSFW").SelectedItem = "T6-T6班";
            return fm;
        }

        /// <summary>Makes the row of the grid current (and selected) and returns it.</summary>
        static DataRow Current(Form fm, string view, string grid, string column, string value, bool select = true)
        {
            DataView dv = Ui.Get<DataView>(fm, view);
            for (int i = 0; i < dv.Count; i++)
                if (dv[i][column].ToString().Trim() == value)
                {
                    // Moving the binding position makes the row current for handlers that read the
                    // current row; with select=false the grid's selection is left alone.
                    fm.BindingContext[dv].Position = i;
                    if (select) Ui.Get<DataGrid>(fm, grid).Select(i);
                    return dv[i].Row;
                }
            // Reached only when no row of the view has that value in the column.
            throw new ArgumentException(value);
        }

        /// <summary>The first row's values, joined by spaces.</summary>
        string Field(string sql) { return string.Join(" ", Rows(sql).Rows[0].ItemArray.Select(v => v.ToString().Trim())); }

        [Fact]
        public void RoomIsAddedWithItsSeatsWhichGetComputerAddresses()
        {
            FmAddKC fm = new FmAddKC();
            opened = fm;
            fm.Show();
            Ui.Get<TextBox>(fm, "txtKCH").Text = "662";
            Ui.Get<TextBox>(fm, "txtKCMC").Text = "T6机房";
            Ui.Get<TextBox>(fm, "txtPS").Text = "2";
            Ui.Get<TextBox>(fm, "txtLS").Text = "3";
            Ui.Get<TextBox>(fm, "txtRS").Text = "6";
            // 2 rows by 3 columns, so the room gets 6 seat rows; changing rows to 3 below makes
            // 3x3 = 9.
            Ui.Click(fm, "btnAdd_Click");
            Assert.Equal("T6机房", Field("select kcmc from ks_kc where kch=662"));
            Assert.Equal("6", Field("select count(*) from ks_kcip where kch=662"));

            Ui.Get<TextBox>(fm, "txtPS").Text = "3";
            Ui.Click(fm, "btnUpdate_Click");
            Assert.Equal("9", Field("select count(*) from ks_kcip where kch=662"));
            // Seat 3,3 exists only after the update to three rows.
            Current(fm, "dvIP", "dgIP", "zwh", "3,3", false);
            Ui.Get<TextBox>(fm, "txtIP").Text = "127.0.0.66";
            Ui.Click(fm, "btnIP_Click");
            Assert.Equal("127.0.0.66", Field("select jsj from ks_kcip where kch=662 and zwh='3,3'"));
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void SittingsForMoreCandidatesThanTheRoomHoldsSeatEveryoneAndRepeatRunsContinueTheNumbers()
        {
            FmArrangeExamTime fm = Arrange();
            // Every modal window opened during this test is answered by clicking its OK handler.
            Ui.OnModal = f => Ui.Click(f, "btnOK_Click");
            Ui.Click(fm, "btnExamTimeAndSeatNo_Click");
            DataTable times = Rows("select kc,kssj,jssj from ks_kcsj where ksh='T6K' order by kc");
            // Six candidates in a four-place room need two sittings, numbered from the room: 661
            // gives 6611 and 6612.
            Assert.Equal(new[] { "6611", "6612" }, times.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            // The second sitting starts when the first one ends, one hour (the exam's 60 minutes)
            // after Begin.
            Assert.Equal(Begin.AddHours(1), Convert.ToDateTime(times.Rows[1]["kssj"]));
            Assert.Equal(Begin.AddHours(2), Convert.ToDateTime(times.Rows[1]["jssj"]));
            DataTable seats = Rows("select kc,zwh from xs_ksxx where xjh like 'T6%' order by kc,zwh");
            // The overflow pair takes the first two places of the second sitting, in seat order.
            Assert.Equal("6611 1,1|6611 1,2|6611 2,1|6611 2,2|6612 1,1|6612 1,2",
                string.Join("|", seats.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1])));

            Ui.Click(fm, "btnExamTimeAndSeatNo_Click");
            // A second run over the same candidates adds new sittings whose numbers continue after
            // the highest one, 6613 and 6614.
            Assert.Equal("6613,6614", string.Join(",", Rows("select kc from ks_kcsj where ksh='T6K' and kc>6612 order by kc").Rows.Cast<DataRow>().Select(r => r[0])));
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void SeatIsChangedToAFreeOne()
        {
            Seated();
            FmArrangeExamTime fm = Arrange();
            // The new seat is written into the grid row itself; btnZWH_Click then saves it. 2,2 is
            // free in sitting 6612, which holds only T6005.
            Current(fm, "dv_kc", "dgKS", "xjh", "T6005", false)["zwh"] = "2,2";
            Ui.Click(fm, "btnZWH_Click");
            Assert.Equal("2,2", Field("select zwh from xs_ksxx where xjh='T6005'"));
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void TakenSeatIsRefusedAndTheGridEditUndone()
        {
            Seated();
            FmArrangeExamTime fm = Arrange();
            DataRow row = Current(fm, "dv_kc", "dgKS", "xjh", "T6001", false);
            // 1,2 already belongs to T6002 in the same sitting 6611, so the save must be refused.
            row["zwh"] = "1,2";
            Ui.Click(fm, "btnZWH_Click");
            Assert.Equal(new[] { "该座位号已分配给其他学生,请重新分配" }, Ui.Messages);
            Assert.Equal("1,1", Field("select zwh from xs_ksxx where xjh='T6001'"));
            Assert.Equal("1,1", row["zwh"]);
        }

        [Fact]
        public void ContinueExamResetsTheChosenCandidatesButNotOneWhoHandedIn()
        {
            Seated();
            // The message asserted below shows that zxzt '9' counts as handed in; T6001 gets
            // another state that continue-exam may reset.
            Exec("update xs_ksxx set zxzt='4' where xjh='T6001'", "update xs_ksxx set zxzt='9' where xjh='T6002'");
            FmArrangeExamTime fm = Arrange();
            // Both rows are selected; T6001 is made current last.
            Current(fm, "dv_kc", "dgKS", "xjh", "T6002");
            Current(fm, "dv_kc", "dgKS", "xjh", "T6001");
            Ui.Click(fm, "btnGoOn_Click");
            Assert.Equal("1 0", Field("select kszt,zxzt from xs_ksxx where xjh='T6001'"));
            Assert.Equal("9", Field("select zxzt from xs_ksxx where xjh='T6002'"));
            Assert.Contains("考号为T6Z002的考生已经交卷,不可以设置续考!", Ui.Messages);
            Assert.Contains("1 个考生设置续考成功!", Ui.Messages);
        }

        [Fact]
        public void RetakeClearsTheCandidatesScoreAndPaper()
        {
            Seated();
            Exec("update xs_ksxx set zxzt='9',sfpf='1',yksj=50 where xjh='T6003'",
                "insert into cj_cjqd(zkzh,ksh,zf) values('T6Z003','T6K',80)",
                "insert into ks_paper(ExamneeID,ExamID,paper) values('T6Z003','T6K','x')");
            // Retake has to remove this answer folder as well as the database rows.
            string folder = Path.Combine(Application.StartupPath, "ExamPage", "T6K", "T6Z003");
            Directory.CreateDirectory(folder);
            FmArrangeExamTime fm = Arrange();
            Current(fm, "dv_kc", "dgKS", "xjh", "T6003");
            Ui.Click(fm, "btnRestart_Click");
            Assert.Equal("2 0 0 0", Field("select kszt,zxzt,sfpf,yksj from xs_ksxx where xjh='T6003'"));
            Assert.Equal("0", Field("select count(*) from cj_cjqd where zkzh='T6Z003'"));
            Assert.Equal("0", Field("select count(*) from ks_paper where ExamneeID='T6Z003'"));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void SittingTimeIsChangedAndASittingDeletedFreesItsCandidates()
        {
            Seated();
            // A sitting with no start or end time yet.
            Exec("insert into ks_kcsj(ksh,kch,kc) values('T6K',661,6613)");
            FmExamTimeAndSeatNo fm = new FmExamTimeAndSeatNo();
            opened = fm;
            fm.Show();
            DateTimePicker start = Ui.Get<DateTimePicker>(fm, "txtStart");
            start.Value = DateTime.Today.AddDays(5); // the date that an earlier row left in the picker
            Current(fm, "dv", "dgKC", "kc", "6613", false); // a sitting with no time yet takes the exam's day
            Ui.Click(fm, "dgKC_CurrentCellChanged");
            // Keeps the date the row change put in the picker and sets noon.
            start.Value = start.Value.Date + TimeSpan.FromHours(12);
            Ui.Click(fm, "btnUpdate_Click");
            Assert.Equal(Begin.Date.AddHours(12), Convert.ToDateTime(Rows("select kssj from ks_kcsj where kc=6613").Rows[0][0]));

            Current(fm, "dv", "dgKC", "kc", "6611", false);
            Ui.Click(fm, "dgKC_CurrentCellChanged");
            start.Value = start.Value.Date + TimeSpan.FromHours(11); // the picker shows only the time
            Ui.Click(fm, "btnUpdate_Click");
            DataTable t = Rows("select kssj,jssj from ks_kcsj where kc=6611");
            // 11:00 is Begin (08:00) plus three hours; the end moves with it and keeps the
            // one-hour length.
            Assert.Equal(Begin.AddHours(3), Convert.ToDateTime(t.Rows[0]["kssj"]));
            Assert.Equal(Begin.AddHours(4), Convert.ToDateTime(t.Rows[0]["jssj"]));

            Current(fm, "dv", "dgKC", "kc", "6612");
            Ui.Click(fm, "btnDelete_Click");
            Assert.Equal("0", Field("select count(*) from ks_kcsj where ksh='T6K' and kc=6612"));
            // Deleting sitting 6612 clears the seat of its only candidate, T6005, while T6001 in
            // 6611 keeps its own.
            Assert.Equal("", Field("select zwh from xs_ksxx where xjh='T6005'"));
            Assert.Equal("1,1", Field("select zwh from xs_ksxx where xjh='T6001'"));
        }

        [Fact]
        public void TicketsArePrintedForOneExamForEveryoneAndForOneCandidate()
        {
            Seated();
            FmArrangeExamTime fm = Arrange();
            // The print dialog picks exam T6K, prints the whole batch and is then closed with
            // Cancel.
            Ui.OnModal = f =>
            {
                Pick(Ui.Get<ComboBox>(f, "cbbKSH"), "ksh", "T6K");
                Ui.Click(f, "btnBatch_Click");
                f.DialogResult = DialogResult.Cancel;
            };
            Ui.Click(fm, "btnExamNoPrint_Click");
            Assert.Equal("打印T6考试的准考证", Title());
            // All six T6 candidates get a ticket, the unseated T6006 included.
            Assert.Equal(6, Tickets().Count(r => r["xjh"].ToString().StartsWith("T6")));
            Assert.Equal("6611 1,1", Tickets().Where(r => r["xjh"].ToString() == "T6001").Select(r => r["kc"] + " " + r["zwh"]).Single());
            // A ticket window must stay open with the title text among the children of its first
            // control.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is FmExamNoPrint && f.Controls[0].Controls.Cast<Control>().Any(c => c.Text == "打印T6考试的准考证"));

            FmPrintExamNo print = new FmPrintExamNo();
            print.Show();
            Ui.Click(print, "btnBatch_Click");
            Assert.Equal("打印所有考生的准考证", Title());
            Assert.Equal(6, Tickets().Count(r => r["xjh"].ToString().StartsWith("T6")));
            Ui.Get<ComboBox>(print, "cbbXJH").Text = "T6003";
            Ui.Click(print, "btnOne_Click");
            // The single-ticket title uses the candidate's name 考生3, not the student id typed in.
            Assert.Equal("打印考生考生3的准考证", Title());
            Assert.Equal("T6Z003", Tickets().Single()["zkzh"]);
            print.Dispose();
            Assert.Empty(Ui.Messages);
        }

        /// <summary>
        /// The title text of the report object PaperClass.crenp, which the print buttons fill.
        /// </summary>
        static string Title() { return ((TextObject)PaperClass.crenp.ReportDefinition.ReportObjects["TxtTitle"]).Text; }

        /// <summary>
        /// The data rows bound to that report's first table, one row per ticket.
        /// </summary>
        static DataRow[] Tickets() { return PaperClass.crenp.Database.Tables[0].Data.Rows.Cast<DataRow>().ToArray(); }
    }
}
