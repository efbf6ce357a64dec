/*
 * Static helpers that enable, disable, show or hide any number of Windows Forms controls in one
 * call; ManipulationLogicAccess inherits them.
 */
using System.Windows.Forms;

namespace Sun.WebExam.BusinessLogic.QuestionGroupAdmin
{
	/// <summary>
	/// 控件可用及显示状态的通用操作
	/// </summary>
	public class ShowLogic
	{
		public ShowLogic()
		{
		}

		/// <summary>
		/// 禁用控件
		/// </summary>
		/// <param name="con"></param>
		public static void CloseControls(params Control[] con)
		{
			// Applies the change to every control passed; an empty call changes nothing, and a
			// null element throws.
			foreach(Control c in con)
			{
				c.Enabled = false;
			}
		}

		/// <summary>
		/// 启用控件
		/// </summary>
		/// <param name="con"></param>
		public static void OpenControls(params Control[] con)
		{
			// Opening and closing only flip Enabled; visibility is left to ControlsVisible and
			// ControlsNoVisible.
			foreach(Control c in con)
			{
				c.Enabled = true;
			}
		}

		/// <summary>
		/// 隐藏控件
		/// </summary>
		/// <param name="con"></param>
		public static void ControlsNoVisible(params Control[] con)
		{
			foreach(Control c in con)
			{
				c.Visible = false;
			}
		}

		/// <summary>
		/// 显示控件
		/// </summary>
		/// <param name="con"></param>
		public static void ControlsVisible(params Control[] con)
		{
			foreach(Control c in con)
			{
				c.Visible = true;
			}
		}
	}
}
