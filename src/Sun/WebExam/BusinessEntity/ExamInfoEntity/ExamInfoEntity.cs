namespace Sun.WebExam.BusinessEntity.ExamInfoEntity
{
	/// <summary>
	/// ExamInfoEntity 的摘要说明。
	/// </summary>
	public class ExamInfoEntity
	{
		//考试编号
		public string ExamInfoID = "";

		//考试名称
		public string ExamInfoName ="";

		//考试开始时间
		public string ExamInfoStartTime = "";
		
		//考试结束时间
		public string ExamInfoStopTime = "";
		
		//考试时长
		public string ExamInfoTimeLength ="";

		//试卷类型
		public string ExamInfoPageType ="";

		//试卷编号
		public string ExamInfoModeID = "";

		//题库编号
		public string ExamInfoQuestionGroup ="";

		//登陆方式
		public string ExamInfoLoginType = "";
		
		//阅卷方式
		public string ExamInfoPageMark = "";

		//考试状态
		public string ExamInfoState = "";

		/// <summary>
		/// Every field starts as an empty string rather than null, so callers can read or Trim any
		/// field of a fresh instance without a null check.
		/// </summary>
		public ExamInfoEntity()
		{
		}
	}
}
