/*
 * Manages exam projects, room sittings and seat numbers by building SQL text and running it
 * through a LocalDb instance. The read methods fill DataSets with named tables.
 * CreateExamTimesAndSeatNo places at most one candidate per call into a sitting and seat, using
 * the ok column produced by ReadExamTimeInfo. UpdateSeatNo moves a candidate only after checking
 * that the seat exists and is free, and the delete methods remove sittings or whole projects while
 * clearing the candidate fields that pointed at them. Values concatenated into SQL pass through
 * SqlText, SqlNumber or SqlDate, or are ints.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Sun.WebExam.Classes;

namespace Sun.WebExam
{
    /// <summary>
    /// 考试项目、考场与座位号管理类
    /// </summary>
    public class ExamClass
    {
        LocalDb ldb = new LocalDb();

        public ExamClass()
        {
            
        }

        /// <summary>
        /// SQL字符串值中的单引号转义
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// SQL数值
        /// </summary>
        private static string SqlNumber(string s)
        {
            // Parses the text as a 64-bit integer and prints it back, so "007" becomes 7 and
            // non-numeric text throws FormatException before any SQL is built.
            return Convert.ToInt64(s).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// SQL日期值(#...#内的文本)
        /// </summary>
        private static string SqlDate(string s)
        {
            // The value sits between # delimiters in the query, so a # inside it would end the
            // literal early; null is refused as well.
            if (s == null || s.IndexOf('#') >= 0)
                throw new ArgumentException("日期格式不正确", "s");
            return s;
        }

        /// <summary>
        /// 装载项目基础数据
        /// </summary>
        public DataSet ReadExamBaseInfo()
        {
            DataSet ds = new DataSet();
            // The four queries run in parallel with the names in strDS: query i fills the table
            // named strDS[i], so the ks_kcsj query fills "Times". Only projects with qybz='1' are
            // loaded.
            string[] strSql = new string[]{"select kch,kcmc,ps,ls,rs from ks_kc order by kch",
                                      "select a.*,b.mbmc from ks_ksxx as a left join ks_sjmb as b on a.mbid=b.mbid where qybz='1' order by ksh",
                                      "select bh,bjmc from xx_bj order by bh",
                                      "select ksh,kch,kc,kssj,jssj from ks_kcsj order by kc"};

            string[] strDS = new string[] { "kc", "ks", "bj", "Times" };
            try
            {
                ldb.ExecXDS(strSql, strDS, out ds);
            }
            catch (Exception er)
            {
                throw er;
            }

            return ds;
        }

        /// <summary>
        /// 装载项目理论考试时间
        /// </summary> 
        public DataSet ReadExamBaseInfo(string str)
        {
            DataSet ds = new DataSet();
            string Item = "select ksrq,jsrq,kssj from ks_ksxx where ksh='" + SqlText(str) + "'";

            //执行查询语句
            ldb.Exec4DS(Item, "KSXX", out ds);
            return ds;
        }
        /// <summary>
        /// 读取考场的科目、考试时间、考试人数
        /// </summary>
        /// <returns></returns>
        public DataSet ReadExamTimesInfo()
        {
            DataSet ds = new DataSet();
            string strTimes = "select ksh,kch,kc,kssj,jssj from ks_kcsj order by kc";
            //执行sql
            ldb.Exec4DS(strTimes, "kcsj", out ds);
            return ds;
        }

        /// <summary>
        /// 装载开考科目时间信息
        /// </summary>
        /// <param name="strKSH">考试号</param>
        /// <param name="strKCH">考场号</param>
        /// <param name="strKSSJ">要排除的开考时间</param>
        /// <returns></returns>
        public DataSet ReadExamTimesInfo(string strKSH, string strKCH, string strKSSJ)
        {
            DataSet ds = new DataSet();

            string strItem = "";

            // An empty strKSSJ lists every sitting of the room that has a start time; otherwise
            // the sitting with that start time is excluded. A null strKSSJ takes the else branch,
            // where SqlDate throws ArgumentException.
            if (strKSSJ == string.Empty)
            {
                strItem = "select kssj,jssj from ks_kcsj where ksh='" + SqlText(strKSH) + "' and kch=" + SqlNumber(strKCH) + " and kssj is not null";
            }
            else
            {
                strItem = "select kssj,jssj from ks_kcsj where ksh='" + SqlText(strKSH) + "' and kch=" + SqlNumber(strKCH) + " and kssj<>#" + SqlDate(strKSSJ) + "#";
            }


            //执行查询
            ldb.Exec4DS(strItem, "KC", out ds);

            return ds;
        }

        /// <summary>
        /// 装载考生涉及座位号信息
        /// </summary>
        public DataSet ReadExamTimeInfo()
        {
            DataSet ds = new DataSet();
            //显示考生的考试信息

            string strItem = "select j.xjh,s.zkzh,j.xm,j.xb,j.bh,s.ksh,s.kch,s.kcmc,s.kc,s.zwh,"
                           + "iif(s.kszt='0','正常',(iif(s.kszt='1','续考','重考'))) as kszt,"
                           + "iif(s.zxzt='1','登录中',iif(s.zxzt='2','考试中',iif(s.zxzt='3','被取消',iif(s.zxzt='4','异常掉线',iif(s.zxzt='9','已交卷','未开始'))))) as zxzt,"
                           + "iif(s.sfpf='1','已评分','未评分') as sfpf,0 as ok "
                           + "from xs_jbxx j "
                           + "inner join xs_ksxx s on j.xjh=s.xjh";
            //集成学员信息
            ldb.Exec4DS(strItem, "KCI", out ds);

            return ds;
        }

        /// <summary>
        /// 设置考生开考科目
        /// </summary>
        /// <param name="rowExam"></param>
        public void CreateExamTimesAndSeatNo(int m, int rs, int j, int k, ComboBox cbb, string KSH, string KCH, int ExamTimes, string ClassNo, DataRow dr)
        {
            DataSet ds = new DataSet();
            // Reloads the candidate list from the database so that the kc filter below sees the
            // seats written by earlier calls.
            ds = ReadExamTimeInfo();

            FmProgress fmProgress = new FmProgress();

            // "所有考生" draws candidates from every class; any other combo text restricts the draw to
            // class ClassNo.
            if (cbb.Text == "所有考生")
            {
                // ok is 0 again after the reload, so candidates seated in this sitting by an
                // earlier call are skipped by their sitting number.
                DataRow[] rows = ds.Tables["KCI"].Select("ok='0' and (kc is null or kc<>" + ExamTimes + ")");
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow rowT = rows[i];

                    // When the count of candidates already seated (m) equals the room's capacity
                    // (rs), the method writes nothing.
                    if (m == rs)
                    {
                        break;//人数定位
                    }
                  
                    fmProgress.label1.Text = "正在生成座位号......";
                    fmProgress.progressBar1.Value = 0;
                    rowT["ok"] = 1;
                    // zwh stores the seat as "j,k", e.g. j=2 and k=4 give "2,4"; KCH must parse as
                    // an int or Convert.ToInt32 throws before the update runs.
                    string sql = "update xs_ksxx set ksh='" + SqlText(KSH) + "',kch=" + Convert.ToInt32(KCH) + ",kc=" + ExamTimes + ",zwh='" + j + "," + k + "' where xjh='" + SqlText(rowT["xjh"].ToString().Trim()) + "'";
                    
                    ldb.ExecCommand(sql);
                    fmProgress.progressBar1.Value = 100;

                    m = m + 1;
                    // Leaves the loop after the first match, so each call seats at most one
                    // candidate.
                    break;
                }
            }
            else
            {
                // Same selection as above, narrowed to candidates whose bh equals ClassNo.
                DataRow[] rows = ds.Tables["KCI"].Select("bh='" + SqlText(ClassNo) + "' and ok='0' and (kc is null or kc<>" + ExamTimes + ")");
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow rowT = rows[i];
                 
                    if (m == rs)
                        return;//人数定位
                   
                    fmProgress.label1.Text = "正在生成座位号......";
                    fmProgress.progressBar1.Value = 0;
                    rowT["ok"] = 1;
                    string sql = "update xs_ksxx set ksh='" + SqlText(KSH) + "',kch=" + Convert.ToInt32(KCH) + ",kc=" + ExamTimes + ",zwh='" + j + "," + k + "' where xjh='" + SqlText(rowT["xjh"].ToString().Trim()) + "'";

                    ldb.ExecCommand(sql);
                    fmProgress.progressBar1.Value = 100;

                    m = m + 1;
                    break;
                }
            }
        }

        /// <summary>
        /// 修改座位号
        /// </summary>
        /// <param name="rowKC">场次</param>
        /// <param name="rowKCH">考场号</param>
        /// <param name="rowZWH">座位号</param>
        /// <param name="rowXJH">学籍号</param>
        public void UpdateSeatNo(string rowKC, string rowKCH, string rowZWH, string rowXJH)
        {
            string strSql;
            string str;

            // The seat must first exist in KS_KCIP for this room.
            strSql = "select count(*) from KS_KCIP where KCH=" + SqlNumber(rowKCH) + " and ZWH='" + SqlText(rowZWH) + "'";

            //空位
            if (ldb.ExecScalar(strSql) > 0)
            {
                // The seat must also be unused in the same sitting and room; the candidate being
                // moved counts too, so re-entering their current seat is refused.
                strSql = "select count(*) from xs_ksxx where KC=" + SqlNumber(rowKC) + " and KCH=" + SqlNumber(rowKCH) + " and ZWH='" + SqlText(rowZWH) + "'";
                //空位未被占用
                if (ldb.ExecScalar(strSql) == 0)
                {
                    // Only zwh changes; the candidate's room and sitting stay as they were.
                    str = "update xs_ksxx set zwh='" + SqlText(rowZWH) + "' where xjh='" + SqlText(rowXJH) + "'";
                    ldb.ExecCommand(str);
                }
                else
                    throw (new Exception("该座位号已分配给其他学生,请重新分配"));
            }
            else
                throw (new Exception("座位号不在范围之内"));
        }

        /// <summary>
        /// 删除开考科目
        /// </summary>
        /// <param name="ExamID"></param>
        /// <param name="RoomID"></param>
        /// <param name="Times"></param>
        public void DeleteExamTime(string ExamID, string RoomID, string Times)
        {
            // Deletes the sitting's time row and clears room, room name, sitting and seat for its
            // candidates while keeping their ksh, so they stay in the project without a seat.
            string[] strSql ={//删除科目时间表
                              "delete from KS_KCSJ where ksh='"+SqlText(ExamID)+"'and kch="+SqlNumber(RoomID)+" and kc="+SqlNumber(Times)+"",
                              //修改
                              "update XS_KSXX set kch=null,kcmc=null,kc=null,zwh=null where ksh='"+SqlText(ExamID)+"'and kch="+SqlNumber(RoomID)+" and kc="+SqlNumber(Times)+""
                             };

            ldb.ExecCommand(strSql);
        }

        /// <summary>
        /// 删除项目
        /// </summary>
        /// <param name="ExamID"></param>
        public void DeleteExam(string[] ExamID)
        {
            for (int i = 0; i < ExamID.Length; i++)
            {
                // For each project, deletes the project and all its sittings and clears every
                // candidate field linking to it, ksh included; each project's three statements go
                // to ExecCommand as one batch.
                string[] strSql ={ "delete from KS_KSXX where KSH = '" + SqlText(ExamID[i]) + "'",
                               "delete from KS_KCSJ where KSH = '" + SqlText(ExamID[i]) + "'",
                               "update XS_KSXX set KSH=null,KCH=null,KCMC=null,KC=null,ZWH=null where KSH = '" + SqlText(ExamID[i]) + "'"
                             };

                ldb.ExecCommand(strSql);
            }
        }
    }
}
