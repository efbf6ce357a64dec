// Stand-in for Excel automation (COM, the old root namespace `Excel` of the Excel interop) as 007
// ExcelApp.doExport drives it: a new workbook has three sheets Sheet1..Sheet3, Cells[r,c] takes a
// value (a leading ' marks text and is not stored, other numeric text becomes a number, as Excel
// does), and _SaveAs writes the sheet's workbook as an Excel 97-2003 .xls file, through NPOI.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Excel
{
    public class Application
    {
        public Workbooks Workbooks = new Workbooks();
        public void Quit() { }
    }

    public class Workbooks
    {
        private List<Workbook> books = new List<Workbook>();
        public Workbook this[int index] { get { return books[index - 1]; } }
        public Workbook Add(object template)
        {
            Workbook book = new Workbook();
            books.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        internal HSSFWorkbook Book = new HSSFWorkbook();
        public Sheets Worksheets = new Sheets();
        public Workbook()
        {
            Worksheets.Book = this;
            for (int i = 1; i <= 3; i++)
                Worksheets.Add(null, null, null, null);
        }
    }

    public class Sheets
    {
        internal Workbook Book;
        internal List<Worksheet> Items = new List<Worksheet>();
        public int Count { get { return Items.Count; } }
        public object this[int index] { get { return Items[index - 1]; } }
        public object Add(object before, object after, object count, object type)
        {
            Worksheet sheet = new Worksheet(Book, Book.Book.CreateSheet("Sheet" + (Items.Count + 1)));
            Items.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        private Workbook book;
        public Cells Cells;
        internal Worksheet(Workbook book, ISheet sheet)
        {
            this.book = book;
            Cells = new Cells(sheet);
        }
        public void _SaveAs(string file, object a, object b, object c, object d, object e, object f, object g, object h)
        {
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                book.Book.Write(fs);
        }
    }

    public class Cells
    {
        private ISheet sheet;
        internal Cells(ISheet sheet) { this.sheet = sheet; }
        public object this[int row, int column]
        {
            set
            {
                IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
                ICell c = r.GetCell(column - 1) ?? r.CreateCell(column - 1);
                string text = value == null ? "" : value.ToString();
                double number;
                if (text.StartsWith("'"))
                    c.SetCellValue(text.Substring(1));
                else if (double.TryParse(text, out number))
                    c.SetCellValue(number);
                else
                    c.SetCellValue(text);
            }
        }
    }
}
