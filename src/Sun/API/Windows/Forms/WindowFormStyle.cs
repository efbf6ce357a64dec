using System;
using System.Windows.Forms;

namespace Sun.API.Windows.Forms
{
	/// <summary>
	/// WindowFormStyle functions
	/// </summary>
	public class WindowFormStyle
	{
		#region Constructor

		/// <summary>
		/// WindowFormStyle constructor.
		/// </summary>
		public WindowFormStyle()
		{
		}
		#endregion     

		#region Funcations
      //--------------------------------------------------------------
		/// <summary>
		/// Set the window form's style. setting the device's screen resolution is the default window size.
		/// </summary>
		/// <param name="ThisForm">The target form</param>
		/// <param name="Width">Screen width</param>
		/// <param name="Height">Screen height</param>
		/// <param name="WidthRatio">Seting window's Width ratio</param>
		/// <param name="HeightRatio">Seting window's Height ratio</param>
		public static void SetFormCenterLocation(Control ThisForm, int Width, int Height, string WidthRatio, string HeightRatio)
		{
			// Ratios are "numerator/denominator" text; a missing slash, non-numeric part or zero
			// denominator throws.
			int x_Width = Int32.Parse(WidthRatio.Substring(0, WidthRatio.IndexOf("/")));
			int y_Width = Int32.Parse(WidthRatio.Substring(WidthRatio.IndexOf("/") + 1, WidthRatio.Length - WidthRatio.IndexOf("/") - 1));
			// Multiplying before dividing keeps integer precision. Example: Width 1024 with "3/4"
			// gives 768, and the left edge is (1024 - 768) / 2 = 128.
			int CurWidth = Width * x_Width / y_Width;

			int x_Height = Int32.Parse(HeightRatio.Substring(0, HeightRatio.IndexOf("/")));
			int y_Height = Int32.Parse(HeightRatio.Substring(HeightRatio.IndexOf("/") + 1, HeightRatio.Length - HeightRatio.IndexOf("/") - 1));
			int CurHeight = Height * x_Height / y_Height;

			// Odd leftovers are truncated, so the window may sit one pixel left of or above
			// centre.
			int ThisWidth = (Width - CurWidth) / 2;
			int ThisHeight = (Height - CurHeight) / 2;

			ThisForm.Width = CurWidth;
			ThisForm.Height = CurHeight;
			ThisForm.Top = ThisHeight;
			ThisForm.Left = ThisWidth;
		}

		#endregion
	}
}
