/*
 * Drives the exam-paper windows reached from FmMain against the local SQLite database, and checks
 * the rows, exported Word file and issued paper files they produce. Each test gets a fresh
 * instance, so the constructor rebuilds bank 9120 with eight questions and clears every template,
 * paper and exam whose name starts with T12; Dispose closes the windows afterwards. Templates come
 * either from the template window or from MakeTemplate, which goes straight through the project's
 * logic. From a template the tests generate, save and edit papers, export one to Word, publish and
 * withdraw an exam, and issue papers through Sun.WebExam.Exam.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NPOI.XWPF.UserModel;
using Sun.WebExam;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.BusinessLogic.ConstitutesExamPageLogic;
using Sun.WebExam.BusinessLogic.ExamPageAdmLogic;
using Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.ExamPointShow.ExamAdmin;
using Mono.Data.Sqlite;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>Paper templates, papers and exams (issue 12) on a bank T12题库 (DM 9120) the tests make.</summary>
    public class ExamPaperTests : IDisposable
    {
        /// <summary>
        /// Serves three roles: parsed to int as the question group id, as the suffix of the
        /// question table ST_TK_9120, and as the folder name for question pictures under the
        /// startup path.
        /// </summary>
        const string Bank = "9120";
        readonly FmMain main;

        public ExamPaperTests()
        {
            Ui.Arm();
            // The school id is set before FmMain is built.
            FmMain.SchoolID = "0001";
            main = new FmMain();
            QuestionGroupDataAccessAccess qg = new QuestionGroupDataAccessAccess(LocalDb.strConn);
            // Deleting the group before inserting it lets a rerun after a failed test start from
            // the same bank.
            qg.QuestionGroupDelete(int.Parse(Bank));
            qg.QuestionGroupInsert(new Sun.WebExam.BusinessEntity.QuestionGroupAdmin.QuestionGroupEntity { questionGroupID = int.Parse(Bank), questionGroupName = "T12题库" });
            // six easy Word single-choice questions and two easy Word true/false ones with a picture
            for (int i = 1; i <= 8; i++)
                Sql("insert into [ST_TK_" + Bank + "](TMMS,XX1,XX2,XX3,XX4,TX,ZSD,NYD,TP,DA) values(?,?,?,?,?,?,?,?,?,?)",
                    "T12题目" + i, "甲", "乙", "丙", "丁", i <= 6 ? "1" : "3", "2", "0", i <= 6 ? "" : "t12.png", i <= 6 ? "A" : "1");
            // Leftover templates are removed child tables first. The KS_SJXQ rows are found
            // through their paper numbers in KS_SJ, so they must go before KS_SJ is emptied for
            // that template.
            foreach (DataRow r in Query("select MBID from KS_SJMB where MBMC like 'T12%'").Rows)
            {
                Sql("delete from KS_SJXQ where SJH in (select SJH from KS_SJ where MBID=?)", r[0].ToString());
                Sql("delete from KS_SJCS where MBID=?", r[0].ToString());
                Sql("delete from KS_SJ where MBID=?", r[0].ToString());
                Sql("delete from KS_SJMB where MBID=?", r[0].ToString());
            }
            // Clears the exams and candidate rows that ExamIsPublishedChangedWithdrawnAndDeleted
            // and ExamDayIssuesEachCandidateAPaperOfTheTemplate insert.
            Sql("delete from KS_KSXX where KSMC like 'T12%'");
            Sql("delete from xs_ksxx where zkzh like 'T12%'");
        }

        /// <summary>Closes the windows the test opened, the last opened first, then FmMain.</summary>
        public void Dispose()
        {
            // ToList takes a snapshot, because disposing a form changes Application.OpenForms
            // while it is being walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                if (f != main) f.Dispose();
            main.Dispose();
        }

        /// <summary>Opens a window from FmMain's menu (试卷模板, 考试信息).</summary>
        T Open<T>(string menu) where T : Form
        {
            // Single throws if the menu opened no window of type T, or more than one. Each test
            // builds its own FmMain, so only one such window is expected.
            Ui.Click(main, menu);
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary>
        /// Opens a new connection to Data/SysaLio.mdb under the startup path on every call. Each
        /// value becomes an unnamed parameter, so values bind to the "?" marks in order.
        /// </summary>
        static DataTable Query(string sql, params string[] values)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(Application.StartupPath, "Data", "SysaLio.mdb")))
            {
                db.Open();
                SqliteCommand cmd = new SqliteCommand(sql, db);
                foreach (string value in values)
                    cmd.Parameters.Add(new SqliteParameter { Value = value });
                DataTable t = new DataTable();
                // All rows are loaded before the using block closes the connection. A statement
                // with no result set gives an empty table, which is why Sql can reuse this method.
                t.Load(cmd.ExecuteReader());
                return t;
            }
        }

        static void Sql(string sql, params string[] values) { Query(sql, values); }

        /// <summary>A template of the bank through the project's logic: 3 single (5 each) and 2 true/false (2 each) of 100.</summary>
        static string MakeTemplate(string name)
        {
            // PageMark is the paper total. A rule's QuestionMark is the total for that rule: 15
            // over 3 questions gives 5 each, and 5 over 2 gives 2.5.
            ExamPageModeEntity e = new ExamPageModeEntity { ModeName = name, QuestionGroupID = Bank, PageMark = "100", ModeType = "0", ModeKens = "Word" };
            e.PageParams.Add(new ExamPageModeParamEntity { QuestionType = "1", StraitGrade = "0", Ken = "Word", QuestionCount = "3", QuestionMark = "15" });
            e.PageParams.Add(new ExamPageModeParamEntity { QuestionType = "3", StraitGrade = "0", Ken = "Word", QuestionCount = "2", QuestionMark = "5" }); // 2.5 a question
            new ExamPageModeAccessLogic(LocalDb.strConn).ExamPageModeAdd(e);
            // The id is read after ExamPageModeAdd; callers use it to query KS_SJMB, KS_SJCS and
            // KS_SJ.
            return e.ModeID;
        }

        /// <summary>
        /// Reaches a window's non-public control by field name.
        /// </summary>
        static T Field<T>(object form, string name) { return Ui.Get<T>(form, name); }

        /// <summary>
        /// The type index follows the combo order the tests rely on: 0 gives TX 1 (single choice),
        /// 1 gives multiple choice, and 2 gives TX 3 (true/false).
        /// </summary>
        static void PickRule(ExamPageModePoint f, int type, string count, string mark)
        {
            Field<ComboBox>(f, "cbRandomQuestionType").SelectedIndex = type;
            Field<ComboBox>(f, "cbRandomQuestionStrait").SelectedIndex = 0;
            Field<TextBox>(f, "txtRandomQuestionCount").Text = count;
            Field<TextBox>(f, "txtRandomQuestionMark").Text = mark;
            // Setting Text raises no key event, so the KeyUp handler is called directly to refresh
            // lbQuecount, the count of bank questions matching the rule.
            Ui.Call(f, "txtRandomQuestionMark_KeyUp", null, new KeyEventArgs(Keys.D0));
        }

        [Fact]
        public void TemplateIsSavedWithItsRulesAndChanged()
        {
            ExamPageModePoint f = Open<ExamPageModePoint>("menuExamPageMode_Click");
            Field<TextBox>(f, "txtRandomModeName").Text = "T12模板甲";
            Field<TextBox>(f, "txtRandomOverallMark").Text = "100";
            Field<ComboBox>(f, "cbRandomQuestionGroup").SelectedItem = "T12题库";
            Field<CheckBox>(f, "ckWord").Checked = true;
            PickRule(f, 0, "4", "5");
            // Six is the number of single-choice Word questions the constructor put in the bank.
            Assert.Equal("6", Field<Label>(f, "lbQuecount").Text);
            Ui.Click(f, "btnRandomParamAdd_Click");
            Ui.Click(f, "btnRandomExec_Click");

            DataTable mode = Query("select MBID,TKH,ZFS,ZSD from KS_SJMB where MBMC='T12模板甲'");
            Assert.Equal(1, mode.Rows.Count);
            string id = mode.Rows[0]["MBID"].ToString();
            Assert.Equal(new[] { Bank, "100", "Word" }, new[] { mode.Rows[0]["TKH"].ToString(), mode.Rows[0]["ZFS"].ToString(), mode.Rows[0]["ZSD"].ToString() });
            DataRow rule = Query("select TX,NYD,ZSD,FS,SL from KS_SJCS where MBID=?", id).Rows.Cast<DataRow>().Single();
            // FS holds the rule's total, not a per-question mark: 4 questions at 5 each give 20.
            Assert.Equal("1 0 Word 20 4", string.Join(" ", rule.ItemArray.Select(o => o.ToString())));

            // change: pick it in the list, rename, lower the total and add a true/false rule
            Pick(f, id);
            // Picking a saved template puts the window in update mode, so the next save changes
            // that row instead of adding one.
            Assert.True(Field<RadioButton>(f, "rbRandomUpdate").Checked);
            Field<TextBox>(f, "txtRandomModeName").Text = "T12模板乙";
            Field<TextBox>(f, "txtRandomOverallMark").Text = "50";
            PickRule(f, 2, "2", "3");
            Ui.Click(f, "btnRandomParamAdd_Click");
            Ui.Click(f, "btnRandomExec_Click");

            mode = Query("select MBMC,ZFS from KS_SJMB where MBID=?", id);
            Assert.Equal("T12模板乙 50", mode.Rows[0][0] + " " + mode.Rows[0][1]);
            // The new true/false rule stores 2 questions at 3 each as FS 6, and the first rule is
            // kept unchanged.
            Assert.Equal(new[] { "1 20 4", "3 6 2" }, Query("select TX,FS,SL from KS_SJCS where MBID=? order by TX", id).Rows.Cast<DataRow>()
                .Select(r => r[0] + " " + r[1] + " " + r[2]).ToArray());
            // The whole add-and-change flow must show no message box.
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void RuleAskingForQuestionsTheBankLacksIsRefused()
        {
            ExamPageModePoint f = Open<ExamPageModePoint>("menuExamPageMode_Click");
            Field<TextBox>(f, "txtRandomModeName").Text = "T12模板丙";
            Field<TextBox>(f, "txtRandomOverallMark").Text = "100";
            Field<ComboBox>(f, "cbRandomQuestionGroup").SelectedItem = "T12题库";
            PickRule(f, 1, "2", "5"); // multiple choice: the bank has none
            // The bank has no multiple-choice questions, so the count is 0.
            Assert.Equal("0", Field<Label>(f, "lbQuecount").Text);
            // Answering No to the confirmation means the rule is not added and saving stays
            // disabled.
            Ui.Reply = DialogResult.No;
            Ui.Click(f, "btnRandomParamAdd_Click");
            Assert.Equal("题库中没有一道相应的题目，您是否继续添加该参数？", Ui.Messages.Single());
            Assert.Empty(Field<ListView>(f, "lvRandomParam").Items);
            Assert.False(Field<Button>(f, "btnRandomExec").Enabled);
        }

        /// <summary>Picks a template in the list; its thread th1 has the window's thread load it.</summary>
        static void Pick(ExamPageModePoint f, string id)
        {
            if (Field<Thread>(f, "th1") != null) Ui.Wait(Field<Thread>(f, "th1")); // a save selects the last template
            ListViewItem item = Field<ListView>(f, "lvPageMode").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == id);
            // Selecting an already selected item raises no selection change, so no load would
            // start and there would be nothing to wait for.
            if (item.Selected) return;
            item.Selected = true;
            // Blocks until th1 has filled the window with the picked template.
            Ui.Wait(Field<Thread>(f, "th1"));
        }

        /// <summary>组卷 of a template, opened from 试卷模板.</summary>
        ConstitutesExamPagePoint OpenPapers(string id)
        {
            ExamPageModePoint f = Open<ExamPageModePoint>("menuExamPageMode_Click");
            Pick(f, id);
            // This button opens the paper-generation window for the selected template.
            Ui.Click(f, "btnConstitutesExamPage_Click");
            return Application.OpenForms.OfType<ConstitutesExamPagePoint>().Single();
        }

        [Fact]
        public void ThreePapersAreGeneratedWithTheTemplatesMarksAndSaved()
        {
            string id = MakeTemplate("T12模板丁");
            ConstitutesExamPagePoint c = OpenPapers(id);
            Field<TextBox>(c, "txtPageCount").Text = "3";
            // Papers are generated on the Pressthread thread, so the test waits for it before
            // reading examPageEntity.
            Ui.Click(c, "btnStart_Click");
            Ui.Wait(Field<Thread>(c, "Pressthread"));
            Assert.Equal(3, c.examPageEntity.Length);
            // Every paper follows MakeTemplate's rules: three type-1 questions at 5 and two type-3
            // questions at 2.5. The lists are sorted, so question order does not matter.
            foreach (var p in c.examPageEntity)
                Assert.Equal(new[] { "1 5", "1 5", "1 5", "3 2.5", "3 2.5" },
                    Enumerable.Range(0, p.Questions.Count).Select(i => p.Questions[i].QuestionType + " " + p.Questions[i].QuestionMark).OrderBy(s => s).ToArray());
            // This button stores the generated papers.
            Ui.Click(c, "button1_Click");

            Assert.Equal(3, Query("select SJH from KS_SJ where MBID=?", id).Rows.Count);
            // Each question must be saved in KS_SJXQ under its paper number, group question id and
            // mark.
            foreach (var p in c.examPageEntity)
                for (int i = 0; i < p.Questions.Count; i++)
                    Assert.NotEmpty(Query("select PTH from KS_SJXQ where SJH=? and GTH=? and FS=?", p.ExamPageID, p.Questions[i].GroupQuestionID, p.Questions[i].QuestionMark).Rows);
            Assert.Equal(3, Field<ListView>(c, "lvPage").Items.Count);
        }

        [Fact]
        public void QuestionIsAddedToAPaperAndThePaperExportedToWord()
        {
            string id = MakeTemplate("T12模板戊");
            // The true/false questions carry the picture name t12.png. A small PNG is written for
            // each one under startup path/9120/question number, so the Word export has pictures to
            // embed.
            foreach (DataRow r in Query("select TH from [ST_TK_" + Bank + "] where TX='3'").Rows)
                using (Bitmap picture = new Bitmap(4, 3))
                    picture.Save(Path.Combine(Directory.CreateDirectory(Path.Combine(Application.StartupPath, Bank, r[0].ToString())).FullName, "t12.png"), ImageFormat.Png);
            ConstitutesExamPageAccessLogic maker = new ConstitutesExamPageAccessLogic(LocalDb.strConn, id);
            // Exactly one paper is stored through the logic classes, so the list in the paper
            // window has one row to pick.
            new ExamPageAccessLogic(LocalDb.strConn).ExamPageAdmAdd(maker.ConstitutesExamPage(1)[0]);
            ConstitutesExamPagePoint c = OpenPapers(id);
            ListView papers = Field<ListView>(c, "lvPage");
            papers.Items[0].Selected = true;
            // The first column of the paper list holds the paper number SJH.
            string sjh = papers.Items[0].Text;
            Ui.Click(c, "btnSelPage_Click");
            EditExamPage edit = Application.OpenForms.OfType<EditExamPage>().Single();
            Assert.Equal(id, Field<Label>(edit, "lbmode").Text); // set last in its Load

            // The mark the added question gets; it is checked below as FS 4.
            edit.txtAddQ.Text = "4";
            Ui.Click(edit, "btnAddQ_Click");
            QuestionAdminEdit pick = Application.OpenForms.OfType<QuestionAdminEdit>().Single();
            // The paper's current questions, used to pick one from the bank that is not yet in it.
            string[] inPaper = Query("select GTH from KS_SJXQ where SJH=?", sjh).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            Ui.Click(pick, "qgSingle_MouseEnter"); // the pointer comes into the list: no refiltering on selection
            // In the picker list, SubItems[0] is the question id and SubItems[2] is the text that
            // the Word check looks for.
            ListViewItem free = pick.qgSingle.Items.Cast<ListViewItem>().First(i => !inPaper.Contains(i.SubItems[0].Text));
            free.Selected = true;
            Ui.Get<RadioButton>(pick, "rbAdd").Checked = true;
            Ui.Click(pick, "btnExec_Click");
            Assert.True(pick.IsDisposed); // the picker closes once the paper is redrawn
            // Five template questions plus the added one.
            Assert.Equal(6, edit.examPageEntity.Questions.Count);
            DataRow added = Query("select TX,FS from KS_SJXQ where SJH=? and GTH=?", sjh, free.SubItems[0].Text).Rows[0];
            Assert.Equal("1 4", added[0] + " " + Convert.ToDouble(added[1]));

            string doc = Path.Combine(Path.GetTempPath(), "t12paper.doc");
            // Deleting first ensures the file read later comes from this export.
            File.Delete(doc);
            Environment.SetEnvironmentVariable("BROWSER", "true"); // what xdg-open hands the opened file to
            Ui.OnModal = d =>
            {
                CommonDialog save = Ui.Get<CommonDialog>(d, "owner"); // Mono's file dialog behind its form
                // The full path is typed into the dialog's file-name box before the save button is
                // pressed.
                Ui.Get<ComboBox>(save, "fileNameComboBox").Text = doc;
                Ui.Get<Button>(save, "openSaveButton").PerformClick();
            };
            Ui.Click(edit, "btnPrintWord_Click");
            // The export runs on the thword thread; the file is only complete once that thread
            // ends.
            Thread export = Field<Thread>(edit, "thword");
            Ui.Wait(export);

            using (FileStream fs = File.OpenRead(doc))
            {
                XWPFDocument word = new XWPFDocument(fs);
                XWPFParagraph title = word.Paragraphs[0];
                // The title paragraph must have this text, font, size and centred alignment.
                Assert.Equal("信息技术考试 隶书 24 CENTER", title.Text + " " + title.Runs[0].FontFamily + " " + title.Runs[0].FontSize + " " + title.Alignment);
                Assert.Contains(free.SubItems[2].Text, string.Join("\n", word.Paragraphs.Select(p => p.Text)));
                Assert.Equal(2, word.Paragraphs.SelectMany(p => p.Runs).Sum(r => r.GetEmbeddedPictures().Count)); // the true/false questions' pictures
            }
        }

        [Fact]
        public void ExamIsPublishedChangedWithdrawnAndDeleted()
        {
            // The template must exist before the exam window opens, so that its combo lists it.
            MakeTemplate("T12模板己");
            ExamInfoPoint f = Open<ExamInfoPoint>("menuExamInfo_Click");
            Ui.Click(f, "btnExamAdd_Click");
            ComboBox modes = Field<ComboBox>(f, "cbExamInfoModeName");
            modes.SelectedIndex = modes.Items.IndexOf("T12模板己");
            Field<TextBox>(f, "txtExamInfoName").Text = "T12考试";
            Field<TextBox>(f, "txtExamInfoTimeLenght").Text = "90";
            Ui.Click(f, "btnOK_Click");
            DataRow exam = Query("select KSH,KSSJ,ZFS,QYBZ from KS_KSXX where KSMC='T12考试'").Rows.Cast<DataRow>().Single();
            string ksh = exam["KSH"].ToString();
            // KSSJ is the 90 typed in, ZFS is the template's total of 100, and QYBZ 1 marks the
            // exam as published.
            Assert.Equal("90 100 1", exam["KSSJ"] + " " + exam["ZFS"] + " " + exam["QYBZ"]);

            ListView list = Field<ListView>(f, "lvExamInfo");
            // The item is found again before each action instead of being held, so a reload of the
            // list after a save cannot leave a stale item.
            Func<ListViewItem> row = () => list.Items.Cast<ListViewItem>().Single(i => i.Text == ksh);
            row().Selected = true;
            Field<TextBox>(f, "txtExamInfoName").Text = "T12考试改";
            // This handler saves the changed name of the selected exam.
            Ui.Click(f, "button2_Click_1");
            Assert.Equal("T12考试改", Query("select KSMC from KS_KSXX where KSH=?", ksh).Rows.Cast<DataRow>().Single()[0]);

            row().Selected = true;
            // On a published exam, btnQuash only withdraws it and sets QYBZ to 0.
            Ui.Click(f, "btnQuash_Click");
            Assert.Equal("0", Query("select QYBZ from KS_KSXX where KSH=?", ksh).Rows[0][0].ToString());
            Ui.Click(f, "button3_Click");
            row().Selected = true;
            // After button3_Click, btnQuash on the same exam deletes the row; the single message
            // is the confirmation shown before deleting.
            Ui.Click(f, "btnQuash_Click");
            Assert.Empty(Query("select KSH from KS_KSXX where KSH=?", ksh).Rows);
            Assert.Equal("相关考次及考生考试信息将一并删除，如果考试还未评分，建议您不要进行此项操作。\n您确定要继续吗？", Ui.Messages.Single());
        }

        /// <summary>What the exam service does on exam day through Sun.WebExam.Exam: a paper for a candidate of a 随机出卷
        /// exam (CJFS 0) and of a 抽取试卷 one (CJFS 1), from the database and, for unified exams (KSH U…), from the
        /// centre's files in DownLoad\UniExaminfo.</summary>
        [Fact]
        public void ExamDayIssuesEachCandidateAPaperOfTheTemplate()
        {
            string id = MakeTemplate("T12模板庚");
            // The one stored paper that the CJFS 1 exams must hand out as it stands.
            var stored = new ConstitutesExamPageAccessLogic(LocalDb.strConn, id).ConstitutesExamPage(1)[0];
            new ExamPageAccessLogic(LocalDb.strConn).ExamPageAdmAdd(stored);
            string[] exams = { "T12A0", "T12B1", "UT12C0", "UT12D1" }; // KSH, its last character the exam's CJFS
            foreach (string e in exams)
            {
                // CJFS is taken from the id's last character. The candidate's xjh is the exam id,
                // and the admission number is T12 followed by it.
                Sql("insert into KS_KSXX(KSH,KSMC,CJFS,MBID,TKH,QYBZ) values(?,?,?,?,?,'1')", e, "T12考试" + e, e.Substring(e.Length - 1), id, Bank);
                Sql("insert into xs_ksxx(xjh,zkzh,ksh) values(?,?,?)", e, "T12" + e, e);
            }
            // the centre's files of the unified exams: its tables, encrypted
            string uni = Path.Combine(Application.StartupPath, "DownLoad", "UniExaminfo");
            // Dumps this database's tables into encrypted XML in UniExaminfo, so the unified exams
            // starting with U read the same templates, papers and bank from files.
            foreach (string table in new[] { "ks_ksxx", "ks_sjmb", "ks_sjcs", "ks_sj", "ks_sjxq", "st_tk_" + Bank, "st_czt_" + Bank })
            {
                DataSet ds;
                new LocalDb().Exec4DS("select * from [" + table + "]", table, out ds);
                new CryptoFile().WriteXml(ds, Path.Combine(uni, table + ".xml"));
            }
            Sun.WebExam.Exam exam = new Sun.WebExam.Exam(Application.StartupPath);
            try
            {
                foreach (string e in exams)
                {
                    Assert.True(exam.ExamPageIssue("T12" + e));
                    // An issued paper is an encrypted file at ExamPage/exam id/admission
                    // number/Paper_admission number.epp.
                    System.Xml.XmlElement paper = new CryptoFile().Read(Path.Combine(Application.StartupPath, "ExamPage", e, "T12" + e, "Paper_T12" + e + ".epp")).DocumentElement;
                    Assert.Equal("CJ_CJXQ T12" + e + " " + e, paper.Name + " " + paper.GetAttribute("ZKZH") + " " + paper.GetAttribute("KSH"));
                    if (e.EndsWith("1")) Assert.Equal(stored.ExamPageID, paper.GetAttribute("SJH")); // 抽取试卷: the stored paper
                    // Random papers (CJFS 0) must also follow the template: three single-choice at
                    // 5 and two true/false at 2.5.
                    Assert.Equal(new[] { "1 5", "1 5", "1 5", "3 2.5", "3 2.5" }, paper.ChildNodes.Cast<System.Xml.XmlElement>().Select(q => q.GetAttribute("TX") + " " + q.GetAttribute("FS")).OrderBy(q => q));
                }
                // An admission number with no candidate row makes issuing throw, with a message
                // ending in 试卷发放失败2！.
                Assert.EndsWith("试卷发放失败2！", Assert.ThrowsAny<Exception>(() => exam.ExamPageIssue("T12none")).Message);
            }
            finally
            {
                // The issued paper folders and the centre files are removed even when an assertion
                // fails, so later runs start without them.
                foreach (string e in exams)
                    if (Directory.Exists(Path.Combine(Application.StartupPath, "ExamPage", e))) Directory.Delete(Path.Combine(Application.StartupPath, "ExamPage", e), true);
                foreach (string file in Directory.GetFiles(uni)) File.Delete(file);
            }
        }
    }
}
