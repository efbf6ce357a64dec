/*
 * Describes a paper-generation mode: the conditions used to build exam papers and the papers built
 * from it. ExamPageModeEntity carries the mode's text fields plus two collections it creates
 * empty. PageParams is a list of ExamPageModeParamEntity conditions giving question type,
 * difficulty, knowledge point, mark per question and count. PageList collects
 * ExamPageFountainEntity papers. Both collections keep a private array that is copied into a new
 * array one slot larger on Add and one smaller on removal, with count tracking its length. The
 * scalar fields are all strings, so counts and marks reach consumers as text they must parse.
 */
using System;

namespace Sun.WebExam.BusinessEntity.ExamPageModeEntity
{
	/// <summary>
	/// ExamPageModeEntity 的摘要说明。
	/// ExamPageModeEntity,ExamPageModeListEntityCollections,ExamPageModeParamEntity,ExamPageModeParamEntityCollections
	/// </summary>
	public class ExamPageModeEntity
	{
		//试卷编号
		public string ModeID = "";

		//试卷名称
		public string ModeName = "";

		//题库编号
		public string QuestionGroupID = "";

		//知识集
		public string ModeKens ="";

		//分数分配
		public string PageMark = "";

		//模式类型
		public string ModeType = "";

		//生成试卷套数
		public string ModeExamPageCount = "";
	
        //用于生成一套试卷的模式参数集合
		public ExamPageModeParamEntityCollections PageParams;

		//添加时增加 试卷集 数
		public ExamPageModeListEntityCollections PageList;

		public ExamPageModeEntity()
		{
			// Creating both collections here lets callers Add to PageParams and PageList straight
			// away without a null check.
			PageParams = new ExamPageModeParamEntityCollections();
			PageList = new ExamPageModeListEntityCollections();
		}
	}

	/// <summary>
	/// ExamPageModeParamEntity 的摘要说明。
	/// </summary>
	public class ExamPageModeParamEntity
	{
		//每个组合条件的题目类型
		public string QuestionType = "";

		//难度等级
		public string StraitGrade = "";

		//知识点
		public string Ken = "";

		//每题分值
		public string QuestionMark = "";

		//题量
		public string QuestionCount = "";

		//编号(主键)
		public string ID="";

		public ExamPageModeParamEntity()
		{

		}
	}

	/// <summary>
	/// ExamPageModeParamEntityCollections 的摘要说明。
	/// </summary>
	public class ExamPageModeParamEntityCollections
	{
		/// <summary>
		/// Null until the first Add; the string indexer reads me.Length unguarded and throws on a
		/// collection that has never held an element.
		/// </summary>
		private ExamPageModeParamEntity[] me = null;
		private int count=0;
	
		public ExamPageModeParamEntityCollections()
		{

		}

		//引用子项的个数
		public int Count
		{
			get{return count;}
		}

		//通过传入的参数的索引得到该索引参数对象
		public ExamPageModeParamEntity this[int index]
		{
			get{return me[index];}
			set
			{
				me[index] = value;
			}
		}

		//得到传入编号的对象
		public ExamPageModeParamEntity this[string index]
		{
			get
			{
				object o = null;
				// Looks up by trimmed ID; the loop does not stop, so duplicate IDs yield the last
				// one, and no match yields null.
				for(int writer = 0;writer<me.Length;writer++)
				{
					if(me[writer].ID.Trim() == index.Trim())
					{	
						o = me[writer];
					}
				}

				return o as ExamPageModeParamEntity;
			}
			set
			{
				for(int writer = 0;writer<me.Length;writer++)
				{
					// Overwrites every element whose trimmed ID matches; an ID not present leaves
					// the collection unchanged.
					if(me[writer].ID.Trim() == index.Trim()) me[writer] = value;
				}
			}
		}
		

		//添加
		public void Add(ExamPageModeParamEntity mey)
		{
			if(me != null)
			{
				object[] qitawenjian = me;
				// The old elements are copied into the first count slots, and the new one goes at
				// index count, just past them, before count is raised.
				me = new ExamPageModeParamEntity[count + 1];
				qitawenjian.CopyTo( me,0);
				me[this.Count] = new ExamPageModeParamEntity();
				me[this.Count] = mey;

				count++;
			}
			else
			{
				me = new ExamPageModeParamEntity[this.Count + 1];
				me[this.Count] = new ExamPageModeParamEntity();
				me[this.Count] = mey;
				count++;
			}
		}

		//删除最后一个
		public void Remove()
		{
			if(count !=0)
			{
				object[] qitawenjian = new object[count-1];
				// Keeps elements 0 to count-2, so the last-added entry is dropped; on a
				// single-element collection the result is an empty array, not null.
				for(int writer= 0;writer<me.Length-1;writer++) qitawenjian[writer] = me[writer];
				me = new ExamPageModeParamEntity[count-1];
				qitawenjian.CopyTo(me,0);
				count--;
			}
		}
	}

	/// <summary>
	/// 生成套数时 用于显示 所生成的试卷集的存放类
	/// </summary>
	public class ExamPageModeListEntityCollections
	{
		/// <summary>
		/// Holds ExamPageFountainEntity papers; each paper carries its own question list and mark
		/// total, which this collection does not read.
		/// </summary>
		private Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[] me = null;
		private int count=0;
	
		public ExamPageModeListEntityCollections()
		{

		}

		//引用子项的个数
		public int Count
		{
			get{return count;}
		}

		//通过传入的参数的索引得到该索引参数对象
		public Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity this[int index]
		{
			get{return me[index];}
			set
			{
				me[index] = value;
			}
		}

		//得到传入编号的对象
		public Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity this[string index]
		{
			get
			{
				object o = null;
				// Unlike the parameter collection, this lookup checks for a null array, so a list
				// that was never filled returns null instead of throwing.
				if(me !=null)
				{
					for(int writer = 0;writer<me.Length;writer++)
					{
						// Compares trimmed ExamPageID values and keeps scanning, so the last paper
						// with that ID wins.
						if(me[writer].ExamPageID.Trim() == index.Trim()) o = me[writer];
					}
				}
				return o as Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity;
			}
			set
			{
				if(me !=null)
				{
					for(int writer = 0;writer<me.Length;writer++)
					{
						// Every paper with a matching trimmed ExamPageID is replaced; with me null
						// the assignment is silently ignored.
						if(me[writer].ExamPageID.Trim() == index.Trim()) me[writer] = value;
					}
				}
			}
		}
		

		//添加
		public void Add(Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity mey)
		{
			if(me != null)
			{
				object[] qitawenjian = me;
				me = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[count + 1];
				qitawenjian.CopyTo( me,0);
				me[this.Count] = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity();
				me[this.Count] = mey;
				count++;
			}
			else
			{
				me = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[this.Count + 1];
				me[this.Count] = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity();
				me[this.Count] = mey;
				count++;
			}
		}

		//删除最后一个
		public void Remove()
		{
			if(count !=0)
			{
				object[] qitawenjian = new object[count-1];
				for(int writer= 0;writer<me.Length-1;writer++) qitawenjian[writer] = me[writer];
				me = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[count-1];
				qitawenjian.CopyTo(me,0);
				count--;
			}
		}

		//先到 试卷集 里找到 试卷编号 ,删掉相应的试卷
		public void RemoveAt(string PageID)
		{
			// There must be a paper with PageID: with none the copy overruns and throws, and on an
			// empty collection me is null. Only the first match is removed.
			Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[] QitaTimu = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[me.Length-1];
			bool removed = false;
			for(int writer = 0,reader = 0;writer<me.Length;writer++,reader++)
			{
				if(!removed && me[writer].ExamPageID.Trim() == PageID.Trim())
				{	
					// Moving reader back keeps the output packed: for IDs P1, P2, P3 with P2
					// removed, P1 goes to slot 0 and P3 to slot 1.
					reader--;
					removed = true;
				}
				else
				{
					QitaTimu[reader] = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity();
					QitaTimu[reader] = me[writer];
				}
			}
			me = new Sun.WebExam.BusinessEntity.ExamPageEntity.ExamPageFountainEntity[QitaTimu.Length];
			QitaTimu.CopyTo(me,0);
			// No mark recount happens here, unlike the question collection, because this list
			// keeps no total.
			count--;
		}
	}
}
