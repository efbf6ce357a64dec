/*
 * Queries exam scores, exam numbers and exam-site flags for the statistics screens and returns
 * them as DataSets, lists or single values. Every method resets the shared ds and strSql fields,
 * hands the query to LocalDb, and returns what LocalDb fills in, so one instance should not be
 * used by two callers at once. The string "所有考试", which StatTestCode puts first in its list, is
 * the value that makes the other methods skip the exam-number filter. Free text reaches SQL
 * through SqlText and numbers through SqlNumber; the exam number goes in as an OleDb parameter
 * where a parameter array is built.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace Sun.WebExam.Classes
{
    public class QueryAnalsClass
    {
        /// <summary>
        /// ds and strSql are overwritten by each query method, so a returned DataSet is replaced on
        /// the next call rather than updated.
        /// </summary>
        LocalDb db = new LocalDb();
        string strSql = "";
        DataSet ds = new DataSet();
        ArrayList al = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryAnalsClass()
        { }

        /// <summary>
        /// 显示考生成绩列表
        /// </summary>
        /// <returns>返回含有考生成绩的DataSet</returns>
        public DataSet Achievement()
        {
            ds = new DataSet();
            // Score rows join to XS_KSXX on ZKZH and to xs_jbxx on xjh, and both are inner joins,
            // so a score with no matching registration or student row is left out. The parentheses
            // around the joins are the form Access SQL needs when a query has more than one join.
            strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名,"
                   +"c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题,"
                   +"c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级,c.PercentScore as 百分制总分数 " 
                   + " from ((CJ_CJQD as c inner join XS_KSXX as x on c.ZKZH=x.ZKZH) "
                   + " inner join xs_jbxx on  x.xjh=xs_jbxx.xjh) "
                   + "order by c.ZKZH";          
            // The query is passed to LocalDb.ExecDS, which fills the out parameter ds; the result
            // table is named "vx".
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 得到考试成绩信息，以供导出
        /// </summary>
        /// <returns></returns>
        public DataSet OutAchie()
        {
            ds = new DataSet();         
            strSql = "select * from CJ_CJQD";
            // The table keeps its own name and all its raw columns, unlike the aliased views, so
            // it can be exported as it is.
            db.ExecDS(strSql, out ds, "CJ_CJQD");
            return ds;
        }

        /// <summary>
        /// 按条件查询考生成绩
        /// </summary>
        /// <param name="strCondtion">条件</param>
        /// <param name="strValue1">条件指定的值</param>
        /// <param name="strValue2">查询区间时的另一个值</param>
        /// <param name="strKSH">考次</param>
        /// <returns>返回考生成绩列表</returns>
        public DataSet Achievement(string strCondtion, string strValue1, string strValue2,string strKSH)
        {
            ds = new DataSet();
            // strCondtion must be one of the three labels. Any other value leaves strSql holding
            // the last query built on this instance and adds no exam filter; a null strCondtion
            // throws on Equals.
            if (strCondtion.Equals("准考证号"))
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名," +
                          "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题,c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级," +
                           "c.PercentScore as 百分制总分数 " + " from ((CJ_CJQD as c " +
                           " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH) " +
                           "inner join xs_jbxx on x.xjh=xs_jbxx.xjh) where c.ZKZH like'%" + SqlText(strValue1) + "%'";
            else if (strCondtion.Equals("姓名"))
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名," +
                         "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题," +
                         "c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级,c.PercentScore as 百分制总分数 " +
                         " from ((CJ_CJQD as c " +
                         " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH ) " +
                         "inner join xs_jbxx on x.xjh=xs_jbxx.xjh) where xs_jbxx.XM like'%" + SqlText(strValue1) + "%'";
            else if (strCondtion.Equals("总分"))
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名," +
                        "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题,c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级," +
                        "c.PercentScore as 百分制总分数 " + " from ((CJ_CJQD as c " +
                        " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH ) " +
                        "inner join xs_jbxx on x.xjh=xs_jbxx.xjh) where c.ZF >=" + SqlNumber(strValue1) + " and c.ZF<=" + SqlNumber(strValue2) + "";                                       
            // prams stays null when no exam filter is added, and Exec4DS then receives no
            // parameters.
            OleDbParameter[] prams = null;
            // Each of the three branches already ends in a where clause, so the exam filter is
            // appended with "and".
            if (!string.IsNullOrEmpty(strKSH) && strKSH != "所有考试"
                && (strCondtion.Equals("准考证号") || strCondtion.Equals("姓名") || strCondtion.Equals("总分")))
            {
                // OleDb parameters are positional, so the single "?" is bound to the one entry in
                // prams.
                strSql += " and c.KSH=?";
                prams = new OleDbParameter[] { new OleDbParameter("?", strKSH) };
            }
            db.Exec4DS(strSql, "vx", prams, out ds);
            return ds;
        }
        /// <summary>
        /// 按考次查询考生成绩
        /// </summary>
        /// <param name="strKSH">考次</param>
        /// <returns>返回考生成绩列表</returns>
        public DataSet Achievement(string strKSH)
        {
            ds = new DataSet();
            // "所有考试" returns every joined score row. Any other value filters on KSH, with single
            // quotes doubled by SqlText.
            if (strKSH == "所有考试")
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名,"
                       + "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题,"
                       + "c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级,c.PercentScore as 百分制总分数 "
                       + " from ((CJ_CJQD as c "
                       + " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH) "
                       + "inner join xs_jbxx on x.xjh=xs_jbxx.xjh)";               
            else
               strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名,"
                           + "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题,"
                           + "c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级,c.PercentScore as 百分制总分数 " 
                           + " from ((CJ_CJQD as c "
                           + " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH) "
                           + "inner join xs_jbxx on xs_jbxx.xjh=x.xjh)"
                           + " where c.KSH='" + SqlText(strKSH) + "'"; 
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 得到考次的ArrayList
        /// </summary>
        /// <returns></returns>
        public ArrayList TestCode()
        {
            ds = new DataSet();
            al = new ArrayList();
            strSql = "select  distinct KSH from KS_KSXX";
            db.ExecDS(strSql, out ds, "vx");
            // The prompt entry is added only when at least one exam number exists, so an empty
            // table gives an empty list. Real KSH values start at index 1.
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                al.Add("请选择考试号");
                DataRow[] dr = ds.Tables[0].Select();
                for (int i = 0; i < dr.Length; i++)
                    al.Add(dr[i]["KSH"]);
            }
            return al;
        }
       
        /// <summary>
        /// 清除所有成绩
        /// </summary>
        public void ClearAchivement()
        {
            // Deletes every row of CJ_CJQD, with no condition.
            strSql = "delete from CJ_CJQD";
            db.ExecDelete(strSql);
        }

        /// <summary>
        /// 根据百分制总分得到考生的成绩信息
        /// </summary>
        /// <param name="strScoreF">前一个分数</param>
        /// <param name="strScoreS">后一个分数</param>
        /// <param name="strKSH">考次</param>
        /// <returns>返回生成的ds</returns>
        public DataSet RateAchviement(string strScoreF,string strScoreS,string strKSH)
        {
            ds = new DataSet();
            // Both bounds are inclusive: with "60" and "80", scores of exactly 60 and 80 match. A
            // non-numeric bound becomes NULL, and a comparison with NULL matches no row. Unlike
            // Achievement, this view leaves out the PercentScore column.
            if (strKSH == "所有考试")            
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名," +
                         "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题," +
                         "c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级"+ 
                         " from ((CJ_CJQD as c " +
                         " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH ) " +
                         "inner join xs_jbxx on x.xjh=xs_jbxx.xjh) where c.PercentScore >=" + SqlNumber(strScoreF) + " and c.PercentScore<=" + SqlNumber(strScoreS) + "";
            else                      
                strSql = "select c.KSH as 考试号,c.ZKZH as 准考证号,x.XJH as 学籍号,xs_jbxx.XM as 姓名," +
                         "c.XZT1 as 单选题,c.XZT2 as 多选题,c.TKT as 填空题,c.PDT as 判断题," +
                         "c.CZT as 操作题,c.ZF as 总分,c.DJ as 等级" +
                         " from ((CJ_CJQD as c " +
                         " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH) " +
                         "inner join xs_jbxx on x.xjh=xs_jbxx.xjh) where c.PercentScore >=" + SqlNumber(strScoreF) + 
                         " and c.PercentScore<="+SqlNumber(strScoreS)+" and c.KSH='"+SqlText(strKSH)+"'";                     
            db.ExecDS(strSql, out ds, "vx");
            return ds;
            
        }
               
        /// <summary>
        /// 根据考次得到该考次的成绩总和
        /// </summary>
        /// <param name="strKSH">考次</param>
        /// <returns>返回该考次的总成绩</returns>
        public float ScoreTotal(string strKSH)
        {
            // scoreT stays 0 when the query returns no row.
            float scoreT = 0;
            ds = new DataSet();
            // The sum only counts scores that have a matching XS_KSXX row, because of the inner
            // join.
            if (strKSH == "所有考试")
                strSql = "select sum(c.PercentScore) as 总和 from CJ_CJQD as c "+
                        " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH";
            else
                strSql = "select sum(c.PercentScore) as 总和 from CJ_CJQD as c " +
                         " inner join  XS_KSXX as x on c.ZKZH=x.ZKZH " +
                         " where c.KSH='" + SqlText(strKSH) + "'";      
            db.ExecDS(strSql, out ds, "vx");
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {                
                // Over zero rows sum returns DBNull, whose ToString is empty, so it is replaced by
                // "0" before float.Parse. float.Parse follows the current culture.
                DataRow[] dr = ds.Tables[0].Select();
                if (dr.Length != 0)                
                    scoreT = float.Parse(dr[0]["总和"].ToString()==string.Empty?"0":dr[0]["总和"].ToString());               
            }
            return scoreT;
        }
        
        /// <summary>
        /// 得到考试成绩统计中的考场号
        /// </summary>
        /// <returns>返回所要的考次信息</returns>
        public ArrayList StatTestCode()
        {
            ds = new DataSet();
            al = new ArrayList();
            strSql = "select  distinct KSH from CJ_CJQD";
            db.ExecDS(strSql, out ds, "vx");
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
            {
                // "所有考试" goes first because the other methods read it as "no exam filter"; it is
                // added only when CJ_CJQD has at least one exam number.
                al.Add("所有考试");
                DataRow[] dr = ds.Tables[0].Select();
                for (int i = 0; i < dr.Length; i++)
                    al.Add(dr[i]["KSH"]);
            }
            return al;
        }

        /// <summary>
        /// 得到没有评分的考生信息
        /// </summary>
        /// <returns>DataSet形式的没有评分的考生信息</returns>
        public DataSet NoGrade()
        {
            ds = new DataSet();
            // SFPF='0' is the value that SaveExamNumbInfo, ContinueExam and AnewExam write, so
            // students who were just registered or reset count as not yet graded.
            strSql = "select * from XS_KSXX where SFPF='0'";
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 得到未考的学生信息
        /// </summary>
        /// <returns>返回未考的学生信息</returns>
        public DataSet NonExamStudent()
        {
            ds = new DataSet();
            // zxzt values '0' and '1' are the codes GetOnlineState shows as not logged in and
            // logged in.
            strSql = "select  k.ksh as 考试号,k.zkzh as 准考证号,k.xjh as 学籍号,j.xm as 姓名,"
                    +"k.kch as 考场号,k.kc as 考次,k.zwh as 座位号 "
                    +"from XS_KSXX as k inner join XS_JBXX as j "
                    +"on  k.XJH=j.XJH where k.ZXZT='0' or k.zxzt='1'";           
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 判断打分前考点成绩是否已经生成
        /// </summary>
        /// <returns>DataSet形式的是否已经生成考点成绩</returns>
        public DataSet JudgeQueryAchiev()
        {
            ds = new DataSet();
            // Returns the matching rows themselves; the caller decides from the row count whether
            // site scores exist.
            strSql = "select * from XX_KDXX where CKCJ='0'";
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 判断是否具有阅卷评分权限
        /// </summary>
        /// <returns>是否具有该权限</returns>
        public bool JudgeGradePopedom()
        {
            bool flag = false;
            ds = new DataSet();
            strSql = "select * from XX_KDXX where YJPF='0'";
            db.ExecDS(strSql, out ds, "vx");
            // true as soon as any site row has YJPF='0'. An empty XX_KDXX table gives false.
            if (ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                flag = true;          
            return flag;
        }
        /// <summary>
        /// 得到考点代码
        /// </summary>
        /// <returns>返回考点代码</returns>
        public DataSet ExamPointCode()
        {
            ds = new DataSet();
            strSql = "select * from XX_KDXX";
            db.ExecDS(strSql, out ds, "vx");
            return ds;
        }

        /// <summary>
        /// 考试总分
        /// </summary>
        /// <param name="strKSH">指定考次</param>
        /// <returns>试卷总分</returns>
        public string TotalScore(string strKSH)
        {
            // "0" is returned when no row matches or when ZFS is empty or null.
            string strZfs = "0";
            ds = new DataSet();
            strSql = "select * from ks_ksxx";
            OleDbParameter[] prams = null;
            // An empty value or "所有考试" reads every exam row unfiltered.
            if (!string.IsNullOrEmpty(strKSH) && strKSH != "所有考试")
            {
                strSql += " where KSH=?";
                prams = new OleDbParameter[] { new OleDbParameter("?", strKSH) };
            }
            db.Exec4DS(strSql, "ks_ksxx", prams, out ds);
            // Tables[0] is read without a count check, so this relies on Exec4DS always adding a
            // table.
            if (ds.Tables[0].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // strZfs is overwritten on each pass, so the value from the last row read is
                    // returned.
                    strZfs = ds.Tables[0].Rows[i]["ZFS"].ToString() == string.Empty ? "0" : ds.Tables[0].Rows[i]["ZFS"].ToString();
                }
            }
            return strZfs;
        }
        public DataSet Getks_ksxx()
        {
            ds = new DataSet();
            strSql = "select * from ks_ksxx";
            db.ExecDS(strSql, out ds, "ks_ksxx");
            return ds;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: "O'Neil" becomes
        /// "O''Neil". null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the number in invariant form, so "85.5" stays "85.5" whatever the current
        /// culture. Text that does not parse becomes the literal NULL.
        /// </summary>
        private static string SqlNumber(string value)
        {
            double number;
            // TryParse follows the current culture, so the decimal separator accepted depends on
            // the machine.
            return double.TryParse(value, out number) ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
    }
}
