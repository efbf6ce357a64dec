// Stand-in for System.Data.OleDb.OleDbCommand: runs the Jet SQL the program sends on the connection's
// SQLite file (translated by JetSql), on an Excel workbook, or on a real Jet file (select * only).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string commandText = "";
        private OleDbConnection connection;
        private OleDbTransaction transaction;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            this.connection = connection;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? ""; }
        }

        /// <summary>
        /// Ignored here and 0 by default; the .NET class defaults to 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }

        /// <summary>
        /// Ignored here and 0 by default, which is no CommandType member; the .NET class defaults
        /// to Text.
        /// </summary>
        public override CommandType CommandType { get; set; }

        public new OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters { get { return parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// This stub does not check that the property is set while the connection has a pending
        /// transaction, where the .NET class throws.
        /// </summary>
        public new OleDbTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (OleDbTransaction)value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>
        /// Does nothing here; the .NET class tries to cancel a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing here, not even the open-connection check the .NET class makes.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            CheckOpen();
            if (connection.IsExcel)
                return JetFiles.ExcelNonQuery(connection.FilePath, commandText, parameters);
            if (connection.IsJetFile)
                throw new NotSupportedException("A Jet file is opened read-only here.");
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            DataTable table = Query();
            return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Query(), (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>Runs the query and reads all its rows at once (as Jet does not hold locks for a reader).</summary>
        private DataTable Query()
        {
            CheckOpen();
            if (connection.IsExcel)
                return JetFiles.ExcelSelect(connection.FilePath, commandText);
            if (connection.IsJetFile)
                return JetFiles.MdbSelect(connection.FilePath, commandText);
            using (SqliteCommand command = ToSqlite())
            using (SqliteDataReader reader = command.ExecuteReader())
                return JetSql.Load(reader);
        }

        private void CheckOpen()
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
        }

        private SqliteCommand ToSqlite()
        {
            int markers;
            SqliteCommand command = new SqliteCommand(JetSql.Translate(commandText, out markers), connection.Sqlite);
            if (transaction != null)
                command.Transaction = transaction.Sqlite;
            if (markers > parameters.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");
            for (int i = 0; i < markers; i++)
                command.Parameters.Add(JetSql.ToSqliteParameter(((OleDbParameter)parameters[i]).Value));
            return command;
        }
    }
}
