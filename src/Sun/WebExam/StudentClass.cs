/*
 * Reads and edits student records for the registration screens. It lists students with their class
 * and admission number, stores photos, and assigns, checks, clears and deletes admission numbers
 * and student rows. Each method builds SQL with text escaped by SqlText and numbers by SqlNumber,
 * then runs it through LocalDb. Photos are passed as OleDb parameters rather than written into the
 * SQL text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using Sun.WebExam.Classes;

namespace Sun.WebExam
{
    public class StudentClass
    {
        LocalDb ldb = new LocalDb();
       

        public StudentClass()
        { }

        //学生信息显示方法
        public DataSet ReadAllStudents()
        {
            DataSet all = new DataSet();
            // Both joins are left joins, so a student with no class or no exam registration still
            // appears, with bjmc or zkzh empty. A student with several xs_ksxx rows appears once
            // per row.
            string strQuery = "select j.xjh,j.xxdm,j.xm,j.xb,j.bh,b.bjmc,j.zp,s.zkzh from "
                            + "(xs_jbxx j left join xx_bj b on j.bh=b.bh) left join xs_ksxx s on j.xjh=s.xjh order by j.xjh asc";
            ldb.Exec4DS(strQuery, "XS_KSXX", out all);
            return all;
        }

        //修改考生照片
        public void UpdatePhoto(string FileName, string StudentID)
        {
            // The whole file is read into memory and sent as the photo parameter.
            FileStream fs = File.OpenRead(FileName);
            byte[] PHOTO_BYTE = new byte[fs.Length];
            fs.Read(PHOTO_BYTE, 0, PHOTO_BYTE.Length);
            fs.Close();

            // OleDb binds parameters by position, so the single @pic marker takes this one value.
            OleDbParameter[] prms = new OleDbParameter[] { new OleDbParameter("@pic", PHOTO_BYTE) };
            string strSql = "update xs_jbxx set zp=@pic where xjh='" + SqlText(StudentID) + "'";

            ldb.ExecCommand(strSql, prms);

        }
        /// <summary>
        /// Same update as the file overload, for photo bytes the caller already holds.
        /// </summary>
        public void UpdatePhoto(byte[] content, string StudentID)
        {
            OleDbParameter[] prms = new OleDbParameter[] { new OleDbParameter("@pic", content) };
            string strSql = "update xs_jbxx set zp=@pic where xjh='" + SqlText(StudentID) + "'";

            ldb.ExecCommand(strSql, prms);

        }

        //编排考生准考证界面中的显示方法
        public DataSet ReadStudentsExamInfo()
        {
            DataSet all = new DataSet();
            // The result table is named "zkzh"; ExamNoIsExist reads it by that name.
            string strQuery = "select a.xjh,a.xxdm,a.xm,a.xb,a.bh,b.zkzh from xs_jbxx a left join xs_ksxx b on a.xjh=b.xjh"
                            + " order by a.xjh asc";
            ldb.Exec4DS(strQuery, "zkzh", out all);
            return all;
        }

        //保存考生准考证
        public void SaveExamNumbInfo(string strStudentID, string strSchoolNo, string strExamNo)
        {
            string strSql = "";
            // An existing registration gets the new number, and its grading, exam-state and online
            // flags are reset to '0' and yksj to 0, the same values an insert gives a new student.
            if (StudentIsExist(strStudentID, "xs_ksxx"))
                strSql = "update xs_ksxx set zkzh='" + SqlText(strExamNo) + "',sfpf='0',kszt='0',yksj=0,zxzt='0' where xjh='" + SqlText(strStudentID) + "'";
            else
                strSql = "insert into xs_ksxx(xjh,xxdm,zkzh,sfpf,kszt,yksj,zxzt)"
                       + " values('" + SqlText(strStudentID) + "','" + SqlText(strSchoolNo) + "','" + SqlText(strExamNo) + "','0','0',0,'0')";
            ldb.ExecCommand(strSql);

        }

        //保存考生准考证号格式
        public void SaveExamNumbParams(string prm1, string prm2, string prm3, string prm4)
        {
            // There is no where clause, so every row of xs_zkzcs receives the four values. Any
            // value that does not parse is written as NULL.
            string strSql = "update xs_zkzcs set x1=" + SqlNumber(prm1) + ",x2=" + SqlNumber(prm2) + ",x3=" + SqlNumber(prm3) + ",x4=" + SqlNumber(prm4);
            ldb.ExecCommand(strSql);
        }

        //判断准考证号是否有重复
        public void ExamNoIsExist()
        {
            DataSet zkzhDs = new DataSet();
            zkzhDs = ReadStudentsExamInfo();            
            string strSql;
            // Checks each listed number in turn. The first number held by more than one xs_ksxx
            // row shows one message and stops the loop.
            foreach (DataRow dr in zkzhDs.Tables["zkzh"].Rows)
            {
                strSql = "select count(zkzh) from xs_ksxx where zkzh='" + SqlText(dr["zkzh"].ToString().Trim()) + "'";
                if (ldb.ExecScalar(strSql) > 1)
                {
                    MessageBox.Show("生成的准考证号有重复，请重新设置参数并生成新的准考证！");
                    return;
                }
            }
        }

        //清空所有的考生准考证号
        public void ResetAllExamNumb()
        {
            // Blanks the admission number on every registration row.
            string strSql = "update xs_ksxx set zkzh=''";
            ldb.ExecCommand(strSql);
            ldb.ExecCommand(strSql);
        }

        //删除考生记录
        public void DelStudentInfo(string strStudentID)
        {
            // The student row is deleted first and the registration row second, each in its own
            // command.
            string strSql = "delete from xs_jbxx where xjh='" + SqlText(strStudentID) + "'";
            ldb.ExecCommand(strSql);
            strSql = "delete from xs_ksxx where xjh='" + SqlText(strStudentID) + "'";
            ldb.ExecCommand(strSql);
        }

        //判断数据是否存在
        private bool StudentIsExist(string strStudentID, string strTable)
        {
            // strTable is inserted as it is, without escaping, so callers pass a fixed table name.
            // Any count above 0 returns true.
            string strSql = "select count(*) from " + strTable + " where xjh='" + SqlText(strStudentID) + "'";
            if (ldb.ExecScalar(strSql) > 0)
                return true;
            else
                return false;
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private static string SqlNumber(string value)
        {
            double number;
            return double.TryParse(value, out number) ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
        }
    }
}
