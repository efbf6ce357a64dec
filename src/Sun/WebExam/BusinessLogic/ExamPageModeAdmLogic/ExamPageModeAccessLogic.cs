/*
 * Passes every exam page mode operation straight through to an ExamPageModeAccessAccess instance
 * built from the connection string given to the constructor, so this class adds no checks of its
 * own. The constructor must run before any other member is used, because it is the only place the
 * data access object is created.
 */
using System;
using System.Data;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;
using Sun.WebExam.DataAccess.ExamPageModeAccess;

namespace Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic
{
	public class ExamPageModeAccessLogic : Sun.WebExam.BusinessLogic.ExamPageModeAdmLogic.IExamPageModeLogic
	{
		/// <summary>
		/// Static, so every new instance overwrites the connection string seen by all instances,
		/// while each access object keeps the value it was built with.
		/// </summary>
		public static string ConnectionString="";
		///
		///数据访问类的对象/
		IExamPageModeAccess epmAccess ;
		public Sun.WebExam.ExamPointShow.ExamAdmin.ExamPageModePoint empShow; 
		
		#region 初始化类的对象

		/*
		 初始化类的对象；接受一个string（数据库连接字符串）
		*/
		public ExamPageModeAccessLogic(string connectionString)
		{
			ConnectionString = connectionString;
			this.epmAccess = new ExamPageModeAccessAccess(ConnectionString);
		}
		
		#endregion 初始化类的对象
		
		#region 试卷模版的增添/删除/修改/查询/获得

		#region 增加试卷类型

		/*
		 试卷模版的增添
		*/
		public bool ExamPageModeAdd(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
		{
			return this.epmAccess.ExamPageModeAdd(epme);
		}
		
		#endregion 增加试卷类型
		
		#region 删除试卷类型

		/*
		 单个试卷模版的删除
		*/
		public bool ExamPageModeDelete(string ExamPageModeID)
		{
			// Only the single-ID delete trims its argument, so an ID with stray spaces still
			// matches; a null ID throws here before the data layer is reached.
			return this.epmAccess.ExamPageModeDelete(ExamPageModeID.Trim());
		}

		/*
		 批量量试卷模版的删除
		*/
		public void ExamPageModeDelete(string[] ExamPageModeID)
		{
			// The batch delete passes the array unchanged, without trimming, and reports no result
			// to the caller.
			this.epmAccess.ExamPageModeDelete(ExamPageModeID);
		}

		#endregion 删除试卷类型

		#region 修改试卷类型

		/*
		 试卷模版的修改
		*/
		public bool ExamPageModeUpdate(Sun.WebExam.BusinessEntity.ExamPageModeEntity.ExamPageModeEntity epme)
		{
			return this.epmAccess.ExamPageModeUpdate(epme);
		}

		#endregion 修改试卷类型
		
		#region 查询及获得

		/*
		 获得试卷模版数据源的DataSet
		*/
		public DataSet ExamPageModeSelect()
		{
			return this.epmAccess.ExamPageModeSelect();
		}

		/*
		 获得试卷实体类
		*/
		public ExamPageModeEntity GetExamPageMode(string ExamPageModeID)
		{
			return this.epmAccess.GetExamPageMode(ExamPageModeID);
		}

		/*
		 获得试卷实体类
		*/
		public ExamPageModeEntity GetExamPageMode(string ExamPageModeID, bool b)
		{
			return this.epmAccess.GetExamPageMode(ExamPageModeID, b);
		}

		/*
		 获得知识点策略
		*/
		public string GetModeKen(string ExamPageModeID)
		{
			return this.epmAccess.GetModeKen(ExamPageModeID);
		}

		/*
		 获得题型梯度
		*/
		public string GetModeStraitGrade(string ExamPageModeID)
		{
			return this.epmAccess.GetModeStraitGrade(ExamPageModeID);
		}

		#endregion 查询及获得
		
		#endregion 试卷类型的增添/删除/修改/查询/获得
		

	}
}
