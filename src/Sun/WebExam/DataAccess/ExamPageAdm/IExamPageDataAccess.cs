/*
 * Declares the contract for exam paper storage: add, delete and update report success as bool, and
 * one parameterless query returns a DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using Sun.WebExam.BusinessEntity.ExamPageEntity;

namespace Sun.WebExam.DataAccess.ExamPageAdm
{
	/// <summary>
	/// IExamPageDataAccess 的摘要说明。
	/// </summary>
	public interface IExamPageDataAccess
	{
		//增加试卷
		bool ExamPageAdmAdd(ExamPageFountainEntity epe);

		//删除试卷
		bool ExamPageDelect(string ExamPageID);

		bool ExamPageUpdate(ExamPageFountainEntity epe);

		DataSet ExamPageSelect();
	}
}
