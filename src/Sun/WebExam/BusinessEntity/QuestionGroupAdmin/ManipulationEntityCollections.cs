/*
 * Keeps an ordered list of ManipulationEntity items in an array. The array is rebuilt one element
 * longer on Add and one shorter on Remove, which drops the last item. The string indexer finds
 * items by trimmed ManipulationID and returns the last match, or null.
 */
using System;

namespace Sun.WebExam.BusinessEntity.QuestionGroupAdmin
{
	/// <summary>
	/// ManipulationEntityCollections 的摘要说明。
	/// </summary>
	public class ManipulationEntityCollections
	{
		private ManipulationEntity[] me = null;
		private int count=0;
	
		public ManipulationEntityCollections()
		{

		}

		public int Count
		{
			get{return count;}
		}

		public ManipulationEntity this[int index]
		{
			get{return me[index];}
			set
			{
				me[index] = value;
			}
		}

		public ManipulationEntity this[string index]
		{
			get
			{
				object o = null;
				// Reads me.Length directly, so a lookup by id before any Add throws
				// NullReferenceException.
				for(int i = 0;i<me.Length;i++)
				{
					if(me[i].ManipulationID.Trim() == index.Trim())
					{	
						o = me[i];
					}
				}

				return o as ManipulationEntity;
			}
			set
			{
				for(int i = 0;i<me.Length;i++)
				{
					if(me[i].ManipulationID.Trim() == index.Trim()) me[i] = value;
				}
			}
		}
		

		public void Add(ManipulationEntity mey)
		{
			if(me != null)
			{
				object[] qitawenjian = me;
				me = new ManipulationEntity[count + 1];
				qitawenjian.CopyTo( me,0);
				me[this.Count] = new ManipulationEntity();
				me[this.Count] = mey;

				count++;
			}
			else
			{
				me = new ManipulationEntity[this.Count + 1];
				me[this.Count] = new ManipulationEntity();
				me[this.Count] = mey;
				count++;
			}
		}

		public void Remove()
		{
			if(count !=0)
			{
				object[] qitawenjian = new object[count-1];

				// Copies all but the final element; a count of 1 leaves an empty array, not null.
				for(int i= 0;i<me.Length-1;i++)
				{
					qitawenjian[i] = me[i];
				}
				me = new ManipulationEntity[count-1];
				qitawenjian.CopyTo( me,0);
				count--;
			}
		}
	}
}
