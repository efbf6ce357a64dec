/*
 * A WinForms group box that shows question banks as tiles in panel1, keeps one tile selected, and
 * passes add, delete, rename and query calls to an IQuestionGroupDataAccess. QuestionGroupCheck is
 * the only place here that assigns qa, so it must run before any database call; QuestionGroupAdd
 * builds the layout grid mm that IsPositionOccupied and Recombine read. Import reads two sheets of
 * one Excel workbook, relates them on TH and stores rows in tables named after the bank ID,
 * copying resource folders under the startup folder. Export writes a bank back to Excel with those
 * folders.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;

using Sun.API.Controls;
using Sun.WebExam.BusinessLogic;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.ExcelHelper;
using Sun.WebExam.DataAccess;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin
{
	/// <summary>
	/// 题库维护
	/// </summary>
    public class QuestionGroupAdmin : SunGroupBox, IQuestionGroup
    {
        #region 字段及属性
        /// <summary>
        /// Shared by every tile; QuestionGroupAdd and QuestionGroupUpdate set each tile's text on
        /// it.
        /// </summary>
        ToolTip tt = new ToolTip();
        /// <summary>
        /// Maps a slot index to a tile position; it is null until the first QuestionGroupAdd, so
        /// IsPositionOccupied and Recombine work only after an add.
        /// </summary>
        private Sun.API.Drawing.MatrixMode mm;
        //数据查询层接口
        private IQuestionGroupDataAccess qa;
        /// <summary>
        /// selectID is set only by Select, and SelectQuestionGroupEntity parses it, so reading that
        /// property before any selection throws.
        /// </summary>
        private string selectName;
        private string selectID;
        /// <summary>
        /// Static, so shared by all instances: holds the path of the workbook last read by either
        /// ImportFromExcel overload, and StartToDatabase takes its folder to find resource files.
        /// </summary>
        public static string strPathJoin = "";
        /// <summary>
        /// When true, QuestionGroupAdd also inserts the bank into the database and adds the tile
        /// only if that insert succeeds; when false it only adds the tile.
        /// </summary>
        private bool isShow = false;
        public bool IsShow
        {
            get { return isShow; }
            set { isShow = value; }
        }

        private void InitializeComponent()
        {
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 752);
            // 
            // QuestionGroupAdminSet
            // 
            this.Name = "QuestionGroupAdminSet";
            this.Size = new System.Drawing.Size(376, 192);

        }

        /// <summary>
        /// Passed to the QuestionGroupDataAccess constructor each time QuestionGroupCheck runs.
        /// </summary>
        private string serverPath = "";
        public string ServerPath
        {
            get { return serverPath; }
            set { serverPath = value; }
        }
        #endregion
        
        #region 公有的方法
        /// <summary>
        /// 题库类
        /// </summary>
        public QuestionGroupAdmin()
        {
            // AutomaticDelay is assigned first because setting it recalculates the other three
            // delays; the next three lines then override those, so a tip appears after 1 ms.
            tt.AutomaticDelay = 500000;
            tt.AutoPopDelay = 5000000;
            tt.InitialDelay = 1;
            tt.ReshowDelay = 1;
        }

        /// <summary>
        /// 确定是否为某位置被占
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsPositionOccupied(int index)
        {
            // The slot counts as occupied when any control in panel1 sits exactly at
            // mm.GetPoint(index).
            bool occupied = false;
            for (int i = 0; i < this.panel1.Controls.Count; i++)
                if (this.panel1.Controls[i].Location == mm.GetPoint(index)) { occupied = true; break; }

            return occupied;
        }
        
        /// <summary>
        /// 重新整合位置
        /// </summary>
        public void Recombine()
        {
            // Moves control i to slot i in Controls order, closing gaps: after the tile in slot 1
            // of three is removed, the remaining two land in slots 0 and 1.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
                panel1.Controls[i].Location = mm.GetPoint(i);
        }

        /// <summary>
        /// 选择的控件的题库名称
        /// </summary>
        public string SelectName
        {
            get { return selectName; }
            set { selectName = value; }
        }

        /// <summary>
        /// 选择的控件的题库ID
        /// </summary>
        public string SelectID
        {
            get { return selectID; }
        }

        /// <summary>
        /// Select clones regB onto the selected tile and regC onto every other one, so both must be
        /// set before Select and each control gets its own Region.
        /// </summary>
        public System.Drawing.Region regB = null;
        public System.Drawing.Region regC = null;

        /// <summary>
        /// 选择控件的方法
        /// </summary>
        /// <param name="qge"></param>
        public void Select(QuestionGroupEntity qge)
        {
            
            if (this.selectID != qge.questionGroupID.ToString().Trim())
            {
                this.selectID = qge.questionGroupID.ToString().Trim();
                this.selectName = qge.questionGroupName.Trim();
                qge.Region = regB.Clone();
                for (int i = 0; i < this.panel1.Controls.Count; i++)
                    if (this.panel1.Controls[i] != qge)
                        ((PictureBox)this.panel1.Controls[i]).Region = regC.Clone();
            }
        }

        /// <summary>
        /// 选择的控件的题库
        /// </summary>
        public QuestionGroupEntity SelectQuestionGroupEntity
        {
            // Builds a fresh entity holding only the ID and name, not the tile control; int.Parse
            // throws while selectID is null or not numeric.
            get 
            {
                QuestionGroupEntity selectedQB = new QuestionGroupEntity();
                selectedQB.questionGroupID = int.Parse(this.selectID);
                selectedQB.questionGroupName = this.selectName;
                return selectedQB; 
            }
        }

        /// <summary>
        /// 增加题库
        /// </summary>
        /// <param name="qge"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="ii"></param>
        /// <param name="jj"></param>
        /// <returns></returns>
        public bool QuestionGroupAdd(QuestionGroupEntity qge, int width, int height, int left, int top, int ii, int jj)
        {
            // Rebuilt on every add from the panel width and the caller's layout values.
            mm = new Sun.API.Drawing.MatrixMode(this.panel1.Width, width, height, left, top, ii, jj);
            bool flag = false;
            int k = 0;
            // Duplicates are found by control Name, not by bank ID; a repeated Name returns false
            // with nothing changed.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
                if ((this.panel1.Controls[i].Name == qge.Name))
                    flag = true;

            if (flag != true)
            {
                // Takes the first free slot: with slots 0 and 1 taken and 2 free, k ends at 2, so
                // gaps are refilled before new slots are used.
                while (IsPositionOccupied(k))
                {
                    k++;
                }

                tt.SetToolTip(qge
                       , "该题库的编号为：" +
                               qge.questionGroupID.ToString().Trim() + "\n该题库的名称为：" +
                               qge.questionGroupName.Trim() + "\n <双击进入题库>");
                qge.Location = mm.GetPoint(k);

                // Location and tooltip are already set on qge here, even if the insert then fails
                // and false is returned.
                if (isShow == true)
                {
                    if (qa.QuestionGroupInsert(qge) == true)
                    {
                        this.panel1.Controls.Add(qge);
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    this.panel1.Controls.Add(qge);
                    return true;

                }
            }
            else
                return false;
        }
        /// <summary>
        /// 删除题库
        /// </summary>
        /// <returns></returns>
        public bool QuestionGroupDel(int ID)
        {
            // The cast requires every control in panel1 to be a QuestionGroupEntity.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                if (((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupID == ID)
                {
                    this.panel1.Controls.Remove(this.panel1.Controls[i]);
                }
            }
            // The database delete runs whether or not a matching tile was found, and its result
            // alone is returned.
            if (qa.QuestionGroupDelete(ID))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 修改题库
        /// </summary>
        /// <returns></returns>
        public bool QuestionGroupUpdate( string UpdateID,string UpdateName)
        {
            /*UpdateID,UpdateName为更改的名称编号*/
            bool flag = true;
            // flag becomes false when UpdateID already belongs to any tile; Int32.Parse throws for
            // a non-numeric UpdateID.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                if (((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupID == Int32.Parse(UpdateID))
                {
                    flag = false;
                    break;
                }
            }
            /*UpdateID为要更改为的编号 SelectID为当前控件编号 SelectName为当前选中的控件名称*/
            if (UpdateID == selectID)
                flag = true;
                
            // Reached with flag true when no tile holds UpdateID or UpdateID is the selected ID:
            // with tile 3 selected, "3" proceeds, while "5" held by another tile returns false
            // without a database call.
            if (flag == true)
            {
                // The database call receives the new name and the current ID, never UpdateID,
                // so the tile below keeps the current ID. The tile is changed only when the
                // database call succeeds.
                flag = qa.QuestionGroupUpdate(UpdateName,this.selectID.Trim());
                // Runs only after a successful update; renames the tile with the selected ID,
                // repaints it and rebuilds its tooltip.
                for (int i = 0; flag && i < this.panel1.Controls.Count; i++)
                {
                    if (((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupID == Int32.Parse((this.selectID)))
                    {
                        ((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupName = UpdateName;
                        this.panel1.Controls[i].Invalidate();
                        tt.SetToolTip(((QuestionGroupEntity)this.panel1.Controls[i])
                             , "该题库的编号为：" +
                                 ((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupID.ToString().Trim() + "\n该题库的名称为：" +
                                 ((QuestionGroupEntity)this.panel1.Controls[i]).questionGroupName.Trim() + "\n<双击进入该题库>");
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 题库进入
        /// </summary>
        /// <returns></returns>
        public bool QuestionGroupComeIn(string ID)
        {
            return false;
        }

        /// <summary>
        /// 题库查询
        /// </summary>
        /// <returns></returns>
        public DataSet QuestionGroupSelect(string qgID)
        {            
            return qa.QuestionGroupSelect(qgID);       
        }

        /// <summary>
        /// 题库查询检查
        /// </summary>
        /// <returns></returns>
        public DataSet QuestionGroupCheck()
        {
            // Each call creates a new data access object from ServerPath and replaces qa, which
            // the instance database methods then use.
            qa = new QuestionGroupDataAccess(ServerPath);
            DataSet ds = qa.QuestionGroupCheck();
            return ds;
        }

        /// <summary>
        /// 题库查询检查
        /// </summary>
        /// <returns></returns>
        public static DataSet QuestionGroupCheckd(string strConnection)
        {
            IQuestionGroupDataAccess q = new QuestionGroupDataAccess(strConnection);
            DataSet ds = q.QuestionGroupCheck();
            return ds;
        }


        /// <summary>
        /// 题库导入
        /// </summary>
        /// <returns></returns>
        public bool QuestionGroupJoin(string QuestionGroupID, string QuestionGroupName)
        {
            if (DataSetTOSqlServer(QuestionGroupID, QuestionGroupName) == true)

                return true;
            else
                return false;
        }

        /// <summary>
        /// 题库导入到数据库
        /// </summary>
        /// <param name="QuestionGroupID"></param>
        /// <param name="QuestionGroupName"></param>
        /// <returns></returns>
        bool DataSetTOSqlServer(string QuestionGroupID, string QuestionGroupName)
        {
            try
            {
                DataSet ds = new DataSet();
                // Null when the user cancels the file dialog, which ends the import with false.
                ds = CompoundingDataSet();

                if (ds != null)
                {
                    // Links each ExcelImpersonality row to ExcelManipulation rows with the same
                    // TH; StartToDatabase reads child rows through it.
                    CreateRelation(ds, ds.Tables["ExcelImpersonality"].Columns["TH"], ds.Tables["ExcelManipulation"].Columns["TH"]);
                    if (StartToDatabase(ds, QuestionGroupID) == true)

                        return true;

                    else
                        return false;
                }
                else//数据为空
                    return false;
            }
            catch (Exception ex)
            {
                // Any exception while combining, relating or storing is shown in a message box and
                // reported as false.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 复合Ds数据
        /// </summary>
        /// <returns></returns>
        static DataSet CompoundingDataSet()
        {
            DataSet ds = new DataSet();

            // Shows the open dialog and reads Sheet1 as ExcelImpersonality; cancelling makes this
            // method return null.
            ds = QuestionGroupAdmin.ImportFromExcel("ExcelImpersonality", "Sheet1");
            //首先加载基础数据
            if (ds != null)
            {
                DataSet ds2 = new DataSet();

                // strPathJoin was set by the dialog just above, so Sheet2 comes from the same
                // workbook without asking again.
                ds2 = QuestionGroupAdmin.ImportFromExcel(strPathJoin, "ExcelManipulation", "Sheet2");

                DataSet dsJoin = new DataSet();
                dsJoin = SqlServer.CompoundingDataSet(ds.Tables["ExcelImpersonality"], ds2.Tables["ExcelManipulation"]);
                return dsJoin;
            }
            else

                return null;
        }

        /// <summary>
        /// 创建关系
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dc1"></param>
        /// <param name="dc2"></param>
        static void CreateRelation(DataSet ds, DataColumn dc1, DataColumn dc2)
        {
            // Passing false creates no unique or foreign-key constraints, so manipulation rows
            // need no matching parent; StartToDatabase finds the relation by the name Dre.
            DataRelation dre = new DataRelation("Dre", dc1, dc2, false);
            ds.Relations.Add(dre);
        }

        

        /// <summary>
        /// 将DataSet数据导入到数据库
        /// </summary>
        /// <returns></returns>
        static bool StartToDatabase(DataSet ds, string QuestionGroupID)
        {
            // Folder name under the startup path: "1" maps to SYS, "2" to USER, anything else to
            // the trimmed ID; table names always use the ID, e.g. ST_TK_1 with folder SYS.
            string dbname = "";
            if (QuestionGroupID.Trim() == "1")
                dbname = "SYS";
            else
                if (QuestionGroupID.Trim() == "2")
                    dbname = "USER";
                else
                    dbname = QuestionGroupID.Trim();
            if (ds != null)
            {
                #region

                DataTable DT = new DataTable();
                // NewRow on the copy gives a detached row with the same schema, filled and stored
                // one question at a time.
                DT = ds.Tables["ExcelImpersonality"].Copy();
                for (int i = 0; i < DT.Rows.Count; i++)
                {
                    DataRow[] ExcelImpersonalityRow = new DataRow[1];
                    ExcelImpersonalityRow[0] = DT.NewRow();
                    // The first 11 columns are copied by position, so the sheet's column order
                    // must match the table's.
                    for (int j = 0; j < 11; j++)
                        ExcelImpersonalityRow[0][j] = DT.Rows[i][j];
                    //存储题目表的字段
                    Sun.WebExam.DataAccess.SqlServer.DataTableToBase(Sun.WebExam.DataAccess.QuestionGroupAdmin.QuestionGroupDataAccess.SqlConnectionString, ExcelImpersonalityRow, "ST_TK_" + QuestionGroupID.Trim(), 1, 11, "TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");

                    // Read after the question row is stored; l is one less than the returned ID
                    // and names the resource folder and the new TH of child rows: "42" gives l =
                    // 41.
                    string questionID = ManipulationLogic.ManipulationLogic.GetAutoQuestionID(QuestionGroupID.Trim());
                    int l = int.Parse(questionID) - 1;
                    // Resources are copied when TP is non-blank or TX is "5"; both operands of |
                    // are evaluated.
                    if ((ExcelImpersonalityRow[0]["TP"].ToString().Trim() != "") | (ExcelImpersonalityRow[0]["TX"].ToString().Trim() == "5"))
                    {
                        // The souseFile folder beside the workbook plus TH: D:\x\bank.xls and TH 3
                        // give D:\x\souseFile\3, copied to startup\dbname\l only if it exists.
                        string fileSousePath = strPathJoin.Substring(0, strPathJoin.LastIndexOf("\\")) + "\\souseFile\\" + ExcelImpersonalityRow[0]["TH"].ToString().Trim();
                        string fileDisPath = System.Windows.Forms.Application.StartupPath + "\\" + dbname + "\\" + l.ToString().Trim();

                        if (Directory.Exists(fileSousePath)) CopyDirectory(fileSousePath, fileDisPath);
                    }

                    // The parent is found by TH with single quotes doubled for the filter syntax;
                    // its child rows via Dre get TH set to l, then go to ST_CZT_ plus the bank ID.
                    if (DT.Rows[i]["TX"].ToString().Trim() == "5")
                    {
                        DataRow[] dr = ds.Tables[0].Select("TH='" + DT.Rows[i]["TH"].ToString().Trim().Replace("'", "''") + "'")[0].GetChildRows(ds.Relations["Dre"]);


                        for (int m = 0; m < dr.Length; m++)
                        {
                            dr[m]["TH"] = l.ToString().Trim();
                        }
                        //存储操作数据表的字段

                        Sun.WebExam.DataAccess.SqlServer.DataTableToBase(Sun.WebExam.DataAccess.QuestionGroupAdmin.QuestionGroupDataAccess.SqlConnectionString, dr, "ST_CZT_" + QuestionGroupID.Trim(), 1, 13, "TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8, SFJF");
                    }
                }
                #endregion

                // True whenever ds is non-null; the row stores' results are not examined here.
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 从excel导入
        /// </summary>
        /// <returns></returns>
        public static DataSet ImportFromExcel(string strDSTableName, string Sheet)
        {
            // Open-file dialog limited to .xls; on OK the sheet is imported and the path stored in
            // strPathJoin, on cancel null is returned.
            System.Windows.Forms.OpenFileDialog SaveFileDialog = new System.Windows.Forms.OpenFileDialog();
            SaveFileDialog.DefaultExt = "xls";
            SaveFileDialog.Filter = "Excel文件 (*.xls)|*.xls";
            DataSet ds = new DataSet();
            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ds = Sun.WebExam.BusinessLogic.ExcelHelper.ExcelApp.doImport(SaveFileDialog.FileName, strDSTableName, Sheet);
                strPathJoin = SaveFileDialog.FileName.Trim();
            }
            else
                ds = null;
            return ds;
        }

        /// <summary>
        /// 从excel导入
        /// </summary>
        /// <returns></returns>
        public static DataSet ImportFromExcel(string strFileName, string strDSTableName, string Sheet)
        {
            DataSet ds = new DataSet();
            ds = Sun.WebExam.BusinessLogic.ExcelHelper.ExcelApp.doImport(strFileName, strDSTableName, Sheet);
            strPathJoin = strFileName;
            return ds;
        }



        /// <summary>
        /// Queries the bank, writes its first two tables to Excel, then copies its startup folder
        /// into souseFile beside the workbook; the folder name comes from SelectID, not from qg.
        /// </summary>
        public void QuestionGroupEduce(QuestionGroupEntity qg)
        {
            try
            {
                string QuestionGroupID = qg.questionGroupID.ToString().Trim();
                string QuestionGroupName = qg.questionGroupName.Trim();
                DataSet ds = QuestionGroupSelect(qg.questionGroupID.ToString().Trim());
                string fileDisPath;

                fileDisPath = ExportToExcel(ds.Tables[0], ds.Tables[1]);

                string dbname = "";
                if (SelectID.Trim() == "1")
                    dbname = "SYS";
                else
                    if (SelectID.Trim() == "2")
                        dbname = "USER";
                    else
                        dbname = SelectID.Trim();

                // Needs a non-empty export folder, an existing source folder and no souseFile
                // there yet; ExportToExcel returns an empty string on cancel or when the source
                // folder is missing.
                if ((fileDisPath.Trim() != "") && (Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\" + dbname)) & (!Directory.Exists(fileDisPath.Trim() + "\\souseFile")))
                {
                    string fileSousePath = System.Windows.Forms.Application.StartupPath + "\\" + dbname;
                    CopyDirectory(fileSousePath, fileDisPath.Trim() + "\\souseFile");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //copy 方法：  
        public static void CopyDirectory(string sousePath, string disPath)
        {
            // Creates disPath, overwrites same-named files, then recurses into each subfolder;
            // GetFiles throws if sousePath is missing, and callers here check Directory.Exists
            // first.
            DirectoryInfo souserDir = new DirectoryInfo(sousePath.Trim());
            FileInfo[] files = souserDir.GetFiles();
            Directory.CreateDirectory(disPath);
            for (int i = 0; i < files.Length; i++)
            {
                files[i].CopyTo(disPath + "\\" + files[i].Name, true);
            }
            DirectoryInfo[] sousepaths = souserDir.GetDirectories();
            for (int i = 0; i < sousepaths.Length; i++)
            {
                CopyDirectory(sousepaths[i].FullName, disPath + "\\" + sousepaths[i].Name);
            }
        }
        /// <summary>
        /// 导出题库到EXCEL
        /// </summary>
        private string ExportToExcel(params DataTable[] dtt)
        {
            // With startup\dbname present, a folder named after the chosen file is created beside
            // it and the workbook written inside: D:\out\bank.xls becomes D:\out\bank\bank.xls,
            // returning D:\out\bank.
            System.Windows.Forms.SaveFileDialog SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            SaveFileDialog.DefaultExt = "xls";
            SaveFileDialog.Filter = "Excel文件 (*.xls)|*.xls";
            string dirName = "";
            string dbname = "";
            if (SelectID.Trim() == "1")
                dbname = "SYS";
            else
                if (SelectID.Trim() == "2")
                    dbname = "USER";
                else
                    dbname = SelectID.Trim();
            if (Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\" + dbname))
            {
                if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    dirName = Path.Combine(Path.GetDirectoryName(SaveFileDialog.FileName), Path.GetFileNameWithoutExtension(SaveFileDialog.FileName));
                    Directory.CreateDirectory(dirName);
                    Sun.WebExam.BusinessLogic.ExcelHelper.ExcelApp.doExport(dirName + "\\" + Sun.WebExam.BusinessLogic.StringHelper.StringHelper.GetIndexOfLastString(SaveFileDialog.FileName, "\\"), dtt);
                    MessageBox.Show("导出成功！请在目录:" + dirName + "  下查找！");
                }
            }
            else
            {
                // Without a resource folder the workbook goes straight to the chosen path and
                // dirName stays empty, so nothing is copied.
                if (SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Sun.WebExam.BusinessLogic.ExcelHelper.ExcelApp.doExport(SaveFileDialog.FileName, dtt);
                    MessageBox.Show("导出成功！请在目录:" + SaveFileDialog.FileName + "  下查找！");
                }
            }
            return dirName;
        }
        #endregion
    }
}
