/*
 * Supplies the data for admit-card screens and fills the shared Crystal Reports document crenp for
 * batch or single printing. Each method runs its query through ldb into the ds field, replacing
 * what an earlier call left there. The print methods set the report's TxtTitle text, bind ds to
 * the main report and, when candidates exist, to the CRcg and CRzkz subreports, then refresh the
 * report and open FmExamNoPrint.
 */
using System;

namespace Sun.WebExam
{
    public class PaperClass
    {
        /// <summary>
        /// Static, so every PaperClass instance sets titles and data on the same report object.
        /// </summary>
        public static CRExamNumbPrint crenp = new CRExamNumbPrint();
        Sun.WebExam.Classes.LocalDb ldb = new Sun.WebExam.Classes.LocalDb();
        System.Data.DataSet ds = new System.Data.DataSet();
        public PaperClass()
        { }
        /// <summary>
        /// 按准考证打印界面要显示的内容
        /// </summary>
        public System.Data.DataSet LoadData()
        {
            string[] SQL, DTNAME; 
            // Fills two tables: XJH with the sorted xjh values, and KSH with each exam's number
            // and name sorted by number.
            SQL = new string[2] { "select xjh from xs_jbxx order by xjh", "select ksh,ksmc from ks_ksxx order by ksh" };         
            DTNAME = new string[2] { "XJH", "KSH" };
            ldb.ExecXDS(SQL, DTNAME, out ds);
            return ds;
        }
        /// <summary>
        /// 打印界面预览时显示的内容 
        /// </summary>
        public System.Data.DataSet LoadOneData()
        {
                // Takes one row of student, exam-entry and session data; the left joins keep a
                // student with no exam entry, leaving those columns null.
                string STRSQL = "select top 1 j.xjh,s.zkzh,j.xxdm,j.xm,j.xb,j.zp,s.kch,s.kcmc,s.zwh,k.kssj,k.jssj from (xs_jbxx j left join xs_ksxx s on j.xjh=s.xjh) left join ks_kcsj k on s.ksh=k.ksh and s.kc=k.kc";
                ldb.Exec4DS(STRSQL, "preview", out ds);//得到考生的预览信息
                return ds;
        }
        /// <summary>
        /// 批量打印准考证
        /// </summary>
        public void PrintBatchPaper(System.Windows.Forms.CheckBox cb,System.Windows.Forms.ComboBox cbb)
        {
            try
            {
                string sql;
                // Filters to one exam only when the box is checked and an exam is shown, using
                // SelectedValue; otherwise every candidate is printed.
                if (cb.Checked && cbb.Text!=string.Empty)//只打印某考试项目学生的准考证
                {
                    sql = "select j.xjh,s.zkzh,j.xxdm,j.xm,j.xb,j.zp,s.kch,s.kcmc,s.kc,s.zwh,k.kssj,k.jssj from(xs_ksxx s inner join xs_jbxx j on s.xjh=j.xjh) left join ks_kcsj k on" +
                          " s.ksh=k.ksh and s.kc=k.kc where s.ksh='" + cbb.SelectedValue.ToString().Trim().Replace("'", "''") + "'";
                    ldb.Exec4DS(sql, "zkz", out ds);
                    ((CrystalDecisions.CrystalReports.Engine.TextObject)crenp.ReportDefinition.ReportObjects["TxtTitle"]).Text = "打印" + cbb.Text.Trim() + "的准考证";
                }
                else
                {
                    sql = "select j.xjh,s.zkzh,j.xxdm,j.xm,j.xb,j.zp,s.kch,s.kcmc,s.kc,s.zwh,k.kssj,k.jssj from(xs_ksxx s inner join xs_jbxx j on s.xjh=j.xjh) left join ks_kcsj k on" +
                          " s.ksh=k.ksh and s.kc=k.kc";
                    ldb.Exec4DS(sql, "zkz", out ds);
                    ((CrystalDecisions.CrystalReports.Engine.TextObject)crenp.ReportDefinition.ReportObjects["TxtTitle"]).Text = "打印所有考生的准考证";
                }
                // The main report is bound even when no candidate rows were found.
                crenp.SetDataSource(ds);
                //打印单批次
                if (ds.Tables["zkz"].Rows.Count > 0)
                {
                    // The subreports get the candidate table.
                    crenp.OpenSubreport("CRcg").SetDataSource(ds.Tables["zkz"]);//子报表
                    crenp.OpenSubreport("CRzkz").SetDataSource(ds.Tables["zkz"]);
                }
                crenp.Refresh();
                FmExamNoPrint fm = new FmExamNoPrint();
                fm.Show();
            }
            catch
            {
                // Any failure, including a missing TxtTitle object or an unset SelectedValue, ends
                // here with only this message.
                System.Windows.Forms.MessageBox.Show("批量打印失败");
            }
        }
        /// <summary>
        /// 个别打印准考证
        /// </summary>
        public void PrintOnePaper(System.Windows.Forms.ComboBox cbb)
        {
            try
            {
                string sql="select count(xjh) from xs_ksxx where xjh='" + cbb.Text.Trim().Replace("'", "''") + "'";
                // A count of 0 means no exam entry for that xjh, so nothing is printed.
                if (ldb.ExecScalar(sql) == 0)
                {
                    System.Windows.Forms.MessageBox.Show("学籍号为"+cbb.Text.Trim()+"的学生不存在");
                    return;
                }
                string sql1 = "select j.xjh,s.zkzh,j.xxdm,j.xm,j.xb,j.zp,s.kch,s.kcmc,s.kc,s.zwh,k.kssj,k.jssj from(xs_ksxx s inner join xs_jbxx j on s.xjh=j.xjh) left join ks_kcsj k on" +
                          " s.ksh=k.ksh and s.kc=k.kc where s.xjh='" + cbb.Text.Trim().Replace("'", "''") + "'";
                ldb.Exec4DS(sql1, "zkz", out ds);
                ((CrystalDecisions.CrystalReports.Engine.TextObject)crenp.ReportDefinition.ReportObjects["TxtTitle"]).Text = "打印考生" +ds.Tables[0].Rows[0]["xm"].ToString().Trim()+ "的准考证";
                crenp.SetDataSource(ds);
                // Subreports are bound only when rows exist.
                if (ds.Tables["zkz"].Rows.Count > 0)//打印单批次
                {
                    crenp.OpenSubreport("CRcg").SetDataSource(ds.Tables["zkz"]);//子报表
                    crenp.OpenSubreport("CRzkz").SetDataSource(ds.Tables["zkz"]);
                }
                crenp.Refresh();
                FmExamNoPrint fm = new FmExamNoPrint();
                fm.Show();
            }
            catch
            {
                // Any failure in the steps above, such as the title lookup, ends here with only
                // this message.
                System.Windows.Forms.MessageBox.Show("个别打印失败");
            }
        }

        
    }
}
