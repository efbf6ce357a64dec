/*
 * Awards at most one blank per candidate answer by matching it, case-insensitively and ignoring
 * position, against any comma-separated alternative of any blank not yet credited.
 */
namespace Sun.WebExam.Forms
{
	/// <summary>
	/// FmTestGrade 的填空题模糊匹配部分。
	/// </summary>
	public partial class FmTestGrade
	{
		/// <summary>
		/// 对填空题进行模糊匹配:考生的一个答案与所有空的标准答案比对,不计位置
		/// </summary>
		/// <param name="strKSDA">考生的单个答案</param>
		/// <param name="strDA">各空的标准答案,每空如a,b,c该种格式</param>
		private void FillB(string strKSDA,string[] strDA)
		{
			for(int j=0;j<strDA.Length;j++)
			{
				// strIndex[j]不为空表示第j空的答案已被计过,不再重复计分
				if(strDA[j]==null || strDA[j].Length==0 || this.strIndex[j].Length!=0)
					continue;

				// Each blank may list several accepted alternatives.
				string[] strMyDa=strDA[j].Split(',');
				for(int i=0;i<strMyDa.Length;i++)
				{
					if(strKSDA.Trim().ToUpper().Equals(strMyDa[i].Trim().ToUpper()))
					{
						this.i_FillBAright++;
						// Marking the blank and returning stops one answer from scoring twice;
						// strIndex needs a non-null entry for every blank.
						this.strIndex[j]=strKSDA;
						return;
					}
				}
			}
		}
	}
}
