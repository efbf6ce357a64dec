/*
 * Holds one generated exam paper as a list of question records and keeps a running total of their
 * marks. ExamPageFountainEntity owns an ExamPageFountainQuestionEntityCollections that starts with
 * a mark of 0. Add, Remove and RemoveAt on that collection re-sum every question's QuestionMark
 * into its public mark field, and ExamPageCouMark reports that field as text. ExamPageMark is a
 * separate stored value, and nothing here ties it to the total. The collection grows and shrinks
 * by copying its array, so Count equals the array length once the first question has been added.
 */
using System;

namespace Sun.WebExam.BusinessEntity.ExamPageEntity
{
	/// <summary>
	/// ExamPageFountainEntity 的摘要说明。
	/// </summary>
	public class ExamPageFountainEntity
	{
		//试卷编号
		public string ExamPageID = "";

		//总分(权威,开始从数据库相应字段得到，所有题目生成成功后由右边面板检查后写进数据库)
		private string examPageMark = "";
		public string ExamPageMark
		{
			get{return examPageMark;}
			set{examPageMark = value;}
		}
		
		//试卷总分(由题目得到为参考值,示读生成完整性)
		public string ExamPageCouMark
		{get{return Questions.mark.ToString();}}
		//模式编号
		public string ModeID = "";
		//题库编号
		public string QuestionGroupID = "";

		//试卷题目集
		public ExamPageFountainQuestionEntityCollections Questions;

		public ExamPageFountainEntity()
		{
			Questions = new ExamPageFountainQuestionEntityCollections("0");
		}
	}


	/// <summary>
	/// ExamPageFountainQuestionEntity 的摘要说明
	/// </summary>
	public class ExamPageFountainQuestionEntity
	{
		//题目类型
		public string QuestionType = "";

		//试卷题号
		public string PageQuestionID  = "";

		//题库题号
		public string GroupQuestionID = "";
		
		//获取该题的 分数 知识点 难度
		public string QuestionMark = "";
		public string QuestionMS = "";
		public string QuestionKen = "";	

		public string QuestionXX1 = "";
		public string QuestionXX2 = "";
		public string QuestionXX3 = "";
		public string QuestionXX4 = "";
	
		public string QuestionStraitGrade = "";

		public string QuestionImagePath = "";

		//去除左右空格
		private string[] pr;
		public string[] Pr
		{
			get{return pr;}
			set
			{
				// Stores a trimmed copy rather than the passed array, so later edits to the
				// caller's array do not reach pr. A null array or a null element throws
				// NullReferenceException.
				pr = new string[value.Length];
				for(int writer = 0;writer<pr.Length;writer++) pr[writer] = value[writer].Trim();
			}
		}
	

		public ExamPageFountainQuestionEntity()
		{			

		}
	}


	/// <summary>
	/// ExamPageFountainQuestionEntityCollections 的摘要说明。
	/// </summary>
	public class ExamPageFountainQuestionEntityCollections
	{
		/// <summary>
		/// Null until the first Add; the string indexer and RemoveAt read me.Length unguarded and
		/// so throw while it is null.
		/// </summary>
		private ExamPageFountainQuestionEntity[] me = null;
		private int count = 0;
		/// <summary>
		/// Sum of every question's QuestionMark, rebuilt by GetMark; a value written here directly
		/// lasts only until the next Add or removal.
		/// </summary>
		public double mark = 0;

		public ExamPageFountainQuestionEntityCollections(string Mark)
		{
			mark = Convert.ToDouble(Mark);
		}

		//得到题数
		public int Count
		{
			get{return count;}
		}

		//通过索引得到题目
		public ExamPageFountainQuestionEntity this[int index]
		{
			get{return me[index];}
			set
			{
				me[index] = value;
			}
		}

		//通过试卷题号得到该题目
		public ExamPageFountainQuestionEntity this[string index]
		{
			get
			{
				object o = null;
				// The loop does not stop at a hit, so with duplicate PageQuestionIDs the last
				// match is returned; no match gives null.
				for(int writer = 0;writer<me.Length;writer++)
				{
					if(me[writer].PageQuestionID.Trim() == index.Trim())
					{	
						o = me[writer];
					}
				}
				return o as ExamPageFountainQuestionEntity;
			}
			set
			{
				for(int writer = 0;writer<me.Length;writer++)
				{
					// Replaces every entry whose trimmed PageQuestionID matches, not only the
					// first; with no match nothing changes.
					if(me[writer].PageQuestionID.Trim() == index.Trim()) me[writer] = value;
				}
			}
		}
		//重新得到该套试卷总分
		private void GetMark()
		{
			mark = 0;
			for(int writer = 0;writer<me.Length;writer++) mark = mark + Convert.ToDouble(me[writer].QuestionMark);
		}

		//加题
		public void Add(ExamPageFountainQuestionEntity mey)
		{
			if(me != null)
			{
				object[] qitawenjian = me;
				me = new ExamPageFountainQuestionEntity[count + 1];
				qitawenjian.CopyTo( me,0);
				me[this.Count] = new ExamPageFountainQuestionEntity();
				me[this.Count] = mey;
				// GetMark runs after mey is stored, so the new question's mark is already in the
				// total. count is raised only afterwards, which is why me[this.Count] addressed
				// the new last slot.
				GetMark();
				count++;
			}
			else
			{
				me = new ExamPageFountainQuestionEntity[this.Count + 1];
				me[this.Count] = new ExamPageFountainQuestionEntity();
				me[this.Count] = mey;
				GetMark();
				count++;
			}
		}

		//删除最后一题
		public void Remove()
		{
			if(count != 0)
			{
				object[] qitawenjian = new object[count-1];
				// Copies all but the last element; when count is 1 this builds an empty array, so
				// me stays non-null and later lookups scan nothing.
				for(int writer= 0;writer<me.Length-1;writer++) qitawenjian[writer] = me[writer];
				me = new ExamPageFountainQuestionEntity[count-1];
				qitawenjian.CopyTo(me,0);
				count--;
				GetMark();
			}
		}

		//通过试卷题号删除相应题目
		public void RemoveAt(string PageQuestionID)
		{
			// Assumes a match: with none the last write overruns the shorter array and throws.
			// Only the first match is removed.
			ExamPageFountainQuestionEntity[] QitaTimu = new ExamPageFountainQuestionEntity[me.Length-1];
			bool removed = false;
			for(int writer = 0,reader = 0;writer<me.Length;writer++,reader++)
			{
				if(!removed && me[writer].PageQuestionID.Trim() == PageQuestionID.Trim())
				{	
					removed = true;
					// Stepping reader back makes the next kept question land in the slot the
					// removed one would have used. Example: removing "B" from A, B, C writes A to
					// slot 0, skips B, then writes C to slot 1.
					reader--;
				}
				else
				{
					QitaTimu[reader] = new ExamPageFountainQuestionEntity();
					QitaTimu[reader] = me[writer];
				}
			}
			me = new ExamPageFountainQuestionEntity[QitaTimu.Length];
			QitaTimu.CopyTo(me,0);
			GetMark();
			count--;
		}
	}
}
