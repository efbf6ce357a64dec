// Stand-in for the Microsoft Access COM interop that AccessClass starts and quits (there the root
// namespace Access of Interop.Access; here the Access PIA's namespace, which AccessClass aliases as
// Access, since a root namespace Access would hide 008's class Sun.WebExam.DataAccess.Access from
// the files that reach it through a using). Access itself can't be had here; nothing is opened.
namespace Microsoft.Office.Interop.Access
{
	public enum AcQuitOption { acQuitPrompt = 0, acQuitSaveAll = 1, acQuitSaveNone = 2 }

	public interface _Application
	{
		void Quit(AcQuitOption Option);
	}

	public class ApplicationClass : _Application
	{
		public void Quit(AcQuitOption Option) { }
	}
}
