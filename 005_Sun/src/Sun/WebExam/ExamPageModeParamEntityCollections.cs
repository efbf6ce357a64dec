/*
 * Keeps ExamPageModeParamEntity items in an array rebuilt one slot longer on each Add and one
 * shorter on each Remove, with count matching its length; items are found by position or by ID
 * compared after trimming.
 */
namespace Sun.WebExam
{
	using System;

  public class ExamPageModeParamEntityCollections
  {
	private ExamPageModeParamEntity [] me = null;

	private int count = 0;
	#region 构造函数
	public ExamPageModeParamEntityCollections()
	{
			
	}
	#endregion
		
	#region 属性
	public int Count
	{
		get{return count;}
	}

	public ExamPageModeParamEntity this[int index]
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
	/// The getter returns the last item whose trimmed ID matches, or null when none match or
	/// nothing was added; the setter replaces every match.
	/// </summary>
	public ExamPageModeParamEntity this[string index]
	{
		get
		{
			object O=null;
			if(me!=null)
			{
                for(int i=0;i <me.Length;i++)
                {
                    if(me[i].ID.Trim() == index.Trim() )
					O=me[i];
                }
			}
			return O as ExamPageModeParamEntity;
		}
		set
		{
			if(me!=null)
			{
                for(int i=0;i <me.Length;i++)
                {
                    if(me[i].ID.Trim() == index.Trim() )
					me[i]=value;
                }
			}
		}
	}

	#endregion

    /// <summary>
    /// Copies existing items into an array one longer and stores mey at index count, so 2 items
    /// become 3 with mey at index 2.
    /// </summary>
    public void Add(ExamPageModeParamEntity mey)
    {
        if (me != null)
        {
            object[] o = me;
            me = new ExamPageModeParamEntity[count + 1];
            o.CopyTo(me, 0);
            me[Count] = new ExamPageModeParamEntity();
            me[Count] = mey;
            count++;
        }
        else
        {
            me = new ExamPageModeParamEntity[Count + 1];
            me[Count] = new ExamPageModeParamEntity();
            me[Count] = mey;
            count++;
        }
    }

    /// <summary>
    /// Removes the last item; with none, nothing changes.
    /// </summary>
    public void Remove()
    {
        if (count != 0)
        {
            object[] o = new object[count - 1];
            for (int i = 0; i < me.Length - 1; i++)
                o[i] = me[i];
            me = new ExamPageModeParamEntity[count - 1];
            o.CopyTo(me, 0);
            count--;
        }
    }
	}
}
