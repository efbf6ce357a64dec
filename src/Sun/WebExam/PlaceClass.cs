using System;
using Sun.WebExam.Classes;
using System.Data.OleDb;

namespace Sun.WebExam
{
	/// <summary>
	/// 考场信息操作类
	/// </summary>
	public class PlaceClass
	{
		LocalDb ldb=new LocalDb(); 
		
		public PlaceClass()
		{
		}

		/// <summary>
		/// 转义SQL字符串值
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null) return null;
			// Doubling each single quote keeps the value inside its quoted SQL literal, e.g.
			// O'Neil becomes O''Neil.
			return value.Replace("'","''");
		}

		/// <summary>
		/// 检查SQL整数值
		/// </summary>
		private static string SqlNumber(string value)
		{
			long number;
			// Only text that parses as a long is written into the SQL; anything else becomes the
			// literal NULL, so "12a" never reaches the statement.
			if(value!=null && long.TryParse(value.Trim(),out number))
				return number.ToString();
			return "NULL";
		}

		/// <summary>
		/// 添加考场
		/// </summary>
		/// <param name="strKch">考场号</param>
		/// <param name="strKcmc">考场名称</param>
		/// <param name="strPs">排数</param>
		/// <param name="strLs">列数</param>
		/// <param name="strRs">人数</param>
		public void AddPlace(string strKch,string strKcmc,string strPs,string strLs,string strRs)
		{
			 string sql="insert into ks_kc(kch,kcmc,ps,ls,rs) values("+SqlNumber(strKch)+",'"+SqlText(strKcmc)+"',"+SqlNumber(strPs)+","+SqlNumber(strLs)+","+SqlNumber(strRs)+")";
			 ldb.ExecCommand(sql);
			 // Seats are generated from the raw row and column strings, so seat creation depends
			 // on them being numeric even when the insert stored NULL.
			 GenPlaceSeat(strKch,strPs,strLs);
		}


		/// <summary>
		/// 产生考场座位
		/// </summary>
		/// <param name="strKch">考场号</param>
		/// <param name="strPs">排数</param>
		/// <param name="strLs">列数</param>
		public void GenPlaceSeat(string strKch,string strPs,string strLs)
		{
			string sql;
			// Convert.ToInt32 throws on non-numeric text, and null becomes 0, which creates no
			// seats.
			int ips=Convert.ToInt32(strPs);
			int ils=Convert.ToInt32(strLs);
			for(int i=1;i<ips+1;i++)
			{
				for(int j=1;j<ils+1;j++)
				{
					// Seat numbers are stored as "row,column" text, e.g. row 2, column 3 gives
					// '2,3'; ZWH comparisons elsewhere rely on this exact format.
					sql="insert into ks_kcip(kch,zwh) values("+SqlNumber(strKch)+",'"+i+","+j+"')";
					ldb.ExecCommand(sql);
				}
			}
		}

		/// <summary>
		/// 删除考场座位
		/// </summary>
		/// <param name="strKch">考场号</param>
		public void DelPlaceSeat(string strKch)
		{
			string sql="delete from ks_kcip where kch="+SqlNumber(strKch);
			ldb.ExecCommand(sql);
		}

		/// <summary>
		/// 删除考场
		/// </summary>
		/// <param name="strKch">考场号</param>
		public void DelPlace(string strKch)
		{
			string sql="delete from ks_kc where kch="+SqlNumber(strKch);
			ldb.ExecCommand(sql);
			sql="delete from ks_kcip where kch="+SqlNumber(strKch);
			ldb.ExecCommand(sql);

		}

		/// <summary>
		/// 修改考场
		/// </summary>
		/// <param name="strKch">考场号</param>
		/// <param name="strKcmc">考场名称</param>
		/// <param name="strPs">排数</param>
		/// <param name="strLs">列数</param>
		/// <param name="strRs">人数</param>
		public void UpdatePlace(string strKch,string strKcmc,string strPs,string strLs,string strRs)
		{		
			// Row and column counts change here without regenerating ks_kcip, so existing seats
			// keep their old layout.
			string sql="update ks_kc set kcmc='"+SqlText(strKcmc)+"',ps="+SqlNumber(strPs)+",ls="+SqlNumber(strLs)+",rs="+SqlNumber(strRs)+" where kch="+SqlNumber(strKch);
			ldb.ExecCommand(sql);
		}

		/// <summary>
		/// 修改考场座位
		/// </summary>
		/// <param name="strId">座位座位ID</param>
		/// <param name="strIp">IP地址</param>
		public bool UpdateIP(string strId,string strIp)
		{
			// An empty address is always written, which clears a seat; a non-empty one is rejected
			// if another seat ID already holds it, across all rooms.
			if(strIp==string.Empty || !IsExist(strId,strIp))
			{
				string sql="update ks_kcip set jsj='"+SqlText(strIp)+"' where id="+SqlNumber(strId);
				ldb.ExecCommand(sql);
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 更新计算机IP
		/// </summary>
		/// <param name="strPlaceID">考场ID</param>
		/// <param name="strSeatNumb">座位号</param>
		/// <param name="strIp">IP</param>
		/// <returns></returns>
		public bool UpdateIP(string strPlaceID,string strSeatNumb,string strIp)
		{
			// Unlike the ID-based overload, the duplicate check here is limited to the same room,
			// so the same address may appear in two rooms.
			if(strIp==string.Empty || !IsExist(strPlaceID,strSeatNumb,strIp))
			{
				string sql="update ks_kcip set jsj='"+SqlText(strIp)+"' where KCH="+SqlNumber(strPlaceID)+" and ZWH='"+SqlText(strSeatNumb)+"'";
				ldb.ExecCommand(sql);
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 是否存在
		/// </summary>
		/// <param name="strID"></param>
		/// <param name="strIp"></param>
		/// <returns></returns>
		public bool IsExist(string strID,string strIp)
		{
			string sql="select count(*) from ks_kcip where jsj='"+SqlText(strIp)+"' and ID<>"+SqlNumber(strID);
			if(ldb.ExecScalar(sql)>0)
				return true;
			else return false;
		}


		/// <summary>
		/// 是否存在
		/// </summary>
		/// <param name="strPlaceID"></param>
		/// <param name="strSeatNumb"></param>
		/// <param name="strIp"></param>
		/// <returns></returns>
		public bool IsExist(string strPlaceID,string strSeatNumb,string strIp)
		{
			string sql="select count(*) from ks_kcip where jsj='"+SqlText(strIp)+"' and KCH="+SqlNumber(strPlaceID)+" and ZWH<>'"+SqlText(strSeatNumb)+"'";
			if(ldb.ExecScalar(sql)>0)
				return true;
			else return false;
		}

		/// <summary>
		/// 获取考场容量
		/// </summary>
		/// <param name="strPlaceID"></param>
		/// <returns></returns>
		public int GetCapacity(string strPlaceID)
		{
			string sql="select rs from KS_KC where KCH="+SqlNumber(strPlaceID);
			// If the room does not exist or rs is NULL, the result depends on how ExecScalar
			// treats a missing value.
			return ldb.ExecScalar(sql);
		}
	}
}
