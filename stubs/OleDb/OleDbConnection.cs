// Stand-in for System.Data.OleDb.OleDbConnection (Microsoft.Jet.OLEDB.4.0), which throws under Mono.
// "Data Source" names the file: an .mdb of this stand-in's own format (SQLite, through Mono.Data.Sqlite,
// made from the .sql schema beside it when missing), a real Jet file (read through mdbtools), or with
// "Extended Properties=Excel 8.0" an .xls workbook (through NPOI). The database password is ignored.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        private ConnectionState state = ConnectionState.Closed;
        internal SqliteConnection Sqlite;
        internal string FilePath = "";
        internal bool IsExcel;
        internal bool IsJetFile;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString ?? "";
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database { get { return ""; } }

        public override string DataSource { get { return FilePath; } }

        /// <summary>
        /// This stub gives a fixed value, even when the connection is closed, where the .NET class
        /// asks the provider and throws on a closed connection.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }

        public override ConnectionState State { get { return state; } }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            if (state == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            FilePath = builder.TryGetValue("Data Source", out value) ? value.ToString().Trim() : "";
            if (Path.DirectorySeparatorChar == '/')
                FilePath = FilePath.Replace('\\', '/');
            IsExcel = builder.TryGetValue("Extended Properties", out value)
                && value.ToString().IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0;
            IsJetFile = !IsExcel && JetFiles.IsJetFile(FilePath);
            if (!IsExcel && !IsJetFile)
                Sqlite = JetSql.OpenDatabase(FilePath);
            state = ConnectionState.Open;
        }

        public override void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Close();
                Sqlite = null;
            }
            // No StateChange event is raised here on Close or Open, unlike the .NET class.
            state = ConnectionState.Closed;
        }

        public new OleDbTransaction BeginTransaction()
        {
            return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        /// <summary>
        /// The isolation level is ignored here, where the .NET class passes it to the provider.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Sqlite == null)
                throw new InvalidOperationException("BeginTransaction requires an open database connection.");
            return new OleDbTransaction(this, Sqlite.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
