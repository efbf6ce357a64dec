// SKELETON (issue 10 replaces it)
namespace Excel
{
    public class Application
    {
        public Workbooks Workbooks = new Workbooks();
        public void Quit() { }
    }
    public class Workbooks
    {
        public Workbook this[int index] { get { return null; } }
        public Workbook Add(object template) { return null; }
    }
    public class Workbook { public Sheets Worksheets; }
    public class Sheets { public object this[int index] { get { return null; } } }
    public class Worksheet
    {
        public Cells Cells = new Cells();
        public void _SaveAs(string file, object a, object b, object c, object d, object e, object f, object g, object h) { }
    }
    public class Cells { public object this[int row, int column] { get { return null; } set { } } }
}
