/*
 * Places cells of a fixed size on a grid, filling rows left to right and wrapping to the next row
 * when the width is used up. GetPoint maps an index to its cell's top-left point; the column count
 * is the width less both side margins, divided by a cell plus its gap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sun.API.Drawing
{
	/// <summary>
	/// 矩阵图案设计类
	/// </summary>
	public class MatrixMode
	{
		public MatrixMode(int Width,int SingleWidth,int SingleHeight,int Top,int LeftRight,int TransverseSpace,int ErectSpace)
		{
			width = Width;
			singleWidth = SingleWidth;
			singleHeight = SingleHeight;
			top = Top;
			leftRight = LeftRight;
			transverseSpace = TransverseSpace;
			erectSpace = ErectSpace;
		}
		/// <summary>
		/// 获取指定量的位置
		/// </summary>
		/// <param name="Index">索引</param>
		/// <returns></returns>
		public Point GetPoint(int Index)
		{
			return new Point(GetPointX(Index),GetPointY(Index));
		}
		/// <summary>
		/// 获取X坐标
		/// </summary>
		/// <param name="Indexa">索引</param>
		/// <returns></returns>
		private int GetPointX(int Indexa)
		{
			int px;
			// GetRowIndex must run before ColMax is read, since it recomputes that field. Example:
			// width 500, margins 10, cell 100, gap 20 give ColMax 4, so index 5 lands in row 1,
			// column 1, at x = 10+100+20 = 130.
			if(GetRowIndex(Indexa)!=0)
				px = Indexa % ColMax;
			else
				px = Indexa;
			

			return leftRight +  px * singleWidth + px * transverseSpace;
		}
		
		/// <summary>
		/// 获取Y坐标
		/// </summary>
		/// <param name="Indexb">索引</param>
		/// <returns></returns>
		private int GetPointY(int Indexb)
		{
			return top + GetRowIndex(Indexb) * singleHeight + GetRowIndex(Indexb) * erectSpace;
		}

		private int ColMax = 0 ;
		/// <summary>
		/// 获取列索引
		/// </summary>
		/// <param name="Indexc">索引</param>
		/// <returns>列索引的数值</returns>
		private int GetRowIndex(int Indexc)
		{
			// If no cell fits, ColMax is 0 and the next division throws.
			ColMax = (width - leftRight * 2) / (singleWidth + transverseSpace);
			return Indexc / ColMax;
		}
		
		//-----------------------------------
		private int width = 0;
		private int singleWidth = 0;
		private int singleHeight = 0;
		private int top = 0;
		private int leftRight = 0;
		private int transverseSpace = 0;
		private int erectSpace = 0;
	}
}
