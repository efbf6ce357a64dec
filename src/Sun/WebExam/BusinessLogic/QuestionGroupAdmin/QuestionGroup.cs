/*
 * A WinForms ListView that also acts as the business layer for one question bank. It loads
 * questions through an IQuestionDataAccess object and filters them by type into a "RowFilterTable"
 * that adds a running-number column XH. It then fills its own Items with rows whose layout depends
 * on the question type. Add, update and delete calls write to the database and mirror per-question
 * folders under Application.StartupPath\<bank>\<TH>, then reload the list using the type last
 * passed to QuestionSelect(string). The bank appears either as "SYS"/"USER" or as the code
 * "1"/"2", and several members convert between the two forms. Copy and Cut move selected rows into
 * another bank's ST_TK_ table, and for type "5" also its ST_CZT_ table.
 */
#region 引用命名空间
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;
using Sun.WebExam.DataAccess;
using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;
using Sun.WebExam.BusinessLogic.StringHelper;
using Sun.WebExam.BusinessLogic.SystemDirIO;
#endregion
namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin
{
	 
	/// <summary>
	/// Because the class is a ListView, its Items and SelectedItems are both the displayed grid and
	/// the source of selected question IDs, which always sit in the first sub-item (the TH value).
	/// </summary>
	public class QuestionGroup:ListView,IQuestion
	{
		#region IQuestion 成员
        /// <summary>
        /// Created in both constructors; its QuestionGroupID and ConnectionString are set through a
        /// cast to QuestionDataAccess, so any other IQuestionDataAccess implementation would fail
        /// those casts.
        /// </summary>
        IQuestionDataAccess qda;
        public string QuestionGroupName
        {
            get { return questionGroupName; }
        }
		public string QuestionGroupID
		{
			get{return questionGroupID;}
			// Accepts either form of the bank id. Example: "USER" becomes "2", the display name is
			// read from MC in the row whose DM is '2', qda receives "2", and the field stores
			// "USER". If no row matches, indexing the empty result throws before any field
			// changes.
			set 
			{
                // The lookup and qda both work with codes, so a name is converted to its code
                // first.
                if (value.Trim() == "SYS")
                    value = "1";
                else if(value.Trim()=="USER")
                    value = "2";
                DataSet myDst = QuestionGroupAdmin.QuestionGroupCheckd(ConnectionString);
                questionGroupName=myDst.Tables[0].Select("DM='" + value.Trim() + "'")[0]["MC"].ToString().Trim();
                ((QuestionDataAccess)qda).QuestionGroupID = value;
                // Converted back so that table names ("ST_TK_" + id) and folder paths use
                // "SYS"/"USER". Any other value is stored trimmed as given.
                if (value.Trim() == "1")
                    questionGroupID = "SYS";
                else if (value.Trim() == "2")
                    questionGroupID = "USER";
                else
                    questionGroupID = value.Trim();
			}
		}

        /// <summary>
        /// This holds the type last passed to QuestionSelect(string), and every reload reuses it.
        /// It stays null until that method runs, and the reload paths call Trim on it, so
        /// QuestionSelect(string) must be called before adding, updating or deleting.
        /// </summary>
        private string SelectQuestionType;
        private string questionGroupID="";
        /// <summary>
        /// Set by SelectIndexChange or selectQuestionID. QuestionAdd uses it to find the folder
        /// that holds a bare image file name.
        /// </summary>
        private string SelectQuestionID;
        private string questionGroupName="";
        private string ConnectionString = "";
        /// <summary>
        /// When true, QuestionSelect(string) rebuilds the filter table but leaves Items untouched.
        /// SelectQuestion and QuestionsSelectID set it around their refresh and reset it
        /// afterwards.
        /// </summary>
        private bool IsFirst = false;
		/// <summary>
		/// This constructor does not go through the QuestionGroupID setter, so no name lookup
		/// happens and QuestionGroupName stays empty. Only "1" and "2" are mapped; any other id
		/// leaves questionGroupID as "", so IsQuestionGroup returns false and QuestionUpdate and
		/// QuestionDel do nothing.
		/// </summary>
		public QuestionGroup(string connectionStr,string questionGroupid)
		{
			 qda = new QuestionDataAccess(questionGroupid);
			 ConnectionString = connectionStr;
			 ((QuestionDataAccess)qda).ConnectionString=connectionStr;
             if (questionGroupid.Trim() == "1")
                 questionGroupID = "SYS";
             else if (questionGroupid.Trim() == "2")
                 questionGroupID = "USER";
		}
        /// <summary>
        /// Defaults to the "SYS" bank on SqlServer.connstr. Unlike the setter, it hands qda the
        /// name form "SYS" rather than the code.
        /// </summary>
        public QuestionGroup()
        {
            questionGroupID = "SYS";
            ConnectionString = SqlServer.connstr;
            qda = new QuestionDataAccess(questionGroupID);
            ((QuestionDataAccess)qda).ConnectionString = ConnectionString;
        }
		private  bool IsQuestionGroup()
		{
            // The non-short-circuit | evaluates both comparisons. An empty or null id means no
            // bank is selected.
            if ((questionGroupID==""|questionGroupID==null))
				return false;
			return true;
		}
        /// <summary>
        /// Returns false without touching the disk when the trimmed source path does not exist. The
        /// target's parent directory is taken as the text before the last backslash and created
        /// first. File.Copy without an overwrite flag throws if the target file already exists. A
        /// target with no backslash makes Substring(0, -1) throw.
        /// </summary>
        public static bool CopyFile(string PathSouse, string PathTarget)
        {
            if (File.Exists(PathSouse.Trim()))
            {
                Directory.CreateDirectory(PathTarget.Substring(0, PathTarget.LastIndexOf("\\")));
                File.Copy(PathSouse, PathTarget);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Looks for an existing row with the same TMMS text, doubling single quotes so the filter
        /// expression parses. If one exists, the user confirms with a Yes/No box. Answering No
        /// inserts nothing but still returns true; the method returns true on every path that does
        /// not throw.
        /// </summary>
        public bool QuestionAdd(QuestionEntity qu)
        {
            DataSet ds;
            ds = qda.QuestionSelect();
            DataRow[] rs;
            rs = ds.Tables[0].Select("TMMS='" + qu.questionContent.Trim().Replace("'", "''") + "'");
            string strPath;
            string strFileName;
            string NextID;
            string newPath;
            if (rs.Length != 0)
            {
                if (System.Windows.Forms.MessageBox.Show("题库中已经存在了同样的题目描述，您是否继续添加？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // A non-empty image name with no backslash is treated as a file in the
                    // selected question's folder. Example: bank SYS, selected question 17 and
                    // image "a.png" give StartupPath\SYS\17\a.png. A full path is used as is. The
                    // & operator evaluates both conditions.
                    strPath = qu.imagePath.Trim();
                    if (!(strPath.Trim().Length == 0) & strPath.IndexOf("\\") == -1)
                        strPath = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + selectQuestionID.Trim() + "\\" + qu.imagePath.Trim();
                    // Only the part that GetIndexOfLastString returns after the last backslash is
                    // stored in the entity, so the row keeps a file name rather than a path.
                    strFileName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(), "\\");
                    qu.imagePath = strFileName;
                    // A missing image file is not an error: the question is inserted with an empty
                    // image name and the list is reloaded.
                    if (!File.Exists(strPath.Trim()))
                    {
                        qu.imagePath = "";
                        qda.QuestionInsert(qu);
                        QuestionSelect(SelectQuestionType.Trim());
                    }
                    else
                    {
                        // The insert runs before the ID query, so the folder number is derived
                        // after the new row exists. Example: if QuestoinSelectMaxID returns "42",
                        // the image is copied to StartupPath\SYS\41\a.png.
                        qda.QuestionInsert(qu);
                        NextID = (int.Parse(this.QuestoinSelectMaxID().Trim()) - 1).ToString();
                        newPath = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + NextID + "\\" + strFileName.Trim();
                        CopyFile(strPath.Trim(), newPath);
                        QuestionSelect(SelectQuestionType.Trim());
                    }
                }
                return true;
            }
            // Same image handling as the confirmed-duplicate branch above, for content that is not
            // yet in the bank.
            strPath = qu.imagePath.Trim();
            if (!(strPath.Trim().Length == 0) & strPath.IndexOf("\\") == -1)
                strPath = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + selectQuestionID.Trim() + "\\" + qu.imagePath.Trim();
            strFileName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(), "\\");
            qu.imagePath = strFileName;
            if (!File.Exists(strPath.Trim()))
            {
                qu.imagePath = "";
                qda.QuestionInsert(qu);
                QuestionSelect(SelectQuestionType.Trim());
            }
            else
            {
                
                qda.QuestionInsert(qu);
                NextID = (int.Parse(QuestoinSelectMaxID().Trim()) - 1).ToString();
                newPath = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + NextID + "\\" + strFileName.Trim();
                CopyFile(strPath.Trim(), newPath);
                QuestionSelect(SelectQuestionType.Trim());
            }

            return true;
        }
		/// <summary>
		/// The folder path is built before the check, from the bank name and the trimmed ID. The
		/// row is deleted first, then the whole folder is removed recursively, and the list is
		/// reloaded. Returns false, doing nothing, when no bank is set.
		/// </summary>
		public bool QuestionDel(string ID)
		{
            string path = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + ID.Trim();
            if (IsQuestionGroup())
			{
                DataSet ds = QuestionSelect();
				qda.QuestionDelete(ID);
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
				QuestionSelect(SelectQuestionType.Trim());
				return true;
			}
			return false;
		}
        /// <summary>
        /// Rebuilds the filter table without changing Items and returns the rows whose TH equals
        /// ID. Only rows of the current SelectQuestionType are searched, so an ID of another type
        /// yields an empty array.
        /// </summary>
        public DataRow[] SelectQuestion(string ID)
        {
            IsFirst = true;
            DataSet dstTemp;
            dstTemp = QuestionSelect(SelectQuestionType);
            DataRow[] drs = dstTemp.Tables["RowFilterTable"].Select("TH='" + ID + "'");
            IsFirst = false;
            return drs;
        }
		/// <summary>
		/// For types other than "5", an imagePath containing a backslash is treated as a new file.
		/// If the file exists, the question's folder is wiped, the file is copied in and only its
		/// name is stored. If it does not exist, imagePath becomes "" and the image is cleared. A
		/// bare file name is left unchanged.
		/// </summary>
		public bool QuestionUpdate(QuestionEntity qu)
		{
			if(IsQuestionGroup())
			{
                if (qu.questionType.Trim() != "5")
                {
                    string str = qu.imagePath.Trim();
                    if (str.Split('\\').Length > 1)
                    {
                        string fileName = "";
                        if (File.Exists(qu.imagePath.Trim()))
                        {
                            string path = Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + qu.questionID;
                            if (Directory.Exists(path))
                                Directory.Delete(path, true);
                            fileName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(), "\\");
                            CopyFile(qu.imagePath.Trim(), path + "\\" + fileName.Trim());
                        }
                        qu.imagePath = fileName;
                    }
                }
				qda.QuestionUpdate(qu);
				QuestionSelect(SelectQuestionType.Trim());
				return true;
			}
			return false;
		}
        /// <summary>
        /// Static read of a whole bank table. Codes are mapped first, so "1" gives select * from
        /// [ST_TK_SYS]. Any ] in the id is doubled to keep it inside the bracketed name.
        /// </summary>
        public static DataSet QuestionSelect(string QuestionGroupid, string Connectionstring)
        {
            if (QuestionGroupid.Trim() == "1")
                QuestionGroupid = "SYS";
            else if (QuestionGroupid.Trim() == "2")
                QuestionGroupid = "USER";
            DataSet dsTemp = Sun.WebExam.DataAccess.SqlServer.ExecDataSet(Connectionstring, "select * from [ST_TK_" + QuestionGroupid.Replace("]", "]]") + "]",new SqlParameter[]{});
            return dsTemp;
        }
		/// <summary>
		/// This is the central loader that the other members call to refresh the list. It records
		/// the type, clears Items unless IsFirst is set, then copies the rows whose TX equals the
		/// type, sorted by TH, into a new "RowFilterTable". Types outside "1" to "5" still fill
		/// that table but add nothing to Items.
		/// </summary>
		public DataSet QuestionSelect(string QuestionType)
		{
            SelectQuestionType = QuestionType;
            if(!IsFirst)
			     Items.Clear();
            DataSet ds = qda.QuestionSelect();

            ds.Tables.Add("RowFilterTable");

            // The loop runs one extra time to append XH. For example, a source with 11 columns
            // copies columns 0 to 10 by name, and the twelfth pass adds XH. Columns added by name
            // only are string columns.
            for (int i = 0; i < ds.Tables[0].Columns.Count+1; i++)
                if(i<ds.Tables[0].Columns.Count)
                    ds.Tables["RowFilterTable"].Columns.Add(ds.Tables[0].Columns[i].ColumnName);
                else
                     ds.Tables["RowFilterTable"].Columns.Add("XH");

            // iNum gives the 1-based position within this type's sorted rows. It is stored in XH
            // and shown as the second sub-item, so the numbers stay stable when the list is later
            // filtered.
            int iNum = 0;
            foreach (DataRow dr in ds.Tables[0].Select("TX='"+QuestionType.Trim()+"'","TH"))
            {
                iNum++;
                DataRow drFilter = ds.Tables["RowFilterTable"].NewRow();
                for (int i = 0; i < ds.Tables[0].Columns.Count + 1; i++)
                    if(i<ds.Tables[0].Columns.Count)
                        drFilter[i] = dr[i].ToString();
                    else
                        drFilter[i] =iNum.ToString();
                ds.Tables["RowFilterTable"].Rows.Add(drFilter);
                #region 判断选择界面格式
                // For types 1 and 2 the sub-items are TH, XH, TMMS, XX1 to XX4 and DA.
                if (QuestionType == "1" | QuestionType == "2")
                {
                    ListViewItem lst = new ListViewItem();
                    lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                    lst.SubItems.Add(iNum.ToString());
                    lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                    lst.SubItems.Add(dr["XX1"].ToString().Trim());
                    lst.SubItems.Add(dr["XX2"].ToString().Trim());
                    lst.SubItems.Add(dr["XX3"].ToString().Trim());
                    lst.SubItems.Add(dr["XX4"].ToString().Trim());
                    lst.SubItems.Add(dr["DA"].ToString().Trim());
                    if (!IsFirst)
                        Items.Add(lst);
                }
                else if (QuestionType == "3" | QuestionType == "4")
                {
                    ListViewItem lst = new ListViewItem();
                    // Types 3 and 4 read columns 0 and 1 by position, not by name.
                    lst.SubItems[0].Text = dr[0].ToString().Trim();
                    lst.SubItems.Add(iNum.ToString().Trim());
                    lst.SubItems.Add(dr[1].ToString().Trim());
                    if (QuestionType == "3")
                    {
                        // A DA value other than "1" or "0" adds no fourth sub-item.
                        if (dr["DA"].ToString().Trim() == "1")
                            lst.SubItems.Add("对");
                        if (dr["DA"].ToString().Trim() == "0")
                            lst.SubItems.Add("错");
                    }
                    else if (QuestionType == "4")
                    {
                        // Non-empty XX values are joined with a backslash. For example, XX1 "a",
                        // XX2 "" and XX3 "c" give "a\c". If XX1 is empty and XX2 is "b", the
                        // result is "\b", because the separator is written before every value
                        // after the first.
                        string TempMessage = "";
                        if (dr["XX1"].ToString().Trim() != "")
                            TempMessage = TempMessage + dr["XX1"].ToString().Trim();
                        if (dr["XX2"].ToString().Trim() != "")
                            TempMessage = TempMessage + "\\" + dr["XX2"].ToString().Trim();
                        if (dr["XX3"].ToString().Trim() != "")
                            TempMessage = TempMessage + "\\" + dr["XX3"].ToString().Trim();
                        if (dr["XX4"].ToString().Trim() != "")
                            TempMessage = TempMessage + "\\" + dr["XX4"].ToString().Trim();
                        lst.SubItems.Add(TempMessage);
                    }
                    if (!IsFirst)
                        Items.Add(lst);
                }
                else if (QuestionType == "5")
                {
                    ListViewItem lst = new ListViewItem();
                    lst.SubItems[0].Text = dr[0].ToString().Trim();
                    lst.SubItems.Add(iNum.ToString().Trim());
                    lst.SubItems.Add(dr[1].ToString().Trim());
                    if (!IsFirst)
                        Items.Add(lst);
                }
                #endregion
            }
			return ds;
		}
        /// <summary>
        /// sql is the opening of a filter expression, and the method appends the escaped ID and
        /// closes it with "%')". Through QuestionsSelectContent, "abc" becomes TMMS like('%abc%').
        /// Matching uses only the current type's rows, and each shown XH keeps its number from the
        /// full list. For type 4 this view shows DA instead of the joined XX values.
        /// </summary>
        public void QuestionsSelectID(string ID, string sql)
        {
            Items.Clear();
            // IsFirst keeps the refresh from refilling Items, which were just cleared, so that
            // only the matches are added below.
            IsFirst = true;
            DataSet dstTemp;
            dstTemp = QuestionSelect(SelectQuestionType);
            DataRow[] drs = dstTemp.Tables["RowFilterTable"].Select(sql + ID.Replace("'", "''") + "%')");
            IsFirst = false;
            #region 判断选择界面格式
            if (SelectQuestionType == "1" | SelectQuestionType == "2")
            {
                foreach (DataRow dr in drs)
                {
                    ListViewItem lst = new ListViewItem();
                    lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                    lst.SubItems.Add(dr["XH"].ToString().Trim());
                    lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                    lst.SubItems.Add(dr["XX1"].ToString().Trim());
                    lst.SubItems.Add(dr["XX2"].ToString().Trim());
                    lst.SubItems.Add(dr["XX3"].ToString().Trim());
                    lst.SubItems.Add(dr["XX4"].ToString().Trim());
                    lst.SubItems.Add(dr["DA"].ToString().Trim());
                    Items.Add(lst);
                }
            }
            else if (SelectQuestionType == "3" | SelectQuestionType == "4")
            {
                foreach (DataRow dr in drs)
                {
                    ListViewItem lst = new ListViewItem();
                    lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                    lst.SubItems.Add(dr["XH"].ToString().Trim());
                    lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                    if (SelectQuestionType == "3")
                    {
                        if (dr["DA"].ToString().Trim() == "1")
                            lst.SubItems.Add("对");
                        if (dr["DA"].ToString().Trim() == "0")
                            lst.SubItems.Add("错");
                    }
                    else if (SelectQuestionType == "4")
                        lst.SubItems.Add(dr["DA"].ToString().Trim());
                    Items.Add(lst);
                }
            }
            else if (SelectQuestionType == "5")
            {
                foreach (DataRow dr in drs)
                {
                    ListViewItem lst = new ListViewItem();
                    lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                    lst.SubItems.Add(dr["XH"].ToString().Trim());
                    lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                    Items.Add(lst);
                }
            }
            #endregion
        }
        /// <summary>
        /// 通过题库描述获得题库列表
        /// </summary>
        /// <param name="Content">题库描述</param>
        public void QuestionsSelectContent(string Content)
        {
            QuestionsSelectID(Content, "TMMS like('%");
        }
        /// <summary>
        /// Builds a detached 11-column table in a fixed order and fetches one row per ID through
        /// qda. Values are copied by position, so the source row must start with TH followed by the
        /// other ten columns in this order. A null array returns null; an empty array returns an
        /// empty table.
        /// </summary>
        public DataSet QuestionSelect(string[] QuestionIDGroup)
        {
            // 创建DataSet
            DataSet TemporaryDataSet = new DataSet();
            // 添加一个DataTable
            TemporaryDataSet.Tables.Add();
            // 获得列集合
            DataColumnCollection DataColColection = TemporaryDataSet.Tables[0].Columns;
                 // 创建试题数据表列
            DataColColection.AddRange(GetCol("TH", "TMMS", "XX1", "XX2", "XX3", "XX4", "TX", "ZSD", "NYD", "TP", "DA"));

            if (QuestionIDGroup != null)
            {
                for (int i = 0; i < QuestionIDGroup.Length; i++)
                {
                    DataRow SelectRow = qda.QuestionSelect(QuestionIDGroup[i]);
                    DataRow NewRow = TemporaryDataSet.Tables[0].NewRow();
                    TemporaryDataSet.Tables[0].Rows.Add(SetRows(NewRow, SelectRow, TemporaryDataSet.Tables[0].Columns.Count));
                }
                return TemporaryDataSet;
            }
             return null;
        }
        /// <summary>
        /// 选择器
        /// </summary>
        /// <param name="QuestionType">试题类型</param>
        /// <param name="StraitGrade">难易度</param>
        /// <param name="Ken">选择考点</param>
        public void QuestionSelect(string QuestionType, string StraitGrade, string Ken)
        {
            DataSet ds = QuestionSelect(QuestionType);
            Items.Clear();
            DataRow[] drFilter=null;
                 if (Ken.Trim() != "9")
                     drFilter = ds.Tables["RowFilterTable"].Select("TX='" + QuestionType.Trim() + "' and ZSD='" + Ken.Trim() + "' and NYD='" + StraitGrade.Trim() + "'");
                 else
                     drFilter = ds.Tables["RowFilterTable"].Select("TX='" + QuestionType.Trim() + "' and NYD='" + StraitGrade.Trim() + "'");


                 foreach (DataRow dr in drFilter)
                 {
                     ListViewItem lst=null;
                     if (QuestionType == "1" | QuestionType == "2")
                     {
                         lst = new ListViewItem();
                         lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                         lst.SubItems.Add(dr["XH"].ToString().Trim());
                         lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                         lst.SubItems.Add(dr["XX1"].ToString().Trim());
                         lst.SubItems.Add(dr["XX2"].ToString().Trim());
                         lst.SubItems.Add(dr["XX3"].ToString().Trim());
                         lst.SubItems.Add(dr["XX4"].ToString().Trim());
                         lst.SubItems.Add(dr["DA"].ToString().Trim());
                     }
                     else if (QuestionType == "3" | QuestionType == "4")
                     {
                         lst = new ListViewItem();
                         lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                         lst.SubItems.Add(dr["XH"].ToString().Trim());
                         lst.SubItems.Add(dr["TMMS"].ToString().Trim());
                         if (QuestionType == "3")
                         {
                             if (dr["DA"].ToString().Trim() == "1")
                                 lst.SubItems.Add("对");
                             if (dr["DA"].ToString().Trim() == "0")
                                 lst.SubItems.Add("错");
                         }
                         else if (QuestionType == "4")
                             lst.SubItems.Add(dr["DA"].ToString().Trim());

                     }
                     else if (QuestionType == "5")
                     {
                         lst = new ListViewItem();
                         lst.SubItems[0].Text = dr["TH"].ToString().Trim();
                         lst.SubItems.Add(dr["XH"].ToString().Trim());
                         lst.SubItems.Add(dr["TMMS"].ToString().Trim());

                     }
                     this.Items.Add(lst);
                 }
        }
        /// <summary>
        /// 获取当前题库的试题
        /// </summary>
        public DataSet QuestionSelect()
        {
            // A plain pass-through to qda with no type filter. The filter table and Items are not
            // touched.
            return qda.QuestionSelect();
        }
        /// <summary>
        /// 行重新设置函数
        /// </summary>
        public static DataRow SetRows(DataRow dr1, DataRow dr2, int ColCount)
        {
            for (int i = 0; i < ColCount; i++)
                dr1[i] = dr2[i].ToString().Trim();
            return dr1;
        }
        /// <summary>
        /// 添加数据列函数
        /// </summary>
        public static DataColumn[] GetCol(params string[] strCol)
        {
            DataColumn[] dcl = new DataColumn[strCol.Length];
            for (int i = 0; i < strCol.Length; i++)
                dcl[i] = new DataColumn(strCol[i].Trim());
            return dcl;
        }
        /// <summary>
        /// 选择的试题ID
        /// </summary>
        public string selectQuestionID
        {
            get { return SelectQuestionID; }
            set { SelectQuestionID = value; }
        }
        /// <summary>
        /// 选择的试题ID的数组
        /// </summary>
        public string[] GetSelectQuestionIDGroup()
        {
            if (SelectedItems.Count != 0)
            {
                ListViewItem[] lsvi = new ListViewItem[SelectedItems.Count];
                SelectedItems.CopyTo(lsvi, 0);
                string[] IDGroup = new string[SelectedItems.Count];
                for (int i = 0; i < lsvi.Length; i++)
                    IDGroup[i] = lsvi[i].SubItems[0].Text;
                return IDGroup;
            }
            return null;
        }
        /// <summary>
        /// 通过列表中的试题ID获取选中行的数据行
        /// </summary>
        public DataRow SelectIndexChange()
        {
            SelectQuestionID = SelectedItems[0].SubItems[0].Text.Trim();
            DataRow[] drRecord = SelectQuestion(SelectQuestionID);
            return drRecord[0];

        }
        /// <summary>
        /// 数据表对应导入数据库
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        /// <param name="dt">数据源</param>
        /// <param name="ColNameSet">插入数据库中的表列集合</param>
        /// <param name="DBTable">数据表的名称</param>
        /// <param name="StartColIndex">从数据表的第几列开始逐行导入</param>
        public static void DataTableToBase(string ConnectionString, DataTable dt, string ColNameSet, string DBTable, int StartColIndex)
        {
            string ColSet = "";
            for (int iRow = 0; iRow < dt.Rows.Count; iRow++)
            {
                ColSet = "";
                SqlParameter[] parms = new SqlParameter[Math.Max(0, dt.Columns.Count - StartColIndex)];
                for (int iCol = StartColIndex; iCol < dt.Columns.Count; iCol++)
                {
                    string parmName = "@P" + (iCol - StartColIndex).ToString();
                    parms[iCol - StartColIndex] = new SqlParameter(parmName, dt.Rows[iRow][iCol].ToString().Trim());
                    if (iCol != dt.Columns.Count - 1)
                        ColSet = ColSet + parmName + ",";
                    else
                        ColSet = ColSet + parmName;
                }
                string sql = "insert into [" + DBTable.Trim().Replace("]", "]]") + "](" + ColNameSet.Trim() + ") values(" + ColSet + ")";
                SqlServer.ExecNonQuery(ConnectionString, sql, parms);
            }
        }
        /// <summary>
        /// 数据表对应导入数据库
        /// </summary>
        /// <param name="ConnectionString">连接字符串</param>
        /// <param name="dra">行集合数组</param>
        /// <param name="DBTable">插入数据库中的表列</param>
        /// <param name="StartColIndex">从数据表的第几列开始逐行导入</param>
        public static void DataTableToBase(string ConnectionString, DataRow[] dra,string DBTable,int StartColIndex,string strCol)
        {
            string ColSet = "";
            string str=strCol;
            string[] StrArr=str.Split(new char[]{','});
            int Scount=StrArr.Length;
            for (int iRow = 0; iRow < dra.Length; iRow++)
            {
                    ColSet = "";
                    SqlParameter[] parms = new SqlParameter[Math.Max(0, Scount - StartColIndex)];
                    for (int iCol = StartColIndex; iCol < Scount; iCol++)
                    {
                        string parmName = "@P" + (iCol - StartColIndex).ToString();
                        parms[iCol - StartColIndex] = new SqlParameter(parmName, dra[iRow][iCol].ToString().Trim());
                        if (iCol != Scount - 1)
                            ColSet = ColSet + parmName + ",";
                        else
                            ColSet = ColSet + parmName;
                    }
                    string sql = "insert into [" + DBTable.Trim().Replace("]", "]]") + "](" + strCol + ") values(" + ColSet + ")";
                    SqlServer.ExecNonQuery(ConnectionString, sql, parms);
            }
        }
        /// <summary>
        /// 批量删除数据库表记录
        /// </summary>
        /// <param name="ConnectionString">数据库连接字符串</param>
        /// <param name="DBTable">数据库表名</param>
        /// <param name="strID">数据库表主键数组</param>
        public static void DeleteArrayID(string ConnectionString, string DBTable, string[] strID)
        {
            for (int i = 0; i < strID.Length; i++)
            {
                string StrSql = "delete [" + DBTable.Trim().Replace("]", "]]") + "] where TH=@TH";
                SqlServer.ExecNonQuery(ConnectionString, StrSql, new SqlParameter("@TH", strID[i].Trim()));
            }
        }
        /// <summary>
        /// 获得自动产生的ID值
        /// </summary>
        public string QuestoinSelectMaxID()
        {
            return qda.GetQuestionID(QuestionGroupID);
        }
        /// <summary>
        /// 批量删除试题信息
        /// </summary>
        /// <param name="strID">试题ID数组</param>
        public void QuestionsDelete(string[] strID)
        {
            for (int i = 0; i < strID.Length; i++)
            {
                if (Directory.Exists(Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + strID[i].Trim()))
                    Directory.Delete(Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + strID[i].Trim(), true);
            }
            DeleteArrayID(QuestionGroupDataAccess.SqlConnectionString, "ST_TK_" + questionGroupID.Trim(), strID);
            QuestionSelect(SelectQuestionType);
        }
        /// <summary>
        /// 批量删除试题信息
        /// </summary>
        /// <param name="strID">试题ID数组</param>
        /// <param name="questionType">试题类型</param>
        public void QuestionsDelete(string[] strID, string questionType)
        {
            // Only type "5" folders are removed here, and only if they exist.
            if (questionType.Trim() == "5")
            {
                for (int i = 0; i < strID.Length; i++)
                    if (Directory.Exists(Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + strID[i].Trim()))
                        Directory.Delete(Application.StartupPath + "\\" + QuestionGroupID.Trim() + "\\" + strID[i].Trim(), true);
            }
            DeleteArrayID(QuestionGroupDataAccess.SqlConnectionString, "ST_TK_" + questionGroupID.Trim(), strID);
            QuestionSelect(SelectQuestionType);
        }
        /// <summary>
        /// 目录拷贝函数
        /// </summary>
        /// <param name="oldID">原资源文件目录的ID</param>
        /// <param name="newID">拷贝文件目录的ID</param>
        /// <param name="DBTableName">拷贝文件目录的目标数据名称</param>
        public void CopyDir(string oldID, string newID, string DBTableName)
        {
            string DbTableName = "";
            string oldPath = Application.StartupPath + "\\" + QuestionGroupID + "\\" + oldID;
            string newPath;
            if (DBTableName.Trim() == "1")
                DbTableName = "SYS";
            else if (DBTableName.Trim() == "2")
                DbTableName = "USER";
            else
                DbTableName = DBTableName.Trim();
            newPath = Application.StartupPath + "\\" + DbTableName + "\\" + newID;

            if (Directory.Exists(oldPath))
                SystemDirectoryIO.CopyDirectory(oldPath, newPath);
        }
        /// <summary>
        /// 批量拷贝函数
        /// </summary>
        /// <param name="QuestionIDGroup">试题ID组</param>
        /// <param name="DBTableName">拷贝的目标数据表名称</param>
        public void Copy(string[] QuestionIDGroup, string DBTableName)
        {
            string DbTableName = "";
            string StrAccessTable = "";
            if (SelectedIndices.Count != 0)
            {
                if (SelectQuestionType.Trim() != "5")
                {
                    DataSet dsTemporay = QuestionSelect(QuestionIDGroup);
                    if (dsTemporay != null)
                    {
                        if (DBTableName.Trim() == "1")
                            DbTableName = "ST_TK_SYS";
                        else if (DBTableName.Trim() == "2")
                            DbTableName = "ST_TK_USER";
                        else
                            DbTableName = "ST_TK_" + DBTableName;

                        DataTable tbTemporary = dsTemporay.Tables[0];

                        for (int iRow = 0; iRow < tbTemporary.Rows.Count; iRow++)
                        {
                            DataRow[] drZToz = new DataRow[1];
                            #region 拷贝列除开TH列
                            drZToz[0] = tbTemporary.NewRow();
                            // Shifts columns 1 to 10 into positions 0 to 9 and drops TH. For
                            // example, the row (17, TMMS, …, DA) becomes (TMMS, …, DA, empty),
                            // which matches the ten names passed to DataTableToBase with
                            // StartColIndex 0.
                            for (int Col = 0; Col < 10; Col++)
                                drZToz[0][Col] = tbTemporary.Rows[iRow][Col + 1];
                            #endregion

                             //第iRow条数据进行拷贝
                            DataTableToBase(QuestionGroupDataAccess.SqlConnectionString, drZToz, DbTableName, 0, "TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");
                            // GetAutoQuestionID receives DBTableName as passed, not the mapped
                            // table name. One is subtracted from its result to name the copied
                            // folder, so "42" gives folder 41.
                            string newID = ManipulationLogic.ManipulationLogic.GetAutoQuestionID(DBTableName);
                            int DBNextID = int.Parse(newID) - 1;
                            CopyDir(tbTemporary.Rows[iRow]["TH"].ToString().Trim(), DBNextID.ToString().Trim(), DBTableName);
                        }
                        QuestionSelect(SelectQuestionType);
                        MessageBox.Show("复制成功!请查阅...");
                    }
                    else
                        MessageBox.Show("请将鼠标放在该项上右键操作!", "您并未选中");
                }
                else
                {
                    DataSet DsTemporay = QuestionSelect(QuestionIDGroup);
                    // Type "5" questions also have child rows. A copy of this bank's
                    // ManipulationTable is added to the dataset and joined on TH, with constraints
                    // disabled so children without a parent do not fail.
                    DataTable ManipulationTable = ManipulationLogic.ManipulationLogic.GetManipulationTable(questionGroupID);
                    DsTemporay.Tables.Add(ManipulationTable.Copy());
                    DataRelation relation = new DataRelation("dre", DsTemporay.Tables[0].Columns["TH"], DsTemporay.Tables["ManipulationTable"].Columns["TH"], false);
                    DsTemporay.Relations.Add(relation);
                    if (DsTemporay != null)
                    {
                        if (DBTableName.Trim() == "1")
                            DbTableName = "ST_TK_SYS";
                        else if (DBTableName.Trim() == "2")
                            DbTableName = "ST_TK_USER";
                        else
                            DbTableName = "ST_TK_" + DBTableName;
                        DataTable tbTemporary = DsTemporay.Tables[0];
                        
                        for (int iRow = 0; iRow < tbTemporary.Rows.Count; iRow++)
                        {
                            DataRow[] drZToz = new DataRow[1];
                            #region 拷贝列除开TH列
                            drZToz[0] = tbTemporary.NewRow();
                            for (int Col = 0; Col < 10; Col++)
                                drZToz[0][Col] = tbTemporary.Rows[iRow][Col + 1];
                            #endregion

                            //第iRow条数据进行拷贝
                            DataTableToBase(QuestionGroupDataAccess.SqlConnectionString, drZToz, DbTableName, 0, "TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");
                            string newID = ManipulationLogic.ManipulationLogic.GetAutoQuestionID(DBTableName);
                            int DBNextID = int.Parse(newID) - 1;
                            CopyDir(tbTemporary.Rows[iRow]["TH"].ToString().Trim(), DBNextID.ToString().Trim(), DBTableName);
                            #region 拷贝子数据表对应记录
                           if (DBTableName.Trim() == "1")
                               StrAccessTable = "ST_CZT_SYS";
                           else if (DBTableName.Trim() == "2")
                               StrAccessTable = "ST_CZT_USER";
                           else
                               StrAccessTable = "ST_CZT_" + DBTableName;
                           // The parent is found by QuestionIDGroup[iRow], which lines up with row
                           // iRow because QuestionSelect(string[]) adds rows in array order. The
                           // children's TH is changed only in the in-memory copy before they are
                           // inserted into the target's ST_CZT_ table.
                           DataRow[] drChilds = DsTemporay.Tables[0].Select("TH='" + QuestionIDGroup[iRow].Trim() + "'")[0].GetChildRows(relation);
                           for (int i = 0; i < drChilds.Length; i++)
                               drChilds[i]["TH"] = DBNextID.ToString().Trim();
                            SqlServer.DataTableToBase(QuestionGroupDataAccess.SqlConnectionString, drChilds, StrAccessTable, 1, 13, "TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8, SFJF");
                            #endregion
                        }
                        QuestionSelect(SelectQuestionType);
                        MessageBox.Show("复制成功!请查阅...");
                    }
                    else
                        MessageBox.Show("请将鼠标放在该项上右键操作!", "您并未选中");

                }
             }
            
        }
        /// <summary>
        /// 批量剪切函数
        /// </summary>
        /// <param name="QuestionIDGroup">剪切的试题ID组</param>
        /// <param name="DBTableName">目标数据表名称</param>
        public void Cut(string[] QuestionIDGroup,string DBTableName)
        {
            if (SelectedIndices.Count != 0)
            {
                if (QuestionIDGroup != null)
                {
                    // Copy does nothing without a selection, but the outer check already ensures
                    // there is one, so the delete below only follows a copy that was attempted.
                    Copy(QuestionIDGroup, DBTableName);
                    QuestionsDelete(QuestionIDGroup);
                    QuestionSelect(SelectQuestionType);
                }
                else
                    MessageBox.Show("请将鼠标放在该项上右键操作!", "您并未选中");
            }
            else
                MessageBox.Show("请将鼠标放在该项上右键操作!", "您并未选中");
        }
        #endregion
	}
}
