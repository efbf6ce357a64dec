/*
 * Resets the local exam database and working folders so the subsystem can start afresh.
 * DataInitialize first asks LoadData for the question-bank codes registered in st_tkxx other than
 * '1' and '2'. It uses those codes to drop each bank's own tables and folder, then empties the
 * registry and the exam, student and paper tables, resets the counters and clears FmMain.SchoolID.
 * The codes have to be read before that delete batch, because the batch removes the very st_tkxx
 * rows that name the tables to drop.
 */
using System;
using System.Data;
using Sun.WebExam.Classes;
using System.IO;

namespace Sun.WebExam
{
    /// <summary>
    /// 数据管理类
    /// </summary>
    public class DataManage
    {
        /// <summary>
        /// Filled by LoadData and then reused by DataInitialize.
        /// </summary>
        DataSet ds = new DataSet();
        LocalDb db = new LocalDb();

        public DataManage()
        {

        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public DataSet LoadData()
        {
            string strSql = "select dm,mc from st_tkxx where dm<>'1' and dm<>'2'";
            // Rows land in a table named "tkdm" with columns dm and mc.
            db.Exec4DS(strSql, "tkdm", out ds);

            return ds;
        }
               

        /// <summary>
        /// 子系统数据初始化 all data
        /// </summary>
        public void DataInitialize()
        {
            ds = LoadData();
            string[] strCom;
            int j;
            // Every subfolder of ExamPage is removed; each failure is ignored so that one folder
            // that cannot be deleted does not stop the reset.
            if (System.IO.Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\ExamPage"))
            {
                strCom = System.IO.Directory.GetDirectories(System.Windows.Forms.Application.StartupPath + "\\ExamPage");
                for (j = 0; j < strCom.Length; j++)
                {
                    try
                    {
                        FilesAccess.DelTree(strCom[j]);//删除子目录
                    }
                    catch
                    {
                    }
                }
            }
            foreach (DataRow row in ds.Tables["tkdm"].Rows)
            {
                //删除题库表
                string[] s1 ={"drop table st_czt_"+row["dm"].ToString().Trim(),
                               "drop table st_tk_"+row["dm"].ToString().Trim()
                             };
                // Each bank code names two tables, e.g. code "3" gives st_czt_3 and st_tk_3; Trim
                // stops padded codes from corrupting the table names.
                string[] s = s1;
                // Errors are swallowed so that a bank whose tables are already gone does not abort
                // the reset.
                try
                {
                    db.ExecCommand(s);
                }
                catch
                { 
                }
                try
                {
                    FilesAccess.DelTree(System.Windows.Forms.Application.StartupPath + "\\" + row["dm"].ToString().Trim());
                }
                catch
                {
                }
            }

            // Banks '1' and '2' are kept, matching the LoadData filter, so their tables and rows
            // survive the reset.
            string[] strSql ={ "delete from xx_kdxx",
                               "delete from kd_msg",
                               "delete from xs_jbxx", 
                               "delete from xs_ksxx",
                               "delete from st_tkxx where dm<>'1' and dm<>'2'",                       
                               "delete from ks_ksxx", 
                               "delete from ks_sjmb",
                               "delete from ks_sjcs", 
                               "delete from ks_sjxq",
                               "delete from ks_sj",     
                               "delete from cj_cjqd",
                               "delete from xx_bj",
                               "delete from ks_kc",
                               "delete from ks_kcip",
                               "delete from ks_kcsj" ,
                               "delete from KS_PAPER" ,
                               "delete from xs_dlzt" ,
                               "update xs_zkzcs set X1=0,X2=0,X3=0,X4=0"
                               
                             };
            db.ExecCommand(strSql);

            // Cleared only after the database batch returns; if the batch throws, the ID is kept.
            FmMain.SchoolID = "";
        }
    }
}
