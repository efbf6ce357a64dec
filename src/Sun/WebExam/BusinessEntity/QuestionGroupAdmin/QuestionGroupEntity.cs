/*
 * Represents a question bank by integer id and name. It derives from the Windows Forms PictureBox,
 * so each instance is also a disposable control and needs the Windows Forms assembly.
 */
using System.Windows.Forms;

namespace Sun.WebExam.BusinessEntity.QuestionGroupAdmin
{
	/// <summary>
	/// QuestionGroupEntity 的摘要说明。
	/// </summary>
	public class QuestionGroupEntity:PictureBox
	{
		private int QuestionGroupID;
		private string QuestionGroupName;

		public QuestionGroupEntity()
		{		
		}
		/// <summary>
		/// 题库编号
		/// </summary>
		public int questionGroupID
		{
			get
			{
				return this.QuestionGroupID;
			}
			set
			{
				this.QuestionGroupID = value;
			}
		}
		/// <summary>
		/// 题库名称
		/// </summary>
		public string questionGroupName
		{
			get
			{
				return this.QuestionGroupName;
			}
			set
			{
				this.QuestionGroupName = value;
			}
		}
	}
}
