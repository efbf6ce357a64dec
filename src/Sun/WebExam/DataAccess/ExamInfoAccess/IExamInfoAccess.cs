/*
 * Declares the data-access contract for exam records: add, bulk delete by ID array, state update
 * and three parameterless DataSet queries.
 */
using System.Data;
using Sun.WebExam.BusinessEntity.ExamInfoEntity;

namespace Sun.WebExam.DataAccess.ExamInfoAccess
{
	/// <summary>
	/// IExamInfoAccess 的摘要说明。
	/// </summary>
	public interface IExamInfoAccess
	{
		//添加
		void ExamInfoAdd(ExamInfoEntity eie);

		//删除
		void ExamInfoDelete(string[] IDA);

		//修改
		void ExamUpdate(string ID,string State);

		//查询
		DataSet ExamInfoSelectActive();
		DataSet ExamInfoSelectStiff();
		DataSet ExamInfoSelectAll();
	}
}
