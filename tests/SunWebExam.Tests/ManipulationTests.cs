/*
 * Drives the operation-question authoring dialog through its own event handlers and checks what it
 * writes to the user bank. Author opens the main window, enters the question bank, selects the
 * operation tab, a topic, easy difficulty and add mode, then clicks 执行. Ui.OnModal catches the
 * QuestionManipulation dialog, runs the test's callback on it and closes it. PickFile, Fill and
 * Temp are called inside that callback to choose a file and fill panel inputs. Afterwards the
 * tests compare LastTH before and after and read the new ST_TK_USER row and its ST_CZT_USER steps.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Sun.WebExam;
using Sun.WebExam.DataAccess;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin;
using Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation;
using Ppt = Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.PowerpointPanel;
using Acc = Sun.WebExam.ExamPointShow.QuestionGroupAdmin.Manipulation.AccessPanel;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>操作题: 题库管理 → 用户题库 → the operation tab → 添加 opens QuestionManipulation, which authors and saves the question.</summary>
    public class ManipulationTests
    {
        /// <summary>
        /// Returns the first table of the result, so every caller's SQL must produce at least one
        /// table.
        /// </summary>
        static DataTable Query(string sql)
        {
            return Access.ExecDataSet(LocalDb.strConn, sql).Tables[0];
        }

        static int LastTH()
        {
            object th = Query("select max(TH) from [ST_TK_USER]").Rows[0][0];
            // max(TH) over an empty table gives DBNull, which is reported as 0, so a later
            // question numbered 1 or more still passes the "th > before" checks.
            return th is DBNull ? 0 : Convert.ToInt32(th);
        }

        /// <summary>Opens the user bank's operation tab, picks the kind (topic radio) and clicks 执行 with 添加; author fills the QuestionManipulation dialog.</summary>
        static void Author(string ken, Action<QuestionManipulation> author)
        {
            Ui.Arm();
            Ui.Click(new FmMain(), "menuQuestionStoreroom_Click");
            QuestionStoreroom qs = QuestionStoreroom.qs;
            // pb_Click receives the group panel's control keyed "Question:2" as its sender, and
            // the enter click after it sets qs.qa, which is read next.
            Ui.Call(qs, "pb_Click", qs.questionGroupAdminSet1.panel1.Controls["Question:2"], EventArgs.Empty);
            Ui.Click(qs, "btnQuestionGroupEnter_Click");
            QuestionAdmin qa = qs.qa;
            TabControl tabs = Ui.Get<TabControl>(qa, "tbQuestion");
            tabs.SelectedTab = Ui.Get<TabPage>(qa, "tplManipulation");
            // ken is parsed as an index into this array, so "0" checks rbBase, "4" rbPowerpoint
            // and "6" rbInternet; any ken outside 0 to 6 throws before the dialog opens.
            string[] topics = { "rbBase", "rbWindows", "rbWord", "rbExcel", "rbPowerpoint", "rbAccess", "rbInternet" };
            Ui.Get<RadioButton>(qa, topics[int.Parse(ken)]).Checked = true;
            Ui.Get<RadioButton>(qa, "rbEasy").Checked = true;
            Ui.Get<RadioButton>(qa, "rbAdd").Checked = true;
            // A failure inside the callback is stored rather than thrown, so the dialog is still
            // closed with Cancel and the forms below are still disposed.
            Exception error = null;
            Ui.OnModal = delegate (Form f)
            {
                try { author((QuestionManipulation)f); }
                catch (Exception e) { error = e; }
                // Cancel only closes the dialog; saving has already happened through
                // btnQuestionAdd_Click inside the callback.
                f.DialogResult = DialogResult.Cancel;
            };
            // btnExec_Click shows the QuestionManipulation dialog modally, and the handler set
            // above runs while it is shown.
            Ui.Click(qa, "btnExec_Click");
            // Cleared so that a later modal form is not routed to this test's callback.
            Ui.OnModal = null;
            qa.Dispose();
            qs.Dispose();
            FmMain.TheMain.Dispose();
            // The stored failure is rethrown only after disposal, and ExceptionDispatchInfo keeps
            // its original stack, so an assertion inside the callback fails the test at its own
            // line.
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Answers the window's file dialog with path, through the dialog's own open button.</summary>
        static void PickFile(QuestionManipulation qm, string path)
        {
            // PickFile runs inside Author's handler, so that handler is saved here and restored
            // once the file dialog has been answered.
            Action<Form> outer = Ui.OnModal;
            Ui.OnModal = delegate (Form f)
            {
                BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
                // Reflection reads the shown form's private "owner" field to reach the FileDialog,
                // sets its private file-name combo box to path, then calls the open-button
                // handler, as if the path had been typed and Open clicked.
                FileDialog dialog = (FileDialog)f.GetType().GetField("owner", any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(dialog)).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", any).Invoke(dialog, new object[] { null, EventArgs.Empty });
            };
            Ui.Click(qm, "btnFile_Click");
            Ui.OnModal = outer;
        }

        /// <summary>Fills the shown operation panel's inputs in order: text boxes get the text, combo boxes select the item.</summary>
        static void Fill(QuestionManipulation qm, params string[] values)
        {
            int i = 0;
            // Only the first child panel of gbManipulationPanel is walked, in collection order;
            // labels and other controls take no value.
            foreach (Control c in qm.gbManipulationPanel.Controls[0].Controls)
                if (c is ComboBox)
                    ((ComboBox)c).SelectedItem = values[i++];
                else if (c is TextBox)
                    c.Text = values[i++];
            // If there are too few values, the index above throws; if there are too many, this
            // assertion fails. For example, "A1|B2|居中|靠上" has to meet exactly four inputs.
            Assert.Equal(values.Length, i);
        }

        static string Temp(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), "manipulation-test");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            // WriteAllText overwrites any file left by an earlier run; the text is stored as
            // GB2312 bytes, and the text-entry test expects it to load as 11 characters.
            File.WriteAllText(path, text, Encoding.GetEncoding("gb2312"));
            return path;
        }

        static DataTable Steps(int th)
        {
            // The rows are ordered by ID, which the tests read as the order in which the steps
            // were added.
            return Query("select * from [ST_CZT_USER] where TH=" + th + " order by ID");
        }

        static void Row(DataTable steps, int i, string czm, params string[] cs)
        {
            // Only CZM and the first cs.Length parameter columns are compared; any later CS
            // columns are left unchecked.
            Assert.Equal(czm, steps.Rows[i]["CZM"].ToString());
            for (int j = 0; j < cs.Length; j++)
                Assert.Equal(cs[j], steps.Rows[i]["CS" + (j + 1)].ToString());
        }

        /// <summary>Operations whose panel comes from Config\ControlXml\PanelManipulation.xml: pick the operation, fill its inputs,
        /// add the step (twice, then 删除 the last), save. The step's CZM and CS1.. are what the kind's grader reads.</summary>
        [Theory]
        [InlineData("1", null, -1, "创建文件夹", "sun|www", "11", "sun\\|www\\")]
        [InlineData("2", "q.doc", 0, "设置字体", "标题|黑体", "21", "标题|黑体")]
        [InlineData("3", "t.xls", -1, "对齐方式", "A1|B2|居中|靠上", "33", "A1|B2|居中|靠上")]
        [InlineData("6", null, -1, "网页另存为文本文件", "http://127.0.0.1/|page", "66", "http://127.0.0.1/|page")]
        public void PanelOperationIsSavedAsTheGradersStep(string ken, string file, int category, string operation, string values, string czm, string cs)
        {
            // Category -1 picks the operation straight from cbManipulationType; otherwise the
            // category index is selected first and the operation is taken from
            // cbManipulationType2. The values are split on '|' for Fill, and cs on '|' for the
            // eight expected parameters.
            int before = LastTH();
            Author(ken, delegate (QuestionManipulation qm)
            {
                if (file != null)
                    PickFile(qm, Temp(file, "x"));
                if (category >= 0)
                {
                    qm.cbManipulationType.SelectedIndex = category;
                    qm.cbManipulationType2.SelectedItem = operation;
                }
                else
                    qm.cbManipulationType.SelectedItem = operation;
                Fill(qm, values.Split('|'));
                // The step is added twice and 删除 then removes the last one, so exactly one graded
                // step must remain; this is checked by the row count below.
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnDel_Click");
                Ui.Click(qm, "btnQuestionAdd_Click");
            });
            // An empty message list means no message box was shown while authoring or saving.
            Assert.Empty(Ui.Messages);

            int th = LastTH();
            Assert.True(th > before);
            DataRow q = Query("select * from [ST_TK_USER] where TH=" + th).Rows[0];
            Assert.Equal("5", q["TX"].ToString());
            Assert.Equal(ken, q["ZSD"].ToString());
            // The rbEasy choice made in Author is stored as NYD 0.
            Assert.Equal("0", q["NYD"].ToString());
            DataTable steps = Steps(th);
            Assert.Equal(file == null ? 1 : 2, steps.Rows.Count);
            if (file != null)
            {
                Assert.Equal(ken + "0", steps.Rows[0]["CZM"].ToString());
                Assert.Equal(file, steps.Rows[0]["CS1"].ToString());
                Assert.Equal("0", steps.Rows[0]["SFJF"].ToString());
                Assert.True(File.Exists(Path.Combine(Application.StartupPath, "USER", th.ToString(), file)));
            }
            // The graded step is always the last row, whether or not a file step comes before it.
            DataRow step = steps.Rows[steps.Rows.Count - 1];
            Assert.Equal(czm, step["CZM"].ToString());
            Assert.Equal("1", step["SFJF"].ToString());
            string[] expected = cs.Split('|');
            // All eight CS columns are checked, so unused parameters must be saved as empty
            // strings. For Windows, "sun|www" must be saved as sun\ and www\, with trailing
            // backslashes.
            for (int i = 0; i < 8; i++)
                Assert.Equal(i < expected.Length ? expected[i] : "", step["CS" + (i + 1)].ToString());
            Assert.False(step["MS"].ToString().Contains(" "));
            // For the Windows kind, MS must open with the generated instruction, and the parent
            // folder "sun" must be created in the question's USER folder.
            if (ken == "1")
            {
                Assert.StartsWith("请在本题位置的“sun”文件夹下创建一个新的文件夹，名称为“www”", step["MS"].ToString());
                Assert.True(Directory.Exists(Path.Combine(Application.StartupPath, "USER", th.ToString(), "sun")));
            }
        }

        [Fact]
        public void TextEntryIsSavedWithItsTextAndTime()
        {
            // an earlier run's question would be reported as the same text
            Access.ExecNonQuery(LocalDb.strConn, "delete from [ST_TK_USER] where TMMS='春眠不觉晓，处处闻啼鸟'");
            int before = LastTH();
            Author("0", delegate (QuestionManipulation qm)
            {
                // The file holds "春眠不觉晓，", a line break and "处处闻啼鸟"; the 11 characters expected
                // are 6 plus 5, so the line break is not counted.
                PickFile(qm, Temp("t.txt", "春眠不觉晓，\r\n处处闻啼鸟"));
                Assert.Equal(11, qm.tpp.TextLength);
                // the speed boxes: a letter is refused as the first key too; an empty box or 0 keeps the last speed
                TextBox easy = qm.tpp.txteasy;
                easy.Text = "";
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                // The KeyPress and KeyUp handlers are called with the easy box as sender, whatever
                // their names say.
                Ui.Call(qm.tpp, "txthard_KeyPress", easy, letter);
                Assert.True(letter.Handled);
                qm.tpp.rbmidder.Checked = true;
                qm.tpp.rbeasy.Checked = true;
                easy.Text = "0";
                Ui.Call(qm.tpp, "txtmidder_KeyUp", easy, new KeyEventArgs(Keys.D0));
                easy.Text = "10";
                Ui.Call(qm.tpp, "txtmidder_KeyUp", easy, new KeyEventArgs(Keys.D0));
                Ui.Click(qm, "btnQuestionAdd_Click");
            });
            Assert.Empty(Ui.Messages);
            int th = LastTH();
            Assert.True(th > before);
            DataRow q = Query("select * from [ST_TK_USER] where TH=" + th).Rows[0];
            Assert.Equal("5", q["TX"].ToString());
            Assert.Equal("0", q["ZSD"].ToString());
            // TMMS holds the text with its line break removed.
            Assert.Equal("春眠不觉晓，处处闻啼鸟", q["TMMS"].ToString());
            // 11 characters at the easy speed of 10 a minute: 66 seconds
            Assert.Equal("66", q["XX1"].ToString());
            // A text-entry question is saved without any ST_CZT_USER steps.
            Assert.Equal(0, Steps(th).Rows.Count);
        }

        /// <summary>PowerPoint: the four wizard steps; 删除 after step four takes back steps four and three, which are then added again.</summary>
        [Fact]
        public void PowerpointWizardIsSavedStepByStep()
        {
            int before = LastTH();
            Author("4", delegate (QuestionManipulation qm)
            {
                // The four wizard panels are fields of the dialog; the first is the one shown when
                // the dialog opens.
                Ppt.Step1 sp1 = Ui.Get<Ppt.Step1>(qm, "sp1");
                Ppt.Step2 sp2 = Ui.Get<Ppt.Step2>(qm, "sp2");
                Ppt.Step3 sp3 = Ui.Get<Ppt.Step3>(qm, "sp3");
                Ppt.Step4 sp4 = Ui.Get<Ppt.Step4>(qm, "sp4");
                Assert.Same(sp1, qm.gbManipulationPanel.Controls[0]);
                // The name is typed with .doc, but step 0 is expected as 演示.ppt, so the saved name
                // carries .ppt.
                sp1.PPT.Text = "演示.doc";
                Ui.Click(qm, "btnStepAdd_Click");
                sp2.rbInsertText.Checked = true;
                sp2.txtInsertText.Text = "你好";
                Ui.Click(qm, "btnStepAdd_Click");
                sp3.ckCatoon.Checked = true;
                sp3.cbCatoon.SelectedItem = "盒状";
                Ui.Click(qm, "btnStepAdd_Click");
                sp4.ckUpdate.Checked = true;
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnDel_Click");
                // After 删除, the panel shown is step three's, so the two clicks that follow re-add
                // steps three and four.
                Assert.Same(sp3, qm.gbManipulationPanel.Controls[0]);
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnQuestionAdd_Click");
            });
            Assert.Empty(Ui.Messages);
            int th = LastTH();
            Assert.True(th > before);
            Assert.Equal("4", Query("select ZSD from [ST_TK_USER] where TH=" + th).Rows[0][0].ToString());
            DataTable steps = Steps(th);
            // Four rows prove that the steps taken back by 删除 are not saved a second time.
            Assert.Equal(4, steps.Rows.Count);
            Row(steps, 0, "50", "演示.ppt");
            Assert.StartsWith("在相应序号目录下新建一个名为:“演示.ppt”", steps.Rows[0]["MS"].ToString());
            Row(steps, 1, "52", "你好");
            Row(steps, 2, "54", "盒状");
            // Step four's update checkbox becomes CZM 510 with an empty CS1.
            Row(steps, 3, "510", "");
        }

        /// <summary>Access: database file, table, the fields of step three (a field list), a row typed into step four's field boxes.</summary>
        [Fact]
        public void AccessWizardIsSavedWithFieldsAndRows()
        {
            int before = LastTH();
            Author("5", delegate (QuestionManipulation qm)
            {
                // "学生" is expected back as 学生.mdb in row 0.
                Ui.Get<Acc.Step1>(qm, "sa1").ACC.Text = "学生";
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Get<Acc.Step2>(qm, "sa2").textBox1.Text = "成绩";
                Ui.Click(qm, "btnStepAdd_Click");
                Acc.Step3 sa3 = Ui.Get<Acc.Step3>(qm, "sa3");
                Assert.Same(sa3, qm.gbManipulationPanel.Controls[0]);
                // Each btnAddCol_Click adds one field, and each field is saved as its own CZM 42
                // row of name, type and size.
                foreach (string[] col in new string[][] { new[] { "编号", "自动编号", "" }, new[] { "姓名", "文本", "10" }, new[] { "分数", "数字", "" } })
                {
                    sa3.txtColName.Text = col[0];
                    sa3.cbColType.SelectedItem = col[1];
                    sa3.txtColSize.Text = col[2];
                    Ui.Click(sa3, "btnAddCol_Click");
                }
                Ui.Click(qm, "btnStepAdd_Click");
                Acc.Step4 sa4 = Ui.Get<Acc.Step4>(qm, "sa4");
                // Step four offers 2 row columns for the 3 fields; the 自动编号 field 编号 gets no input
                // box, so only 姓名 and 分数 are filled.
                Assert.Equal(2, sa4.lvRow.Columns.Count);
                Control.ControlCollection boxes = sa4.qgaRowPanel.panel1.Controls;
                ((Acc.LabelTextLabel)boxes[0]).textBox1.Text = "张三";
                ((Acc.LabelTextLabel)boxes[1]).textBox1.Text = "90";
                Ui.Click(sa4, "btnAddRow_Click");
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnQuestionAdd_Click");
            });
            Assert.Empty(Ui.Messages);
            int th = LastTH();
            Assert.True(th > before);
            DataTable steps = Steps(th);
            // Six rows: file, table, three fields and one data row, with the row saved as
            // "name=value," pairs.
            Assert.Equal(6, steps.Rows.Count);
            Row(steps, 0, "40", "学生.mdb");
            Row(steps, 1, "41", "成绩");
            Row(steps, 2, "42", "编号", "自动编号", "");
            Row(steps, 3, "42", "姓名", "文本", "10");
            Row(steps, 4, "42", "分数", "数字", "");
            Row(steps, 5, "43", "姓名=张三,分数=90,");
        }

        /// <summary>A step with an empty parameter is refused ("您未填写参数！"), so the question has no step and is not saved.</summary>
        [Fact]
        public void StepWithAnEmptyParameterIsRefused()
        {
            int before = LastTH();
            Author("6", delegate (QuestionManipulation qm)
            {
                qm.cbManipulationType.SelectedItem = "浏览网页";
                // 浏览网页 has one input, which is filled with an empty string.
                Fill(qm, "");
                Ui.Click(qm, "btnStepAdd_Click");
                Ui.Click(qm, "btnQuestionAdd_Click");
            });
            // The step is refused first; then saving fails because no step was added, and the
            // messages come in that order.
            Assert.Equal(new[] { "您未填写参数！", "您未添加任何操作，该题目不能生成。" }, Ui.Messages);
            // An unchanged maximum TH shows that no question row was written.
            Assert.Equal(before, LastTH());
        }
    }
}
