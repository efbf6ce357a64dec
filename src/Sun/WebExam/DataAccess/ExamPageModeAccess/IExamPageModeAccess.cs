using System.Data;
using Sun.WebExam.BusinessEntity.ExamPageModeEntity;

namespace Sun.WebExam.DataAccess.ExamPageModeAccess
{
	/// <summary>
	/// IExamPageModeAccess 的摘要说明。
	/// </summary>
	public interface IExamPageModeAccess
	{
		//增加试卷模型
		bool ExamPageModeAdd(ExamPageModeEntity epme);

		//修改试卷模型
		bool ExamPageModeUpdate(ExamPageModeEntity epme);

		//删除试卷模型
		bool ExamPageModeDelete(string ExamPageModeID);

		//批量删除试卷模型
		void ExamPageModeDelete(string[] ExamPageModeID);

		//查询试卷模型
		DataSet ExamPageModeSelect();

		//查询单个试卷模型
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID);

		//查询单个试卷模型
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID,bool b);

		//获取试卷模型Ken
		string GetModeKen(string ExamPageModeID);

		//获取试卷模型合格分数
		string GetModeStraitGrade(string ExamPageModeID);
	}
}
