/*
 * Reads and resets permission flags kept as columns of the xx_kdxx table through LocalDb. Each
 * getter selects one column as a scalar and returns true only when the value is the string "1".
 * ResetPermission sets one group of these columns to "1" and the rest to "0".
 */
using System;
using System.Data.OleDb;
using Sun.WebExam.Classes;

namespace Sun.WebExam
{
	/// <summary>
	/// 权限类
	/// </summary>
	public class PermissionClass
	{
		/// <summary>
		/// Database helper created per instance and used for every query in this class.
		/// </summary>
		LocalDb ldb=new LocalDb(); 
		
		public PermissionClass()
		{
		}


		/// <summary>
		/// 重置权限
		/// </summary>
		public void ResetPermission()
		{
			// Has no where clause, so it applies to every row of xx_kdxx.
			string sql="update xx_kdxx set ksks='1',lrks='1',yjpf='1',ckcj='1',zkzh='1',xzsq='0',scsj='0',scks='0',xzks='0'";
			ldb.ExecCommand(sql);
		}
		
		/// <summary>
		/// 获取考点ID
		/// </summary>
		/// <returns></returns>
		public string GetPlaceID()
		{
			string sql="select xxdm from xx_kdxx";
			object pid=ldb.ExecuteScalar(sql);
			// A null scalar yields an empty ID rather than null.
			if(pid==null)return "";
			return pid.ToString().Trim();
		}

		/// <summary>
		/// 获取录入学生开始考试权限
		/// </summary>
		public bool GetInputStudentPermission()
		{
			bool result=true;
			string sql="select lrks from xx_kdxx";
			// A null result casts to null and reads as false; a result that is not a string makes
			// the cast throw.
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取上传学生信息权限
		/// </summary>
		public bool GetUpLoadStudentPermission()
		{
			bool result=true;
			string sql="select scks from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取下载学生信息权限
		/// </summary>
		public bool GetDownLoadStudentPermission()
		{
			bool result=true;
			string sql="select xzks from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取计算成绩权限
		/// </summary>
		public bool GetCalcuResultPermission()
		{
			bool result=true;
			string sql="select yjpf from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取查看成绩权限
		/// </summary>
		public bool GetSeeResultPermission()
		{
			bool result=true;
			string sql="select ckcj from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取开始考试权限
		/// </summary>
		/// <returns></returns>
		public bool GetBeginExamPermission()
		{
			bool result=true;
			string sql="select ksks from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取上传试卷权限
		/// </summary>
		/// <returns></returns>
		public bool GetUpLoadPaperPermission()
		{
			bool result=true;
			string sql="select scsj from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;	
		}

		/// <summary>
		/// 获取下载试卷权限
		/// </summary>
		/// <returns></returns>
		public bool GetDownLoadPaperPermission()
		{
			bool result=true;
			string sql="select xzsq from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;	
		}

		/// <summary>
		/// 获取上传考试成绩权限
		/// </summary>
		/// <returns></returns>
		public bool GetUpLoadResultPermission()
		{
			bool result=true;
			string sql="select scsj from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}

		/// <summary>
		/// 获取随机生成考生准考证号
		/// </summary>
		/// <returns></returns>
		public bool GetGenStudentNumbPermission()
		{
			bool result=true;
			string sql="select zkzh from xx_kdxx";
			string per=(string)ldb.ExecuteScalar(sql);
			if(per=="1")
				result=true;
			else
				result=false;
			return result;
		}
	}
}
