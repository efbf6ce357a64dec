/*
 * Keeps exam records in the KS_KSXX table of a SQL Server database through the SqlServer helper,
 * using the public ConnectionString field on every call. Adding an exam reads the whole table to
 * look for its KSH key and, when found, deletes that row and runs the add again, so an add
 * replaces an existing exam. The other methods set the QYBZ flag of one key, delete by a list of
 * keys, or read rows filtered by QYBZ.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Sun.WebExam.BusinessEntity .ExamInfoEntity ;

namespace Sun.WebExam.DataAccess.ExamInfoAccess 
{
	public class ExamInfoAccess:IExamInfoAccess 
	{
		public string ConnectionString="";
		public ExamInfoAccess()
		{
		}

        #region IExamInfoAccess 成员

        public void ExamInfoAdd(Sun.WebExam.BusinessEntity.ExamInfoEntity.ExamInfoEntity eie)
        {
            DataSet ds = ExamInfoSelectAll();
            // The filter compares the untrimmed ID, while the delete and the insert below use the
            // trimmed one.
            DataRow[] drs = ds.Tables[0].Select("KSH='" + eie.ExamInfoID + "'");
            if (drs.Length != 0)
            {
                string[] IDA = new string[1];
                // The ID is passed unquoted, so DeleteArrayID works on the raw value.
                IDA[0] = eie.ExamInfoID.Trim() ;
                this.ExamInfoDelete(IDA);
                // The second pass repeats the lookup and, finding no row, falls through to the
                // insert.
                this.ExamInfoAdd(eie);
                return;
            }
            DataTable dt = new DataTable();
            // Columns stay unnamed because cells are set by index; positions 0 to 10 match the
            // names KSH through QYBZ listed in the call below.
            DataColumn[] d = new DataColumn[11];
            for (int i = 0; i < d.Length; i++)
                d[i] = new DataColumn();
            dt.Columns.AddRange(d);
            DataRow[] dr = new DataRow[1];
            dr[0] = dt.NewRow();
            // Each Trim throws on a null property, so an incomplete entity fails before anything
            // is written.
            dr[0][0] = eie.ExamInfoID.Trim();
            dr[0][1] = eie.ExamInfoName.Trim();
            dr[0][2] = eie.ExamInfoStartTime.Trim();
            dr[0][3] = eie.ExamInfoStopTime.Trim();
            dr[0][4] = eie.ExamInfoTimeLength.Trim();
            dr[0][5] = eie.ExamInfoPageType.Trim();
            dr[0][6] = eie.ExamInfoModeID.Trim();
            dr[0][7] = eie.ExamInfoQuestionGroup.Trim();
            dr[0][8] = eie.ExamInfoLoginType.Trim();
            dr[0][9] = eie.ExamInfoPageMark.Trim();
            dr[0][10] = eie.ExamInfoState.Trim();
            SqlServer.DataTableToBase(this.ConnectionString, dr, "KS_KSXX", 0, 11, "KSH,KSMC,KSRQ,JSRQ,KSSJ,CJFS,MBID,TKH,DLFS,ZFS,QYBZ");
        }

        public void ExamUpdate(string ID, string State)
        {
             string sql;
             sql="update KS_KSXX set QYBZ=@QYBZ where KSH=@KSH";
              // A null ID is sent as an empty string, while a null State throws on Trim.
              SqlServer.ExecNonQuery(ConnectionString,sql,new SqlParameter[] { new SqlParameter("@QYBZ", State.Trim()), new SqlParameter("@KSH", ID ?? "") });
        }

        public void ExamInfoDelete(string[] IDA)
        {
            SqlServer.DeleteArrayID(this.ConnectionString, "KS_KSXX", "KSH", IDA);
        }

        public DataSet ExamInfoSelectActive()
        {
            string strsql = "select * from KS_KSXX where QYBZ=1";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, strsql);
            return ds;
        }

        public DataSet ExamInfoSelectStiff()
        {
            string strsql = "select * from KS_KSXX where QYBZ=0";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, strsql);
            return ds;
        }

        public DataSet ExamInfoSelectAll()
        {
            string strsql = "select * from KS_KSXX";
            DataSet ds = SqlServer.ExecDataSet(ConnectionString, strsql);
            return ds;

        }

        #endregion
    }
}
