// Stand-in for the Microsoft Excel COM interop (Microsoft.Office.Interop.Excel) that ExcelClass
// grades with. Excel itself can't be had here: a workbook opened through it has one empty sheet
// whose cells keep neutral values (no text, formula, font, colour or size; no shapes, names or
// comments), so an Excel operation question grades as not done.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
	public enum XlChartType { }

	public class Application
	{
		public bool Visible;
		public string Version = "11.0";
		public Workbooks Workbooks;
		public Workbook ActiveWorkbook;
		public Chart ActiveChart = new Chart();
		public Window ActiveWindow = new Window();
		public Application() { Workbooks = new Workbooks(this); }
		public void SaveWorkspace(object Filename) { }
		public void Quit() { }
	}

	public class ApplicationClass : Application { }

	public class Workbooks
	{
		public Application Application;
		public Workbooks(Application application) { Application = application; }
		public Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru)
		{
			return Application.ActiveWorkbook = new Workbook(Application);
		}
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			return Application.ActiveWorkbook = new Workbook(Application);
		}
		public void Close() { }
	}

	public class Workbook
	{
		public Sheets Worksheets;
		public Names Names = new Names();
		public Workbook(Application application) { Worksheets = new Sheets(application); }
		public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
	}

	public class Sheets
	{
		private Worksheet sheet;
		public Sheets(Application application) { sheet = new Worksheet(application); }
		public object get_Item(object Index) { return sheet; }
	}

	public class Worksheet
	{
		public string Name = "Sheet1";
		public Shapes Shapes = new Shapes();
		public Application Application;
		public Worksheet(Application application) { Application = application; }
		public void Activate() { }
		public Range get_Range(object Cell1, object Cell2) { return new Range(); }
	}

	public class Names
	{
		public int Count { get { return 0; } }
		public Name Item(object Index, object IndexLocal, object RefersTo) { return null; }
	}

	public interface Name { object Name { get; } }

	public class Shapes
	{
		public int Count { get { return 0; } }
		public Shape Item(object Index) { return new Shape(); }
	}

	public class Shape
	{
		public MsoShapeType Type;
		public void Select(object Replace) { }
	}

	public class Chart { public XlChartType ChartType; }
	public class Window { public bool DisplayGridlines = true; }

	public class Range
	{
		public object Text = "", Formula = "", RowHeight = 0d, ColumnWidth = 0d, NumberFormatLocal = "", HorizontalAlignment = 0, VerticalAlignment = 0;
		public Font Font = new Font();
		public Interior Interior = new Interior();
		public Comment Comment;
		public Range Cells { get { return this; } }
		public Border this[XlBordersIndex Index] { get { return new Border(); } }
		public Range Borders { get { return this; } }
	}

	public class Font
	{
		public object Name = "", Size = 0d, Color = 0d, Underline = 0, Bold = false, Italic = false, Subscript = false, Superscript = false, Strikethrough = false;
	}

	public class Interior { public object Color = 0d; }
	public class Border { public object Color = 0d; }
	public class Comment { public string Text(object Text, object Start, object Overwrite) { return ""; } }
}
