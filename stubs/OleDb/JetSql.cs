// Part of the System.Data.OleDb stand-in (Jet engine over SQLite): turns the Jet SQL the program sends
// into SQLite SQL, makes a missing database from the SQL schema shipped beside it, and types results
// as Jet gives them (whole numbers Int32, dates DateTime). Dates are kept as 'yyyy-MM-dd HH:mm:ss' text
// so that <, <> and between compare them as dates; triggers bring every value written into a date
// column to that form.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Lets SQLite serve as a Jet database. Translate rewrites each statement, ToSqliteParameter
    /// converts values for the ? markers it leaves, and Load reads results back with Jet's types.
    /// OpenDatabase builds a missing database by running its .sql schema statement by statement
    /// through Translate. It then adds triggers that call the jetdate function on every DATETIME
    /// column, which is why the static constructor registers that function.
    /// </summary>
    internal static class JetSql
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private static readonly Regex Top = new Regex(@"^(\s*select\s+(?:distinct\s+)?)top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex Rnd = new Regex(@"\brnd\s*\([^()]*\)", RegexOptions.IgnoreCase);
        private static readonly Regex Counter = new Regex(@"\bcounter\b(\s+primary\s+key\b)?", RegexOptions.IgnoreCase);

        static JetSql()
        {
            SqliteFunction.RegisterFunction(typeof(JetDateFunction));
        }

        /// <summary>Jet SQL to SQLite: top N, rnd(), #date#, counter, and ? / @name markers bound by position.</summary>
        internal static string Translate(string sql, out int markers)
        {
            markers = 0;
            string s = sql.Trim();
            while (s.EndsWith(";"))
                s = s.Substring(0, s.Length - 1).TrimEnd();
            // Top N is moved to a trailing LIMIT, which cuts at exactly N rows, while Jet's TOP
            // also returns the rows tied with the last one.
            string limit = null;
            Match top = Top.Match(s);
            if (top.Success)
            {
                limit = top.Groups[2].Value;
                s = top.Groups[1].Value + s.Substring(top.Length);
            }
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int end;
                if (c == '\'' || c == '"')
                {
                    end = i + 1;
                    while (end < s.Length && (s[end] != c || (end + 1 < s.Length && s[end + 1] == c)))
                        end += s[end] == c ? 2 : 1;
                    end = Math.Min(end + 1, s.Length);
                    result.Append(s, i, end - i);
                }
                else if (c == '[')
                {
                    end = s.IndexOf(']', i);
                    end = end < 0 ? s.Length : end + 1;
                    result.Append(s, i, end - i);
                }
                else if (c == '#')
                {
                    end = s.IndexOf('#', i + 1);
                    if (end < 0)
                        throw new InvalidOperationException("Syntax error in date in query expression.");
                    string date = ParseDate(s.Substring(i + 1, end - i - 1));
                    if (date == null)
                        throw new InvalidOperationException("Syntax error in date in query expression '" + s.Substring(i, end - i + 1) + "'.");
                    result.Append('\'').Append(date).Append('\'');
                    end++;
                }
                else if (c == '?' || c == '@')
                {
                    end = i + 1;
                    if (c == '@')
                        while (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_'))
                            end++;
                    result.Append('?');
                    markers++;
                }
                else
                {
                    end = s.IndexOfAny(new[] { '\'', '"', '[', '#', '?', '@' }, i);
                    if (end < 0)
                        end = s.Length;
                    // The argument of rnd() is dropped, so every call gives a new value in [0, 1),
                    // unlike Jet, where a negative argument repeats the same number.
                    string code = Rnd.Replace(s.Substring(i, end - i), "((random() & 9007199254740991) / 9007199254740992.0)");
                    result.Append(Counter.Replace(code, m => m.Groups[1].Success ? "INTEGER PRIMARY KEY AUTOINCREMENT" : "INTEGER"));
                }
                i = end;
            }
            if (limit != null)
                result.Append(" LIMIT ").Append(limit);
            return result.ToString();
        }

        /// <summary>A date written the way DateTime.ToString() and the program's users write it, as 'yyyy-MM-dd HH:mm:ss'; null if it is no date.</summary>
        internal static string ParseDate(string text)
        {
            DateTime date;
            text = text.Trim();
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date)
                || DateTime.TryParse(text, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.AllowWhiteSpaces, out date))
                return date.ToString(DateFormat, CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>A parameter value as Jet stores it: dates as 'yyyy-MM-dd HH:mm:ss', numbers as numbers, bytes as a blob.</summary>
        internal static SqliteParameter ToSqliteParameter(object value)
        {
            SqliteParameter parameter = new SqliteParameter();
            if (value == null || value is DBNull)
                parameter.Value = DBNull.Value;
            else if (value is DateTime)
                parameter.Value = ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            else if (value is bool)
            {
                parameter.DbType = DbType.Int64;
                parameter.Value = (bool)value ? -1L : 0L;
            }
            else if (value is byte[])
            {
                parameter.DbType = DbType.Binary;
                parameter.Value = value;
            }
            else if (value is int || value is long || value is short || value is byte)
            {
                parameter.DbType = DbType.Int64;
                parameter.Value = Convert.ToInt64(value);
            }
            else if (value is double || value is float || value is decimal)
            {
                parameter.DbType = DbType.Double;
                parameter.Value = Convert.ToDouble(value);
            }
            else
                parameter.Value = value.ToString();
            return parameter;
        }

        /// <summary>Opens the SQLite file, creating it from the .sql schema of the same name when it is missing.</summary>
        internal static SqliteConnection OpenDatabase(string path)
        {
            // A missing database file is created from its schema instead of failing as Jet does,
            // and if building it fails, the half-made file is deleted.
            string schema = null;
            if (!File.Exists(path))
            {
                schema = Path.ChangeExtension(path, ".sql");
                if (!File.Exists(schema))
                    schema = Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(JetSql).Assembly.Location), "Data"), Path.GetFileName(schema));
                if (!File.Exists(schema))
                    throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            }
            SqliteConnection connection = new SqliteConnection("Data Source=" + path);
            connection.Open();
            try
            {
                Run(connection, "PRAGMA foreign_keys=ON");
                if (schema != null)
                    CreateSchema(connection, File.ReadAllText(schema));
            }
            catch
            {
                connection.Close();
                if (schema != null)
                    File.Delete(path);
                throw;
            }
            return connection;
        }

        private static void CreateSchema(SqliteConnection connection, string script)
        {
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                StringBuilder statement = new StringBuilder();
                foreach (string line in script.Split('\n'))
                {
                    if (line.Trim().StartsWith("--"))
                        continue;
                    statement.Append(line).Append('\n');
                    if (!line.TrimEnd().EndsWith(";"))
                        continue;
                    int markers;
                    Run(connection, Translate(statement.ToString(), out markers));
                    statement.Length = 0;
                }
                List<string[]> dateColumns = new List<string[]>();
                foreach (DataRow table in Select(connection, "select name from sqlite_master where type='table' and name not like 'sqlite%'").Rows)
                    foreach (DataRow column in Select(connection, "pragma table_info([" + table[0] + "])").Rows)
                        if (column["type"].ToString().ToUpperInvariant() == "DATETIME")
                            dateColumns.Add(new[] { table[0].ToString(), column["name"].ToString() });
                foreach (string[] dateColumn in dateColumns)
                {
                    string set = " BEGIN UPDATE [" + dateColumn[0] + "] SET [" + dateColumn[1] + "]=jetdate(NEW.[" + dateColumn[1] + "]) WHERE rowid=NEW.rowid; END";
                    string name = "[jetdate_" + dateColumn[0] + "_" + dateColumn[1];
                    Run(connection, "CREATE TRIGGER " + name + "_i] AFTER INSERT ON [" + dateColumn[0] + "]" + set);
                    Run(connection, "CREATE TRIGGER " + name + "_u] AFTER UPDATE OF [" + dateColumn[1] + "] ON [" + dateColumn[0] + "]" + set);
                }
                transaction.Commit();
            }
        }

        private static void Run(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }

        private static DataTable Select(SqliteConnection connection, string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
                return Load(reader);
        }

        /// <summary>Reads all rows, typed as Jet gives them: integers Int32, date columns DateTime, the rest as stored.</summary>
        internal static DataTable Load(DbDataReader reader)
        {
            int count = reader.FieldCount;
            Type[] types = new Type[count];
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                types[i] = !string.IsNullOrEmpty(reader.GetDataTypeName(i)) ? reader.GetFieldType(i) : null;
                names[i] = reader.GetName(i);
            }
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    object value;
                    try
                    {
                        value = reader.GetValue(i);
                    }
                    catch (FormatException)
                    {
                        value = (object)ParseDate(reader.GetString(i)) ?? DBNull.Value;
                        if (value is string)
                            value = DateTime.ParseExact((string)value, DateFormat, CultureInfo.InvariantCulture);
                    }
                    if (value is long || value is short || value is byte)
                        value = Convert.ToInt32(value);
                    row[i] = value;
                }
                rows.Add(row);
            }
            DataTable table = new DataTable();
            for (int i = 0; i < count; i++)
            {
                Type type = types[i];
                if (type == typeof(long) || type == typeof(short) || type == typeof(byte))
                    type = typeof(int);
                foreach (object[] row in rows)
                    if (!(row[i] is DBNull) && row[i].GetType() != type)
                        type = type == null ? row[i].GetType()
                            : (type == typeof(int) || type == typeof(double)) && (row[i] is int || row[i] is double) ? typeof(double)
                            : typeof(string);
                string name = names[i];
                for (int n = 1; table.Columns.Contains(name); n++)
                    name = names[i] + n;
                table.Columns.Add(name, type ?? typeof(string));
            }
            table.BeginLoadData();
            foreach (object[] row in rows)
                table.LoadDataRow(row, true);
            table.EndLoadData();
            return table;
        }
    }

    /// <summary>jetdate(x): a value written into a date column, brought to 'yyyy-MM-dd HH:mm:ss' (empty text to NULL).</summary>
    [SqliteFunction(Name = "jetdate", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class JetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            // Text that is no date is stored as written and empty text becomes NULL, where Jet
            // rejects such values for a date column.
            string text = args[0] as string;
            if (text == null)
                return args[0];
            if (text.Trim() == "")
                return null;
            return JetSql.ParseDate(text) ?? text;
        }
    }
}
