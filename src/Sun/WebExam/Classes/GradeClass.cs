/*
 * Scores an exam paper and keeps grading records in a local database. StatAchievement adds up the
 * per-type scores from an XML answer document into instance fields, and SaveAchievemnt writes
 * those fields to CJ_CJQD, inserting or updating the row, then marks the candidate as graded in
 * XS_KSXX. QueryGradeKSH splits the ungraded exam numbers into the two lists in the shared array
 * field, by whether the number starts with "U". QueryAllTK and GetTotalScore read those lists, so
 * QueryGradeKSH must run first. QueryAllTK calls it itself; GetTotalScore does not. Question-bank
 * tables come from the database for the non-"U" list and from XML files under the
 * DownLoad\UniExaminfo folder for the "U" list.
 */
using System;
using System.Data;

namespace Sun.WebExam.Classes
{
	/// <summary>
	/// 自动成绩统计类
	/// </summary>
	public class GradeClass
	{
		/// <summary>
		/// Used only by GetUniExamTK to read the question-bank XML files.
		/// </summary>
		private CryptoFile crypt=new CryptoFile();
		/// <summary>
		/// Replaced with a new DataSet on each QueryAllTK call and then returned by it.
		/// </summary>
		private DataSet dsTK=null;
		/// <summary>
		/// Scratch field that every query method overwrites, so its value only means something
		/// right after the call that set it.
		/// </summary>
		private string strSql="";
		private LocalDb db=new LocalDb();
	   
		
		/// <summary>
		/// array[0] holds exam numbers starting with "U" and array[1] holds the rest. Both stay
		/// null until QueryGradeKSH runs, so calling GetTotalScore first throws
		/// NullReferenceException on the Count check.
		/// </summary>
		private System.Collections.ArrayList[] array=new System.Collections.ArrayList[2];

		/// <summary>
		/// These per-type totals persist between calls. f_totalDF is only computed in
		/// SaveAchievemnt, not while the totals are being added up.
		/// </summary>
		private float f_SingleSDF=0;//记录单选题的总分
		private float f_ManySDF=0;//记录多选题的总分
		private float f_JudgeSDF=0;//判断题的总分
		private float f_FillBlankSDF=0;//填空题的总分
		private float f_OperationSDF=0;//操作题的总分
		private float f_totalDF=0;//各题总分

        /// <summary>
        /// GetUniExamTK looks here for files named by the lowercased table name plus ".xml".
        /// </summary>
        private string strUniPath = System.Windows.Forms.Application.StartupPath + "\\DownLoad\\UniExaminfo\\";
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public GradeClass()
		{
			
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string EscapeSql(string value)
		{
			// Doubles each quote so the value can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b. Null becomes an empty string, which then matches empty column values.
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// 统计成绩
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="strZKZH"></param>
		/// <param name="strKSH"></param>
		/// <param name="strZF"></param>
		/// <returns></returns>
		public string[] StatAchievement(System.Xml.XmlDocument doc,string strZKZH,string strKSH,string strZF)
		{
			//初始化成绩
			f_SingleSDF=0;
			// Zeroed fields ensure a second call on the same instance does not carry over the
			// previous paper's scores.
			f_ManySDF=0;
			f_JudgeSDF=0;
			f_FillBlankSDF=0;
			f_OperationSDF=0;
			f_totalDF=0;
			//统计当前的成绩
			int n=doc.DocumentElement.ChildNodes.Count;
			int m;
			string strTX,strDF;
			// Each child of the root element is one answered question. Its TX attribute gives the
			// type and DF gives the points earned.
			for(m=0;m<n;m++)
			{
				// If a node lacks a TX or DF attribute, the indexer returns null and the Value
				// access throws NullReferenceException.
				strTX=doc.DocumentElement.ChildNodes[m].Attributes["TX"].Value.Trim();
				// A blank DF counts as "0", so DF="" adds nothing and DF=" 2.5 " adds 2.5.
				// Non-numeric text makes float.Parse throw FormatException.
				strDF=doc.DocumentElement.ChildNodes[m].Attributes["DF"].Value.Trim().Length>0?doc.DocumentElement.ChildNodes[m].Attributes["DF"].Value.Trim():"0";
				// TX 1 to 5 select single-choice, multiple-choice, true/false, fill-in and
				// operation totals. Any other TX value is silently skipped.
				if(strTX=="1")
					f_SingleSDF+=float.Parse(strDF);
				else if(strTX=="2")
					f_ManySDF+=float.Parse(strDF);
				else if(strTX=="3")
					f_JudgeSDF+=float.Parse(strDF);
				else if(strTX=="4")
					f_FillBlankSDF+=float.Parse(strDF);
				else if(strTX=="5")
					f_OperationSDF+=float.Parse(strDF);				
			}
			//保存到数据库中
			SaveAchievemnt(strZKZH,strKSH,strZF);
			//返回当前的成绩结果
			string[] strResult=new string[8];
			// SaveAchievemnt has already run and set f_totalDF, so index 7 is the saved total.
			// Fill-in comes before true/false here, matching the TKT-then-PDT column order. "f2"
			// rounds to two decimals, e.g. 3.456 gives "3.46".
			strResult[0]=strZKZH;
			strResult[1]=strKSH;
			strResult[2]=f_SingleSDF.ToString("f2");
			strResult[3]=f_ManySDF.ToString("f2");
			strResult[4]=f_FillBlankSDF.ToString("f2");
			strResult[5]=f_JudgeSDF.ToString("f2");
			strResult[6]=f_OperationSDF.ToString("f2");
			strResult[7]=f_totalDF.ToString("f2");
			return strResult;
		}

		/// <summary>
		/// 保存成绩到数据库中
		/// </summary>
		/// <param name="strZKZH"></param>
		/// <param name="strKSH"></param>
		/// <param name="strZF"></param>
		public void SaveAchievemnt(string strZKZH,string strKSH,string strZF)
		{
			//计算各题总分
			f_totalDF=f_SingleSDF+f_ManySDF+f_FillBlankSDF+f_JudgeSDF+f_OperationSDF;
			//计算得分率
			float f_PercentScore=f_totalDF/float.Parse(strZF)*100;
             
            // The percentage above is total divided by full marks times 100, e.g. 45 of 60 gives
            // "75.00". A full-marks string of "0" yields Infinity or NaN rather than an exception.
            // Scores are bound as two-decimal strings, and @p10 fills BZ with an empty string.
            System.Data.OleDb.OleDbParameter[] parm1={
														 new System.Data.OleDb.OleDbParameter ("@p1",strZKZH),
														 new System.Data.OleDb.OleDbParameter ("@p2",strKSH),
														 new System.Data.OleDb.OleDbParameter ("@p3",f_SingleSDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p4",f_ManySDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p5",f_FillBlankSDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p6",f_JudgeSDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p7",f_OperationSDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p8",f_totalDF.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p9",f_PercentScore.ToString("f2")),
														 new System.Data.OleDb.OleDbParameter ("@p10","")
													 };
			//判断是否已存在当前记录
			if(db.ExecScalar("select count(*) from CJ_CJQD where ZKZH='"+EscapeSql(strZKZH)+"' and KSH='"+EscapeSql(strKSH)+"'")>0)
			{
				// The parameter array below is rebuilt in placeholder order, with the SET values
				// first and then ZKZH and KSH for the WHERE clause. Adding a column means changing
				// both the SQL and this order.
				strSql="update CJ_CJQD set XZT1=@p3,XZT2=@p4,TKT=@p5,PDT=@p6,CZT=@p7,ZF=@p8,PercentScore=@p9,BZ=@p10 where ZKZH=@p1 and KSH=@p2";
				//OleDb按位置绑定参数
				parm1=new System.Data.OleDb.OleDbParameter[]{parm1[2],parm1[3],parm1[4],parm1[5],parm1[6],parm1[7],parm1[8],parm1[9],parm1[0],parm1[1]};
			}
			else
				strSql="insert into CJ_CJQD (ZKZH,KSH,XZT1,XZT2,TKT,PDT,CZT,ZF,PercentScore,BZ) "+
					" values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";
			// The same ExecInsert call runs either the insert or the update built above.
			db.ExecInsert(strSql,parm1);
			// Setting SFPF to '1' stops QueryGradeKSH and QueryKSXX from returning this candidate
			// again.
			this.UpdateSFPF(strZKZH,strKSH);
		}
        /// <summary>
        /// 保存成绩到数据库中
        /// </summary>
        /// <param name="strZKZH"></param>
        /// <param name="strKSH"></param> 
        public void SaveAchie(string strZKZH, string strKSH)
        {
            //计算各题总分
            try
            {
                // All totals are forced to zero, so this records a zero-score row. It also wipes
                // any totals a previous StatAchievement left in the fields. Any exception here is
                // discarded by the empty catch, and the caller gets no signal.
                f_SingleSDF = 0;
                f_ManySDF = 0;
                f_JudgeSDF = 0;
                f_FillBlankSDF = 0;
                f_OperationSDF = 0;
                f_totalDF = 0;

                f_totalDF = f_SingleSDF + f_ManySDF + f_FillBlankSDF + f_JudgeSDF + f_OperationSDF;

                // Unlike SaveAchievemnt, @p7 and @p8 are passed as float values rather than
                // strings, and no PercentScore is written.
                System.Data.OleDb.OleDbParameter[] parm1={
															 new System.Data.OleDb.OleDbParameter ("@p1",strZKZH),
															 new System.Data.OleDb.OleDbParameter ("@p2",strKSH),
															 new System.Data.OleDb.OleDbParameter ("@p3",f_SingleSDF.ToString()),
															 new System.Data.OleDb.OleDbParameter ("@p4",f_ManySDF.ToString()),
															 new System.Data.OleDb.OleDbParameter ("@p5",f_FillBlankSDF.ToString()),
															 new System.Data.OleDb.OleDbParameter ("@p6",f_JudgeSDF.ToString()),
															 new System.Data.OleDb.OleDbParameter ("@p7",f_OperationSDF),
															 new System.Data.OleDb.OleDbParameter ("@p8",f_totalDF),
															 new System.Data.OleDb.OleDbParameter ("@p9","")
														 };

                    // No count check runs first, so this always attempts an insert.
                    strSql = "insert into CJ_CJQD (ZKZH,KSH,XZT1,XZT2,TKT,PDT,CZT,ZF,BZ) "+
                        " values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)";
                db.ExecInsert(strSql, parm1);
                this.UpdateSFPF(strZKZH, strKSH);
            }
            catch { }
        }

		/// <summary>
		/// 更新评分状态
		/// </summary>
		/// <param name="strZKZH"></param>
		/// <param name="strKSH"></param>
		public void UpdateSFPF(string strZKZH,string strKSH)
		{
			// Marks the candidate's XS_KSXX row as graded; the same flag that QueryGradeKSH and
			// QueryKSXX filter on.
			strSql="update XS_KSXX set SFPF='1' where ZKZH='"+EscapeSql(strZKZH)+"' and KSH='"+EscapeSql(strKSH)+"'";
			db.ExecCommand(strSql);
		}

		/// <summary>
		/// Returns candidates whose sfpf is '0' or null and whose zxzt is '9' or '4', ordered by
		/// ZKZH, in a table named XS_KSXX.
		/// </summary>
		public DataSet QueryKSXX()
		{
			DataSet ds = new DataSet();
			strSql = "select * from XS_KSXX where (sfpf='0' or sfpf is null) and (zxzt='9' or zxzt='4') order by ZKZH";
			db.ExecDS(strSql, out ds, "XS_KSXX");
			return ds;
		}

		//批量删除成绩缓存
		public void DeleteAchivement(DataSet dsA)
		{
			// With no table or no rows, nothing is sent to the database.
			if(dsA.Tables.Count==0)
				return;
			if(dsA.Tables[0].Rows.Count==0)
				return;
			string[] sql=new string[dsA.Tables[0].Rows.Count];
			for(int i=0;i<dsA.Tables[0].Rows.Count;i++)
			{
					// One delete per row, keyed on that row's trimmed KSH and ZKZH. The whole
					// array goes to the string-array ExecCommand overload.
					sql[i]="delete from CJ_CJQD where KSH='"+EscapeSql(dsA.Tables[0].Rows[i]["KSH"].ToString().Trim())+"' and zkzh='"+EscapeSql(dsA.Tables[0].Rows[i]["ZKZH"].ToString().Trim())+"'";
			}
			db.ExecCommand(sql);
		}

		public DataSet QueryAllTK()
		{
			DataSet dsTemp=new DataSet();
            DataSet dsUnit=new DataSet();
            DataSet ds_inner = new DataSet();
            dsTK = new DataSet();
			// This call refreshes both lists before they are read below.
			this.QueryGradeKSH();
            // strSv[i] is the question-bank number for array[1][i]. GetdsTK relies on that index
            // alignment, and a lookup with no row yields "".
            if (array[1].Count != 0)
            {
                string[] strSv = new string[array[1].Count];
                for (int i = 0; i < array[1].Count; i++)
                {
                    strSql = "select j.TKH from KS_KSXX as k inner join ks_sjmb as j on k.mbid=j.mbid  where k.ksh='" + EscapeSql(array[1][i].ToString().Trim()) + "'";
                    db.ExecDS(strSql, out dsTemp, array[1][i].ToString());
                    if (dsTemp.Tables.Count != 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count != 0)
                            strSv[i] = dsTemp.Tables[0].Rows[0]["TKH"].ToString().Trim();
                        else
                            strSv[i] = "";
                    }
                    else
                        strSv[i] = "";
                }
                ds_inner = GetdsTK(strSv, array[1]);
            }
            // "U" exams read TKH straight from KS_KSXX instead of through the template join.
            if (array[0].Count != 0)
            {
                string[] strSv = new string[array[0].Count];
                DataSet temp1 = new DataSet();
                for (int i = 0; i < array[0].Count; i++)
                {
                    strSql = "select * from KS_KSXX where ksh='" + EscapeSql(array[0][i].ToString().Trim()) + "'";
                    db.ExecDS(strSql, out temp1, array[0][i].ToString());
                    if (temp1.Tables.Count != 0)
                    {
                        if (temp1.Tables[0].Rows.Count != 0)
                            strSv[i] = temp1.Tables[0].Rows[0]["TKH"].ToString().Trim();
                        else
                            strSv[i] = "";
                    }
                    else
                        strSv[i] = "";
                }
                dsUnit = GetUniExamTK(strSv, array[0]);
            }
            
            // Tables are copied because a DataTable already in one DataSet cannot be added to
            // another. "U" tables come first, then the other exams' tables.
            if (array[0].Count != 0)
            {
                for (int a = 0; a < dsUnit.Tables.Count; a++)		//联考同步
                    this.dsTK.Tables.Add(dsUnit.Tables[a].Copy());
            }
            if (array[1].Count != 0)
            {
                for (int b = 0; b < ds_inner.Tables.Count; b++)		//内部考试
                    this.dsTK.Tables.Add(ds_inner.Tables[b].Copy());
            }
			return dsTK;
		}

		/// <summary>
		/// 根据参数题库户解析出结果数据集
		/// </summary>
		/// <param name="strTKH"></param>
        /// <param name="aKsh"></param>
		/// <returns></returns>
		public DataSet GetdsTK(string[] strTKH, System.Collections.ArrayList aKsh)
		{
			DataSet dsNew=new DataSet();
			string[] strSql=new string[aKsh.Count];
			string[] strArry=new string[aKsh.Count];

            if (aKsh.Count != 0)
            {
                for (int i = 0; i < aKsh.Count; i++)
                {
                    // A blank TKH leaves both array entries null, and they are passed on that way.
                    // Otherwise "1" maps to ST_TK_SYS, "2" to ST_TK_User, and anything else to
                    // ST_TK_ plus the number, e.g. "15" gives ST_TK_15.
                    if (strTKH[i].Trim() != "")
                    {
                        if (strTKH[i].Trim().Equals("1"))
                        {
                            strSql[i] = "select * from ST_TK_SYS";
                            strArry[i] = "ST_TK_SYS";
                        }
                        else if (strTKH[i].Trim().Equals("2"))
                        {
                            strSql[i] = "select * from ST_TK_User";
                            strArry[i] = "ST_TK_User";
                        }
                        else
                        {
                            strSql[i] = "select * from ST_TK_" + strTKH[i].Trim();
                            strArry[i] = "ST_TK_" + strTKH[i].Trim();
                        }
                    }
                }
                if (strArry.Length != 0)
                    db.ExecDSTK(strSql, strArry, out dsNew, aKsh);
            }
			return dsNew;
		}

        /// <summary>
        /// 如果是联考的情况 取出联考的数据源
        /// </summary>
        /// <param name="strTKH"></param>
        /// <param name="aKsh"></param>
        /// <returns></returns>
        public DataSet GetUniExamTK(string[] strTKH, System.Collections.ArrayList aKsh)
        {
            DataSet dsNew = new DataSet();
            string[] strSql = new string[aKsh.Count];
            string[] strArry=new string[aKsh.Count];
            if (aKsh.Count != 0)
            {
                for (int i = 0; i < aKsh.Count; i++)
                {
                    // There is no blank check here, so an empty TKH produces the name "ST_TK_".
                    if (strTKH[i].Trim().Equals("1"))
                        strArry[i] = "ST_TK_SYS";
                    else if (strTKH[i].Trim().Equals("2"))
                        strArry[i] = "ST_TK_User";
                    else
                        strArry[i] = "ST_TK_" + strTKH[i].Trim();
                }
                if (strArry.Length != 0)
                { 					
					//读取Xml文件，并赋值给返回数据集
					//读取Xml
					System.IO.DirectoryInfo dir=new System.IO.DirectoryInfo(strUniPath);
					// If the folder is missing, an empty DataSet is returned.
					if(dir.Exists)
					{
                        System.IO.FileInfo[] files = dir.GetFiles("*.xml");
                        for (int j = 0; j < strArry.Length; j++)
						{
							foreach(System.IO.FileInfo file in files)
							{								
								// string.Equals is case-sensitive, so ST_TK_SYS only matches a
								// file named exactly st_tk_sys.xml.
								if(file.Name.Equals(strArry[j].Trim().ToLower()+".xml"))		//对比题库Xml
								{
                                    DataTable tblTK = crypt.ReadXml(strUniPath + file.Name).Tables[0].Copy();
                                    // Each table is named after the exam number at the same index
                                    // in array[0], which is the list QueryAllTK passes in as aKsh.
                                    tblTK.TableName = array[0][j].ToString().Trim();
                                    dsNew.Tables.Add(tblTK);
									// The search stops at the first match. An exam with no
									// matching file adds no table, so the result can hold fewer
									// tables than aKsh has entries.
									break;
								}
							}
						}
					}
                 
                }
            }
            return dsNew;
        }

        /// <summary>
        /// 查询待评卷的考生信息
        /// </summary>
        public void QueryGradeKSH()
        {
            DataSet temp = new DataSet();

            //分别存储两种考试的考试号
            array[0] = new System.Collections.ArrayList();      //联考
            array[1] = new System.Collections.ArrayList();      //内部

            // Unlike QueryKSXX, this has no zxzt filter; every ungraded exam number is collected.
            strSql = "select distinct ksh from xs_ksxx where sfpf='0' or sfpf is NULL";
            db.ExecDS(strSql, out temp, "xs_ksxx");
            if (temp.Tables.Count != 0)
            {
                if (temp.Tables[0].Rows.Count != 0)
                {
                    DataRow[] dataRow = temp.Tables[0].Select();
                    if (dataRow.Length != 0)
                    {
                        for (int i = 0; i < dataRow.Length; i++)
                        {
                            if (dataRow[i][0].ToString().Trim().Length != 0)
                            {
                                // The first character decides the list, case-sensitively: "U001"
                                // goes to array[0] and "A001" to array[1]. Blank numbers are
                                // dropped.
                                if (dataRow[i][0].ToString().Trim().Substring(0, 1).Equals("U"))
                                    array[0].Add(dataRow[i][0].ToString().Trim());
                                else
                                    array[1].Add(dataRow[i][0].ToString().Trim());
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// 取成绩信息
		/// </summary>
		/// <returns></returns>
		public DataSet GetTotalScore()
		{
            DataSet ds_Temp = new DataSet();
            DataSet dsTT = new DataSet();
            DataSet dsUni = new DataSet();

            // Non-"U" exams get ksh, zfs and tkh through the template join. "U" exams further down
            // get every KS_KSXX column.
            if (array[1].Count != 0)
            {
                string[] sql = new string[array[1].Count];
                for (int i = 0; i < array[1].Count; i++)
                    sql[i] = "select ks.ksh,s.zfs,s.tkh from ks_ksxx as ks inner join ks_sjmb as s on ks.mbid=s.mbid where ks.ksh='" + EscapeSql(array[1][i].ToString().Trim()) + "'";

                this.db.ExecKSXX(sql, array[1], out ds_Temp);
                if (ds_Temp.Tables.Count != 0)
                {
                    // Non-"U" tables are added before the "U" ones, the reverse of QueryAllTK's
                    // order.
                    for (int i = 0; i < ds_Temp.Tables.Count; i++)
                        dsTT.Tables.Add(ds_Temp.Tables[i].Copy());
                }
            }
            if (array[0].Count != 0)
            {
                string[] sql = new string[array[0].Count];
                for (int j = 0; j < array[0].Count; j++)
                    sql[j] = "select * from ks_ksxx where ksh='" + EscapeSql(array[0][j].ToString().Trim()) + "'";

                this.db.ExecKSXX(sql, array[0], out dsUni);
                if (dsUni.Tables.Count != 0)
                {
                    for (int i = 0; i < dsUni.Tables.Count; i++)
                        dsTT.Tables.Add(dsUni.Tables[i].Copy());
                }
            }
            return dsTT;
		}

	}
}
