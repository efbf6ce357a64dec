/*
 * Tests the 成绩统计 form, opened through FmMain's menu handler, against rows written straight into
 * the SQLite file behind Data/SysaLio.mdb. Seed first clears the rows keyed by the T8 prefix in
 * three tables. It then writes student, exam-entry and score rows for exams T8A and T8B, and a
 * score alone for T8C, so the tests can run in any order and repeat. With builds a fresh FmMain
 * and 成绩统计 for each job and disposes both afterwards, so every check starts from the form's
 * opening state. Checks read the labels, the grid's DataTable and the chart's data through Ui, by
 * control or handler name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Sun.WebExam;
using Sun.WebExam.Forms;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>成绩统计 opened from FmMain on scores of exam T8A (45, 65, 72, 78, 85, 95), exam T8B
    /// (50, 90) and exam T8C (one score whose candidate has no XS_KSXX row).</summary>
    public class AchiveStatTests
    {
        /// <summary>
        /// Deletes by the T8 prefix: scores and exam entries by exam number, and students by XJH,
        /// which Add builds as "T8" plus the ZKZH (T8A0 gives T8T8A0). All seeded rows therefore
        /// match, and rows without that prefix are left alone.
        /// </summary>
        static void Clear()
        {
            new Sun.WebExam.Classes.LocalDb().ExecCommand(new string[] { "delete from CJ_CJQD where KSH like 'T8%'",
                "delete from XS_KSXX where KSH like 'T8%'", "delete from xs_jbxx where XJH like 'T8%'" });
        }

        static void Seed()
        {
            Clear();
            Add("T8A", true, 45, 65, 72, 78, 85, 95);
            Add("T8B", true, 50, 90);
            Add("T8C", false, 80);
        }

        /// <summary>
        /// Writes through its own SqliteConnection on the file the program opens as
        /// Data/SysaLio.mdb under the startup folder, binding the values to the ? markers in order;
        /// the connection is closed after each call.
        /// </summary>
        static void Insert(string sql, params object[] values)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(Application.StartupPath, "Data", "SysaLio.mdb")))
            {
                db.Open();
                SqliteCommand cmd = new SqliteCommand(sql, db);
                foreach (object value in values)
                    cmd.Parameters.Add(new SqliteParameter { Value = value });
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes one row set per score, with ZKZH set to the exam number plus the score's index
        /// (T8A0 to T8A5). The four objective parts are 10 each and CZT is the score minus 40, so
        /// the parts add up to ZF (45 gives 10+10+10+10+5); PercentScore repeats ZF. With candidate
        /// false, only the score row is written, as for T8C.
        /// </summary>
        static void Add(string ksh, bool candidate, params double[] scores)
        {
            for (int i = 0; i < scores.Length; i++)
            {
                string zkzh = ksh + i, xjh = "T8" + zkzh;
                if (candidate)
                {
                    Insert("insert into xs_jbxx (XJH, XXDM, XM) values (?, ?, ?)", xjh, "0001", "考生" + zkzh);
                    Insert("insert into XS_KSXX (XJH, ZKZH, XXDM, KSH) values (?, ?, ?, ?)", xjh, zkzh, "0001", ksh);
                }
                Insert("insert into CJ_CJQD (ZKZH, KSH, XZT1, XZT2, TKT, PDT, CZT, ZF, PercentScore) values (?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    zkzh, ksh, 10, 10, 10, 10, scores[i] - 40, scores[i], scores[i]);
            }
        }

        /// <summary>Opens 成绩统计 from FmMain's menu, runs the job on it, then closes both.</summary>
        static void With(Action<FmAchiveStat> job)
        {
            Ui.Arm();
            // Matches the XXDM 0001 given to every seeded student and exam entry.
            FmMain.SchoolID = "0001";
            FmMain main = new FmMain();
            Ui.Click(main, "menuAchiveStat_Click");
            FmAchiveStat fm = null;
            // Takes the 成绩统计 form the menu handler left open; if several are open, the last one
            // listed is used.
            foreach (Form f in Application.OpenForms)
                if (f is FmAchiveStat)
                    fm = (FmAchiveStat)f;
            try
            {
                job(fm);
            }
            finally
            {
                fm.Dispose();
                main.Dispose();
            }
        }

        static string Text(Form fm, string label)
        {
            return Ui.Get<Label>(fm, label).Text;
        }

        /// <summary>
        /// Order matches the arrays below: candidates, failed, then the 60s, 70s, 80s and 90-and-up
        /// bands.
        /// </summary>
        static string[] Bands(Form fm)
        {
            return new string[] { Text(fm, "lblStudentNo"), Text(fm, "lblNoPassNO"), Text(fm, "lbl69"), Text(fm, "lbl79"), Text(fm, "lbl89"), Text(fm, "lbl90") };
        }

        static void Choose(Form fm, string ksh)
        {
            Ui.Get<ComboBox>(fm, "cmbTestCode").SelectedItem = ksh;
        }

        [Fact]
        public void ExamChoiceShowsBandCountsPassRateAverageAndChart()
        {
            // Counts are taken first with no T8 rows present, so the checks below test only the
            // difference the seed makes and still hold on a database that already has scores.
            Clear();
            string[] before = null;
            With(fm => before = Bands(fm));
            Seed();
            With(fm =>
            {
                // Over all exams there are 8 candidates, the six T8A and two T8B scores; T8C's
                // score is left out because it has no XS_KSXX row. Under 60: 45 and 50; 60s: 65;
                // 70s: 72 and 78; 80s: 85; 90 and up: 95 and 90.
                int[] added = { 8, 2, 1, 2, 1, 2 };
                string[] all = Bands(fm);
                for (int i = 0; i < added.Length; i++)
                    Assert.Equal(int.Parse(before[i]) + added[i], int.Parse(all[i]));

                Choose(fm, "T8A");
                // For T8A alone, 45 fails, and 65, then 72 and 78, then 85, then 95 fill the
                // higher bands one, two, one and one.
                Assert.Equal(new string[] { "6", "1", "1", "2", "1", "1" }, Bands(fm));
                // Five of six pass, and 5/6 is 83.3%, shown as 83%. The six scores sum to 440, and
                // 440/6 = 73.33 shows as 73.3.
                Assert.Equal("5", Text(fm, "lblPassN"));
                Assert.Equal("83%", Text(fm, "lblPassPercent"));
                Assert.Equal("73.3", Text(fm, "lblAverageScore"));
                DataTable grid = (DataTable)Ui.Get<DataGrid>(fm, "dgAchieStat").DataSource;
                // Six candidate rows plus two summary rows: row 6 holds the average total and row
                // 7 the head count in the 准考证号 column.
                Assert.Equal(8, grid.Rows.Count);
                Assert.Equal("6人", grid.Rows[7]["准考证号"]);
                Assert.Equal(73.33, Convert.ToDouble(grid.Rows[6]["总分"]), 2);
                AxMSChart20Lib.AxMSChart chart = Ui.Get<AxMSChart20Lib.AxMSChart>(fm, "axMSChart1");
                object[,] data = (object[,])chart.ChartData;
                // Chart rows 1 to 5 hold the same counts as the band labels, 1, 1, 2, 1, 1, in
                // column 1.
                for (int i = 1; i <= 5; i++)
                    Assert.Equal(new int[] { 1, 1, 2, 1, 1 }[i - 1], data[i, 1]);
                Assert.Equal("考试号为T8A的成绩统计指标图", chart.Title.Text);

                Choose(fm, "T8B");
                // For T8B, 50 fails and 90 is in the top band, so one of two passes (50%), and
                // (50+90)/2 = 70 shows as 70.0.
                Assert.Equal(new string[] { "2", "1", "0", "0", "0", "1" }, Bands(fm));
                Assert.Equal("50%", Text(fm, "lblPassPercent"));
                Assert.Equal("70.0", Text(fm, "lblAverageScore"));
            });
        }

        [Fact]
        public void GradeButtonsListOnlyTheirBand()
        {
            Seed();
            With(fm =>
            {
                Choose(fm, "T8A");
                // Each handler refills the grid with T8A rows only and no summary rows: all gives
                // 6, failed gives 1 (45), passed gives 5, and the last three give 2, 1 and 2.
                string[] handlers = { "rbtAll_CheckedChanged", "btnNopass_CheckedChanged", "rbtPass_CheckedChanged", "rbtC_CheckedChanged", "rbtGood_CheckedChanged", "rbtVeryG_CheckedChanged" };
                int[] rows = { 6, 1, 5, 2, 1, 2 };
                for (int i = 0; i < handlers.Length; i++)
                {
                    Ui.Click(fm, handlers[i]);
                    DataTable grid = (DataTable)Ui.Get<DataGrid>(fm, "dgAchieStat").DataSource;
                    Assert.Equal(rows[i], grid.Rows.Count);
                    // No row of T8B may appear in the filtered lists.
                    foreach (DataRow row in grid.Rows)
                        Assert.Equal("T8A", row["考试号"]);
                }
            });
        }

        [Fact]
        public void ExamWithoutScoredCandidatesShowsZeroes()
        {
            Seed();
            With(fm =>
            {
                // T8A is chosen first, so the switch to T8C must overwrite its non-zero results.
                // T8C has a score but no candidate row, so nothing is counted: the pass rate label
                // stays empty and the average shows 0.
                Choose(fm, "T8A");
                Choose(fm, "T8C");
                Assert.Equal(new string[] { "0", "0", "0", "0", "0", "0" }, Bands(fm));
                Assert.Equal("", Text(fm, "lblPassPercent"));
                Assert.Equal("0", Text(fm, "lblAverageScore"));
                Assert.Equal(0, ((DataTable)Ui.Get<DataGrid>(fm, "dgAchieStat").DataSource).Rows.Count);
                object[,] data = (object[,])Ui.Get<AxMSChart20Lib.AxMSChart>(fm, "axMSChart1").ChartData;
                for (int i = 1; i <= 5; i++)
                    Assert.Equal(0, data[i, 1]);
            });
        }

        [Fact]
        public void PrintCopiesTheChartOnScreenAndPrintsIt()
        {
            Seed();
            With(fm =>
            {
                Choose(fm, "T8A");
                Ui.Get<RadioButton>(fm, "rbtnChartMode").Checked = true;
                // Switching to chart mode must show the chart panel.
                Assert.True(Ui.Get<Panel>(fm, "pnlChartMode").Visible);
                // Lets the panel and chart paint before printing, since the test expects the
                // printed image to be copied from the screen.
                Application.DoEvents();
                Ui.Click(fm, "btnPrint_Click");
                // Printing must add nothing to Ui.Messages.
                Assert.Empty(Ui.Messages);
                Bitmap copy = (Bitmap)Ui.Get<Image>(fm, "currentImage");
                bool bar = false;
                // Samples every fourth pixel in both directions for the bars' SteelBlue; one match
                // is enough.
                for (int x = 0; x < copy.Width && !bar; x += 4)
                    for (int y = 0; y < copy.Height && !bar; y += 4)
                        bar = copy.GetPixel(x, y).ToArgb() == Color.SteelBlue.ToArgb();
                Assert.True(bar);
            });
        }
    }
}
