/*
 * Holds one question-bank question: an integer id, stem text, four option texts, type, knowledge
 * point, difficulty, image path, solution and a ManipulationEntityCollections of scoring items.
 * The constructor sets every string to empty and creates an empty collection. A fresh question
 * therefore reads "" rather than null and can take Add calls on Mec at once. Each camelCase
 * property reads and writes the private PascalCase field of the same name, with no checks.
 */
namespace Sun.WebExam.BusinessEntity.QuestionGroupAdmin
{
	/// <summary>
	/// QuestionEntity 的摘要说明。
	/// </summary>
	public class QuestionEntity
	{
	
		/// <summary>
		/// Int field with a default of 0, which the constructor leaves unchanged.
		/// </summary>
		private int QuestionID;
		private string QuestionContent;
		private string OptionA;
		private string OptionB;
		private string OptionC;
		private string OptionD;
		private string QuestionType;
		private string Ken;
		private string StraitGrade;
		private string ImagePath;
		private string Solution;
		private ManipulationEntityCollections mec;

		public QuestionEntity()
		{
			this.QuestionContent = "";
			this.OptionA = "";
			this.OptionB = "";
			this.OptionC = "";
			this.OptionD = "";
			this.QuestionType = "";
			this.Ken = "";
			this.StraitGrade = "";
            this.Solution = "";
            this.ImagePath = "";
            // Creating the collection here is what lets Mec.Add work on a new question without a
            // null check.
            this.mec = new ManipulationEntityCollections();
		}
		/// <summary>
		/// 题目的编号
		/// </summary>
		public int questionID
		{
			get
			{
				return this.QuestionID;
			}
			set
			{
				this.QuestionID = value;
			}
		}

		/// <summary>
		/// 题目内容
		/// </summary>
		public string questionContent
		{
			get
			{
				return this.QuestionContent;
			}
			set
			{
				this.QuestionContent = value;
			}
		}

		/// <summary>
		/// A选项
		/// </summary>
		public string optionA
		{
			get
			{
				return this.OptionA;
			}
			set
			{
				this.OptionA = value;
			}
		}

		/// <summary>
		/// B选项
		/// </summary>
		public string optionB
		{
			get
			{
				return this.OptionB;
			}
			set
			{
				this.OptionB = value;
			}
		}
		/// <summary>
		/// C选项
		/// </summary>
		public string optionC
		{
			get
			{
				return this.OptionC;
			}
			set
			{
				this.OptionC = value;
			}
		}
		/// <summary>
		/// D选项
		/// </summary>
		public string optionD
		{
			get
			{
				return this.OptionD;
			}
			set
			{
				this.OptionD = value;
			}
		}

		/// <summary>
		/// 题目类型
		/// </summary>
		public string questionType
		{
			get
			{
				return this.QuestionType;
			}
			set
			{
				this.QuestionType = value;
			}
		}

		/// <summary>
		/// 题目的知识点
		/// </summary>
		public string ken
		{
			get
			{
				return this.Ken;
			}
			set
			{
				this.Ken = value;
			}
		}

		/// <summary>
		/// 难度等级
		/// </summary>
		public string straitGrade
		{
			get
			{
				return this.StraitGrade;
			}
			set
			{
				this.StraitGrade = value;
			}
		}

		/// <summary>
		/// 图片的路径,与在data目录下的距离 [例如为 /image/1.jpg]
		/// </summary>
		public string imagePath
		{
			get
			{
				return this.ImagePath;
			}
			set
			{
				this.ImagePath = value;
			}
		}

		/// <summary>
		/// 题目解析
		/// </summary>
		public string solution
		{
			get
			{
				return this.Solution;
			}
			set
			{
				this.Solution = value;
			}
		}

		/// <summary>
		/// 计分项目的集合Manipulation collections
		/// </summary>
		public ManipulationEntityCollections Mec
		{
			get{return this.mec;}
			// Assigning replaces the whole collection, and null is accepted; after that, code that
			// adds through Mec throws.
			set{this.mec = value;}
		}
	}
}
