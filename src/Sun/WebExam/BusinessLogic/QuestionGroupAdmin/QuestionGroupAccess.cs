/*
 * A Windows Forms ListView that lists the questions of one question group and adds, edits,
 * deletes, copies and moves them. The questions live in database tables named ST_TK_ plus a group
 * code. Each question's media files live in the folder StartupPath\group\questionID. Row reads and
 * writes go through the IQuestionDataAccess in qda. QuestionSelect(type) is the central refresh:
 * it remembers the type, rebuilds the list, and returns a DataSet with an extra numbered
 * RowFilterTable. The add, update, delete, select and copy methods reuse the remembered
 * SelectQuestionType, so QuestionSelect(type) must run once before any of them. Group numbers "1"
 * and "2" are mapped to the codes "SYS" and "USER" wherever paths or table names are built.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Sun.WebExam.DataAccess.QuestionGroupAdmin;
using Sun.WebExam.ExamPointShow.ExamAdmin;
using Sun.WebExam.BusinessLogic.StringHelper;
using Sun.WebExam.DataAccess;
using Sun.WebExam.BusinessLogic.QuestionGroupAdmin.ManipulationLogic;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin
{
	/// <summary>
	///		试题分组的试题管理列表
	/// </summary>
	public class QuestionGroupAccess : ListView, IQuestion
	{
		/// <summary>
		/// Per-question reads, inserts, updates and deletes go through this object. Both
		/// constructors create it as a QuestionDataAccessAccess, and the casts in this class rely
		/// on that concrete type.
		/// </summary>
		private IQuestionDataAccess qda;															//接口，将与具体实现无关
		//*试题操作所用到的属性*
		/// <summary>
		///		试题的分组号
		/// </summary>	
		public string QuestionGroupID
		{
			// Accepts either a code ("SYS"/"USER") or a number and normalises it both ways. For
			// example, setting "SYS" passes "1" to the data-access object and stores "SYS" for
			// paths and table names, while setting "7" passes and stores "7".
			set
			{
				if (value.Trim() == "SYS")
				{
					value="1";
				}
				else if (value.Trim() == "USER")
				{
					value="2";
				}
				
				// Reads the group list on every assignment to look up the display name. The
				// connection string must already be set, which both constructors do.
				DataSet ds1 = QuestionGroupAdminAccess.QuestionGroupCheckd(this.ConnectionString);
				
				// If no group row has DM equal to the value, indexing [0] on the empty result
				// throws and nothing is changed.
				this.questionGroupName = ds1.Tables[0].Select("DM='" + value.Trim() + "'")[0]["MC"].ToString().Trim();
			
				(this.qda as QuestionDataAccessAccess).QuestionGroupID = value;
				// Converts back from the number to the code that names the folder and table
				// suffix, so questionGroupID ends up as "SYS", "USER" or the trimmed number.
				if (value.Trim() == "1")
				{
					this.questionGroupID = "SYS";
				}
				else if (value.Trim() == "2")
				{
					this.questionGroupID = "USER";
				}
				else
				{
					this.questionGroupID = value.Trim();
				}
			}
			get
			{
				return this.questionGroupID;
			}
		}

		/// <summary>
		///		试题的分组名称
		/// </summary>	
		public string QuestionGroupName
		{
			get
			{
				return this.questionGroupName;
			}
		}

		
		//中间层所操作的变量
		//*个体内变量*
		private string				questionGroupID = "";		//试题分组的ID
		/// <summary>
		/// Only filled by the QuestionGroupID setter; it stays empty when the group is chosen only
		/// through a constructor.
		/// </summary>
		private string				questionGroupName = "";		//试题的分组名称
		/// <summary>
		/// Passed to the data-access object and the group lookup. QuestionsDelete and Copy use
		/// QuestionGroupDataAccessAccess.OleDbConnectionString instead.
		/// </summary>
		private string				ConnectionString = "";		//题库的连接字符串
		//*试题管理和试题选择DataGrid对象*
		//*个体内变量*
		public Sun.WebExam.ExamPointShow.QuestionGroupAdmin.QuestionAdmin	qaShow;				//显示试题的对象
		public QuestionAdminEdit			EditShow;			//编辑的试题对象
		/// <summary>
		/// Set by QuestionSelect(string) and reused by every later refresh. While it is still null,
		/// the Trim calls in QuestionAdd, QuestionDel and QuestionUpdate throw.
		/// </summary>
		private string						SelectQuestionType;	//表示所要选择的试题类型
		/// <summary>
		/// The TH of the clicked row, set by SelectIndexChange or the selectQuestionID property.
		/// QuestionAdd uses it to find a bare image file name.
		/// </summary>
		private string						SelectQuestionID;	//表示所被选中的试题的ID
		/// <summary>
		/// When true, QuestionSelect(string) neither clears nor fills the list, so callers can get
		/// the filtered data without redrawing. SelectQuestion and QuestionsSelectID set it around
		/// their call and reset it afterwards.
		/// </summary>
		private bool						IsFirst = false;

		//关于试题管理的构造函数
		/// <summary>
		///试题信息个体对象初始化
		///题库连接字符串 	试题分组号:"1":系统试题库、"2":用户试题库、其他数字代表不同项目目录的试题分组号
		/// </summary>
		public QuestionGroupAccess(string connectionStr,string questionGroupid)
		{
			// For group numbers other than "1" or "2" this constructor leaves questionGroupID
			// empty, so IsQuestionGroup returns false until QuestionGroupID is assigned.
			this.ConnectionString = connectionStr;
			// The data-access object receives the raw group number (for example "1"), while
			// questionGroupID holds the code used for folders.
			qda = new QuestionDataAccessAccess(questionGroupid);
			(qda as QuestionDataAccessAccess).ConnectionString = connectionStr;
			if (questionGroupid.Trim() == "1")
			{
				this.questionGroupID = "SYS";
			}
			else if (questionGroupid.Trim() == "2")
			{
				this.questionGroupID = "USER";
			}
		}
		
		//测试构造函数
		public QuestionGroupAccess()
		{
			this.questionGroupID = "SYS";
			// Test setup: the system group with the shared connection string from Access.
			this.ConnectionString = DataAccess.Access.strConnn;
			qda = new QuestionDataAccessAccess(questionGroupID);
			(qda as QuestionDataAccessAccess).ConnectionString = this.ConnectionString;										
		}

		/// <summary>
		///		检查此题库是否已经被初始化过
		/// </summary>
		private bool IsQuestionGroup()
		{
			// String equality also handles a null field, so this returns false for both null and
			// empty without throwing.
			if(this.questionGroupID==""|this.questionGroupID==null) return false;
			else return true;
		}
		/// <summary>
		///复制文件
		/// </summary>
		/// <param name="PathSouse">源文件路径</param>
		/// <param name="PathTarget">目地文件路径</param>
		/// <returns></returns>
		public static bool CopyFile(string PathSouse,string PathTarget)
		{
			// Returns false without copying when the source is missing. The target folder is
			// whatever precedes the last backslash, so PathTarget must contain one or Substring
			// throws.
			if(System.IO.File.Exists(PathSouse.Trim()))
			{
				if(System.IO.Directory.Exists(PathTarget.Substring(0,PathTarget.LastIndexOf("\\"))))
				{
					// File.Copy without an overwrite flag throws if the target file already
					// exists.
					System.IO.File.Copy(PathSouse , PathTarget );
				}
				else
				{
					// Creates the whole folder chain, for example StartupPath\SYS\42, before
					// copying into it.
					System.IO.Directory.CreateDirectory(PathTarget.Substring(0,PathTarget.LastIndexOf("\\")));
					System.IO.File.Copy(PathSouse , PathTarget );
				}
				return true;
			}
			return false;
		}
		/// <summary>
		///		试题表中的自增ID
		/// </summary>
		public string QuestoinSelectMaxID()
		{
			// The add and copy paths take the value one below this result as the id of the row
			// just inserted. For example, a result of "43" means the new question is 42.
			return this.qda.GetQuestionID(this.QuestionGroupID);
		}

		/// <summary>
		///		添加试题(除试题表中的ID外)
		/// </summary>
		public bool QuestionAdd(Sun.WebExam.BusinessEntity.QuestionGroupAdmin.QuestionEntity qu)
		{
			// Checks for duplicates against every question in the group, regardless of the type
			// currently listed.
			DataSet ds = this.qda.QuestionSelect();
			// Single quotes in the question text are doubled for the Select expression.
			DataRow[] drs = ds.Tables[0].Select("TMMS='" + qu.questionContent.Trim().Replace("'", "''") + "'");
			if(drs.Length!=0)
			{
				// Answering No inserts nothing, yet the method still returns true below.
				if(MessageBox.Show("题库中已经存在了同样的题目描述，您是否继续添加？",
					"提示",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.Yes
									)
					{
						string FilePath =  qu.imagePath.Trim();
						if(FilePath.Trim().Length != 0 )
						{
							// A bare file name (no folder separator) is taken to already live in this
							// group's folder under the currently selected question id, so it is
							// resolved to StartupPath\group\selectedID\name.
							if(FilePath.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
							{
								// Example: group SYS, selected id 12, name pic.bmp resolves to
								// StartupPath\SYS\12\pic.bmp.
								FilePath = System.Windows.Forms.Application.StartupPath + "\\" +
									QuestionGroupID.Trim()+ "\\" +
									selectQuestionID.Trim() + "\\" +
									qu.imagePath.Trim();
							}
						}
						string strFileName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(),System.IO.Path.DirectorySeparatorChar.ToString());
						// Only the value returned by GetIndexOfLastString is stored, and it is
						// also used as the file name at the copy target.
						qu.imagePath = strFileName;
						// An empty image path resolves to an empty string, which does not exist as
						// a file, so the question is stored with no image.
						if(!System.IO.File.Exists(FilePath.Trim()))
						{
							qu.imagePath = "";
							this.qda.QuestionInsert(qu);
							this.QuestionSelect(this.SelectQuestionType.Trim());
						}
						else
						{
							this.qda.QuestionInsert(qu);
						
							// Reads the id after the insert so the image lands in the new
							// question's folder rather than the selected one's.
							string selectIDNew = (int.Parse(this.QuestoinSelectMaxID().Trim())-1).ToString();
						
							string souse = FilePath.Trim();
							string target = System.Windows.Forms.Application.StartupPath + 
								"\\" + 
								QuestionGroupID.Trim() + "\\" + 
								selectIDNew + "\\" +
								strFileName.Trim();
							//*文件拷贝到相应的目录*
							CopyFile(souse , target);
							this.QuestionSelect(this.SelectQuestionType.Trim());
						}
					}
				// Both the duplicate and non-duplicate paths end here or below with true; failures
				// surface only as exceptions.
				return true;
			}
			else
			{
				// Same image handling as the duplicate branch: resolve a bare name, keep only the
				// file name, insert, then copy the file into the new question's folder.
				string FilePath =  qu.imagePath.Trim();
				if(FilePath.Trim().Length != 0 )
				{
					if(FilePath.IndexOf(System.IO.Path.DirectorySeparatorChar) == -1)
					{
						
						FilePath = System.Windows.Forms.Application.StartupPath + "\\" +
							QuestionGroupID.Trim()+ "\\" +
							selectQuestionID.Trim() + "\\" +
							qu.imagePath.Trim();
					}
				}
				string strFileName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(),System.IO.Path.DirectorySeparatorChar.ToString());
				qu.imagePath = strFileName;
				if(!System.IO.File.Exists(FilePath.Trim()))
				{
					qu.imagePath = "";
					this.qda.QuestionInsert(qu);
					this.QuestionSelect(this.SelectQuestionType.Trim());
				}
				else
				{
					this.qda.QuestionInsert(qu);
						
					string selectIDNew = (int.Parse(this.QuestoinSelectMaxID().Trim())-1).ToString();
						
					string souse = FilePath.Trim();
					string target = System.Windows.Forms.Application.StartupPath + 
						"\\" + 
						QuestionGroupID.Trim() + "\\" + 
						selectIDNew + "\\" +
						strFileName.Trim();
				
					//*文件拷贝到相应的目录*
					CopyFile(souse , target);
					this.QuestionSelect(this.SelectQuestionType.Trim());
				}						
				return true;
			}
		}

		/// <summary>
		///		删除试题
		/// </summary>
		public bool QuestionDel(string ID)
		{
			if(this.IsQuestionGroup())
			{
				DataSet ds =this.QuestionSelect();
				// The id is looked up among all of the group's questions. If no row has this TH,
				// indexing [0] throws before anything is deleted.
				string strFilePath = ds.Tables[0].Select("TH='" + ID.Trim() + "'")[0]["TP"].ToString();
				// The row is deleted before the files, so a failure while deleting files leaves
				// the database already changed.
				this.qda.QuestionDelete(ID);
				string strDirPath = Application.StartupPath + "\\" + this.QuestionGroupID.Trim() + "\\" + ID.Trim();
				// A TP value without a backslash is a bare name inside the question's own folder.
				if(strFilePath.IndexOf("\\") == -1) strFilePath = strDirPath + "\\" + strFilePath;
				if(System.IO.File.Exists(strFilePath)) System.IO.File.Delete(strFilePath);
				// Removes the whole folder, including any other media, after the image file
				// itself.
				if(System.IO.Directory.Exists(strDirPath)) System.IO.Directory.Delete(strDirPath,true);
				this.QuestionSelect(this.SelectQuestionType.Trim());
				return true;
			}
			else return false;
		}

		/// <summary>
		///		修改试题
		/// </summary>
		public bool QuestionUpdate(Sun.WebExam.BusinessEntity.QuestionGroupAdmin.QuestionEntity qu)
		{
			// Returns false without touching the database when no group code is set.
			if(this.IsQuestionGroup())
			{
				//*如果不为文字录入题，修改IMAGEPATH*
				if(qu.questionType.Trim() != "5")
				{
					//*检查换路径的时候需要除掉开始的文件夹名称*
					string strText = qu.imagePath.Trim();
					// Only a path containing a folder separator means a newly chosen file; a bare name is
					// the existing file and is kept as it is.
					if(strText.Split(System.IO.Path.DirectorySeparatorChar).Length > 1)
					{
						string strTempName = "";
						// When the newly chosen file is missing, strTempName stays empty, so the
						// update stores an empty image path.
						if(System.IO.File.Exists(qu.imagePath.Trim()))
						{
							//*获得旧文件路径删除*
							string strFilePath = System.Windows.Forms.Application.StartupPath + "\\" +
								QuestionGroupID.Trim() + "\\" + 
								qu.questionID;
							//*判断旧文件夹是否存在，如果存在Delete掉*
							if(System.IO.Directory.Exists(strFilePath)) System.IO.Directory.Delete(strFilePath,true);

							//*获得被修改后的文件新路径
							strTempName = StringHelper.StringHelper.GetIndexOfLastString(qu.imagePath.Trim(),System.IO.Path.DirectorySeparatorChar.ToString());						

							//*文件拷贝到相应的目录*
							CopyFile(qu.imagePath.Trim(),strFilePath + "\\" + strTempName.Trim());					
						}
						// Example: choosing C:\img\a.bmp for question 12 in SYS copies it to
						// StartupPath\SYS\12\a.bmp and stores only the file-name part.
						qu.imagePath = strTempName;
					}
				}

				//*执行试题信息的修改*
				this.qda.QuestionUpdate(qu);
				
				//*重新设置试题选择对象的值,注多项选择题类型的方法已经做过修改*
				this.QuestionSelect(this.SelectQuestionType.Trim());
				return true;
			}
			else return false;
		}

		/// <summary>
		///		选择试题分组下所有试题
		/// </summary>
		public DataSet QuestionSelect(string QuestionType)
		{
			//*保存所选试题的类型*
			this.SelectQuestionType = QuestionType;
			// When IsFirst is true, the existing list stays as it was and only the returned data
			// is rebuilt.
			if(!this.IsFirst)
			{
				this.Items.Clear();
			}
			//*将数据筛选出来放入DataTable中*
			DataSet ds = this.qda.QuestionSelect();
			// The returned DataSet holds the untouched full table at index 0 and this filtered
			// copy, which has all columns stored as strings plus XH.
			ds.Tables.Add("RowFilterTable");
			for(int i=0;i<ds.Tables[0].Columns.Count + 1;i++)
			{
				if(i < ds.Tables[0].Columns.Count)
				{
					ds.Tables["RowFilterTable"].Columns.Add(ds.Tables[0].Columns[i].ColumnName);
				}
				else
				{
					ds.Tables["RowFilterTable"].Columns.Add("XH");
				}
			}
			//*计算出每个试题的序号，并将上述复杂的对象放入到DataTable中*
			int xh=0;
			DataRow drNew;
			
			// Only rows whose TX equals the type are copied, ordered by TH. XH counts them from 1,
			// so the third question of the type gets "3" even if its TH is 57.
			foreach(DataRow dr in ds.Tables[0].Select("TX='" + QuestionType.Trim()  + "'",
				"TH"))
			{
				xh++;
				drNew = ds.Tables["RowFilterTable"].NewRow();
				for(int i=0;i < ds.Tables[0].Columns.Count + 1;i++)
				{
					if( i < ds.Tables[0].Columns.Count)
					{
						drNew[i] = dr[i].ToString();
					}
					else
					{
						drNew[i] = xh.ToString();
					}
				}
				ds.Tables["RowFilterTable"].Rows.Add(drNew);

				//*如果为单选题或者是多选题,设置其试题管理属性*
				if(QuestionType == "1" | QuestionType == "2")
				{
					ListViewItem li = new ListViewItem();
					
					li.SubItems[0].Text = dr["TH"].ToString().Trim();//创建或插入属性的的一种其他方式
					li.SubItems.Add(xh.ToString());
					li.SubItems.Add(dr["TMMS"].ToString().Trim());
					li.SubItems.Add(dr["XX1"].ToString().Trim());
					li.SubItems.Add(dr["XX2"].ToString().Trim());
					li.SubItems.Add(dr["XX3"].ToString().Trim());
					li.SubItems.Add(dr["XX4"].ToString().Trim());
					li.SubItems.Add(dr["DA"].ToString().Trim());
					if(!this.IsFirst) this.Items.Add(li);
				}
				//*如果为判断题或者是简答题,设置其试题管理属性*
				else if(QuestionType == "3" | QuestionType == "4")
				{
					ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
					// Reads columns 0 and 1 by position, so this depends on the table's column
					// order. The other listing methods read TH and TMMS by name for the same
					// slots.
					li.SubItems[0].Text = dr[0].ToString().Trim();									

					li.SubItems.Add(xh.ToString());
					li.SubItems.Add(dr[1].ToString().Trim());
					if(QuestionType == "3")
					{
						//*进行TF值的转换*
						if(dr["DA"].ToString().Trim() == "1") li.SubItems.Add("对");
						// Any DA other than "1" or "0" adds no answer column for the row.
						if(dr["DA"].ToString().Trim() == "0") li.SubItems.Add("错");
					}
					else if(QuestionType == "4")
					{
						//*如果简答题存在多个答案，这里要予以特殊处理
						string strDa = "";
						// Joins the non-empty answers XX1 to XX4 with backslashes. For example,
						// "a", "", "c", "" gives "a\c", and an empty XX1 with XX2 "b" gives "\b".
						if(dr["XX1"].ToString().Trim() != "")
						{
							strDa = strDa + dr["XX1"].ToString().Trim();
							
						}
						if(dr["XX2"].ToString().Trim() != "")
						{
							strDa = strDa + "\\" + dr["XX2"].ToString().Trim();
						}
						if(dr["XX3"].ToString().Trim() != "")
						{
							strDa = strDa + "\\" + dr["XX3"].ToString().Trim();
						}
						if(dr["XX4"].ToString().Trim() != "")
						{
							strDa = strDa + "\\" + dr["XX4"].ToString().Trim();
						}
						li.SubItems.Add(strDa);
					}
					if(!this.IsFirst) this.Items.Add(li);
				}
				else if(QuestionType == "5")
				{
					//*如果为文字录入题文件需作特别处理，设置其试题管理属性*					
					if(dr["ZSD"].ToString().Trim() != "0")
					{
						ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
						li.SubItems[0].Text = dr[0].ToString().Trim();
						li.SubItems.Add(xh.ToString());
						li.SubItems.Add(dr[1].ToString().Trim());
						if(!this.IsFirst) this.Items.Add(li);
					}
					else
					{
						ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
						li.SubItems[0].Text = dr[0].ToString().Trim();
						li.SubItems.Add(xh.ToString());
						li.SubItems.Add("这是一道文字录入题，它的内容如下：" + dr[1].ToString().Trim());
						if(!this.IsFirst) this.Items.Add(li);
					}
				}
			}

			// Rows of any other type still reach RowFilterTable, but no list item is made for
			// them.
			return ds;
		}
		
		/// <summary>
		///		选择某一特定试题信息
		/// </summary>
		public DataRow[] SelectQuestion(string ID)
		{
			// Fetches the data without redrawing the list. The match is on the string TH in
			// RowFilterTable, so a TH that is not of the remembered type is not found.
			this.IsFirst = true;
			DataSet ds = this.QuestionSelect(this.SelectQuestionType);
			DataRow[] drs = ds.Tables["RowFilterTable"].Select("TH='" + ID + "'");
			this.IsFirst = false;
			return drs;
		}
		/// <summary>
		///		选择试题分组下注某些条件下试题信息(编号)
		/// </summary>
		public void QuestionsSelectID(string ID,string sql)
		{
			//*选清空所有项*
			this.Items.Clear();
			// The list is cleared explicitly above because IsFirst stops QuestionSelect from
			// clearing or filling it.
			this.IsFirst = true;
			//*更加条件显示要显示的项*
			DataSet ds = this.QuestionSelect(this.SelectQuestionType);
			// sql must be a filter prefix that ends in an opened LIKE pattern, such as "TMMS
			// like('%"; the search text is appended with "%')", with quotes and brackets escaped.
			DataRow[] drs = ds.Tables["RowFilterTable"].Select(sql + EscapeLikeText(ID) + "%')");
			// Reset here, so the IsFirst test in the type-5 branch below is always passed and the
			// item is added.
			this.IsFirst = false;
			//*进行控件值的初始化*
			if(this.SelectQuestionType == "1" | this.SelectQuestionType == "2")
			{
				foreach(DataRow dr in drs)
				{
					//*如果为单选题或者是多选题,设置其试题管理属性*
					ListViewItem li = new ListViewItem();
					
					li.SubItems[0].Text = dr["TH"].ToString().Trim();//创建或插入属性的的一种其他方式
					li.SubItems.Add(dr["XH"].ToString().Trim());
					li.SubItems.Add(dr["TMMS"].ToString().Trim());
					li.SubItems.Add(dr["XX1"].ToString().Trim());
					li.SubItems.Add(dr["XX2"].ToString().Trim());
					li.SubItems.Add(dr["XX3"].ToString().Trim());
					li.SubItems.Add(dr["XX4"].ToString().Trim());
					li.SubItems.Add(dr["DA"].ToString().Trim());
					this.Items.Add(li);
				}
			}
			//*如果为判断题或者是简答题,设置其试题管理属性*
			else if(this.SelectQuestionType == "3" | this.SelectQuestionType == "4")
			{
				foreach(DataRow dr in drs )
				{
					ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
					li.SubItems[0].Text = dr["TH"].ToString().Trim();
									
					li.SubItems.Add(dr["XH"].ToString().Trim());
					li.SubItems.Add(dr["TMMS"].ToString().Trim());
					if(this.SelectQuestionType == "3")
					{
						//*进行TF值的转换*
						if(dr["DA"].ToString().Trim() == "1") li.SubItems.Add("对");
						if(dr["DA"].ToString().Trim() == "0") li.SubItems.Add("错");
					}
					else if(this.SelectQuestionType == "4")
					{
						// Unlike QuestionSelect(string), short-answer rows here show DA rather
						// than the joined XX1 to XX4 answers.
						li.SubItems.Add(dr["DA"].ToString().Trim());
					}
					this.Items.Add(li);
				}
			}
			else if(this.SelectQuestionType == "5")
			{
				//*如果为文字录入题文件需作特别处理，设置其试题管理属性*
				foreach(DataRow dr in drs)
				{
					if(dr["ZSD"].ToString().Trim() != "0")
					{
						ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
						li.SubItems[0].Text = dr["TH"].ToString().Trim();
										
						li.SubItems.Add(dr["XH"].ToString().Trim());
						li.SubItems.Add(dr["TMMS"].ToString().Trim());
						this.Items.Add(li);
					}
					else
					{
						ListViewItem li = new ListViewItem();	//创建或插入属性的的一种其他方式
						li.SubItems[0].Text = dr["TH"].ToString().Trim();
										
						li.SubItems.Add(dr["XH"].ToString().Trim());
						li.SubItems.Add("这是一道文字录入题，它的内容如下：" + dr["TMMS"].ToString().Trim());
						if(!this.IsFirst) this.Items.Add(li);
					}
				}
			}
		}
		/// <summary>
		///		选择试题分组下注某些条件下试题信息(题干)
		/// </summary>
		public void QuestionsSelectContent(string Content)
		{
			// Example: "ab" produces the filter TMMS like('%ab%').
			this.QuestionsSelectID(Content,"TMMS like('%");
		}

		/// <summary>
		/// Prepares text for a DataColumn LIKE expression. Example: "a[1]'s" becomes "a[[]1[]]''s",
		/// because brackets are escaped by wrapping them and a quote is doubled inside the string
		/// literal.
		/// </summary>
		private static string EscapeLikeText(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(char c in value)
			{
				if(c == '[' || c == ']') sb.Append("[").Append(c).Append("]");
				else if(c == '\'') sb.Append("''");
				else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		///		选择试题分组中符合指定试题ID组的试题(非题库转换方法)
		/// </summary>
		public DataSet QuestionSelect(string[] QuestionIDGroup)
		{
			//*保存试题信息的表格*
			DataSet ds = new DataSet();
			//*创建列*
			ds.Tables.Add();
			// The column order is fixed here and must match the column order of the rows returned
			// by qda, since SetRows copies by position.
			DataColumnCollection dcc = ds.Tables[0].Columns;
			dcc.AddRange(GetCol("TH","TMMS","XX1","XX2","XX3","XX4","TX","ZSD","NYD","TP","DA"));
			//*依次从数据库中读取分组信息*
			if(QuestionIDGroup != null)
			{
				// Rows are added in array order, which Copy relies on when it matches row i with
				// QuestionIDGroup[i]. An empty array gives an empty table, while null gives null.
				for(int i=0 ;i < QuestionIDGroup.Length;i++)	
				{
					DataRow dr = this.qda.QuestionSelect(QuestionIDGroup[i]);
					DataRow drTemp = ds.Tables[0].NewRow();
					ds.Tables[0].Rows.Add(QuestionGroupAccess.SetRows(drTemp,dr,
						ds.Tables[0].Columns.Count));
				}
				return ds;
			}
			return null;
		}

		/// <summary>
		///		选择试题分组下所有试题(不刷新列表)
		/// </summary>
		public DataSet QuestionSelect()
		{
			// Unlike QuestionSelect(string), this leaves the list and SelectQuestionType alone and
			// returns no RowFilterTable.
			return this.qda.QuestionSelect();
		}
		
		/// <summary>
		/// 设置DataRow中数据的值
		/// </summary>
		public static DataRow SetRows(DataRow dr1,DataRow dr2,int ColCount)
		{
			// Copies the first ColCount columns by position as trimmed strings. DBNull becomes an
			// empty string through ToString.
			for(int i=0;i<ColCount;i++)
			{
				dr1[i] = dr2[i].ToString().Trim();
			}
			return dr1;
		}

		/// <summary>
		/// 创建DataTable中的列
		/// </summary>
		public static DataColumn[] GetCol(params string[] strCol)
		{
			DataColumn[] dcs = new DataColumn[strCol.Length];
			for(int i=0;i<strCol.Length;i++)
			{
				// Names are trimmed, and no data type is given, so every column created here holds
				// strings.
				dcs[i] = new DataColumn(strCol[i].Trim());
			}
			return dcs;
		}

		/// <summary>
		/// 获得指定题库下的所有的试题集
		/// </summary>
		/// <param name="QuestionGroupid">题库ID(1为系统导入题库，2为用户导入题库，自己创建的题库..0是不允许的)</param>
		/// <param name="Connectionstring">连接字符串</param>
		/// <returns>返回指定题库下的所有的试题集</returns>
		public static DataSet QuestionSelect(string QuestionGroupid,string Connectionstring)
		{
			// Maps the group number to the table suffix. For example, "1" reads ST_TK_SYS and "7"
			// reads ST_TK_7.
			if(QuestionGroupid.Trim() == "1")
			{
				QuestionGroupid = "SYS";
			}
			else if(QuestionGroupid.Trim() == "2")
			{
				QuestionGroupid = "USER";
			}
			//*将数据筛选出来放入DataTable中*
			DataSet ds = Sun.WebExam.DataAccess.Access.ExecDataSet(Connectionstring,
				"select * from ST_TK_"+QuestionGroupid);
			return ds;
		}

		/// <summary>
		///		单击列表项前后刷新试题
		/// </summary>
		public string selectQuestionID
		{
			set
			{
				this.SelectQuestionID = value;
			}
			get
			{
				return this.SelectQuestionID;
			}
		}
		
		/// <summary>
		///		选择列表框中被选中的试题ID的组
		/// </summary>
		public string[] GetSelectQuestionIDGroup()
		{
			// Returns the TH of each selected item in SelectedItems order, or null when nothing is
			// selected.
			if(this.SelectedItems.Count != 0)
			{
				ListViewItem[] li = new ListViewItem[this.SelectedItems.Count];
				this.SelectedItems.CopyTo(li,0);//*将试题ID存入选中的数组中*
				string[] QuestionIDGroup = new string[this.SelectedItems.Count];
				for(int i=0; i<li.Length;i++)
				{
					QuestionIDGroup[i] = li[i].SubItems[0].Text;
				}
				return QuestionIDGroup;
			}
			return null;
		}
		/// <summary>
		///		在试题管理中刷新被修改的试题
		/// </summary>
		public DataRow SelectIndexChange()
		{
			//*保存试题ID*
			this.SelectQuestionID = this.SelectedItems[0].SubItems[0].Text.Trim();
			//*选择当前的试题*
			DataRow[] dr = this.SelectQuestion(this.SelectQuestionID);
			// Throws if the id is not among the rows of the remembered type.
			return dr[0];
		}

		/// <summary>
		/// 刷新试题
		/// </summary>
		public void QuestionSelect(string QuestionType,string StraitGrade,string Ken)
		{
			//*选择指定类型的题*
			DataSet ds = this.QuestionSelect(QuestionType);
			this.Items.Clear();
			
				DataRow[] drs=null;
				//*如果是考查就按指定的知识点选出指定的题*
				if(Ken.Trim() != "9")
				{
					//*注意，知识点要通过选择所有的知识点来判断*
					drs = ds.Tables["RowFilterTable"].Select
						("TX='" + QuestionType.Trim() + "' and " +
						"ZSD='" + Ken.Trim() + "' and NYD='" +
						StraitGrade.Trim() + "'");				
				}			
				//*否则按照所有的知识点去选出指定的难度的题*
				else
				{
					drs = ds.Tables["RowFilterTable"].Select
						("TX='" + QuestionType.Trim() + "' and " +
						 "NYD='" + StraitGrade.Trim() + "'"
						 );
				}
				//*进行控件值的初始化*
				foreach(DataRow dr in drs)
				{

					ListViewItem li = null;
					//*如果为单选题或者是多选题,设置其试题管理属性*
					if(QuestionType == "1" | QuestionType == "2")
					{
						li = new ListViewItem();
					
						li.SubItems[0].Text = dr["TH"].ToString().Trim();//创建或插入属性的的一种其他方式
						li.SubItems.Add(dr["XH"].ToString().Trim());
						li.SubItems.Add(dr["TMMS"].ToString().Trim());
						li.SubItems.Add(dr["XX1"].ToString().Trim());
						li.SubItems.Add(dr["XX2"].ToString().Trim());
						li.SubItems.Add(dr["XX3"].ToString().Trim());
						li.SubItems.Add(dr["XX4"].ToString().Trim());
						li.SubItems.Add(dr["DA"].ToString().Trim());
					}					
					//*如果为判断题或者是简答题,设置其试题管理属性*
					else if(QuestionType == "3" | QuestionType == "4")
					{
						li = new ListViewItem();
						li.SubItems[0].Text = dr["TH"].ToString().Trim();//创建或插入属性的的一种其他方式
						li.SubItems.Add(dr["XH"].ToString().Trim());
						li.SubItems.Add(dr["TMMS"].ToString().Trim());
						if(QuestionType == "3")
						{
							//*进行TF值的转换*
							if(dr["DA"].ToString().Trim() == "1") li.SubItems.Add("对");
							if(dr["DA"].ToString().Trim() == "0") li.SubItems.Add("错");
						}
						else if(QuestionType == "4")
						{
							li.SubItems.Add(dr["DA"].ToString().Trim());
						}
					}
					else if(QuestionType == "5")
					{

						 //*如果为文字录入题文件需作特别处理，设置其试题管理属性*	
						if(dr["ZSD"].ToString().Trim() != "0")
						{
							li = new ListViewItem();
							li.SubItems[0].Text = dr["TH"].ToString().Trim();
						
							li.SubItems.Add(dr["XH"].ToString().Trim());
							li.SubItems.Add(dr["TMMS"].ToString().Trim());
						}
						else
						{
							li = new ListViewItem();
							li.SubItems[0].Text = dr[0].ToString().Trim();
							li.SubItems.Add(dr["XH"].ToString().Trim());
							li.SubItems.Add("这是一道文字录入题，它的内容如下：" + dr[1].ToString().Trim());
						}
					}
				this.Items.Add(li);
			}
		}
		/// <summary>
		/// 将一个DataTable的记录集插入到考试吧的试题数据集，一般用于从其他题库添入或将Excel的导入从导入表中插入
		/// </summary>
		public static void DataTableToBase(string ConnectionString , DataTable dt , string ColNameSet , string DBTable , int StartColIndex)
		{
			string strCol="";
			//*将表中的所有数据插入到试题数据集中*
			for(int i=0;i<dt.Rows.Count ; i++)
			{
				strCol = "";
				// Values start at StartColIndex and run to the last column, so ColNameSet must
				// name exactly that many columns. For example, 12 columns with StartColIndex 1
				// need 11 names.
				for(int j=StartColIndex ; j<dt.Columns.Count ; j++)
				{
					if( j != dt.Columns.Count-1 )
						strCol = strCol + "'" + QuestionDataAccessAccess.Go(dt.Rows[i][j].ToString()).Trim() + "',";
					else 
						strCol = strCol + "'"  + QuestionDataAccessAccess.Go(dt.Rows[i][j].ToString().Trim()) + "'";
				}

				string s="insert into [" + DBTable.Trim() +"](" + ColNameSet.Trim() + ") values(" + strCol + ")";
			
				Access.ExecNonQuery(ConnectionString , s);
			}
		}
		/// <summary>
		/// 将一个DataRow记录集插入到考试吧的试题数据集，一般用于从其他题库添入
		/// </summary>
		public static void DataTableToBase(string ConnectionString , DataRow[] dra , string DBTable , int StartColIndex , string strCol)
		{
			string strColValue="";
			string strColName = strCol;
			string[] strColAll = strColName.Split(',');
			// The number of names in strCol sets how many positions are read from each row. Values
			// are read from StartColIndex up to that count minus one.
			int iCount = strColAll.Length;
			//*将表中的所有数据插入到试题数据集中*
			for(int i=0;i<dra.Length ; i++)
			{
				strColValue = "";
				for(int j=StartColIndex ; j<iCount ; j++)
				{
					if( j != iCount-1 )
						strColValue = strColValue + "'" + QuestionDataAccessAccess.Go(dra[i][j].ToString().Trim()) + "',";
					else 
						strColValue = strColValue + "'"  + QuestionDataAccessAccess.Go(dra[i][j].ToString().Trim()) + "'";
				}

				string s="insert into [" + DBTable.Trim() +"](" + strCol + ") values(" + strColValue + ")";
			
				Access.ExecNonQuery(ConnectionString , s);
			}
		}
		/// <summary>
		/// 删除数据记录
		/// </summary>
		/// <param name="ConnectionString">连接字符串</param>
		/// <param name="DBTable">表名</param>
		/// <param name="strID">题号集</param>
		public void DeleteArrayID(string ConnectionString , string DBTable , string[] strID) 
		{
			try
			{
				// IDs are placed unquoted in the WHERE clause. An exception shows its message and
				// stops the loop, so the remaining IDs are not deleted.
				for(int i=0; i<strID.Length ; i++)
				{
					string strSQL="delete from [" + DBTable.Trim() +"] where TH=" + strID[i].Trim();
					string s="";
					Access.ExecNonQuery(ConnectionString , s + strSQL);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// 从数据库删除试题信息
		/// </summary>
		public void QuestionsDelete(string[] strID)
		{
			//*试题信息*
			DeleteArrayID(QuestionGroupDataAccessAccess.OleDbConnectionString , "ST_TK_" + (questionGroupID.Trim()) , strID);
			//*试题的多媒体信息*
			for(int i = 0 ; i < strID.Length ; i++)
			{
				// Each deleted question's media folder is removed with its contents, when it
				// exists.
				if(System.IO.Directory.Exists(Application.StartupPath + "\\" + 
					this.QuestionGroupID.Trim() + "\\" + 
					(strID[i].Trim())))
				{
					System.IO.Directory.Delete(Application.StartupPath + "\\" + 
						this.QuestionGroupID.Trim() + "\\" + 
						(strID[i].Trim() ),true);
				}
			}
			this.QuestionSelect(this.SelectQuestionType);
			
		}
		/// <summary>
		/// 拷贝试题的多媒体目录结构
		/// </summary>
		public void CopyDir(string oldID ,string newID , string DBTableName)
		{
			//*拷贝试题的多媒体目录结构*
			string strDirOld = "";
			string strDirNew = "";
			string strTableName = "";
			// The source folder is under the current group; the target is under the destination
			// group, mapped from "1"/"2" to SYS/USER.
			strDirOld = System.Windows.Forms.Application.StartupPath + "\\" +
				QuestionGroupID + "\\" + oldID;
			if(DBTableName.Trim() == "1")
			{
				strTableName = "SYS";
			}
			else if(DBTableName.Trim() == "2")
			{
				strTableName = "USER";
			}
			else
			{
				strTableName = DBTableName.Trim();
			}
			strDirNew = System.Windows.Forms.Application.StartupPath + "\\" +
				strTableName + "\\" + newID;
			
			//*判断有没有需要拷贝的文件夹*
			if(System.IO.Directory.Exists(strDirOld))
			{
				SystemDirIO.SystemDirectoryIO.CopyDirectory(strDirOld , strDirNew);
			}
		}
		
		/// <summary>
		/// 题库复制
		/// </summary>
		public void Copy(string[] QuestionIDGroup,string DBTableName)
		{
			string strTableName = "";
			string strTableName1 = "";
			// Requires a selection in the list even though the ids come from the caller.
			if(this.SelectedIndices.Count != 0)
			{                
                if( this.SelectQuestionType.Trim() != "5")                
				{
					//*如果是客观题*
					DataSet ds = this.QuestionSelect(QuestionIDGroup);
					if(ds != null)
					{
						//*选择需要导入的试题集名称*
						if(DBTableName.Trim() == "1")
						{
							strTableName = "ST_TK_SYS";
						}
						else if(DBTableName.Trim() == "2")
						{
							strTableName ="ST_TK_USER";
						}
						else
						{
							strTableName = "ST_TK_" + DBTableName;
						}
                        
						//*一行一行的复制，复制之前要知道此试题的ID号*
						DataTable dt = ds.Tables[0];
						for(int i = 0 ; i< dt.Rows.Count ; i++)
						{
							DataRow[] dr = new DataRow[]{dt.NewRow()};
							// Shifts columns 1 to 10 into positions 0 to 9, so TH is dropped and
							// the values line up with the ten names passed below. For example, the
							// source's TMMS moves from column 1 to column 0.
							for(int j = 0 ; j< 10 ; j++)
							{
								dr[0][j] = dt.Rows[i][j+1];
							}
                            
							DataTableToBase(QuestionGroupDataAccessAccess.OleDbConnectionString,
								dr,
								strTableName,
								0,
								"TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");
                           
							//*查出最大的数据ID号*
							string maxID = ManipulationLogicAccess.GetAutoQuestionID(DBTableName);

							//*计算出拷贝试题集后那道试题的试题的ID*
							int newID = int.Parse(maxID) - 1;
                            
							//*通过最大的ID号复制静态文件*
							CopyDir(dt.Rows[i]["TH"].ToString().Trim() , newID.ToString().Trim(),DBTableName);
						}
						//*因为知识点是重新选择的所以要重绘试题选择的DataGrid对象*
						this.QuestionSelect(this.SelectQuestionType);
						MessageBox.Show("复制成功!请查阅...");
					}
					else
					{
					   MessageBox.Show("请将鼠标放在该项上右键操作!" , "您并未选中");
					}
				}
				else
				{
					//*如果是文字录入题*
					DataSet ds = this.QuestionSelect(QuestionIDGroup);
                	//*添加操作步骤表*
                    DataTable dtc = ManipulationLogicAccess.GetManipulationTable(questionGroupID);
                    ds.Tables.Add(dtc.Copy());
                    // Relates questions to their operation-step rows by TH without adding
                    // constraints, so step rows with no matching question are allowed.
                    DataRelation myddel = new DataRelation("",ds.Tables[0].Columns["TH"],ds.Tables["ManipulationTable"].Columns["TH"],false);
                    ds.Relations.Add(myddel);
                    
					if(ds != null)
					{
						//*选择需要导入的试题集名称*
						if(DBTableName.Trim() == "1")
						{
							strTableName = "ST_TK_SYS";
						}
						else if(DBTableName.Trim() == "2")
						{
							strTableName ="ST_TK_USER";
						}
						else
						{
							strTableName = "ST_TK_" + DBTableName;
						}
                        
						//*一行一行的复制，复制之前要知道此试题的ID号*
						DataTable dt = ds.Tables[0];
						for(int i = 0 ; i< dt.Rows.Count ; i++)
						{
							DataRow[] dr = new DataRow[]{dt.NewRow()};
							for(int j = 0 ; j< 10 ; j++)
							{
								dr[0][j] = dt.Rows[i][j+1];
							}
                            
							DataTableToBase(QuestionGroupDataAccessAccess.OleDbConnectionString,
								dr,
								strTableName,
								0,
								"TMMS, XX1, XX2, XX3, XX4, TX, ZSD, NYD, TP, DA");                            
							//*查出最大的数据ID号*
							string maxID = ManipulationLogicAccess.GetAutoQuestionID(DBTableName);

							//*计算出拷贝试题集后那道试题的试题的ID*
							int newID = int.Parse(maxID) - 1;
                            
							//*通过最大的ID号复制静态文件*
							CopyDir(dt.Rows[i]["TH"].ToString().Trim() , newID.ToString().Trim(),DBTableName);
                            
							//*复制操作步骤数据*
							if(DBTableName.Trim() == "1")
							{
								strTableName1 = "ST_CZT_SYS";
							}
							else if(DBTableName.Trim() == "2")
							{
								strTableName1 ="ST_CZT_USER";
							}
							else
							{
								strTableName1 = "ST_CZT_" + DBTableName;
							}
							
							// Row i matches QuestionIDGroup[i] because QuestionSelect(string[])
							// adds rows in array order.
							DataRow[] mds = ds.Tables[0].Select
								("TH='" + QuestionIDGroup[i].Trim() +
								 "'")[0].GetChildRows(myddel);
							for(int j = 0 ; j < mds.Length ; j++)
							{
								// Only the in-memory child rows are renumbered, so the copied
								// steps point at the newly inserted question.
								mds[j]["TH"] = newID.ToString().Trim();
							}
							Access.DataTableToBase(QuestionGroupDataAccessAccess.OleDbConnectionString,
								mds,
								strTableName1,
								1,
								13,
								"TH, MS, CZM, CS1, CS2, CS3, CS4, CS5, CS6, CS7, CS8, SFJF");
						}
                        
						//*因为知识点是重新选择的所以要重绘试题选择的DataGrid对象*
						this.QuestionSelect(this.SelectQuestionType);
						MessageBox.Show("复制成功!请查阅...");
					}
					else
					{
						MessageBox.Show("请将鼠标放在该项上右键操作!" , "您并未选中");
					}
				}
			}
			else MessageBox.Show("请将鼠标放在该项上右键操作!" , "您并未选中");
		}
		/// <summary>
		/// 题库剪切
		/// </summary>
		public void Cut(string[] QuestionIDGroup,string DBTableName)
		{
			if(this.SelectedIndices.Count != 0)
			{
				if(QuestionIDGroup != null)
				{
					//*实际上上这个方法就是两个方法的组合*
					//*拷贝*
					this.Copy(QuestionIDGroup,DBTableName);
					//*删除*
					this.QuestionsDelete( QuestionIDGroup );
					//*因为知识点是重新选择的所以要重绘试题选择的DataGrid对象*
					this.QuestionSelect(this.SelectQuestionType);
				}
				else
				{
					MessageBox.Show("请将鼠标放在该项上右键操作!" , "您并未选中");
				}
			}
			else
			{
				MessageBox.Show("请将鼠标放在该项上右键操作!" , "您并未选中");
			}
		}
	}

	
	
}
