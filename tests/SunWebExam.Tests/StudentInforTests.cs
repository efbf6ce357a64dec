/*
 * These are xUnit tests that drive the candidate form through its own controls and handlers, then
 * check the rows it wrote to the local database. xUnit builds a new instance for each test, so the
 * constructor resets the temp folder, ensures a school row exists and seeds two classes. Dispose
 * removes every candidate numbered 95… and every class T5… again. Helpers fill and save the form,
 * select grid rows and write small pictures and import files. A modal hook, answered by Accept or
 * a scripted lambda, clicks through dialogs the handlers open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sun.WebExam;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>考生信息 (FmStudentInfor) jobs on candidates numbered 95…, classes T5…</summary>
    public class StudentInforTests : IDisposable
    {
        /// <summary>
        /// Scratch folder for pictures and import or export files; it is wiped and recreated before
        /// every test, not after.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "t5");
        /// <summary>
        /// One database object is shared by all tests; each test's data is told apart only by the
        /// 95… and T5… prefixes.
        /// </summary>
        static readonly Sun.WebExam.Classes.LocalDb Db = new Sun.WebExam.Classes.LocalDb();
        /// <summary>
        /// A fresh form for each test, created after the seed rows exist and disposed in Dispose.
        /// </summary>
        readonly FmStudentInfor fm;

        public StudentInforTests()
        {
            // Armed before any form is built, so later message boxes and modal dialogs go through
            // Ui.
            Ui.Arm();
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
            Directory.CreateDirectory(Dir);
            // The candidate form may reach FmMain.TheMain, so a plain Form is put there when none
            // is live.
            if (FmMain.TheMain == null || FmMain.TheMain.IsDisposed) FmMain.TheMain = new Form();
            // Only an empty school table gets a row, so an existing school is reused rather than
            // duplicated.
            if (Db.ExecScalar("select count(id) from xx_kdxx") == 0)
                Db.ExecCommand("insert into xx_kdxx(xxdm,xxmc,lrks) values('0001','T5考点','1')");
            // SchoolID takes the first school code; seeded classes and imported candidates are
            // checked against it.
            FmMain.SchoolID = Db.ExecuteScalar("select xxdm from xx_kdxx").ToString().Trim();
            // Clearing before seeding removes leftovers from a run that ended without Dispose, so
            // the class inserts below cannot collide.
            Clean();
            Db.ExecCommand(new[] { "insert into xx_bj(bh,bjmc,xxdm) values('T51','T5一班','" + FmMain.SchoolID + "')",
                "insert into xx_bj(bh,bjmc,xxdm) values('T52','T5二班','" + FmMain.SchoolID + "')" });
            fm = new FmStudentInfor();
            fm.Show();
        }

        /// <summary>
        /// The form goes first, then the rows, so nothing on it still refers to the deleted data.
        /// </summary>
        public void Dispose() { fm.Dispose(); Clean(); }

        static void Clean()
        {
            // The three deletes match the prefixes every test uses: candidate numbers 95… in both
            // candidate tables, class codes T5….
            Db.ExecCommand(new[] { "delete from xs_jbxx where xjh like '95%'", "delete from xs_ksxx where xjh like '95%'", "delete from xx_bj where bh like 'T5%'" });
        }

        /// <summary>
        /// Finds a field of the form by name and type; a wrong name or type fails inside Ui.Get.
        /// </summary>
        T C<T>(string name) { return Ui.Get<T>(fm, name); }
        static object Q(string sql) { return Db.ExecuteScalar(sql); }
        /// <summary>
        /// Read again on every use, so it reflects the grid's current filter after a find or a
        /// save.
        /// </summary>
        DataView View { get { return C<DataView>("dv"); } }

        /// <summary>
        /// Fills the form in add mode and saves: sex is index 0, which the first test expects to
        /// store as 男, and class is always T51.
        /// </summary>
        void Add(string xjh, string xm, string zkzh)
        {
            C<RadioButton>("rbAdd").Checked = true;
            C<TextBox>("txtXJH").Text = xjh;
            C<TextBox>("txtXM").Text = xm;
            C<ComboBox>("cbbXB").SelectedIndex = 0;
            C<ComboBox>("cbbBJ").SelectedValue = "T51";
            C<TextBox>("txtExamNo").Text = zkzh;
            Ui.Click(fm, "btnSave_Click");
        }

        /// <summary>
        /// Linear scan of the view by trimmed number; an absent number throws with that number, so
        /// `Row(x) &gt;= 0` really asserts that the row is shown.
        /// </summary>
        int Row(string xjh)
        {
            for (int i = 0; i < View.Count; i++)
                if (View[i]["xjh"].ToString().Trim() == xjh) return i;
            throw new InvalidOperationException(xjh);
        }

        /// <summary>
        /// The first number becomes the current row, which the edit test expects to switch the form
        /// to update mode; every listed number is then also selected for multi-row handlers.
        /// </summary>
        void Pick(params string[] xjhs)
        {
            C<DataGrid>("dgKSXX").CurrentRowIndex = Row(xjhs[0]);
            foreach (string x in xjhs) C<DataGrid>("dgKSXX").Select(Row(x));
        }

        static byte[] Picture(string file, ImageFormat format)
        {
            // A 4×4 bitmap with one red pixel, saved in the given format; the returned bytes are
            // what the database is later compared with.
            using (Bitmap b = new Bitmap(4, 4)) { b.SetPixel(1, 1, Color.Red); b.Save(file, format); }
            return File.ReadAllBytes(file);
        }

        /// <summary>Lets the window's thread run for count rounds of 30 ms.</summary>
        static void Pump(int count, Func<bool> done = null)
        {
            // The check runs before each round, so a done condition already true makes no round;
            // at most count × 30 ms pass, e.g. 100 rounds is about 3 seconds.
            for (int i = 0; i < count && (done == null || !done()); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(30); }
        }

        /// <summary>Answers a file dialog with the name preset in it, a folder dialog with its SelectedPath,
        /// a print dialog with the default printer. Waits first: closing Mono's file dialog while it
        /// still makes thumbnails of the pictures in its folder deadlocks.</summary>
        static void Accept(Form f)
        {
            Pump(10);
            // Clicks the first button labelled Open, Save or OK, which takes the name or path
            // already set on the dialog.
            foreach (Control c in f.Controls)
                if (c is Button && (c.Text == "Open" || c.Text == "Save" || c.Text == "OK")) { ((Button)c).PerformClick(); return; }
            // Dialogs without such a button are closed as accepted.
            f.DialogResult = DialogResult.OK;
        }

        [Fact]
        public void AddSavesCandidateTicketClassAndBlankPhoto()
        {
            Add("9500001", "张三", "95000001");
            Assert.Equal("张三", Q("select xm from xs_jbxx where xjh='9500001'"));
            Assert.Equal("男", Q("select xb from xs_jbxx where xjh='9500001'"));
            Assert.Equal("T51", Q("select bh from xs_jbxx where xjh='9500001'"));
            Assert.Equal("95000001", Q("select zkzh from xs_ksxx where xjh='9500001'"));
            // A new candidate with no photo still gets a byte array, not a null, in zp.
            Assert.IsType<byte[]>(Q("select zp from xs_jbxx where xjh='9500001'"));
            Assert.True(Row("9500001") >= 0);
        }

        [Fact]
        public void SaveRefusesEmptyNameAndTakenNumber()
        {
            // An empty name is refused with exactly one message and no row.
            Add("9500001", "", "95000001");
            Assert.Equal(new[] { "请将信息填写完整！" }, Ui.Messages);
            Assert.Equal(0, Db.ExecScalar("select count(*) from xs_jbxx where xjh='9500001'"));
            Add("9500001", "张三", "95000001");
            // Index 1 shows that the successful second add raised no message; the refused third
            // add keeps the first ticket number.
            Add("9500001", "张三", "95000002");
            Assert.Equal("学籍号已经存在！", Ui.Messages[1]);
            Assert.Equal("95000001", Q("select zkzh from xs_ksxx where xjh='9500001'"));
        }

        [Fact]
        public void EditChangesNameSexClassAndTicket()
        {
            Add("9500001", "张三", "95000001");
            Pick("9500001");
            Assert.True(C<RadioButton>("rbUpdate").Checked);
            C<TextBox>("txtXM").Text = "李四";
            C<ComboBox>("cbbXB").SelectedIndex = 1;
            C<ComboBox>("cbbBJ").SelectedValue = "T52";
            // Sex index 1 is expected to be stored as 女.
            C<TextBox>("txtExamNo").Text = "95000009";
            Ui.Click(fm, "btnSave_Click");
            Assert.Equal("李四", Q("select xm from xs_jbxx where xjh='9500001'"));
            Assert.Equal("女", Q("select xb from xs_jbxx where xjh='9500001'"));
            Assert.Equal("T52", Q("select bh from xs_jbxx where xjh='9500001'"));
            Assert.Equal("95000009", Q("select zkzh from xs_ksxx where xjh='9500001'"));
        }

        [Fact]
        public void DeleteRemovesSelectedCandidatesAndTickets()
        {
            Add("9500001", "张三", "95000001");
            Add("9500002", "王五", "95000002");
            Add("9500003", "赵六", "95000003");
            // Rows 1 and 3 are picked, leaving the middle one; both tables must lose exactly those
            // two.
            Pick("9500001", "9500003");
            Ui.Click(fm, "btnDelete_Click");
            Assert.Equal(1, Db.ExecScalar("select count(*) from xs_jbxx where xjh like '95%'"));
            Assert.Equal(1, Db.ExecScalar("select count(*) from xs_ksxx where xjh like '95%'"));
            Assert.Equal("9500002", Q("select xjh from xs_jbxx where xjh like '95%'"));
        }

        [Fact]
        public void FindFiltersByNumberThenByName()
        {
            Add("9500001", "张三", "95000001");
            Add("9500002", "王五", "95000002");
            // A number prefix with an empty name matches both candidates; adding a name part
            // narrows it to one.
            C<TextBox>("txtXJH").Text = "950000";
            C<TextBox>("txtXM").Text = "";
            Ui.Click(fm, "btnFind_Click");
            Assert.Equal(2, View.Count);
            C<TextBox>("txtXM").Text = "王";
            Ui.Click(fm, "btnFind_Click");
            Assert.Equal("9500002", View[0]["xjh"].ToString().Trim());
            Assert.Equal(1, View.Count);
        }

        [Fact]
        public void GroupSetsClassOfSelectedRows()
        {
            Add("9500001", "张三", "95000001");
            Add("9500002", "王五", "95000002");
            Add("9500003", "赵六", "95000003");
            // Only the two selected rows move to the class now chosen in the combo; the third
            // keeps T51.
            Pick("9500001", "9500002");
            C<ComboBox>("cbbBJ").SelectedValue = "T52";
            Ui.Click(fm, "btnGroup_Click");
            Assert.Equal(2, Db.ExecScalar("select count(*) from xs_jbxx where xjh like '95%' and bh='T52'"));
            Assert.Equal("T51", Q("select bh from xs_jbxx where xjh='9500003'"));
        }

        [Fact]
        public void PhotoFromFileGoesToTheCandidate()
        {
            Add("9500001", "张三", "95000001");
            Pick("9500001");
            byte[] photo = Picture(Path.Combine(Dir, "a.jpg"), ImageFormat.Jpeg);
            // The dialog is preset with the file, so Accept's Open click loads exactly that
            // picture.
            C<OpenFileDialog>("ofdLoadPhoto").FileName = Path.Combine(Dir, "a.jpg");
            Ui.OnModal = Accept;
            Ui.Click(fm, "btnUpdatePic_Click");
            Assert.Equal(photo, Q("select zp from xs_jbxx where xjh='9500001'"));
        }

        [Fact]
        public void PhotosFromFolderMatchNumberOrName()
        {
            Add("9500001", "张三", "95000001");
            Add("9500002", "王五", "95000002");
            Add("9500003", "李四", "95000003");
            // Files are matched by number, by name, and by a number with an upper-case extension,
            // each in a different format.
            byte[] byNumber = Picture(Path.Combine(Dir, "9500001.jpg"), ImageFormat.Jpeg);
            byte[] byName = Picture(Path.Combine(Dir, "王五.bmp"), ImageFormat.Bmp);
            byte[] upperCase = Picture(Path.Combine(Dir, "9500003.JPG"), ImageFormat.Jpeg);
            C<FolderBrowserDialog>("folderBrowserDialog1").SelectedPath = Dir;
            Ui.OnModal = Accept;
            Ui.Click(fm, "btnPhoto_Click");
            // Index 1 is used because the completion text is expected as the second collected
            // message.
            Assert.Equal("录入完毕!", Ui.Messages[1]);
            Assert.Equal(byNumber, Q("select zp from xs_jbxx where xjh='9500001'"));
            Assert.Equal(byName, Q("select zp from xs_jbxx where xjh='9500002'"));
            Assert.Equal(upperCase, Q("select zp from xs_jbxx where xjh='9500003'"));
        }

        [Fact]
        public void CameraFrameGoesToTheCurrentCandidate()
        {
            Add("9500001", "张三", "95000001");
            Add("9500002", "王五", "95000002");
            Pick("9500002");
            Ui.Click(fm, "btnPlay_Click");
            // The handler opens the camera panel as a non-modal window, so it is found among the
            // open forms.
            Form camera = Application.OpenForms.OfType<Lorririx.API.Video.FmControlPanel>().Last();
            byte[] photo = Picture(Path.Combine(Dir, "c.jpg"), ImageFormat.Jpeg);
            // A picture file is fed to the panel as its frame; the capture must land on the
            // current row, 9500002, and not on the other candidate.
            Ui.Get<OpenFileDialog>(camera, "ofdFrame").FileName = Path.Combine(Dir, "c.jpg");
            Ui.OnModal = Accept;
            Ui.Click(camera, "btnOpen_Click");
            Ui.Click(camera, "btnCapture_Click");
            camera.Close();
            Assert.Equal(photo, Q("select zp from xs_jbxx where xjh='9500002'"));
            Assert.NotEqual(photo, Q("select zp from xs_jbxx where xjh='9500001'"));
        }

        [Fact]
        public void PrintPreviewsAndPrintsTheWholeList()
        {
            Add("9500001", "张三", "95000001");
            Ui.Click(fm, "btnPrint_Click");
            Form print = Application.OpenForms.OfType<FmStudentInforPrint>().Last();
            // The preview is held open until at least one page has been drawn or about 3 seconds
            // pass, then cancelled.
            Ui.OnModal = f => { Pump(100, () => Ui.Get<int>(print, "printPage") > 0); f.DialogResult = DialogResult.Cancel; };
            Ui.Click(print, "btnPreview_Click");
            Assert.True(Ui.Get<int>(print, "printPage") >= 1);
            // After previewing, the row counter equals the view's count, so every row reached a
            // page.
            Assert.Equal(Ui.Get<DataView>(print, "dv").Count, Ui.Get<int>(print, "printRow"));
            // printRow is private and left at the end by the preview; it is reset to 0 by
            // reflection so printing starts at the first row again.
            typeof(FmStudentInforPrint).GetField("printRow", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(print, 0);
            Ui.OnModal = Accept;
            Ui.Click(print, "btnPrint_Click");
            // Printing through the default printer must raise no message at all.
            Assert.Empty(Ui.Messages);
            print.Close();
        }

        [Fact]
        public void ClassMaintenanceAddsRenamesDeletesAndRebinds()
        {
            // Scripted class dialog: add T59, rename it, delete the seeded T52, then exit; the
            // order matters because the rename reuses the code typed for the add.
            Ui.OnModal = f =>
            {
                Ui.Get<TextBox>(f, "txtBH").Text = "T59";
                Ui.Get<TextBox>(f, "txtBJMC").Text = "T5新班";
                Ui.Click(f, "btnAdd_Click");
                Ui.Get<TextBox>(f, "txtBJMC").Text = "T5改名";
                Ui.Click(f, "btnUpdate_Click");
                Ui.Get<TextBox>(f, "txtBH").Text = "T52";
                Ui.Click(f, "btnDelete_Click");
                Ui.Click(f, "btnExit_Click");
            };
            Ui.Call(fm, "linkLabelClass_LinkClicked", null, null);
            Assert.Equal("T5改名", Q("select bjmc from xx_bj where bh='T59'"));
            Assert.Equal(0, Db.ExecScalar("select count(*) from xx_bj where bh='T52'"));
            // The class combo must be rebound after the dialog, so its table holds T59 and no
            // longer T52.
            DataTable classes = (DataTable)C<ComboBox>("cbbBJ").DataSource;
            Assert.Single(classes.Select("bh='T59'"));
            Assert.Empty(classes.Select("bh='T52'"));
        }

        /// <summary>Opens 导入 from FmStudentInfor and imports file with the given type and column names.</summary>
        void Import(int type, string file, string table, params string[] names)
        {
            // Only the import form is scripted; any other dialog it opens, such as the file or
            // folder dialog, is answered by Accept.
            Ui.OnModal = f =>
            {
                if (!(f is FmImportStudentInfo)) { Accept(f); return; }
                Ui.Get<ComboBox>(f, "cbbType").SelectedIndex = type;
                Ui.Get<OpenFileDialog>(f, "ofdImport").FileName = file;
                Ui.Click(f, "btnBrowsing_Click");
                Ui.Get<TextBox>(f, "txtTableName").Text = table;
                // names lines up with these five boxes in order; a null name leaves that column's
                // check box unchecked, so it is not imported.
                string[] boxes = { "XJH", "XM", "XB", "BH", "ZKZH" };
                for (int i = 0; i < boxes.Length; i++)
                {
                    Ui.Get<CheckBox>(f, "cb" + boxes[i]).Checked = names[i] != null;
                    Ui.Get<TextBox>(f, "txt" + boxes[i]).Text = names[i];
                }
                Ui.Click(f, "btnImport_Click");
                // The import form is closed as accepted after its import handler has run.
                f.DialogResult = DialogResult.OK;
            };
            Ui.Click(fm, "btnInput_Click");
        }

        [Fact]
        public void ExportWritesASheetThatImportsBack()
        {
            Add("9500001", "张三", "95000001");
            // Accept's Save click keeps the dialog's default name, which must be the school code
            // plus the fixed suffix inside Dir.
            C<SaveFileDialog>("ofdOutput").InitialDirectory = Dir;
            Ui.OnModal = Accept;
            Ui.Click(fm, "btnOutput_Click");
            string file = C<SaveFileDialog>("ofdOutput").FileName;
            Assert.Equal(Path.Combine(Dir, FmMain.SchoolID + "考点的考生信息.xls"), file);
            Assert.True(File.Exists(file));
            Db.ExecCommand("delete from xs_jbxx where xjh='9500001'");
            // Type 0 reads the exported sheet back; the ticket column is left out, and the
            // candidate row must come back with name and class.
            Import(0, file, "", "学籍号", "姓名", "性别", "类别号", null);
            Assert.Equal("张三", Q("select xm from xs_jbxx where xjh='9500001'"));
            Assert.Equal("T51", Q("select bh from xs_jbxx where xjh='9500001'"));
            Assert.True(Row("9500001") >= 0);
        }

        /// <summary>
        /// The middle row has an empty number, so the third row, 9500013, must not be imported.
        /// </summary>
        static readonly string[][] Source = { new[] { "9500011", "赵六", "1", "T52", "95000011" }, new[] { "", "", "", "", "" }, new[] { "9500013", "钱七", "2", "T52", "95000013" } };

        /// <summary>FoxPro .dbf (1), Access .mdb (2), XML (3): mapped columns go in, xb code 1 becomes 男, rows after an empty number are left out.</summary>
        [Theory, InlineData(1), InlineData(2), InlineData(3)]
        public void ImportReadsMappedColumnsUpToTheFirstEmptyNumber(int type)
        {
            string[] names = { "XH", "MC", "XBDM", "LB", "KH" };
            // Index 0 of the extension list is never used here; type selects both the extension
            // and the writer.
            string file = Path.Combine(Dir, "stu" + new[] { "", ".dbf", ".mdb", ".xml" }[type]);
            if (type == 1) WriteDbf(file, names, Source);
            else if (type == 2) WriteMdb(file, names, Source);
            else
            {
                // The XML form is a DataTable named stu, so the table name given to the import is
                // the same for all three types.
                DataTable t = new DataTable("stu");
                foreach (string n in names) t.Columns.Add(n);
                foreach (string[] r in Source) t.Rows.Add(r);
                t.WriteXml(file);
            }
            Import(type, file, "stu", names);
            Assert.Equal("赵六", Q("select xm from xs_jbxx where xjh='9500011'"));
            Assert.Equal("男", Q("select xb from xs_jbxx where xjh='9500011'"));
            Assert.Equal("T52", Q("select bh from xs_jbxx where xjh='9500011'"));
            // Imported rows get the current school code, which is not a column of the source.
            Assert.Equal(FmMain.SchoolID, Q("select xxdm from xs_jbxx where xjh='9500011'"));
            Assert.Equal("95000011", Q("select zkzh from xs_ksxx where xjh='9500011'"));
            Assert.Equal(0, Db.ExecScalar("select count(*) from xs_jbxx where xjh='9500013'"));
            Assert.True(Row("9500011") >= 0);
        }

        /// <summary>A dBASE III table of 20-character text fields, GBK text.</summary>
        static void WriteDbf(string path, string[] names, string[][] rows)
        {
            // Code page 936 encodes the field names and the Chinese values.
            Encoding gb = Encoding.GetEncoding(936);
            // Each field is 20 bytes and each record has one leading flag byte; with five names
            // the header is 33 + 160 = 193 and a record 1 + 100 = 101 bytes, so three rows make
            // 193 + 303 + 1 = 497 bytes.
            int len = 20, header = 33 + 32 * names.Length, rec = 1 + len * names.Length;
            byte[] b = new byte[header + rec * rows.Length + 1];
            // Per dBASE III: version byte 3, a 0x0D ending the field list and 0x1A ending the
            // file; byte 29 is set to 0x7A.
            b[0] = 3; b[29] = 0x7A; b[header - 1] = 0x0D; b[b.Length - 1] = 0x1A;
            // The record count as four bytes at offset 4, then header and record lengths as two
            // bytes each at 8 and 10.
            BitConverter.GetBytes(rows.Length).CopyTo(b, 4);
            BitConverter.GetBytes((short)header).CopyTo(b, 8);
            BitConverter.GetBytes((short)rec).CopyTo(b, 10);
            for (int i = 0; i < names.Length; i++)
            {
                // Each 32-byte field descriptor starts at 32: name first, type 'C' at offset 11,
                // length at offset 16.
                gb.GetBytes(names[i]).CopyTo(b, 32 + 32 * i);
                b[43 + 32 * i] = (byte)'C'; b[48 + 32 * i] = (byte)len;
                for (int r = 0; r < rows.Length; r++)
                    Array.Copy(gb.GetBytes(rows[r][i].PadRight(len)), 0, b, header + r * rec + 1 + i * len, len);
            }
            // A space flag marks every record as not deleted.
            for (int r = 0; r < rows.Length; r++) b[header + r * rec] = (byte)' ';
            File.WriteAllBytes(path, b);
        }

        /// <summary>An Access file of the Jet stand-in's own format (SQLite).</summary>
        static void WriteMdb(string path, string[] names, string[][] rows)
        {
            using (Mono.Data.Sqlite.SqliteConnection c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + path))
            {
                c.Open();
                IDbCommand cmd = c.CreateCommand();
                // Every column is text, and each row is inserted as quoted literals in names
                // order.
                cmd.CommandText = "create table stu (" + string.Join(" text,", names) + " text)";
                cmd.ExecuteNonQuery();
                foreach (string[] r in rows)
                {
                    cmd.CommandText = "insert into stu values ('" + string.Join("','", r) + "')";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
