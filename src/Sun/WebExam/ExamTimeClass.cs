/*
 * Manages exam sittings in table KS_KCSJ and the students assigned to them in XS_KSXX, all through
 * one LocalDb instance. Saving a sitting updates the row with the same exam and sitting number, or
 * inserts one if none exists. Removing sittings, either expired ones or those of one exam room,
 * first blanks the students assigned to them and then deletes the sitting rows. Every method
 * writes the shared strSql field, so concurrent calls on one instance would overwrite each other's
 * statement.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Sun.WebExam.Classes;

namespace Sun.WebExam
{
	/// <summary>
	/// 实现考场场次管理
	/// </summary>
	public class ExamTimeClass
	{
		private string strSql; //sql语句
		private LocalDb ldb=new LocalDb();

		public ExamTimeClass()
		{
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string Esc(string s)
		{
			return s==null?string.Empty:s.Replace("'","''");
		}

		/// <summary>
		/// Returns the trimmed input reparsed as a long, e.g. " 12 " gives "12"; null or unparsable
		/// input gives the SQL literal NULL.
		/// </summary>
		private static string Num(string s)
		{
			long n;
			if(s!=null&&long.TryParse(s.Trim(),out n))return n.ToString();
			return "NULL";
		}

		public void ClearExpired()
		{
			// Reads the clock once so the select and the later delete use the same cutoff.
			DateTime Now=DateTime.Now;
			strSql="select KSH,KC from KS_KCSJ where JSSJ<#"+Now.ToString()+"#";
			OleDbDataReader dr;
			ldb.ExecQuery(strSql,out dr);
			// Buffers the keys and closes the reader before any update is issued.
			ArrayList list=new ArrayList();
			while(dr.Read())
				list.Add(new object[]{dr["KSH"].ToString().Trim(),dr["KC"]});
			dr.Close();
			for(int i=0;i<list.Count;i++)
				ResetStudents("KSH=? and KC=?",new OleDbParameter("?",((object[])list[i])[0]),new OleDbParameter("?",((object[])list[i])[1]));
			// Deletes the sittings only after their students are reset, while the keys are still
			// known.
			strSql="delete from KS_KCSJ where JSSJ<#"+Now.ToString()+"#";
			ldb.ExecCommand(strSql);
		}
		public int GetMaxExamNumb(string strPlace)
		{
			strSql="select max(kc) from ks_kcsj where kch="+Num(strPlace);
			Object ret=ldb.ExecuteScalar(strSql);
			// max(kc) comes back as an object; an empty string means no sitting exists for the
			// room, so 0 is returned. Otherwise the sitting index after the room-number prefix is
			// parsed, e.g. room "12" with kc 1203 gives 3.
			if(ret.ToString()!=string.Empty)return int.Parse(((int)ret).ToString().Substring(strPlace.Length));
			else return 0;
		}
		public void ResetExamTime(string strExamID,string strPlaceID)
		{
			ResetStudents("KSH=? and KCH=?",new OleDbParameter("?",strExamID),new OleDbParameter("?",Num(strPlaceID)));
			strSql="delete from ks_kcsj where ksh='"+Esc(strExamID)+"' and kch="+Num(strPlaceID);
			ldb.ExecCommand(strSql);
		}
		public void GenNewExamTime(string strExamID,string strPlaceID,int ExamTimes,string strBeginTime,string strEndTime)
		{
			DataSet ds=new DataSet();
			string strSqlc="select * from ks_kcsj where ksh='"+Esc(strExamID)+"' and kc="+ExamTimes.ToString().Trim()+"";
			ldb.Exec4DS(strSqlc,"ks_kcsj",out ds);
			// A matching row gets its room and times overwritten; otherwise a new row is inserted.
			if(ds.Tables["ks_kcsj"].Rows.Count>0)
			{
				strSql="update ks_kcsj set kch="+Num(strPlaceID)+",kssj='"+Esc(strBeginTime)+"',jssj='"+Esc(strEndTime)+"' where ksh='"+Esc(strExamID)+"' and kc="+ExamTimes.ToString().Trim()+"";
				ldb.ExecCommand(strSql);
			}
			else
			{
				strSql="insert into ks_kcsj(ksh,kch,kc,kssj,jssj) values('"+Esc(strExamID)+"',"+Num(strPlaceID)+","+ExamTimes.ToString().Trim()+",'"+Esc(strBeginTime)+"','"+Esc(strEndTime)+"')";
				ldb.ExecCommand(strSql);
			}
		}

		/// <summary>
		/// 更新考生
		/// </summary>
		/// <param name="StudentID"></param>
		/// <param name="strExamID"></param>
		/// <param name="strOldExamID"></param>
		/// <param name="strPlaceID"></param>
		/// <param name="strPlaceName"></param>
		/// <param name="ExamTimes"></param>
		/// <param name="SeatNumb"></param>
		public void UpdateStudentExamTimes(string StudentID,string strExamID,string strOldExamID,string strPlaceID,string strPlaceName,int ExamTimes,string SeatNumb)
		{
			// Keeping the same exam leaves sfpf and zxzt untouched; moving to another exam also
			// clears them.
			if(strExamID==strOldExamID)
				strSql="update xs_ksxx set ksh='"+Esc(strExamID)+"',kch="+Num(strPlaceID)+",kcmc='"+Esc(strPlaceName)+"',kc="+ExamTimes.ToString()+",zwh='"+Esc(SeatNumb)+"',kszt='0',yksj='0' where xjh='"+Esc(StudentID)+"'";
			else strSql="update xs_ksxx set ksh='"+Esc(strExamID)+"',kch="+Num(strPlaceID)+",kcmc='"+Esc(strPlaceName)+"',kc="+ExamTimes.ToString()+",zwh='"+Esc(SeatNumb)+"',sfpf='0',kszt='0',yksj=0,zxzt='0' where xjh='"+Esc(StudentID)+"'";
			ldb.ExecCommand(strSql);
		}
		/// <summary>
		/// strWhere must contain one ? per parameter, in the same order, since OleDb binds them by
		/// position.
		/// </summary>
		private void ResetStudents(string strWhere,params OleDbParameter[] prams)
		{
			strSql="update XS_KSXX set KSH='',KCH=0,KCMC='',KC=0,ZWH='',sfpf='0',kszt='0',yksj=0,zxzt='0' where "+strWhere;
			ldb.ExecCommand(strSql,prams);
		}
		/// <summary>
		/// Clears only the students of the exam; its sitting rows remain.
		/// </summary>
		public void ResetStudentExamTimes(string strExamID)
		{
			strSql="update XS_KSXX set KSH='',KCH=0,KCMC='',KC=0,ZWH='',sfpf='0',kszt='0',yksj=0,zxzt='0' where KSH='"+Esc(strExamID)+"'";
			ldb.ExecCommand(strSql);
		}
	}
}
