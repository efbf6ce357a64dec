/*
 * Keeps a panel of question-bank tiles and runs Excel import and export for one bank. Tiles are
 * QuestionGroupEntity controls placed on grid points from a MatrixMode. Selecting a tile swaps its
 * clipping region. Adding, deleting or renaming a tile also goes through an
 * IQuestionGroupDataAccess, which only QuestionGroupCheck creates, so that call must come first.
 * Import and export each pick a file, then hand the work to a worker thread through fields such as
 * GID, openFilePath, dtT and Pathh. A second thread moves the static form's progress bar on a
 * timer until the work ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Threading;
using Sun.API.Drawing;
using Sun.API.Controls;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin
{
    /// <summary>
    /// Every control in panel1 is cast to QuestionGroupEntity by the delete and update loops, so
    /// only tiles may be added to it.
    /// </summary>
    public class QuestionGroupAdminAccess : SunGroupBox, IQuestionGroup
    {
        /// <summary>
        /// Grid layout, rebuilt on each QuestionGroupAdd; fwefe and Recombine read it, so both need
        /// at least one add beforehand.
        /// </summary>
        MatrixMode mm;
        /// <summary>
        /// Assigned only in QuestionGroupCheck; the insert, delete, update and select calls use it.
        /// </summary>
        IQuestionGroupDataAccess qa;
        string selectName;
        string selectID;
        /// <summary>
        /// Shared tooltip that shows each tile's ID and name.
        /// </summary>
        ToolTip tt = new ToolTip();
        /// <summary>
        /// Progress-bar thread, created anew for each import and export run.
        /// </summary>
        Thread th1;//进度条线程
        /// <summary>
        /// Copies of the two tables being moved; their total row count becomes the progress bar's
        /// maximum.
        /// </summary>
        DataTable[] dtG;
        /// <summary>
        /// Worker thread that runs Join or Export.
        /// </summary>
        Thread th;
        /// <summary>
        /// Join, Export, Pb and QuestionGroupEduce all touch this form's controls, so it must be
        /// set before any import or export.
        /// </summary>
        public static ExamPointShow.QuestionGroupAdmin.QuestionStoreroom Tform;
        bool isShow = false;
        string serverPath = "";
        /// <summary>
        /// 导入文件的目录
        /// </summary>
        public static string strPathJoin="";
        /// <summary>
        /// Set true when a file is chosen, then overwritten with the result of StartToDatabase by
        /// the worker.
        /// </summary>
        private static bool joinOK = false;
        /// <summary>
        /// Path chosen in the import dialog; the two-argument ImportFromExcel reads from it.
        /// </summary>
        private static string openFilePath = "";
        public bool IsShow
        {
            get { return isShow; }
            set { isShow = value; }
        }

        private void InitializeComponent()
        {
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 752);
            // 
            // QuestionGroupAdminSet
            // 
            this.Name = "QuestionGroupAdminSet";
            this.Size = new System.Drawing.Size(376, 192);
        }
        public string ServerPath
        {
            get { return serverPath; }
            set { serverPath = value; }
        }

        /// <summary>
        /// 初始化这个类
        /// </summary>
        public QuestionGroupAdminAccess()
        {
            // Setting AutomaticDelay recomputes the other three delays, so it has to come first or
            // it would overwrite them. The tooltip then appears after 1 ms and stays open for
            // 5,000,000 ms.
            tt.AutomaticDelay = 500000;
            tt.AutoPopDelay = 5000000;
            tt.InitialDelay = 1;
            tt.ReshowDelay = 1;
        }
        /// <summary>
        /// regB is the shape of the selected tile and regC the shape of every other tile; both must
        /// be assigned before Select runs.
        /// </summary>
        public System.Drawing.Region regB = null;
        public System.Drawing.Region regC = null;
        /// <summary>
        /// Reports whether any control sits exactly on grid point ioo, comparing locations for
        /// equality.
        /// </summary>
        private bool fwefe(int ioo)
        {
            bool beel = false;
            for (int io = 0; io < panel1.Controls.Count; io++)
            {
                if (panel1.Controls[io].Location == mm.GetPoint(ioo))
                {
                    beel = true; break;
                }
            }
            return beel;
        }
        /// <summary>
        /// 重置方法
        /// </summary>
        public void Recombine()
        {
            // Moves the tiles onto points 0..n-1 in Controls order, which closes gaps left by
            // removed tiles.
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                panel1.Controls[i].Location = mm.GetPoint(i);
            }
        }
        public void Select(QuestionGroupEntity qge)
        {
            // IDs are compared as trimmed strings, so selecting the already selected bank changes
            // nothing.
            if (selectID != qge.questionGroupID.ToString().Trim())
            {
                selectID = qge.questionGroupID.ToString().Trim();
                selectName = qge.questionGroupName.Trim();
                // Each control gets its own clone rather than sharing one Region object.
                qge.Region = regB.Clone();
                for (int i = 0; i < panel1.Controls.Count; i++)
                {
                    if (panel1.Controls[i] != qge)
                    {
                        ((PictureBox)panel1.Controls[i]).Region = regC.Clone();
                    }
                }
            }
        }



        public string SelectName
        {
            get
            {
                return selectName;
            }
            set
            {
                selectName = value;
            }
        }
        public string SelectID
        {
            get
            {
                return selectID;
            }
        }

        public QuestionGroupEntity SelectQuestionGroupEntity
        {
            get
            {
                QuestionGroupEntity qe = new QuestionGroupEntity();
                // Throws when no bank has been selected, since int.Parse rejects a null selectID.
                qe.questionGroupID = int.Parse(selectID);
                qe.questionGroupName = selectName;
                return qe;
            }
        }
        /// <summary>
        /// 添加方法
        /// </summary>
        /// <param name="qge">QuestionGroupEntity类型实体类</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="left">控件距左边界的间隔</param>
        /// <param name="top">控件距上边界的间隔</param>
        /// <param name="ii">列数</param>
        /// <param name="jj">行数</param>
        public bool QuestionGroupAdd(QuestionGroupEntity qge, int width, int height, int left, int top, int ii, int jj)
        {

            // The grid is rebuilt from the current panel width and these arguments, and later
            // layout calls use it.
            mm = new MatrixMode(panel1.Width, width, height, left, top, ii, jj);
            bool b = false;
            int kk = 0;
            // Duplicates are detected by control Name, not by bank ID.
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                if (panel1.Controls[i].Name == qge.Name) b = true;
            }
            if (!b)
            {
                // Walks the grid until it finds a free point; with tiles on points 0, 1 and 3, kk
                // stops at 2.
                for (; fwefe(kk); kk++) { }
                tt.SetToolTip(qge, "该题库的编号为：" + qge.questionGroupID.ToString().Trim() + "\n该题库的名称为：" + qge.questionGroupName.Trim() + "\n <双击进入题库>");
                qge.Location = mm.GetPoint(kk);
                // When IsShow is true, the tile appears only if the database insert succeeds;
                // otherwise it is added to the panel without touching the database.
                if (IsShow)
                    if (qa.QuestionGroupInsert(qge))
                    {
                        panel1.Controls.Add(qge);
                        return true;
                    }
                    else
                        return false;
                else
                {
                    panel1.Controls.Add(qge);
                    return true;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool QuestionGroupDel(int ID)
        {
            // Matching tiles are removed first, then the database delete decides the return value
            // whether or not any tile matched.
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                if (((QuestionGroupEntity)panel1.Controls[i]).questionGroupID == ID)
                    panel1.Controls.Remove(panel1.Controls[i]);
            }
            if (qa.QuestionGroupDelete(ID))
                return true;
            else return false;
        }
        /// <summary>
        /// 更新方法
        /// </summary>
        /// <param name="UpdateID"></param>
        /// <param name="UpdateName"></param>
        /// <returns></returns>
        public bool QuestionGroupUpdate(string UpdateID, string UpdateName)
        {
            // Fails when another tile already uses the new ID. Keeping the selected bank's own ID
            // counts as a plain rename. The old ID is always taken from selectID, so this updates
            // the selected bank's name; the tile keeps its ID and changes only when the database
            // update succeeds.
            bool b = true;
            // int.Parse throws for a non-numeric UpdateID before any change is made.
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                if (((QuestionGroupEntity)panel1.Controls[i]).questionGroupID == int.Parse(UpdateID))
                {
                    b = false;
                    break;
                }
            }
            if (UpdateID == selectID)
                b = true;
            if (b)
            {
                b = qa.QuestionGroupUpdate(UpdateName, selectID.Trim());
                for (int i = 0; b && i < panel1.Controls.Count; i++)
                {
                    if (((QuestionGroupEntity)panel1.Controls[i]).questionGroupID == int.Parse(selectID))
                    {
                        ((QuestionGroupEntity)panel1.Controls[i]).questionGroupName = UpdateName;
                        panel1.Controls[i].Invalidate();
                        // The tooltip is rebuilt so hovering shows the new name.
                        tt.SetToolTip(((QuestionGroupEntity)panel1.Controls[i]), "该题库的编号为：" + ((QuestionGroupEntity)panel1.Controls[i]).questionGroupID.ToString().Trim() + "\n该题库的名称为：" + ((QuestionGroupEntity)panel1.Controls[i]).questionGroupName.Trim() + "\n<双击进入该题库>");
                    }
                }
            }
            return b;
        }
        /// <summary>
        /// 题库进入方法
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool QuestionGroupComeIn(string ID)
        {

            // Always returns false.
            return false;
        }
        /// <summary>
        /// 根据题库ID返回该题库下的试题信息
        /// </summary>
        /// <param name="qgID"></param>
        /// <returns></returns>
        public DataSet QuestionGroupSelect(string qgID)
        {
            // Relies on qa, so QuestionGroupCheck must have run.
            return qa.QuestionGroupSelect(qgID);
        }
        /// <summary>
        /// 初始化传题库信息的方法(非静态方法)
        /// </summary>
        /// <returns></returns>
        public DataSet QuestionGroupCheck()
        {
            // ServerPath must be set before this call; it replaces qa with a fresh data-access
            // object.
            qa = new QuestionGroupDataAccessAccess(ServerPath);
            DataSet b = qa.QuestionGroupCheck();
            return b;
        }
        /// <summary>
        /// 初始化传题库信息的方法(静态方法)
        /// </summary>
        /// <returns></returns>
        public static DataSet QuestionGroupCheckd(string strConnection)
        {
            // Uses its own data-access object and leaves qa unchanged.
            IQuestionGroupDataAccess qae = new QuestionGroupDataAccessAccess(strConnection);
            DataSet b = qae.QuestionGroupCheck();
            return b;
        }
        /// <summary>
        /// 导入Excel方法
        /// </summary>
        /// <param name="QuestionGroupID"></param>
        /// <returns></returns>

        public bool QuestionGroupJoin(string QuestionGroupID,string QuestionGroupName)
        {
            // The import runs on another thread, so true here only means a file was chosen. On
            // cancel the caller gets whatever joinOK held from the previous run.
            if(DataSetTOSqlServer(QuestionGroupID,QuestionGroupName))
                return true;
            
            else
                return false;
        }
        /// <summary>
        /// Milliseconds Pb waits per progress step: 130 for import, 160 for export.
        /// </summary>
        int timee = 0;
        /// <summary>
        /// GID and GNM carry the bank's ID and name to the import worker.
        /// </summary>
        string GID = "";
        string GNM = "";
        /// <summary>
        /// 导入内部方法
        /// </summary>
        private void Join()
        {
            // Runs on th. It reads both sheets, links them, blocks the form, writes to the
            // database, stops the progress thread and unblocks the form. Any exception restores
            // the form's controls and reports the message.
            try
            {
                DataSet ds = new DataSet();
                ds = CompoundingDataSet();//Excel到内存表
                if (ds != null)
                {
                    th1 = new Thread(new ThreadStart(Pb));
                    // Links ExcelImpersonality.TH to ExcelManipulation.TH under the name Dre,
                    // which StartToDatabase looks up.
                    CreateRelation(ds, ds.Tables["ExcelImpersonality"].Columns["TH"], ds.Tables["ExcelManipulation"].Columns["TH"]);//创建父子关系
                    Tform.lbinfoi.Text = "现在正在导入题库，请稍候……";
                    // Pb counts rows from these copies to size the bar.
                    dtG = new DataTable[]{ds.Tables["ExcelImpersonality"].Copy(),ds.Tables["ExcelManipulation"].Copy()};
                    timee = 130;
                    th1.Start();
                    Tform.groupBox1.Enabled = false;
                    Tform.grpOperate.Enabled = false;
                    joinOK= StartToDatabase(ds, GID);//导入到数据库
                    // Stops the progress thread if it is still alive; the bar is then set full.
                    if (th1.ThreadState == ThreadState.Running | th1.ThreadState == ThreadState.WaitSleepJoin | th1.ThreadState == ThreadState.Background | th1.ThreadState == ThreadState.Unstarted)
                        th1.Abort();
                    //信息回填
                    Tform.pb.Value = Tform.pb.MaxValue;
                    Tform.lbinfoi.Text = "";
                    Tform.groupBox1.Enabled = true;
                    Tform.grpOperate.Enabled = true;
                    MessageBox.Show("导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    Tform.pb.Visible = false;
                }
                else MessageBox.Show("无法找到Excel工作表：Sheet2");
            }
            catch (Exception ee)
            {
                Tform.pb.Value = 0;
                Tform.lbinfoi.Text = "";
                Tform.groupBox1.Enabled = true;
                Tform.grpOperate.Enabled = true;
                MessageBox.Show("导入的数据不符合系统标准！请检查..." + ee.Message);
                Tform.Select();
                Tform.pb.Visible = false;
            }
        }
        /// <summary>
        /// Only .xls files are offered. The import itself runs on th after this method returns.
        /// </summary>
        private bool DataSetTOSqlServer(string QuestionGroupID,string QuestionGroupName)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.DefaultExt = "xls";
            of.Filter = "Excel文件 (*.xls)|*.xls";
            if (of.ShowDialog() == DialogResult.OK)
            {
                // Must be set before th starts, because ImportFromExcel reads it on the worker.
                openFilePath = of.FileName;
                joinOK = true;
                th = new Thread(new ThreadStart(Join));
                // The bank ID and name are stored before Start so that Join sees them.
                GID = QuestionGroupID;
                GNM = QuestionGroupName;
                th.Start();
            }
            return joinOK;
        }
        /// <summary>
        /// Excel导入到内存表
        /// </summary>
        /// <returns></returns>
        private static DataSet CompoundingDataSet()
        {
            // The Sheet1 read sets strPathJoin to the chosen file, so the Sheet2 read below uses
            // the same workbook.
            DataSet ds = ImportFromExcel("ExcelImpersonality", "Sheet1");
            if (ds != null)//ds1（ExcelImpersonality）导入
            {
                // An empty or missing result yields null, and Join then shows its Sheet2 message.
                if (ds.Tables.Count != 0)
                {
                    DataSet ds1 = ImportFromExcel(strPathJoin, "ExcelManipulation", "Sheet2");
                    if (ds1 == null)
                    {
                        return null;
                    }
                    else//ds2（ExcelManipulation）导入
                    {
                        DataSet ds2 = new DataSet();
                        DataTable[] dtt = {ds.Tables["ExcelImpersonality"], ds1.Tables["ExcelManipulation"] };
                        // The two sheet tables are merged into one DataSet, which Join reads back
                        // by the table names ExcelImpersonality and ExcelManipulation.
                        ds2 = DataAccess.Access.CompoundingDataSet(dtt);
                        return ds2;
                    }
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// 创建父子关系
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dc1"></param>
        /// <param name="dc2"></param>
        private static void CreateRelation(DataSet ds, DataColumn dc1, DataColumn dc2)
        {
            // false creates the relation without constraints, so child rows are not checked
            // against parent rows.
            DataRelation dr = new DataRelation("Dre", dc1, dc2, false);
            ds.Relations.Add(dr);
        }

        /// <summary>
        /// 将内存整合表导入到数据库
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private static bool StartToDatabase(DataSet ds, string QuestionGroupID)
        {
            string QuestionGroupIDName = "";
            // IDs 1 and 2 map to the folder names SYS and USER; any other ID is used as is, so
            // "17" gives folder 17.
            if (QuestionGroupID.Trim() == "1") QuestionGroupIDName = "SYS";
            else
                if (QuestionGroupID.Trim() == "2") QuestionGroupIDName = "USER";
                else QuestionGroupIDName = QuestionGroupID.Trim();
            if (ds != null)
            {
                DataTable dt = new DataTable();
                dt = ds.Tables["ExcelImpersonality"].Copy();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A new row with the table's schema takes the first 11 columns by position, so
                    // the sheet's column order matters. It is wrapped in an array for
                    // DataTableToBase.
                    DataRow[] dr = { dt.NewRow() };
                    for (int j = 0; j < 11; j++)
                    {
                        dr[0][j] = dt.Rows[i][j];
                    }
                    // Writes the row to the bank's ST_TK_ table, named by the bank ID.
                    DataAccess.Access.DataTableToBase(Sun.WebExam.DataAccess.QuestionGroupAdmin.QuestionGroupDataAccessAccess.OleDbConnectionString, dr, "ST_TK_" + QuestionGroupID.Trim(), 1, 11, "TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");
                    //拷贝图片
                    //产生新试题编号
                    string v = ManipulationLogic.ManipulationLogicAccess.GetAutoQuestionID(QuestionGroupID.Trim());
                    int vv = int.Parse(v) - 1;
                    //产生路径及拷贝源
                    if (dr[0]["TP"].ToString().Trim() != "" | dr[0]["TX"].ToString().Trim() == "5")
                    {
                        // Source is <import folder>\souseFile\<TH> and target is
                        // <StartupPath>\<SYS|USER|ID>\<vv>; a missing source folder is skipped.
                        string pathjt = Path.GetDirectoryName(strPathJoin) + "\\souseFile\\" + dr[0]["TH"].ToString().Trim();
                        string pathmb = Application.StartupPath + "\\" + QuestionGroupIDName + "\\" + vv.ToString().Trim();
                        if (Directory.Exists(pathjt))//检测源路径文件夹是否存在
                        {
                            CopyDirectory(pathjt, pathmb);
                        }
                    }
                    // For TX "5" rows, the parent is found by TH, with quotes doubled for the
                    // filter expression. Its children are reached through Dre, given vv as TH, and
                    // inserted into ST_CZT_.
                    if (dt.Rows[i]["TX"].ToString().Trim() == "5")
                    {
                        DataRow[] drs = ds.Tables[0].Select("TH='" + dt.Rows[i]["TH"].ToString().Trim().Replace("'", "''") + "'")[0].GetChildRows(ds.Relations["Dre"]);
                        for (int k = 0; k < drs.Length; k++)
                            drs[k]["TH"] = vv.ToString().Trim();
                        DataAccess.Access.DataTableToBase(Sun.WebExam.DataAccess.QuestionGroupAdmin.QuestionGroupDataAccessAccess.OleDbConnectionString, drs, "ST_CZT_" + QuestionGroupID.Trim(), 1, 13, "TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8, SFJF");
                    }
                }
                // Reached once every row is written; any failure throws out to Join's catch.
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 重要导入父方法
        /// </summary>
        /// <param name="strDSTableName"></param>
        /// <returns></returns>
        public static DataSet ImportFromExcel(string strDSTableName, string Sheet)
        {
            // Reads from openFilePath and records that path in strPathJoin only when the read
            // returns data.
            DataSet ds = new DataSet();
            ds = ExcelHelper.ExcelApp.doImport(openFilePath, strDSTableName, Sheet);
            if (ds == null)
                return null;
            else
            {
                strPathJoin = openFilePath.Trim();
                return ds;
            }
        }
        /// <summary>
        /// 重要导入父方法(带路径进入)
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public static DataSet ImportFromExcel(string strFileName, string strDSTableName, string Sheet)
        {
            // Records strFileName in strPathJoin even when the read returns null.
            DataSet ds = new DataSet();
            ds = ExcelHelper.ExcelApp.doImport(strFileName, strDSTableName, Sheet);
            strPathJoin = strFileName;
            return ds;
        }
        /// <summary>
        /// Runs on th1. The bar's maximum is the total row count of both tables, and it advances
        /// one step every timee ms as a timed estimate. With 100 + 30 rows at 130 ms it fills in
        /// about 17 s.
        /// </summary>
        private void Pb()
        {
            //计算总记录数
            int iRowCounts = dtG[0].Rows.Count + dtG[1].Rows.Count;
            Tform.pb.Visible = true;
            Tform.pb.MinValue = 0;
            Tform.pb.MaxValue = iRowCounts;
            Tform.pb.Value = Tform.pb.MinValue;
            Tform.pb.Step = 1;
            for (int i = 0; i < iRowCounts; i++)
            {
                Tform.pb.Value += 1;
                th1.Join(timee);
            }
            // The progress thread ends itself this way once the bar is full.
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// 导出题库方法
        /// </summary>
        /// <param name="qg"></param>
        public void QuestionGroupEduce(QuestionGroupEntity qg)
        {
            // Loads the bank, lets ExportToExcel pick the target and start Export, then copies the
            // bank's folder into <export folder>\souseFile on this thread.
            try
            {
                string QuestionGroupID = qg.questionGroupID.ToString().Trim();
                string QuestionGroupName = qg.questionGroupName.Trim();
                DataSet ds = QuestionGroupSelect(qg.questionGroupID.ToString().Trim());
                string s=ExportToExcel(ds.Tables[0], ds.Tables[1]);
                // An empty string means the save dialog was cancelled.
                if (s.Trim() != "")
                {
                    dtG = new DataTable[]{ds.Tables[0].Copy(),ds.Tables[1].Copy()};
                    string groupid = "";
                    if (SelectID.Trim() == "1") groupid = "SYS";
                    else if (SelectID.Trim() == "2") groupid = "USER";
                    else groupid = SelectID.Trim();
                    if (Directory.Exists(Application.StartupPath + "\\" + groupid))
                    {
                        string souse = Application.StartupPath + "\\" + groupid;
                        // Removes an earlier souseFile so files from a previous export do not
                        // remain.
                        if (Directory.Exists(s.Trim() + "\\souseFile"))
                        {
                            Directory.Delete(s.Trim() + "\\souseFile", true);
                        }
                        CopyDirectory(souse, s.Trim() + "\\souseFile");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("导出失败！错误信息：" + e.Message);
                Tform.Select();
                Tform.BringToFront();
                Tform.pb.Visible = false;
            }
        }
        /// <summary>
        /// 文件拷贝方法
        /// </summary>
        /// <param name="sousePath">源路径</param>
        /// <param name="disPath">目标路径</param>
        public static void CopyDirectory(string sousePath, string disPath)
        {
            // Recursively copies every file and subfolder, overwriting same-named files; a\1\p.jpg
            // goes to b\1\p.jpg. Callers check that the source exists first.
            DirectoryInfo di = new DirectoryInfo(sousePath.Trim());
            FileInfo[] filess = di.GetFiles();
            //三级联动，先创建文件夹
            Directory.CreateDirectory(disPath);
            for (int i = 0; i < filess.Length; i++)//拷贝文件
            {
                filess[i].CopyTo(disPath + "\\" + filess[i].Name, true);
            }
            //定义目录类，获取目录信息
            DirectoryInfo[] dd = di.GetDirectories();
            for (int i = 0; i < dd.Length; i++)
            {
                //递归调用(先自身，再内部)
                CopyDirectory(dd[i].FullName, disPath + "\\" + dd[i].Name);
            }
        }
        /// <summary>
        /// These fields pass the tables, folder, file name and folder name to the Export thread.
        /// </summary>
        DataTable[] dtT;
        string Pathh = "";
        string Fname = "";
        string GroupID = "";
        /// <summary>
        /// Creates the worker before the dialog but starts it only on OK; on cancel it returns an
        /// empty string. The suggested file name is the selected bank's name.
        /// </summary>
        private string ExportToExcel(params  DataTable[] dtt)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "xls";
            saveFileDialog1.Filter = "Excel文件 (*.xls)|*.xls";
            string ss = "";
            string groupid = "";
            if (SelectID.Trim() == "1") groupid = "SYS";
            else if (SelectID.Trim() == "2") groupid = "USER";
            else groupid = SelectID.Trim();
            GroupID = groupid;
            dtT = dtt;
            th = new Thread(new ThreadStart(Export));
            saveFileDialog1.FileName = SelectName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The full path without its extension becomes the export folder.
                // C:\out\bank.xls gives C:\out\bank, while C:\a.b\x.xls gives C:\a.b\x.
                string filename = saveFileDialog1.FileName; ss = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
                Pathh = ss;
                Fname = saveFileDialog1.FileName;
                // Pb sizes the bar from these copies.
                dtG = new DataTable[] { dtt[0].Copy(), dtt[1].Copy() };
                th.Start();
            }
            return ss;
        }
        private void Export()
        {
            // When the bank has a folder, the workbook goes inside a new folder named after the
            // file, such as C:\out\bank\bank.xls, so souseFile can sit beside it.
            if (Directory.Exists(Application.StartupPath + "\\" + GroupID))
            {
                th1 = new Thread(new ThreadStart(Pb));
                Directory.CreateDirectory(Pathh);
                Tform.lbinfoi.Text = "现在正在导出题库，请稍侯……";
                timee = 160;
                th1.Start();
                Tform.groupBox1.Enabled = false;
                Tform.grpOperate.Enabled = false;
                ExcelHelper.ExcelApp.doExport(Pathh + "\\" + Path.GetFileName(Fname), dtT);
                if (th1.ThreadState != ThreadState.Aborted | th1.ThreadState != ThreadState.Stopped)
                    th1.Abort();
                Tform.pb.Value = Tform.pb.MaxValue;
                MessageBox.Show("导出成功！请在目录:" + Pathh + "  下查找！");
                Tform.groupBox1.Enabled = true;
                Tform.grpOperate.Enabled = true;
                Tform.pb.Visible = false;
                Tform.lbinfoi.Text = "";
                // After the form is restored, the worker ends itself.
                th.Abort();
            }
            else
            {
                // Without a bank folder, the workbook is written straight to the chosen path.
                th1 = new Thread(new ThreadStart(Pb));
                Tform.lbinfoi.Text = "现在正在导出题库，请稍侯……";
                timee = 160;
                Tform.groupBox1.Enabled = false;
                Tform.grpOperate.Enabled = false;
                th1.Start();
                ExcelHelper.ExcelApp.doExport(Fname, dtT);
                Tform.pb.Value = Tform.pb.MaxValue;
                if (th1.ThreadState != ThreadState.Aborted | th1.ThreadState != ThreadState.Stopped)
                    th1.Abort();
                MessageBox.Show("导出成功！请在目录:" + Fname + "  下查找！");
                Tform.pb.Visible = false;
                Tform.groupBox1.Enabled = true;
                Tform.grpOperate.Enabled = true;
                Tform.lbinfoi.Text = "";
                th.Abort();
            }
        }
    }
}
