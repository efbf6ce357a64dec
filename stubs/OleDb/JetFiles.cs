// Part of the System.Data.OleDb stand-in: the files Jet opens besides its own databases. An Excel 8.0
// workbook (NPOI): "select * from [Sheet1$]" reads a worksheet, first row as column names;
// "create table [sheet1](...)" and "insert into [Sheet1](...) values(...)" write one. A real Jet .mdb
// (mdbtools' mdb-export): "select * from <table>".
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    /// <summary>
    /// Answers the Jet queries aimed at an Excel workbook or a .mdb file without a Jet engine.
    /// Workbooks are read and rewritten whole through NPOI. An .mdb table is dumped as CSV by the
    /// mdb-export tool and parsed here into rows. Both read paths end in ToTable, which gives each
    /// column the type its values share, or string when they differ. IsJetFile tells a Jet or ACE
    /// database apart by the engine name in its header.
    /// </summary>
    internal static class JetFiles
    {
        private static readonly Regex SelectAll = new Regex(@"^\s*select\s+\*\s+from\s+\[?([^\]]+?)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex CreateTable = new Regex(@"^\s*create\s+table\s+\[?([^\]\(]+?)\]?\s*\((.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex InsertInto = new Regex(@"^\s*insert\s+into\s+\[?([^\]\(]+?)\]?\s*\(([^)]*)\)\s*values\s*\((.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        internal static bool IsJetFile(string path)
        {
            if (!File.Exists(path))
                return false;
            byte[] header = new byte[19];
            using (FileStream stream = File.OpenRead(path))
                if (stream.Read(header, 0, header.Length) < header.Length)
                    return false;
            string text = Encoding.ASCII.GetString(header, 4, 15);
            return text == "Standard Jet DB" || text == "Standard ACE DB";
        }

        /// <summary>
        /// Only create table and insert with a column list are handled, and any other statement
        /// throws NotSupportedException. Declared column types are dropped, so each column keeps
        /// only its first word as a header cell. Literals must be quoted text, null or
        /// invariant-culture numbers.
        /// </summary>
        internal static int ExcelNonQuery(string path, string sql, OleDbParameterCollection parameters)
        {
            IWorkbook book = File.Exists(path) ? OpenBook(path) : new HSSFWorkbook();
            Match create = CreateTable.Match(sql);
            Match insert = InsertInto.Match(sql);
            if (create.Success)
            {
                if (FindSheet(book, create.Groups[1].Value) != null)
                    throw new InvalidOperationException("Table '" + create.Groups[1].Value + "' already exists.");
                IRow header = book.CreateSheet(create.Groups[1].Value).CreateRow(0);
                string[] columns = SplitList(create.Groups[2].Value);
                for (int i = 0; i < columns.Length; i++)
                    header.CreateCell(i).SetCellValue(columns[i].Trim().Split(' ')[0].Trim('[', ']'));
            }
            else if (insert.Success)
            {
                ISheet sheet = FindSheet(book, insert.Groups[1].Value);
                if (sheet == null)
                    throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + insert.Groups[1].Value + "'.");
                string[] names = SplitList(insert.Groups[2].Value);
                string[] values = SplitList(insert.Groups[3].Value);
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
                int next = 0;
                for (int i = 0; i < names.Length && i < values.Length; i++)
                {
                    string text = values[i].Trim();
                    object value = text == "?" || text.StartsWith("@") ? parameters[next++].Value
                        : text.StartsWith("'") ? text.Substring(1, text.Length - 2).Replace("''", "'")
                        : text.ToLowerInvariant() == "null" ? null
                        : (object)double.Parse(text, CultureInfo.InvariantCulture);
                    int column = -1;
                    for (int c = 0; c < header.LastCellNum; c++)
                        if (string.Equals(CellText(header.GetCell(c)), names[i].Trim().Trim('[', ']'), StringComparison.OrdinalIgnoreCase))
                            column = c;
                    if (column < 0)
                        throw new InvalidOperationException("Unknown field name: '" + names[i].Trim() + "'.");
                    if (value == null || value is DBNull)
                        continue;
                    if (value is string)
                        row.CreateCell(column).SetCellValue((string)value);
                    else if (value is IConvertible && !(value is DateTime) && !(value is bool))
                        row.CreateCell(column).SetCellValue(Convert.ToDouble(value));
                    else
                        row.CreateCell(column).SetCellValue(value.ToString());
                }
            }
            else
                throw new NotSupportedException("Not supported on an Excel file: " + sql);
            using (FileStream stream = new FileStream(path, FileMode.Create))
                book.Write(stream);
            return create.Success ? 0 : 1;
        }

        internal static DataTable ExcelSelect(string path, string sql)
        {
            Match select = SelectAll.Match(sql);
            if (!select.Success)
                throw new NotSupportedException("Not supported on an Excel file: " + sql);
            string name = select.Groups[1].Value.TrimEnd('$');
            ISheet sheet = FindSheet(OpenBook(path), name);
            if (sheet == null)
                throw new InvalidOperationException("'" + name + "$' is not a valid name. Make sure that it does not include invalid characters or punctuation and that it is not too long.");
            List<string> columns = new List<string>();
            List<object[]> rows = new List<object[]>();
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            for (int c = 0; header != null && c < header.LastCellNum; c++)
                columns.Add(CellText(header.GetCell(c)) == "" ? "F" + (c + 1) : CellText(header.GetCell(c)));
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                object[] values = new object[columns.Count];
                bool empty = true;
                for (int c = 0; c < columns.Count; c++)
                {
                    values[c] = CellValue(row == null ? null : row.GetCell(c));
                    empty &= values[c] is DBNull;
                }
                if (!empty)
                    rows.Add(values);
            }
            return ToTable(columns, rows);
        }

        /// <summary>
        /// Only select * from one table is run, and where clauses, joins or column lists throw
        /// NotSupportedException. Since mdb-export writes CSV, every value comes back as a string
        /// or DBNull, where Jet gives typed values.
        /// </summary>
        internal static DataTable MdbSelect(string path, string sql)
        {
            Match select = SelectAll.Match(sql);
            if (!select.Success)
                throw new NotSupportedException("Only select * from a table is supported on a Jet file: " + sql);
            ProcessStartInfo start = new ProcessStartInfo("mdb-export", "-D \"%Y-%m-%d %H:%M:%S\" -T \"%Y-%m-%d %H:%M:%S\" -b strip " + Quote(path) + " " + Quote(select.Groups[1].Value));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.StandardOutputEncoding = Encoding.UTF8;
            string output, error;
            using (Process process = Process.Start(start))
            {
                var errorTask = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                error = errorTask.Result;
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(error.Trim());
            }
            List<object[]> records = new List<object[]>();
            List<object> record = new List<object>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= output.Length; i++)
            {
                char c = i < output.Length ? output[i] : '\n';
                if (quoted && c == '"' && i + 1 < output.Length && output[i + 1] == '"')
                    field.Append(output[++i]);
                else if (c == '"' && (quoted || field.Length == 0))
                {
                    quoted = !quoted;
                    if (quoted)
                        field.Append('\0');
                }
                else if (quoted || (c != ',' && c != '\n' && c != '\r'))
                    field.Append(c);
                else if (c != '\r')
                {
                    string text = field.ToString();
                    record.Add(text == "" ? (object)DBNull.Value : text.TrimStart('\0'));
                    field.Length = 0;
                    if (c == '\n')
                    {
                        if (record.Count > 1 || !(record[0] is DBNull))
                            records.Add(record.ToArray());
                        record.Clear();
                    }
                }
            }
            List<string> columns = new List<string>();
            if (records.Count > 0)
                foreach (object name in records[0])
                    columns.Add(name.ToString());
            if (records.Count > 0)
                records.RemoveAt(0);
            return ToTable(columns, records);
        }

        private static DataTable ToTable(List<string> columns, List<object[]> rows)
        {
            DataTable table = new DataTable();
            for (int c = 0; c < columns.Count; c++)
            {
                Type type = null;
                foreach (object[] row in rows)
                    if (!(row[c] is DBNull))
                        type = type == null || type == row[c].GetType() ? row[c].GetType() : typeof(string);
                string name = columns[c];
                for (int n = 1; table.Columns.Contains(name); n++)
                    name = columns[c] + n;
                table.Columns.Add(name, type ?? typeof(string));
            }
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private static IWorkbook OpenBook(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                return new HSSFWorkbook(stream);
        }

        private static ISheet FindSheet(IWorkbook book, string name)
        {
            for (int i = 0; i < book.NumberOfSheets; i++)
                if (string.Equals(book.GetSheetName(i), name.Trim(), StringComparison.OrdinalIgnoreCase))
                    return book.GetSheetAt(i);
            return null;
        }

        private static string CellText(ICell cell)
        {
            object value = CellValue(cell);
            return value is DBNull ? "" : value.ToString();
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
                return DBNull.Value;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue == "" ? (object)DBNull.Value : cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }

        /// <summary>Splits a column or value list at the commas outside quotes and parentheses.</summary>
        private static string[] SplitList(string list)
        {
            List<string> items = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < list.Length; i++)
            {
                char c = list[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')')
                    depth--;
                else if (!quoted && depth == 0 && c == ',')
                {
                    items.Add(list.Substring(start, i - start));
                    start = i + 1;
                }
            }
            items.Add(list.Substring(start));
            return items.ToArray();
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}
