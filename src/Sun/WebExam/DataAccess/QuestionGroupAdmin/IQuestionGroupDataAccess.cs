using System.Data;
using Sun.WebExam.BusinessEntity.QuestionGroupAdmin;

namespace Sun.WebExam.DataAccess.QuestionGroupAdmin
{
	/// <summary>
	/// IQuestionGroupDataAccess 的摘要说明。
	/// </summary>
	public interface IQuestionGroupDataAccess
	{
		//添加题组
		bool QuestionGroupInsert(QuestionGroupEntity qg);

		//删除题组
		bool QuestionGroupDelete(int ID);

		//修改题组
		bool QuestionGroupUpdate(string QuestionName, string ID);

		//查询指定的ID下的题组
		DataSet QuestionGroupSelect(string QuestionGroupID);

		//查询有那些ID
		DataSet QuestionGroupCheck();
	}
}
