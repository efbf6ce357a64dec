/*
 * Drives the question-bank window and its question window against the local database, each test on
 * its own banks numbered from 9101. Open clears what earlier runs left of the given banks, tables
 * and folders, then opens the bank window from a new FmMain; Dispose closes the question window,
 * the create dialog, the bank window and the main window in that order. Tests act through Ui, by
 * clicking handlers, answering modal dialogs with Ui.OnModal and waiting on worker threads, and
 * check the results in the ST_TKXX, ST_TK_ and ST_CZT_ tables and in the bank folders.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sun.WebExam;
using Sun.WebExam.DataAccess;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>题库管理 (QuestionStoreroom) and the questions of a bank (QuestionAdmin), on banks 9101.. the tests make.</summary>
    public class QuestionBankTests : IDisposable
    {
        /// <summary>
        /// The bank window of the running test, set by Open and cleared by Dispose.
        /// </summary>
        QuestionStoreroom qs;

        /// <summary>
        /// Reads through the project's Access helper; the first table of the returned set is used.
        /// </summary>
        static DataTable Query(string sql)
        {
            return Access.ExecDataSet(LocalDb.strConn, sql).Tables[0];
        }

        /// <summary>
        /// A bank's files live in a folder named after its number under the start-up path.
        /// </summary>
        static string Dir(string bank)
        {
            return Path.Combine(Application.StartupPath, bank);
        }

        /// <summary>Removes what an earlier run left of these banks, then opens 题库管理 from FmMain's menu.</summary>
        QuestionStoreroom Open(params string[] banks)
        {
            // Closes the windows of a previous Open first, so calling Open again within a test
            // reloads the bank list.
            Dispose();
            Ui.Arm();
            foreach (string id in banks)
            {
                // Each statement runs on its own and its error is ignored, because the row, either
                // table or all of them may be missing.
                foreach (string sql in new string[] { "delete from ST_TKXX where DM='" + id + "'", "drop table [ST_CZT_" + id + "]", "drop table [ST_TK_" + id + "]" })
                    try { Access.ExecNonQuery(LocalDb.strConn, sql); } catch { }
                if (Directory.Exists(Dir(id))) Directory.Delete(Dir(id), true);
            }
            // The menu handler leaves the window it opens in QuestionStoreroom.qs.
            Ui.Click(new FmMain(), "menuQuestionStoreroom_Click");
            return qs = QuestionStoreroom.qs;
        }

        /// <summary>Closes the windows, so that no bank list is left to the finalizer (its Dispose shows FmMain.TheMain again).</summary>
        public void Dispose()
        {
            // Returns at once when nothing was opened or Dispose already ran, since qs is cleared
            // at the end.
            if (qs == null) return;
            // The question window and the create dialog are closed before the bank window they
            // belong to.
            if (qs.qa != null) qs.qa.Dispose();
            if (qs.qgc != null) qs.qgc.Dispose();
            qs.Dispose();
            FmMain.TheMain.Dispose();
            qs = null;
        }

        /// <summary>新建题库: the dialog takes the number and the name.</summary>
        static void Create(QuestionStoreroom qs, string id, string name)
        {
            // The dialog is modal, so it is filled and confirmed from the OnModal hook.
            Ui.OnModal = delegate (Form f)
            {
                QuestionGroupCreate dialog = (QuestionGroupCreate)f;
                dialog.txtQuestionGroupID.Text = id;
                dialog.txtQuestionGroupName.Text = name;
                Ui.Click(dialog, "btnOK_Click");
            };
            Ui.Click(qs, "btnQuestionGroupCreate_Click");
            // Cleared so that later dialogs of the test are not answered with this bank's number
            // and name.
            Ui.OnModal = null;
        }

        static void Pick(QuestionStoreroom qs, string id)
        {
            // Each bank is a tile named Question:number in the bank panel; its click handler is
            // called with the tile as sender.
            Ui.Call(qs, "pb_Click", qs.questionGroupAdminSet1.panel1.Controls["Question:" + id], EventArgs.Empty);
        }

        static void Row(string bank, string text, string type, string ken, string grade, string image, string answer)
        {
            // The ten values are joined into one quoted list in column order; a doubled quote in a
            // value becomes a single quote when stored.
            Access.ExecNonQuery(LocalDb.strConn, "insert into [ST_TK_" + bank + "](TMMS,XX1,XX2,XX3,XX4,TX,ZSD,NYD,TP,DA) values('" + string.Join("','", text, "甲", "乙", "丙", "丁", type, ken, grade, image, answer) + "')");
        }

        /// <summary>
        /// The highest TH is the number of the question just inserted, used to make its file
        /// folder.
        /// </summary>
        static string LastTH(string bank)
        {
            return Query("select max(TH) from [ST_TK_" + bank + "]").Rows[0][0].ToString();
        }

        /// <summary>进入题库: the bank's question window, listing its single-choice questions.</summary>
        static QuestionAdmin Enter(QuestionStoreroom qs, string id)
        {
            Pick(qs, id);
            Ui.Click(qs, "btnQuestionGroupEnter_Click");
            // Raises the list's MouseEnter, as a pointer would before selections are made in it.
            Ui.Call(qs.qa, "qgSingle_MouseEnter", qs.qa.qgSingle, EventArgs.Empty);
            return qs.qa;
        }

        static T Get<T>(QuestionAdmin qa, string field)
        {
            return Ui.Get<T>(qa, field);
        }

        /// <summary>Answers a file dialog with the given path, through its own open/save button.</summary>
        static Action<Form> Answer(string path)
        {
            return delegate (Form f)
            {
                BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
                // The dialog form's private owner field holds the FileDialog; its file name box
                // gets the path and its open/save handler is invoked, as if typed and clicked.
                FileDialog dialog = (FileDialog)f.GetType().GetField("owner", any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(dialog)).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", any).Invoke(dialog, new object[] { null, EventArgs.Empty });
            };
        }

        [Fact]
        public void CreatedBankIsStoredAndListedAsATile()
        {
            Open("9101");
            // Without a name the dialog stores nothing, which the next line checks.
            QuestionGroupCreate dialog = new QuestionGroupCreate();
            dialog.txtQuestionGroupID.Text = "9101";
            Ui.Click(dialog, "btnOK_Click");
            Assert.Equal(0, Query("select * from ST_TKXX where DM='9101'").Rows.Count);

            Create(qs, "9101", "T10新建");
            Assert.Equal("T10新建", Query("select MC from ST_TKXX where DM='9101'").Rows[0][0]);
            // Creating a bank also creates its empty question table.
            Assert.Equal(0, Query("select * from [ST_TK_9101]").Rows.Count);

            // Reopening the window with no banks to clear reloads the tiles from the database.
            Open();
            Assert.NotNull(qs.questionGroupAdminSet1.panel1.Controls["Question:9101"]);
            Assert.Contains("T10新建", Ui.Get<RichTextBox>(qs, "lbQuestionGroupName").Text);
        }

        [Fact]
        public void RenameChangesTheSelectedBanksName()
        {
            Open("9102");
            Create(qs, "9102", "T10旧名");
            Pick(qs, "9102");
            qs.txtQuestionGroupName.Text = "T10新名";
            Ui.Click(qs, "btnQuestionGroupUpdate_Click");
            Assert.Equal("T10新名", Query("select MC from ST_TKXX where DM='9102'").Rows[0][0]);
        }

        [Fact]
        public void DeleteRemovesTheBankItsTablesAndFolder()
        {
            Open("9103");
            Create(qs, "9103", "T10删除");
            // A question folder is made so the delete must remove the bank folder with its
            // content.
            Directory.CreateDirectory(Path.Combine(Dir("9103"), "1"));
            Pick(qs, "9103");
            Ui.Click(qs, "btnQuestionGroupDel_Click");
            Assert.Equal(0, Query("select * from ST_TKXX where DM='9103'").Rows.Count);
            // The bank's table is dropped, so selecting from it fails.
            Assert.ThrowsAny<Exception>(() => Query("select * from [ST_TK_9103]"));
            Assert.False(Directory.Exists(Dir("9103")));
        }

        [Fact]
        public void BankUsedByATemplateAndTheBuiltInBanksAreNotRemoved()
        {
            Open("9104");
            Create(qs, "9104", "T10在用");
            Access.ExecNonQuery(LocalDb.strConn, "delete from KS_SJMB where MBID='9104'");
            // A template row naming the bank as its TKH makes the bank in use.
            Access.ExecNonQuery(LocalDb.strConn, "insert into KS_SJMB(MBID,MBMC,TKH,ZFS,MBLX,ZSD) values('9104','T10模板','9104','100','0','2')");
            Pick(qs, "9104");
            Ui.Click(qs, "btnQuestionGroupDel_Click");
            // The refusal names the template that uses the bank.
            Assert.Contains("T10模板", Ui.Messages[Ui.Messages.Count - 1]);
            Assert.Equal(1, Query("select * from ST_TKXX where DM='9104'").Rows.Count);
            Access.ExecNonQuery(LocalDb.strConn, "delete from KS_SJMB where MBID='9104'");

            // On the built-in bank 1 delete and rename are disabled.
            Pick(qs, "1");
            Assert.False(qs.btnQuestionGroupDel.Enabled);
            Assert.False(qs.btnQuestionGroupUpdate.Enabled);
        }

        [Fact]
        public void AddedQuestionIsStoredWithItsImageAndListed()
        {
            Open("9105");
            Create(qs, "9105", "T10添加");
            QuestionAdmin qa = Enter(qs, "9105");
            Assert.Equal("9105", QuestionAdmin.questionGroup);
            // Entering a bank hides the bank window.
            Assert.False(qs.Visible);
            string image = Path.Combine(Path.GetTempPath(), "t10.png");
            File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71 });

            Get<RadioButton>(qa, "rbWord").Checked = true;
            Get<RadioButton>(qa, "rbMiddling").Checked = true;
            Get<RadioButton>(qa, "rbAdd").Checked = true;
            Get<TextBox>(qa, "txtSingle").Text = "T10题目";
            Get<TextBox>(qa, "txtPr1").Text = "一";
            Get<TextBox>(qa, "txtPr2").Text = "二";
            Get<RadioButton>(qa, "rbSB").Checked = true;
            Get<TextBox>(qa, "txtImage").Text = image;
            // The radio buttons map to stored codes as asserted: Word gives ZSD 2, rbMiddling NYD
            // 1, rbSB DA B; the image is copied into the question's folder by file name.
            Ui.Click(qa, "btnExec_Click");

            DataRow row = Query("select * from [ST_TK_9105]").Rows[0];
            Assert.Equal("T10题目|一|二|1|2|1|t10.png|B", string.Join("|", row["TMMS"], row["XX1"], row["XX2"], row["TX"], row["ZSD"], row["NYD"], row["TP"], row["DA"]));
            Assert.True(File.Exists(Path.Combine(Dir("9105"), row["TH"] + "/t10.png")));
            Assert.Equal("T10题目", qa.qgSingle.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void UpdateChangesTheSelectedJudgeQuestion()
        {
            Open("9106");
            Create(qs, "9106", "T10修改");
            Row("9106", "T10对错", "3", "1", "0", "", "1");
            QuestionAdmin qa = Enter(qs, "9106");
            TabControl tabs = Get<TabControl>(qa, "tbQuestion");
            tabs.SelectedTab = Get<TabPage>(qa, "tplJudge");
            // A DA of 1 is listed as 对 and, after the change below, 0 as 错.
            Assert.Equal("对", qa.qgSingle.Items[0].SubItems[3].Text);

            qa.qgSingle.Items[0].Selected = true;
            Assert.Equal("T10对错", Get<TextBox>(qa, "txtJudge").Text);
            Get<TextBox>(qa, "txtJudge").Text = "T10改过";
            Get<RadioButton>(qa, "rbJuNo").Checked = true;
            Get<RadioButton>(qa, "rbUpdate").Checked = true;
            Ui.Click(qa, "btnExec_Click");
            DataRow row = Query("select * from [ST_TK_9106]").Rows[0];
            Assert.Equal("T10改过|0|1", string.Join("|", row["TMMS"], row["DA"], row["ZSD"]));
            Assert.Equal("错", qa.qgSingle.Items[0].SubItems[3].Text);
        }

        [Fact]
        public void DeleteRemovesTheSelectedQuestionsAndTheirFiles()
        {
            Open("9107");
            Create(qs, "9107", "T10删题");
            Row("9107", "T10一", "1", "2", "0", "p.png", "A");
            // Only the first question has a folder, which the delete must remove.
            Directory.CreateDirectory(Path.Combine(Dir("9107"), LastTH("9107")));
            Row("9107", "T10二", "1", "2", "0", "", "A");
            QuestionAdmin qa = Enter(qs, "9107");
            qa.qgSingle.Items[0].Selected = true;
            qa.qgSingle.Items[1].Selected = true;
            Get<RadioButton>(qa, "rbDel").Checked = true;
            Ui.Click(qa, "btnExec_Click");
            // Deleting finishes later, so the table is polled while messages are pumped, at most
            // 500 times 20 ms, 10 seconds.
            for (int i = 0; i < 500 && Query("select * from [ST_TK_9107]").Rows.Count > 0; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(0, Query("select * from [ST_TK_9107]").Rows.Count);
            Assert.Empty(Directory.GetDirectories(Dir("9107")));
        }

        [Fact]
        public void SearchFindsQuestionsByNumberAndByText()
        {
            Open("9108");
            Create(qs, "9108", "T10查找");
            Row("9108", "T10苹果", "1", "2", "0", "", "A");
            Row("9108", "T10香蕉", "1", "2", "0", "", "A");
            Row("9108", "T10苹果派", "1", "2", "0", "", "A");
            QuestionAdmin qa = Enter(qs, "9108");
            // Typing a number filters at once; the second inserted question is the one found as 2.
            Get<TextBox>(qa, "txtQuestionSelectID").Text = "2";
            Assert.Equal("T10香蕉", qa.qgSingle.Items[0].SubItems[2].Text);
            Assert.Equal(1, qa.qgSingle.Items.Count);
            Get<RadioButton>(qa, "rbQuestionSelectName").Checked = true;
            // Text search matches both questions containing 苹果, listed in insert order.
            Get<TextBox>(qa, "txtQuestionSelectName").Text = "苹果";
            Assert.Equal(2, qa.qgSingle.Items.Count);
            Assert.Equal("T10苹果派", qa.qgSingle.Items[1].SubItems[2].Text);
            // The doubled quote is stored as one, so the text is T10橘's.
            Row("9108", "T10橘''s", "1", "2", "0", "", "A");
            Get<TextBox>(qa, "txtQuestionSelectName").Text = "'s"; // a quote in the search text
            Assert.Equal(1, qa.qgSingle.Items.Count);
            Assert.Equal("T10橘's", qa.qgSingle.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void FilterListsQuestionsOfTheChosenDifficultyAndTopic()
        {
            Open("9109");
            Create(qs, "9109", "T10筛选");
            Row("9109", "T10易Word", "1", "2", "0", "", "A");
            Row("9109", "T10难Word", "1", "2", "2", "", "A");
            Row("9109", "T10难Excel", "1", "3", "2", "", "A");
            QuestionAdmin qa = Enter(qs, "9109");
            Assert.Equal(3, qa.qgSingle.Items.Count);
            // Opens the filter choices; rbCramped keeps the two questions with NYD 2, and Word
            // then keeps the one with ZSD 2.
            Ui.Click(qa, "lbSelectmode_Click");
            Get<RadioButton>(qa, "rbCramped").Checked = true;
            Assert.Equal(2, qa.qgSingle.Items.Count);
            Get<RadioButton>(qa, "rbWord").Checked = true;
            Assert.Equal(1, qa.qgSingle.Items.Count);
            Assert.Equal("T10难Word", qa.qgSingle.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void CutMovesTheQuestionToTheOtherBank()
        {
            Open("9110", "9111");
            Create(qs, "9110", "T10移出");
            Create(qs, "9111", "T10移入");
            Row("9110", "T10搬走", "1", "2", "1", "p.png", "C");
            Directory.CreateDirectory(Path.Combine(Dir("9110"), LastTH("9110")));
            // The question's picture file, which must move with it.
            File.WriteAllText(Path.Combine(Dir("9110"), LastTH("9110") + "/p.png"), "x");
            QuestionAdmin qa = Enter(qs, "9110");
            qa.qgSingle.Items[0].Selected = true;
            // Cut, then copy into the chosen bank, moves the question: it leaves the source table
            // and its file goes to the target bank's folder under the new number.
            Ui.Call(qa, "cut");
            Get<ComboBox>(qa, "cbCopy").SelectedItem = "T10移入";
            Ui.Click(qa, "btnCopy_Click");

            Assert.Equal(0, Query("select * from [ST_TK_9110]").Rows.Count);
            DataRow row = Query("select * from [ST_TK_9111]").Rows[0];
            Assert.Equal("T10搬走|C|p.png", string.Join("|", row["TMMS"], row["DA"], row["TP"]));
            Assert.True(File.Exists(Path.Combine(Dir("9111"), row["TH"] + "/p.png")));
        }

        [Fact]
        public void ExportedBankImportsIntoANewBankWithTheSameQuestions()
        {
            Open("9112", "9113");
            Create(qs, "9112", "T10导出");
            Row("9112", "T10选择", "1", "2", "0", "p.png", "D");
            Directory.CreateDirectory(Path.Combine(Dir("9112"), LastTH("9112")));
            File.WriteAllText(Path.Combine(Dir("9112"), LastTH("9112") + "/p.png"), "x");
            Row("9112", "T10操作：a.doc", "5", "2", "1", "", "");
            // The operation question gets a step row in ST_CZT_ with its TH and a file in its
            // folder.
            Access.ExecNonQuery(LocalDb.strConn, "insert into [ST_CZT_9112](TH,MS,CZM,CS1,CS2,CS3,CS4,CS5,CS6,CS7,CS8,SFJF) values(" + LastTH("9112") + ",'T10加粗',3,'a','','','','','','','',1)");
            Directory.CreateDirectory(Path.Combine(Dir("9112"), LastTH("9112")));
            File.WriteAllText(Path.Combine(Dir("9112"), LastTH("9112") + "/a.doc"), "y");
            // The tick count keeps each run's folder new.
            string folder = Path.Combine(Path.GetTempPath(), "t10.export" + Environment.TickCount); // a dot in a parent folder
            Directory.CreateDirectory(folder);

            Pick(qs, "9112");
            Ui.OnModal = Answer(Path.Combine(folder, "bank.xls"));
            Ui.Click(qs, "btnQuestionGroupOut_Click");
            // Export runs on the bank panel's thread th and is checked once that thread ends.
            Ui.Wait(Ui.Get<Thread>(qs.questionGroupAdminSet1, "th"));
            // Exporting to bank.xls writes a folder named bank with the sheet and the question
            // files under souseFile/TH.
            string xls = Path.Combine(folder, "bank/bank.xls");
            Assert.True(File.Exists(xls));
            Assert.True(File.Exists(Path.Combine(folder, "bank/souseFile/" + LastTH("9112") + "/a.doc")));

            Ui.Click(qs, "btnQuestionGroupIn_Click");
            // Import opens the create dialog in its Join mode, which asks for the sheet after OK.
            Assert.Equal("Join", qs.qgc.act);
            qs.qgc.txtQuestionGroupID.Text = "9113";
            qs.qgc.txtQuestionGroupName.Text = "T10导入";
            Ui.OnModal = Answer(xls);
            Ui.Click(qs.qgc, "btnOK_Click");
            Ui.Wait(Ui.Get<Thread>(qs.questionGroupAdminSet1, "th"));
            Assert.Contains("导入成功！", Ui.Messages);

            DataTable questions = Query("select * from [ST_TK_9113] order by TH");
            Assert.Equal(2, questions.Rows.Count);
            DataRow first = questions.Rows[0], second = questions.Rows[1];
            Assert.Equal("T10选择|1|2|0|p.png|D", string.Join("|", first["TMMS"], first["TX"], first["ZSD"], first["NYD"], first["TP"], first["DA"]));
            Assert.Equal("T10操作：a.doc|5", string.Join("|", second["TMMS"], second["TX"]));
            DataRow step = Query("select * from [ST_CZT_9113]").Rows[0];
            // The imported step is linked to the new number of the operation question in bank
            // 9113.
            Assert.Equal(second["TH"].ToString() + "|T10加粗|3|1", string.Join("|", step["TH"], step["MS"], step["CZM"], step["SFJF"]));
            Assert.True(File.Exists(Path.Combine(Dir("9113"), first["TH"] + "/p.png")));
            Assert.True(File.Exists(Path.Combine(Dir("9113"), second["TH"] + "/a.doc")));
            Directory.Delete(folder, true);
        }
    }
}
