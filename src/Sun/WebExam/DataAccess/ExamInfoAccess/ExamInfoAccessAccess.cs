/*
 * Keeps exam records in the KS_KSXX table of an OLE DB database through the Access helper, with
 * every call reading the ConnectionString field. An add looks the KSH key up in the full table
 * and, when it exists, deletes it and adds again. It then writes eleven trimmed values by
 * position. Updates use positional OleDb parameters, and reads run fixed SQL filtered by QYBZ.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Sun.WebExam.BusinessEntity .ExamInfoEntity ;

namespace Sun.WebExam.DataAccess.ExamInfoAccess
{
	public class ExamInfoAccessAccess:IExamInfoAccess 
	{
		public string ConnectionString="";
		public ExamInfoAccessAccess()
		{
		}

        #region IExamInfoAccess 成员

        public void ExamInfoAdd(Sun.WebExam.BusinessEntity.ExamInfoEntity.ExamInfoEntity eie)
        {
            DataSet ds = ExamInfoSelectAll();
            DataRow[] drs = ds.Tables[0].Select("KSH='" + eie.ExamInfoID + "'");
            if (drs.Length != 0)
            {
                string[] IDA = new string[1];
                IDA[0] = eie.ExamInfoID.Trim();
                this.ExamInfoDelete(IDA);
                // The recursive call finds no row after the delete and inserts the new values.
                this.ExamInfoAdd(eie);
                return;
            }
            DataTable dt = new DataTable();
            DataColumn[] d = new DataColumn[11];
            for (int i = 0; i < d.Length; i++)
                d[i] = new DataColumn();
            dt.Columns.AddRange(d);
            DataRow[] dr = new DataRow[1];
            dr[0] = dt.NewRow();
            // Each Trim throws on a null property, so nothing is written for an incomplete entity.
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
            // Column names are given in the same order as cell indices 0 to 10.
            Access.DataTableToBase(this.ConnectionString, dr, "KS_KSXX", 0, 11, "KSH,KSMC,KSRQ,JSRQ,KSSJ,CJFS,MBID,TKH,DLFS,ZFS,QYBZ");
        }

        public void ExamUpdate(string ID, string State)
        {
             string sql;
             // OleDb ignores parameter names and binds by position, so the array must list State
             // before ID to match the two placeholders.
             sql="update KS_KSXX set QYBZ=? where KSH=?";
              Access.ExecNonQuery(ConnectionString,sql,new OleDbParameter[] { new OleDbParameter("?", State.Trim()), new OleDbParameter("?", ID ?? "") });
        }

        public void ExamInfoDelete(string[] IDA)
        {
            Access.DeleteArrayID(this.ConnectionString, "KS_KSXX", "KSH", IDA);
        }

        public DataSet ExamInfoSelectActive()
        {
            // QYBZ is compared with the text '1' here, and with '0' in ExamInfoSelectStiff.
            string strsql = "select * from KS_KSXX where QYBZ='1'";
            DataSet ds = Access.ExecDataSet(ConnectionString, strsql);
            return ds;
        }

        public DataSet ExamInfoSelectStiff()
        {
            string strsql = "select * from KS_KSXX where QYBZ='0'";
            DataSet ds = Access.ExecDataSet(ConnectionString, strsql);
            return ds;
        }

        public DataSet ExamInfoSelectAll()
        {
            string strsql = "select * from KS_KSXX";
            DataSet ds = Access.ExecDataSet(ConnectionString, strsql);
            return ds;

        }

        #endregion
    }
}
