/*
 * Keeps ExamPageFountainEntity items in an array that is rebuilt one slot longer or shorter on
 * each Add, Remove or RemoveAt, with count tracking its length. Items are found by position or by
 * ExamPageID, compared after trimming both sides.
 */
namespace Sun.WebExam
{
	using System;

	public class ExamPageModeListEntityCollections
	{
		/// <summary>
		/// Null until the first Add.
		/// </summary>
		private ExamPageFountainEntity [] me = null;

		private int count = 0;
		#region 构造函数
		public ExamPageModeListEntityCollections()
		{
			
		}
		#endregion
		
		#region 属性
		public int Count
		{
			get{return count;}
		}

		public ExamPageFountainEntity this[int index]
		{
			get
			{
				return me[index];
			}
			set
			{
				me[index]=value;
			}
		}
		/// <summary>
		/// Scans every item, so the getter returns the last match and the setter replaces all
		/// matches; the getter gives null when none match or nothing was added.
		/// </summary>
		public ExamPageFountainEntity this[string index]
		{
			get
			{
				object O=null;
				if(me!=null)
				{
					for(int i=0;i <me.Length;i++)
					{
						if(me[i].ExamPageID.Trim() == index.Trim() )
							O=me[i];
					}
				}
				return O as ExamPageFountainEntity;
			}
			set
			{
				if(me!=null)
				{
					for(int i=0;i <me.Length;i++)
					{
						if(me[i].ExamPageID.Trim() == index.Trim() )
							me[i]=value;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Copies the old items into an array one longer and puts mey at index count, so with 2
		/// items mey lands at index 2.
		/// </summary>
		public void Add(ExamPageFountainEntity mey)
		{
			if(me != null)
			{
				object[] o= me;
				me=new ExamPageFountainEntity[count+1];
				o.CopyTo(me,0);
				me[Count]=new ExamPageFountainEntity();
				me[Count]=mey;
				count++;
			}
			else
			{
				me=new ExamPageFountainEntity[Count+1];
				me[Count]=new ExamPageFountainEntity();
				me[Count]=mey;
				count++;
			}
		}

		/// <summary>
		/// Drops the last item; does nothing when empty.
		/// </summary>
		public void Remove()
		{
			if(count != 0)
			{
				object[] o =new object[count-1];
				for(int i=0;i<me.Length-1;i++)
					o[i]=me[i];
				me=new ExamPageFountainEntity[count-1];
				o.CopyTo(me,0);
				count--;
			}
		}
        /// <summary>
        /// Removes only the first match; j steps back there so later items close the gap, e.g.
        /// A,B,C minus B gives A,C.
        /// </summary>
        public void RemoveAt(string PageID)
        {
            if (this[PageID] == null)
                return;
            ExamPageFountainEntity[] o = new ExamPageFountainEntity[me.Length - 1];
            bool removed = false;
            for (int i = 0,j=0; i < me.Length; i++,j++)
            {
                if (!removed && me[i].ExamPageID.Trim() == PageID.Trim())
                {
                    removed = true;
                    j--;
                    continue;
                }
                else
                {
                    o[j] = new ExamPageFountainEntity();
                    o[j] = me[i];
                   
                }
                
            }
            
            me = new ExamPageFountainEntity[o.Length];
            o.CopyTo(me, 0);
            count--;
        }
	}
}
