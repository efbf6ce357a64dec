/*
 * Declares the contracts for exam page mode records: IExamPageModeAccess for the data layer and
 * IExamPageModeLogic for the layer above it, which repeats every access member except the array
 * delete.
 */
using System.Data;
namespace Sun.WebExam
{
	public interface IExamPageModeAccess
	{
		bool ExamPageModeAdd(ExamPageModeEntity epme);
		bool ExamPageModeDelete(string ExamPageModeID);
		/// <summary>
		/// This bulk delete returns no success flag, unlike the single-ID overload above.
		/// </summary>
		void ExamPageModeDelete(string [] ExamPageModeID);
		bool ExamPageModeUpdate(ExamPageModeEntity epme);
		DataSet ExamPageModeSelect();
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID);
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID,bool b);
		string GetModeKen(string ExamPageModeID);
		string GetModeStraitGrade(string ExamPageModeID);
	}

	public interface IExamPageModeLogic
	{
		bool ExamPageModeAdd(ExamPageModeEntity epme);
		bool ExamPageModeDelete(string ExamPageModeID);		
		bool ExamPageModeUpdate(ExamPageModeEntity epme);		
		DataSet ExamPageModeSelect();
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID);
		ExamPageModeEntity GetExamPageMode(string ExamPageModeID,bool b);
		string GetModeKen(string ExamPageModeID);
		string GetModeStraitGrade(string ExamPageModeID);
	}

}
