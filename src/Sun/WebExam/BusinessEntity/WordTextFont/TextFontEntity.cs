/*
 * Describes runs of text with font settings and keeps them in a list keyed by their text. A new
 * TextFontEntity starts with a fixed default font name, size 10.5, a colour string and alignment
 * "Left", all as plain fields. TextFontEntityCollections stores entries in an array rebuilt on
 * every Add, Remove or RemoveAt. Its string indexer trims both sides and returns the first match.
 */
using System;

namespace Sun.WebExam.BusinessEntity.WordTextFont
{
	/// <summary>
	/// TextFontEntity 的摘要说明。
	/// </summary>
	public class TextFontEntity 
	{
		//文本具体内容
		public string strTextContent = "";

		//字体名
		public string fontName = "";

		//字体大小
		public float fontSize = 0.0f;

		//字体颜色
		public string fontColor = "";

		//文本对齐方式
	   public string alignment = "";

		public TextFontEntity()
		{
			// These values replace the field initializers, so a new entity has them rather than
			// the empty strings and 0 set above.
			fontName = "宋体";
			fontSize = 10.5f;
			fontColor = "黑";
			alignment = "Left";
		}
	}

	/// <summary>
	/// TextFontEntityCollections 的摘要说明。
	/// </summary>
	public class TextFontEntityCollections
	{
		private TextFontEntity[] me = null;
		private int count = 0;

		public TextFontEntityCollections()
		{
		}

		public int Count
		{
			get{return count;}
		}

		public TextFontEntity this[int index]
		{
			get{return me[index];}
			set
			{
				me[index] = value;
			}
		}

		//通过选择站占有字体的 文字 返回该文字对象
		public TextFontEntity this[string index]
		{
			get
			{					
				// Returns on the first trimmed match, unlike the other collections' lookups, which
				// return the last. No match returns null, and a collection never added to throws
				// because me is null.
				for(int writer = 0;writer<me.Length;writer++)
				{
					if(me[writer].strTextContent.Trim() == index.Trim()) return me[writer];
				}				
				return null;
			}
			set
			{
				for(int writer = 0;writer<me.Length;writer++)
				{
					// The setter still scans to the end and replaces every match, not only the
					// first one the getter would return.
					if(me[writer].strTextContent.Trim() == index.Trim()) me[writer] = value;
				}
			}
		}
		
		public void Add(TextFontEntity mey)
		{
			if(me != null)
			{
				object[] qitawenjian = me;
				me = new TextFontEntity[count + 1];
				qitawenjian.CopyTo(me,0);
				me[this.Count] = new TextFontEntity();
				me[this.Count] = mey;
				count++;
			}
			else
			{
				me = new TextFontEntity[this.Count + 1];
				me[this.Count] = new TextFontEntity();
				me[this.Count] = mey;
				count++;
			}
		}

		//删除最后一个
		public void Remove()
		{
			if(count != 0)
			{
				object[] qitawenjian = new object[count-1];
				// Copies all but the final entry; a count of 1 leaves an empty array, not null.
				for(int writer= 0;writer<me.Length-1;writer++) qitawenjian[writer] = me[writer];
				me = new TextFontEntity[count-1];
				qitawenjian.CopyTo(me,0);
				count--;
			}
		}

		//通过选择栏占有字体的 文字 删除相应的文字对象
		public void RemoveAt(string Text)
		{
			// Text is compared exactly, without Trim, unlike the indexer. At least one entry must
			// match, or the copy overruns and throws; only the first match is removed.
			TextFontEntity[] TimuNoDelete = new TextFontEntity[me.Length-1];
			bool removed = false;
			for(int writer = 0,reader = 0;writer<me.Length;writer++,reader++)
			{
				if(!removed && me[writer].strTextContent == Text)
				{	
					// Pulling reader back packs the survivors: removing "b" from "a", "b", "c"
					// stores "a" in slot 0 and "c" in slot 1.
					reader--;
					removed = true;
				}
				else
				{
					TimuNoDelete[reader] = new TextFontEntity();
					TimuNoDelete[reader] = me[writer];
				}
			}
			me = new TextFontEntity[TimuNoDelete.Length];
			TimuNoDelete.CopyTo(me,0);
			// count falls by exactly one because the loop skips exactly one entry.
			count--;
		}
	}
}
