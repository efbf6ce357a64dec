// Stand-in for user32.dll's FindWindow/PostMessage, which OperationClass uses to close its own
// "MessageBoxDr" box on a timer. Linux has no user32: under Mono the window is looked up among this
// program's open forms by its caption, and WM_CLOSE closes it; elsewhere user32 is called.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stubs
{
	public static class User32
	{
		private const int WM_CLOSE = 0x0010;
		private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "FindWindow")]
		private static extern IntPtr NativeFindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "PostMessage")]
		private static extern int NativePostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		public static IntPtr FindWindow(string lpClassName, string lpWindowName)
		{
			if (!IsMono)
				return NativeFindWindow(lpClassName, lpWindowName);
			foreach (Form f in Application.OpenForms)
				if (f.Text == lpWindowName)
					return f.Handle;
			return IntPtr.Zero;
		}

		public static int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			if (!IsMono)
				return NativePostMessage(hWnd, msg, wParam, lParam);
			Form f = Control.FromHandle(hWnd) as Form;
			if (f == null || msg != WM_CLOSE)
				return 0;
			f.BeginInvoke(new MethodInvoker(f.Close));
			return 1;
		}
	}
}
