/*
 * Holds one scoring operation attached to a question: two ids, a description, eight free-form text
 * parameters and a NotTally value. The eleven-argument constructor fills every field except
 * notTally. The parameterless constructor leaves all twelve fields null. The properties are plain
 * get/set pairs with no checks, so any string, including null, is stored and returned unchanged.
 */
namespace Sun.WebExam.BusinessEntity.QuestionGroupAdmin
{
	/// <summary>
	/// ManipulationEntity 的摘要说明。
	/// </summary>
	public class ManipulationEntity
	{
		private string questionManipulationID ;
		private string manipulationID ;
		private string manipulationDescribing;
		private string para1 ;
		private string para2 ;
		private string para3 ;
		private string para4 ;
		private string para5 ;
		private string para6 ;
		private string para7 ;
		private string para8 ;
		private string notTally;

		/// <summary>
		/// Arguments are stored as given, in parameter order. This class gives para1 to para8 no
		/// meaning of its own, so callers must agree on what each slot holds.
		/// </summary>
		public ManipulationEntity(
			string questionManipulationID,
			string manipulationID ,
			string manipulationDescribing,
			string para1 ,
			string para2 ,
			string para3 ,
			string para4 ,
			string para5 ,
			string para6 ,
			string para7 ,
			string para8)
		{
			this.questionManipulationID = questionManipulationID;
			this.manipulationID = manipulationID ;
			this.manipulationDescribing = manipulationDescribing;
			this.para1 = para1 ;
			this.para2 = para2 ;
			this.para3 = para3 ;
			this.para4 = para4 ;
			this.para5 = para5 ;
			this.para6 = para6 ;
			this.para7 = para7 ;
			this.para8 = para8 ;
		}

		/// <summary>
		/// An entity made this way has a null ManipulationID. ManipulationEntityCollections' string
		/// indexer calls Trim on that id, so a lookup throws while such an entity is in the
		/// collection.
		/// </summary>
		public ManipulationEntity()
		{
		}

		/// <summary>
		/// 题库的编号 
		/// </summary>
		public string QuestionManipulationID
		{
			get{return this.questionManipulationID;}
			set{this.questionManipulationID = value;}
		}

		/// <summary>
		/// 操作编号
		/// </summary>
		public string ManipulationID
		{
			get{return this.manipulationID;}
			set{this.manipulationID = value;}
		}

		/// <summary>
		/// 操作的描述
		/// </summary>
		public string ManipulationDescribing
		{
			get{return this.manipulationDescribing;}
			set{this.manipulationDescribing = value;}
		}

		/// <summary>
		/// 第一个参数
		/// </summary>
		public string Para1
		{
			get{return this.para1;}
			set{this.para1 = value;}
		}

		/// <summary>
		/// 第二个参数
		/// </summary>
		public string Para2
		{
			get{return this.para2;}
			set{this.para2 = value;}
		}

		/// <summary>
		/// 第三个参数
		/// </summary>
		public string Para3
		{
			get{return this.para3;}
			set{this.para3 = value;}
		}

		/// <summary>
		/// 第四个参数
		/// </summary>
		public string Para4
		{
			get{return this.para4;}
			set{this.para4 = value;}
		}

		/// <summary>
		/// 第五个参数
		/// </summary>
		public string Para5
		{
			get{return this.para5;}
			set{this.para5 = value;}
		}

		/// <summary>
		/// 第六个参数
		/// </summary>
		public string Para6
		{
			get{return this.para6;}
			set{this.para6 = value;}
		}

		/// <summary>
		/// 第七个参数
		/// </summary>
		public string Para7
		{
			get{return this.para7;}
			set{this.para7 = value;}
		}

		/// <summary>
		/// 第八个参数
		/// </summary>
		public string Para8
		{
			get{return this.para8;}
			set{this.para8 = value;}
		}

		/// <summary>
		/// Neither constructor sets notTally, so it stays null until assigned.
		/// </summary>
		public string NotTally
		{
			get{return this.notTally;}
			set{this.notTally = value;}
		}
	}
}
