/*
 * Supports the exam-room monitoring screen. It loads rooms, seats and session times, lists the
 * students and machines in use in a room, and changes a student's state columns in xs_ksxx for
 * resume, retake, submit, offline and online actions. Rows are read through LocalDb into the
 * shared ds field or into local DataSets. Write actions catch their own errors and show a message
 * box instead of throwing. The state codes written here are the ones GetExamState and
 * GetOnlineState turn into display text. LoadPlaceSeats stores the room's column count, which
 * LargeIconOrDetails later uses to size the list view.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Sun.WebExam.Classes;
using System.IO;
namespace Sun.WebExam
{
    public class SceneClass
    {
        /// <summary>
        /// ls is set only by LoadPlaceSeats; until that runs it is 0.
        /// </summary>
        int ps = 0;//行数
        int ls = 0;//列数
        /// <summary>
        /// Several query methods replace this DataSet, so a DataSet returned earlier is not
        /// refreshed by later calls.
        /// </summary>
        DataSet ds = new DataSet();        
        LocalDb ldb = new LocalDb();
        LocalDb2 ldb2 = new LocalDb2();

        public SceneClass()
        {}
        /// <summary>
        /// 装载数据
        /// </summary>
        /// <returns>返回装载数据的DataSet</returns>
        public DataSet LoadData()
        {
            ds = new DataSet();            
            /*从考场表,对应考场机位表，和考场时间表中冲数据
              考场表中的查询结果形成一棵树
              考场机位表和考场时间表查询结果以ArrayList的形式存放
              在界面添加节点的时候在循环ArrayList就可以顺序加节点了
            */
            string[] query = new string[] { "select kch,kcmc from ks_kc"
                                          //考场信息                                           
                                          , "select kch,zwh,jsj from ks_kcip"
                                          //考场机位信息
                                          , "select distinct(kc) from ks_kcsj"};
                                          //考场时间信息
            string[] tablename = new string[]{"ks_kc",
                                              "ks_kcip",
                                              "KCList"};            
            // ExecXDS gets the queries and table names as two arrays, so their entries must stay
            // in the same order and count.
            ldb.ExecXDS(query, tablename, out ds);
            return ds;                    
        }

        /// <summary>
        /// 取得某考场的对号、座号、考生姓名、考场数据
        /// </summary>
        /// <param name="PlaceNumb">考场号</param>
        /// <returns>返回包含对号、座号、考生姓名、考场数据的DataSet</returns>
        public DataSet GetCurrentStudentsOnLine(int PlaceNumb)
        {
            ds = new DataSet();
            // PlaceNumb is an int, so it is formatted straight into the SQL without quotes. zxzt
            // '1' and '2' are the codes GetOnlineState shows as logged in and in exam.
            string query = "select a.xm,a.xb,b.zkzh,b.zwh,b.kch,b.zxzt,b.dlsj,"
                         + "b.lksj,b.yksj,b.kszt,b.jsjm from xs_jbxx as a inner join xs_ksxx as b "
                         + "on a.xjh=b.xjh where kch=" + PlaceNumb.ToString()
                          + " and (zxzt='1' or zxzt='2')";
            // Exec4DS fills the out parameter ds with a table named "XS_KSXX".
            ldb.Exec4DS(query, "XS_KSXX", out ds);
            return ds;
        }

        /// <summary>
        /// 取得某考场用到了的机器号
        /// </summary>
        /// <param name="PlaceNumb">考场号</param>
        /// <returns>返回用到的机器号的ArrayList</returns>
        public ArrayList GetCurrentComputeOnLine(int PlaceNumb)
        {
            ArrayList computers = new ArrayList();
            DataSet ComputesDA = new DataSet();
            // DISTINCT lists each machine once, and rows with an empty jsjm are skipped. CloseExam
            // and Refresh clear jsjm, so those students' machines drop out of this list.
            string query = "SELECT DISTINCT jsjm FROM xs_ksxx WHERE kch="+PlaceNumb.ToString()+" and jsjm<>''";
            ldb.Exec4DS(query, "Computers", out ComputesDA);
            // The table name "Computers" must match the one passed to Exec4DS above.
            foreach (DataRow dr in ComputesDA.Tables["Computers"].Rows)
                computers.Add(dr["jsjm"].ToString());
            return computers;
        }
        /// <summary>
        /// 取得某考场某考次的当前学生状态信息
        /// </summary>
        /// <param name="PlaceNumb">考场号</param>
        /// <param name="ExamTimes">考次</param>
        /// <returns>返回包含当前学生状态信息的DataSet</returns>
        public DataSet GetCurrentStatus(int PlaceNumb,int ExamTimes)
        {
            ds = new DataSet();
            string query = "select a.xm,a.xb,b.zkzh,b.zwh,b.kch,b.zxzt,b.dlsj,"
                         + "b.lksj,b.yksj,b.kszt,b.jsjm from xs_jbxx as a inner join xs_ksxx as b "
                         + "on a.xjh=b.xjh where kch=" + PlaceNumb.ToString() + " and kc="+ExamTimes.ToString();
            ldb.Exec4DS(query, "XS_KSXX", out ds);
            return ds;
        }

        /// <summary>
        /// 从数据库中去的当前正在考试的考次信息
        /// </summary>
        /// <param name="PlaceNumb">考场号</param>
        /// <returns>返回包含当前正在考试的考次信息的ArrayList</returns>
        public ArrayList GetCurrentExamTime(int PlaceNumb)
        {
            ArrayList alExamTime = new ArrayList();            
            DateTime dt = DateTime.Now;
            // Selects the sessions whose kssj..jssj window contains the current time, written as
            // an Access #date# literal. Overlapping sessions give several entries; none gives an
            // empty list.
            string query = "select kc from KS_KCSJ where (#"+dt+"# between kssj and jssj) and kch="+PlaceNumb.ToString();
            DataSet ExamTimeDs = new DataSet();
            ldb.Exec4DS(query, "kcsj", out ExamTimeDs);
            for(int i = 0; i < ExamTimeDs.Tables["kcsj"].Rows.Count; i++)
                alExamTime.Add(ExamTimeDs.Tables["kcsj"].Rows[i]["kc"].ToString());
            return alExamTime;
        }

        /// <summary>
        /// 通过考次得到该考次的具体信息
        /// </summary>
        /// <param name="ExamTimes">指定的考次</param>
        /// <returns>返回该考次的具体信息</returns>
        public DataRow GetExamTimes(int ExamTimes)
        {          
            DateTime dt = DateTime.Now;            
            // Overwrites the shared ds field.
            string query = "select kssj,jssj from KS_KCSJ where kc="+ExamTimes.ToString();
            ldb.Exec4DS(query, "KS_KCSJ", out ds);
            // Reads Rows[0] without a check, so an exam number with no KS_KCSJ row throws here.
            return ds.Tables["KS_KCSJ"].Rows[0];
        }

        /// <summary>
        /// 续考操作
        /// </summary>
        /// <param name="ZKZH">考生的ID</param>
        public void ContinueExam(string ZKZH)
        {
            try
            {                               
                // kszt='1' is shown as 续考 and zxzt='0' as not logged in, so the student logs in
                // again and carries on. sfpf='0' marks the exam as not yet graded.
                string execsql = "update xs_ksxx set sfpf='0',kszt='1',zxzt='0' where zkzh='" + SqlText(ZKZH) + "'";
                ldb.ExecCommand(execsql);
            }
            catch
            {
                MessageBox.Show("操作失败");
            }
        }

        /// <summary>
        /// 重考操作
        /// </summary>
        /// <param name="ZKZH">考生的ID</param>
        public void AnewExam(string ZKZH,string ExamID)
        {
            // The three statements set kszt to '2' (shown as 重考), reset yksj to 0, and delete that
            // exam's score and answer-paper rows for the student.
            string[] execsql={
                                 "update xs_ksxx set sfpf='0',kszt='2',zxzt='0',yksj=0 where zkzh='"
                                 + SqlText(ZKZH)+"' and KSH='"+SqlText(ExamID)+"'",
                                 "delete from CJ_CJQD where ZKZH = '"+SqlText(ZKZH)+"' and KSH='" + SqlText(ExamID) + "'",
                                 "delete from KS_PAPER where ExamneeID = '"+SqlText(ZKZH)+"' and ExamID='"+SqlText(ExamID)+"'"
                             };  
            try
            {
                // If the batch throws, DeletePaper is skipped as well, and only the message box
                // below appears.
                ldb.ExecCommand(execsql);   
                // DeletePaper looks up KSH from the xs_ksxx row that was just updated, which still
                // exists, so the folder path can still be built.
                DeletePaper(ZKZH);
            }
            catch
            {
                MessageBox.Show("删除" + ZKZH + "号考生的答卷时操作失败！");
            }
            // Runs in its own try, so the KS_PAPER rows reached through ldb2 are removed even when
            // the first block failed.
            try
            {
                string execsql2 = "delete from KS_PAPER where ExamneeID = '" + SqlText(ZKZH) +
                                  "' and ExamID='" + SqlText(ExamID)+ "'";
                ldb2.ExecCommand(execsql2);
            }
            catch
            {
                MessageBox.Show("操作失败");
            }
        }

        /// <summary>
        /// 交卷操作
        /// </summary>
        /// <param name="ZKZH">考生的ID</param>
        public void CloseExam(string ZKZH)
        {
            try
            {
                // Clearing jsjm frees the machine, so it no longer appears in
                // GetCurrentComputeOnLine.
                string execsql = "update xs_ksxx set zxzt='3',jsjm='' where zkzh='" + SqlText(ZKZH) + "'";
                ldb.ExecCommand(execsql);
            }
            catch
            {
                MessageBox.Show("操作失败");
            }
        }

        /// <summary>
        /// 强制离线
        /// </summary>
        /// <param name="strComputer">计算机号</param>
        public void OffLine(string strComputer)
        {
            try
            {
                // Matches on the machine name, so every xs_ksxx row bound to that machine changes.
                string execsql = "update xs_ksxx set zxzt='4' where jsjm='" + SqlText(strComputer) + "'";
                ldb.ExecCommand(execsql);
            }
            catch
            {
                MessageBox.Show("操作失败");
            }
        }

        /// <summary>
        /// 上线操作
        /// </summary>
        /// <param name="strComputer">计算机号</param>
        public void OnLine(string strComputer)
        {
            try
            {
                // zxzt='2' is the code GetOnlineState shows as in exam. It applies to every row on
                // that machine.
                string execsql = "update xs_ksxx set zxzt='2' where jsjm='" + SqlText(strComputer) + "'";
                ldb.ExecCommand(execsql);
            }
            catch
            {
                MessageBox.Show("操作失败");
            }
        }

        /// <summary>
        /// 刷新信息，将考位号清空
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Clears the machine of every student who is not logged in ('1') or in exam ('2').
                // Errors are silently ignored.
                string execsql = "update xs_ksxx set jsjm='' where zxzt<>'1' and zxzt<>'2'";
                ldb.ExecCommand(execsql);
            }
            catch { }
        }

        /// <summary>
        /// 设置ListView列表的显示模式，大图标或详细信息
        /// </summary>
        /// <param name="lv">由ListView控件指定</param>
        public void LargeIconOrDetails(ListView lv)
        {
            if (lv.View == View.LargeIcon)
            {
                lv.Dock = DockStyle.Left;
                // The width depends on ls from LoadPlaceSeats, 75 pixels per column: 6 columns
                // give 450. Before that call ls is 0 and the width becomes 0.
                lv.Width = ls * 75;
            }
            else if (lv.View == View.Details)
                lv.Dock = DockStyle.Fill;               
        }
        /// <summary>
        /// 由表中的考试状态标志转换为中文信息
        /// </summary>
        /// <param name="StateCode">考试状态标志</param>
        /// <returns>返回考试的中文信息</returns>
        public string GetExamState(string StateCode)
        {
            string rValue = "正常";
            // Any code not listed keeps the default "正常". null fails the earlier comparisons and
            // reaches the last branch, so both null and "" show "...".
            if (StateCode == "0")
                rValue= "正常";
            else if (StateCode == "1")
                rValue= "续考";
            else if (StateCode == "2")
                rValue = "重考";
            else if (StateCode == string.Empty || StateCode == null)
                rValue = "...";

            // Returns the label for the kszt values written by ContinueExam ('1') and AnewExam
            // ('2').
            return rValue;
        }

        /// <summary>
        /// 由表中的上机状态标识转换为中文信息
        /// </summary>
        /// <param name="StateCode">上机状态标识</param>
        /// <returns>返回上机状态的中文信息</returns>
        public string GetOnlineState(string StateCode)
        {
            string rValue = "未登录";
            // Codes not listed keep the default "未登录"; null and "" become "...".
            if (StateCode == "0")
                rValue = "未登录";
            else if (StateCode == "1")
                rValue = "已登录";
            else if (StateCode == "2")
                rValue = "考试中";
            else if (StateCode == "3")
                rValue = "被取消";
            else if (StateCode == "9")
                rValue = "已交卷";
            else if (StateCode == string.Empty || StateCode == null)
                rValue = "...";
            return rValue;
        }

        /// <summary>
        /// 从考场表中读取行列数据
        /// </summary>
        /// <param name="strPlaceNumb">考场编号</param>
        /// <returns>返回一个行列数组</returns>
        public int[] LoadPlaceSeats(string strPlaceNumb)
        {
            int[] PlaceSeats = new int[2];            
            // A room number that does not parse becomes KCH=NULL, which matches no row, so Rows[0]
            // below throws.
            string query = "select * from KS_KC where KCH=" + SqlNumber(strPlaceNumb);
            ldb.Exec4DS(query, "KS_KC", out ds);
            // The ps and ls columns are trimmed and parsed as integers; index 0 holds rows and
            // index 1 holds columns.
            PlaceSeats[0] = Convert.ToInt32(ds.Tables["KS_KC"].Rows[0]["ps"].ToString().Trim());
            PlaceSeats[1] = Convert.ToInt32(ds.Tables["KS_KC"].Rows[0]["ls"].ToString().Trim());
            // The column count is kept for LargeIconOrDetails.
            ls = PlaceSeats[1];
            return PlaceSeats;
        }

        /// <summary>
        /// 删除考生的磁盘答卷
        /// </summary>
        /// <param name="strStudentId"></param>
        public void DeletePaper(string strStudentId)
        {
            string strSql = "select ksh from xs_ksxx where zkzh='" + SqlText(strStudentId) + "'";
            // The result is trimmed because it becomes a folder name in the path below.
            string ksh = ldb.ExecuteScalar(strSql).ToString().Trim();

            // Answer papers are kept under StartupPath\ExamPage\<KSH>\<admission number>.
            string strPath = Application.StartupPath + "\\ExamPage\\" + ksh + "\\" + strStudentId;
            // The folder is deleted recursively; a missing folder is skipped without error.
            if (Directory.Exists(strPath))
                Directory.Delete(strPath, true);
        }//DeletePaper

        /// <summary>
        /// Doubles single quotes for use inside a quoted literal; null becomes "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Gives the number in invariant form, or the literal NULL when the text does not parse.
        /// </summary>
        private static string SqlNumber(string value)
        {
            double number;
            return double.TryParse(value, out number) ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
    }
}
