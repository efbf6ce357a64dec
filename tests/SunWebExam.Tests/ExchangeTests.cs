/*
 * Tests the site's exchange with the exam centre, by FTP and by local folder, through FmSystemFTP
 * and FmSystemFTP_out. The Centre fixture is built once for the class: it writes the centre's
 * encrypted XML tables and an archive into a temporary Center folder, copies them to a local
 * folder, and starts a pyftpdlib server on a free loopback port that serves the temporary root. It
 * also snapshots xx_kdxx so it can restore that table at the end. Each test first repeats the
 * connect step with Ftp or Local, then clicks upload or download handlers and checks the database,
 * UniExaminfo and the folders on the server.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Writers;
using Sun.WebExam;
using Xunit;

namespace SunWebExam.Tests
{
    /// <summary>
    /// The exam centre's files, in an FTP server (pyftpdlib on 127.0.0.1, folder Center/) and in a
    /// local folder; the site's own rows of xx_kdxx are put back afterwards.
    /// </summary>
    public class Centre : IDisposable
    {
        /// <summary>
        /// A new GUID keeps concurrent or leftover runs apart. Local lies under Root, so the FTP
        /// server, which serves Root, can see it too.
        /// </summary>
        public string Root = Path.Combine(Path.GetTempPath(), "t7ftp" + Guid.NewGuid().ToString("N")), Local;
        public int Port;
        private Process server;
        /// <summary>
        /// The site's xx_kdxx rows as they were before the tests; Dispose writes them back.
        /// </summary>
        private DataSet kdxx;

        public Centre()
        {
            Local = Path.Combine(Root, "local");
            string center = Path.Combine(Root, "Center");
            Directory.CreateDirectory(center);
            Directory.CreateDirectory(Local);
            // The row for site T7S. msg lists the ids of the two kd_msg rows below, and xxmm holds
            // the download passcode that Passcode types in.
            Xml(center, "xx_kdxx", "xxdm,xxmc,xxdz,lxdh,jkr,zkg,xxqhm,ksks,xzsq,scsj,lrks,scks,xzks,xgsj,yjpf,ckcj,zkzh,csh,msg,xxmm",
                new object[] { "T7S", "七中", "", "", "", "", "", "1", "1", "1", "1", "1", "1", "", "1", "1", "1", "1", "7001,7002", "pw7" });
            Xml(center, "kd_msg", "id,rq,msg,rd", new object[] { "7001", "2024-05-01", "考试通知", "否" }, new object[] { "7002", "2024-05-02", "上传提醒", "否" });
            // T7J2 belongs to another school, T7X, so a download for T7S must skip it.
            Xml(center, "xs_jbxx", "xjh,xxdm,xm,xb,bh,zp", new object[] { "T7J1", "T7S", "张三", "男", "T7B", null }, new object[] { "T7J2", "T7X", "李四", "女", "T7B", null });
            Xml(center, "xs_ksxx", "xjh,zkzh,xxdm,ksh,kch,kcmc,kc,zwh,sfpf,kszt,jsjm,dlsj,lksj,yksj,zxzt",
                new object[] { "T7J1", "T7Z1", "T7S", "T7E", "1", "", "", "1", "0", "0", "", "", "", "", "0" });
            Xml(center, "xx_bj", "bh,bjmc,xxdm", new object[] { "T7B", "七年级一班", "T7S" });
            Xml(center, "ks_ksxx", "KSH,KSMC,KSRQ,JSRQ,KSSJ,CJFS,MBID,TKH,DLFS,ZFS,QYBZ", new object[] { "T7E", "期末考试", "2024-06-01", "2024-06-02", "90", "1", "T7M", "T7K", "1", "100", "1" });
            // Each of these tables gets one id column holding its own name; the tests only check
            // that their files arrive.
            foreach (string name in new[] { "ks_sj", "ks_sjxq", "ks_sjcs", "ks_sjmb", "st_tkxx", "st_tk_T7K", "st_czt_T7K" })
                Xml(center, name, "id", new object[] { name });
            // An archive with the single entry T7pack/q.txt, which the exam-info and bank
            // downloads are expected to unpack under UniExaminfo.
            using (Stream stream = File.Create(Path.Combine(center, "T7pack.rar")))
            using (IWriter writer = WriterFactory.Open(stream, ArchiveType.Zip, new WriterOptions(CompressionType.Deflate)))
                writer.Write("T7pack/q.txt", new MemoryStream(new byte[] { 113 }), null);
            foreach (string file in Directory.GetFiles(center))
                File.Copy(file, Path.Combine(Local, Path.GetFileName(file)));

            // Binding to port 0 lets the system choose a free port. It is read and released so the
            // FTP server can take it.
            TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            Port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // -w allows writes, so uploads can land under Root. The user and password here are the
            // ones Ftp logs in with.
            server = Process.Start(new ProcessStartInfo(File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -w -u t7 -P t7p -d " + Root) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read asynchronously and discarded, so a full pipe cannot stall the
            // server.
            server.ErrorDataReceived += delegate { };
            server.BeginErrorReadLine();
            // Polls up to 100 times at 100 ms, about ten seconds, until the server accepts a
            // connection. If it never does, the constructor still returns.
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", Port).Close(); break; }
                catch (SocketException) { System.Threading.Thread.Sleep(100); }
            new LocalDb().Exec4DS("select * from xx_kdxx", "xx_kdxx", out kdxx);
        }

        /// <summary>
        /// Columns are added without a type, so every value is stored as a string; a null cell
        /// becomes DBNull.
        /// </summary>
        public static void Xml(string folder, string name, string columns, params object[][] rows)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns.Split(','))
                table.Columns.Add(column);
            foreach (object[] row in rows)
                table.Rows.Add(row);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            new CryptoFile().WriteXml(ds, Path.Combine(folder, name + ".xml"));
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
            LocalDb db = new LocalDb();
            // xx_kdxx is emptied and refilled from the snapshot. The id column is left out so the
            // database assigns it, nulls are written as null, and single quotes are doubled.
            db.ExecCommand("delete from xx_kdxx");
            foreach (DataRow row in kdxx.Tables[0].Rows)
            {
                DataColumn[] columns = kdxx.Tables[0].Columns.Cast<DataColumn>().Where(c => c.ColumnName != "id").ToArray();
                db.ExecCommand("insert into xx_kdxx(" + string.Join(",", columns.Select(c => c.ColumnName)) + ") values("
                    + string.Join(",", columns.Select(c => row[c] is DBNull ? "null" : "'" + row[c].ToString().Replace("'", "''") + "'")) + ")");
            }
        }
    }

    public class ExchangeTests : IClassFixture<Centre>, IDisposable
    {
        private readonly Centre centre;
        private readonly LocalDb db = new LocalDb();
        private static readonly string Bin = Application.StartupPath;
        private static readonly string Uni = Path.Combine(Bin, "DownLoad", "UniExaminfo");

        /// <summary>
        /// xUnit builds a new instance per test and calls Dispose after it. Calling Dispose here as
        /// well clears T7 data before each test.
        /// </summary>
        public ExchangeTests(Centre centre)
        {
            this.centre = centre;
            Ui.Arm();
            FmMain.SchoolID = "T7S";
            // A plain form stands in as FmMain.TheMain when no main window exists.
            if (FmMain.TheMain == null || FmMain.TheMain.IsDisposed) FmMain.TheMain = new Form();
            Dispose();
        }

        public void Dispose()
        {
            db.ExecCommand(new[] { "delete from xs_jbxx where xjh like 'T7%'", "delete from xs_ksxx where xjh like 'T7%'", "delete from xx_bj where bh like 'T7%'",
                "delete from KS_KSXX where KSH like 'T7%'", "delete from kd_msg where id in (7001,7002)", "delete from ks_paper where ExamID like 'T7%'", "delete from CJ_CJQD where ZKZH like 'T7%'" });
            File.Delete(Path.Combine(Bin, "UpLoad", "T7Stemp.xml"));
            File.Delete(Path.Combine(Bin, "ExamPageT7S.rar"));
            // UniExaminfo is recreated empty, so each test sees only the files its own download
            // brings.
            if (Directory.Exists(Uni)) Directory.Delete(Uni, true);
            Directory.CreateDirectory(Uni);
        }

        private static void Set(object target, string field, object value)
        {
            // GetField returns null for a missing field, so a wrong name fails here with a
            // NullReferenceException.
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>What 连接考试服务器 does once the licence is read and the dialog is answered.</summary>
        private UpAndDown Ftp(Form form)
        {
            UpAndDown uad = Ui.Get<UpAndDown>(form, "uad");
            uad.ftp.RemoteHost = "127.0.0.1";
            uad.ftp.RemotePort = centre.Port;
            uad.ftp.RemoteUser = "t7";
            uad.ftp.RemotePass = "t7p";
            uad.ftp.Connect();
            // LocalPath is empty on the FTP path; Local sets it to the chosen folder instead.
            Set(form, "LocalPath", "");
            // Whatever importing xx_kdxx returns is stored in IsPass. After this step the server
            // test expects it to be false, until a passcode is given.
            Set(form, "IsPass", uad.ImportXX_KDXXFromXml());
            uad.ShowCouldDownFiles(Ui.Get<ListView>(form, "lvServer"));
            return uad;
        }

        /// <summary>What 连接本地文件夹 does once the licence is read and the folder is chosen.</summary>
        private void Local(Form form, string folder)
        {
            UpAndDown uad = Ui.Get<UpAndDown>(form, "uad");
            Set(form, "LocalPath", folder);
            Set(form, "IsPass", uad.ImportXX_KDXXFromXml(folder));
            uad.ShowCouldDownFiles(Ui.Get<ListView>(form, "lvServer"), folder);
        }

        /// <summary>Answers the next dialog once: fill runs from the dialog's own loop (so that its message
        /// boxes are answered too), then a dialog still open is cancelled.</summary>
        private static void Answer(Action<Form> fill)
        {
            // The hook clears itself on the first dialog, so message boxes that dialog shows are
            // not handled by the same fill. BeginInvoke runs fill inside the dialog's own modal
            // loop. Any result left at None is turned into Cancel, so ShowDialog still returns.
            Ui.OnModal = f =>
            {
                Ui.OnModal = g => { };
                f.BeginInvoke((MethodInvoker)delegate
                {
                    fill(f);
                    if (f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
                });
            };
        }

        private static void Passcode(string text)
        {
            Answer(f =>
            {
                Ui.Get<TextBox>(f, "txtPass").Text = text;
                Ui.Click(f, "btnOK_Click");
            });
        }

        private int Count(string sql)
        {
            return db.ExecScalar(sql);
        }

        [Fact]
        public void ConnectingWithoutLicenceIsRefused()
        {
            // Precondition: these checks only hold while no licence file exists.
            Assert.False(File.Exists(Path.Combine(Bin, "SunWebExam.licence")));
            int dialogs = 0;
            Ui.OnModal = f => { dialogs++; f.DialogResult = DialogResult.Cancel; };
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ui.Click(form, "btnServerConnection_Click");
                Ui.Click(form, "btnBrowse_Click");
                Assert.False(Ui.Get<UpAndDown>(form, "uad").ftp.Connected);
            }
            // Both buttons refuse before any dialog opens, one message each.
            Assert.Equal(0, dialogs);
            Assert.Equal(2, Ui.Messages.Count(m => m.StartsWith("你还没注册不能进行数据的上传下载")));
        }

        [Fact]
        public void WrongRegistrationCodeIsRefused()
        {
            // Abort is not a value the dialog sets here. Seeing None afterwards shows that the
            // click ran and left the dialog open.
            DialogResult afterClick = DialogResult.Abort;
            Answer(f =>
            {
                Ui.Get<TextBox>(f, "txtProductID").Text = "T7PRODUCT";
                Ui.Get<TextBox>(f, "txtRegistCode").Text = "T7WRONG";
                Ui.Click(f, "btnRegist_Click");
                afterClick = f.DialogResult;
            });
            using (FmMain main = new FmMain())
                Ui.Click(main, "menuRegist_Click");
            Assert.Equal(DialogResult.None, afterClick);
            Assert.Equal(new[] { "注册码错误，注册失败！" }, Ui.Messages);
            Assert.False(File.Exists(Path.Combine(Bin, "SunWebExam.licence")));
        }

        [Fact]
        public void ServerGivesSiteMessagesAndFileList_MessagesAreReadAndDeleted()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                UpAndDown uad = Ftp(form);
                uad.ImportKD_MSGFromXml();
                ListView lvMsg = Ui.Get<ListView>(form, "lvMsg");
                uad.MsgManage(Ui.Get<RichTextBox>(form, "richTextBox1"), lvMsg);
                // Connecting imported the site's xx_kdxx row, passcode included, from the server.
                Assert.Equal("pw7", db.ExecuteScalar("select xxmm from xx_kdxx where xxdm='T7S'"));
                Assert.Equal(new[] { "7001", "7002" }, lvMsg.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "考生信息", "考试信息", "试卷信息", "试题库" }.OrderBy(t => t), Ui.Get<ListView>(form, "lvServer").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                // Connecting alone does not pass the passcode check.
                Assert.False(Ui.Get<bool>(form, "IsPass"));

                form.Show();
                lvMsg.Items[0].Selected = true;
                Ui.Click(form, "miSee_Click");
                Assert.Equal("考试通知", Ui.Get<RichTextBox>(form, "richTextBox1").Text);
                Assert.Equal("是", db.ExecuteScalar("select rd from kd_msg where id=7001"));
                Assert.Equal("否", db.ExecuteScalar("select rd from kd_msg where id=7002")); // the other message stays unread
                lvMsg.Items[0].Selected = false;
                lvMsg.Items[1].Selected = true;
                Ui.Click(form, "miDel_Click");
                Assert.Equal(0, Count("select count(*) from kd_msg where id=7002"));
                Assert.Single(lvMsg.Items);
            }
        }

        [Fact]
        public void DownloadCandidatesAsksThePasscodeAndTakesThisSitesRows()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                Passcode("pw7");
                Ui.Click(form, "btnDownXSXX_Click");
                // The right passcode sets IsPass.
                Assert.True(Ui.Get<bool>(form, "IsPass"));
            }
            Assert.Equal("张三", db.ExecuteScalar("select xm from xs_jbxx where xjh='T7J1'"));
            // Only this site's candidates are taken.
            Assert.Equal(0, Count("select count(*) from xs_jbxx where xjh='T7J2'"));
            Assert.Equal("T7Z1", db.ExecuteScalar("select zkzh from xs_ksxx where xjh='T7J1'"));
            Assert.Equal("七年级一班", db.ExecuteScalar("select bjmc from xx_bj where bh='T7B'"));
        }

        [Fact]
        public void WrongPasscodeDownloadsNothing()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                Passcode("bad");
                Ui.Click(form, "btnDownXSXX_Click");
                Assert.False(Ui.Get<bool>(form, "IsPass"));
            }
            Assert.Contains("下载口令错误！", Ui.Messages);
            Assert.Equal(0, Count("select count(*) from xs_jbxx where xjh like 'T7%'"));
        }

        [Fact]
        public void DownloadExamInfoFetchesExamsBanksAndUnpacksArchives()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                Passcode("pw7");
                Ui.Click(form, "btnDownKSXX_Click");
            }
            Assert.Equal("期末考试", db.ExecuteScalar("select KSMC from KS_KSXX where KSH='T7E'"));
            foreach (string file in new[] { "ks_sjcs.xml", "st_tk_T7K.xml", "st_czt_T7K.xml", "T7pack.rar", "T7pack/q.txt" })
                Assert.True(File.Exists(Path.Combine(Uni, file)), file);
        }

        [Fact]
        public void DownloadPapersFetchesThePaperFiles()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                // Setting IsPass directly skips the passcode dialog.
                Set(form, "IsPass", true);
                Ui.Click(form, "btnDownSJXX_Click");
            }
            // Only the four paper tables are fetched; ordinal sorting fixes the expected order.
            Assert.Equal(new[] { "ks_sj.xml", "ks_sjcs.xml", "ks_sjmb.xml", "ks_sjxq.xml" }, Directory.GetFiles(Uni).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }

        [Fact]
        public void DownloadBanksFetchesTheBanksOfTheDownloadedExams()
        {
            // The bank download reads the exams already in UniExaminfo to learn which banks to
            // fetch (TKH T7K).
            File.Copy(Path.Combine(centre.Local, "ks_ksxx.xml"), Path.Combine(Uni, "ks_ksxx.xml"));
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                Set(form, "IsPass", true);
                Ui.Click(form, "btnSTK_Click");
            }
            foreach (string file in new[] { "st_tkxx.xml", "st_tk_T7K.xml", "st_czt_T7K.xml", "T7pack/q.txt" })
                Assert.True(File.Exists(Path.Combine(Uni, file)), file);
            // Paper tables are not part of the bank download.
            Assert.False(File.Exists(Path.Combine(Uni, "ks_sj.xml")));
        }

        [Fact]
        public void UploadCandidatesAndScoresPutsEncryptedTablesOnTheServer()
        {
            db.ExecCommand("insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values('T7J5','T7S','王五','男','T7B')");
            db.ExecCommand("insert into CJ_CJQD(ZKZH,KSH,ZF) values('T7Z5','T7E',88)");
            // A site temp file that is uploaded to the scores folder together with the scores.
            File.WriteAllText(Path.Combine(Bin, "UpLoad", "T7Stemp.xml"), "t");
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Ftp(form);
                Ui.Click(form, "btnUpXSXX_Click");
                Ui.Click(form, "btnUpKSCJ_Click");
            }
            CryptoFile crypt = new CryptoFile();
            Assert.Single(crypt.ReadXml(Path.Combine(centre.Root, "Place_jbxx", "T7Sxs_jbxx.xml")).Tables[0].Select("xjh='T7J5'"));
            Assert.Single(crypt.ReadXml(Path.Combine(centre.Root, "Place_cjqd", "T7Scj_cjqd.xml")).Tables[0].Select("ZKZH='T7Z5'"));
            Assert.True(File.Exists(Path.Combine(centre.Root, "Place_cjqd", "T7Stemp.xml")));
            Assert.True(File.Exists(Path.Combine(centre.Root, "Place_bj", "T7Sxx_bj.xml")));
            // The FTP window uploads scores without this notice; the local-folder window shows it
            // (see the test below).
            Assert.DoesNotContain("上传成绩数据同时将上传考生信息.", Ui.Messages);
        }

        [Fact]
        public void UploadAnswerPapersPacksTheExamPageFolder()
        {
            string paper = Path.Combine(Bin, "ExamPage", "T7E", "T7Z1");
            Directory.CreateDirectory(paper);
            File.WriteAllText(Path.Combine(paper, "Paper_T7Z1.epp"), "p");
            try
            {
                using (FmSystemFTP form = new FmSystemFTP())
                {
                    Ftp(form);
                    Ui.Click(form, "btnUpLoadExamPage_Click");
                }
                using (IArchive archive = ArchiveFactory.Open(Path.Combine(centre.Root, "ExamPage", "ExamPageT7S.rar")))
                    Assert.Contains("ExamPageT7S/T7E/T7Z1/Paper_T7Z1.epp", archive.Entries.Select(e => e.Key));
                // The local archive is removed once it has been uploaded.
                Assert.False(File.Exists(Path.Combine(Bin, "ExamPageT7S.rar")));
            }
            finally { Directory.Delete(Path.Combine(Bin, "ExamPage", "T7E"), true); }
        }

        [Fact]
        public void LocalFolderDownloadExamInfoCopiesAndUnpacks()
        {
            using (FmSystemFTP form = new FmSystemFTP())
            {
                Local(form, centre.Local);
                Passcode("pw7");
                Ui.Click(form, "btnDownKSXX_Click");
            }
            Assert.Equal("期末考试", db.ExecuteScalar("select KSMC from KS_KSXX where KSH='T7E'"));
            Assert.True(File.Exists(Path.Combine(Uni, "st_tk_T7K.xml")));
            Assert.True(File.Exists(Path.Combine(Uni, "T7pack", "q.txt")));
        }

        [Fact]
        public void LocalFolderUploadOfScoresAndPapersAlsoExportsTheCandidates()
        {
            string folder = Path.Combine(centre.Root, "out" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The folder to pack must exist, even when empty.
            Directory.CreateDirectory(Path.Combine(Bin, "ExamPage"));
            db.ExecCommand("insert into xs_jbxx(xjh,xxdm,xm,xb,bh) values('T7J6','T7S','赵六','女','T7B')");
            File.WriteAllText(Path.Combine(Bin, "UpLoad", "T7Stemp.xml"), "t");
            using (FmSystemFTP_out form = new FmSystemFTP_out())
            {
                Local(form, folder);
                Ui.Click(form, "btnUpKSCJ_Click");
                Ui.Click(form, "btnUpLoadExamPage_Click");
            }
            Assert.Contains("上传成绩数据同时将上传考生信息.", Ui.Messages);
            Assert.Single(new CryptoFile().ReadXml(Path.Combine(folder, "xs_jbxx", "T7Sxs_jbxx.xml")).Tables[0].Select("xjh='T7J6'"));
            Assert.True(File.Exists(Path.Combine(folder, "cj_cjqd", "T7Scj_cjqd.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "cj_cjqd", "T7Stemp.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "ExamPageT7S.rar")));
        }

        [Fact]
        public void BuildAnswerPapersWritesAnEncryptedFilePerCandidate()
        {
            // Only T7Z9 has zxzt 1 and a paper made with Security.Encode. T7Z8 has zxzt 0 and the
            // raw paper "x", and the test expects no folder for it.
            string folder = Path.Combine(Bin, "ExamPage", "T7P", "T7Z9");
            Directory.CreateDirectory(folder);
            db.ExecCommand("insert into xs_ksxx(xjh,zkzh,xxdm,ksh,zxzt) values('T7J9','T7Z9','T7S','T7P','1')");
            db.ExecCommand("insert into xs_ksxx(xjh,zkzh,xxdm,ksh,zxzt) values('T7J8','T7Z8','T7S','T7P','0')");
            db.ExecCommand("insert into ks_paper(ExamneeID,ExamID,paper,updatetime) values('T7Z9','T7P','" + SecurityNs.Security.Encode("<Paper ZKZH=\"T7Z9\" />") + "','2024-06-01 09:00:00')");
            db.ExecCommand("insert into ks_paper(ExamneeID,ExamID,paper,updatetime) values('T7Z8','T7P','x','2024-06-01 09:00:00')");
            try
            {
                using (FmSystemFTP_out form = new FmSystemFTP_out())
                    Ui.Click(form, "btnBegin_Click");
                // The file is written in the candidate's existing folder with the .epp1 extension
                // and is readable by CryptoFile.
                Assert.Equal("T7Z9", new CryptoFile().Read(Path.Combine(folder, "Paper_T7Z9.epp1")).DocumentElement.GetAttribute("ZKZH"));
                Assert.False(Directory.Exists(Path.Combine(Bin, "ExamPage", "T7P", "T7Z8")));
            }
            finally { Directory.Delete(Path.Combine(Bin, "ExamPage", "T7P"), true); }
        }
    }
}
