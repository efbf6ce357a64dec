/*
 * Declares the contract for question storage: insert, delete and update report success as bool,
 * and queries return a DataSet or a DataRow.
 */
using System.Data;
using System.Data.SqlClient;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
	/// <summary>
	/// IQuestionDataAccess 的摘要说明。
	/// </summary>
	public interface IQuestionDataAccess
	{
		//录入单个试题信息
		bool QuestionInsert(QuestionEntity qu);

		//删除试题
		bool QuestionDelete(string ID);

		//修改试题
		bool QuestionUpdate(QuestionEntity qu);

		//查询试题
		DataSet QuestionSelect();
		DataRow QuestionSelect(string ID);

		/// <summary>
		/// Takes a group ID and returns a question ID as a string.
		/// </summary>
		string GetQuestionID(string GroupID);
	}
}
