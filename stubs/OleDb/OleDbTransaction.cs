// Stand-in for System.Data.OleDb.OleDbTransaction: a transaction of the SQLite file behind an OleDbConnection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Disposing an uncommitted transaction does not roll it back here, as the .NET class does.
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection connection;
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction sqlite)
        {
            this.connection = connection;
            Sqlite = sqlite;
        }

        public new OleDbConnection Connection { get { return connection; } }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Sqlite.IsolationLevel; } }

        public override void Commit()
        {
            Sqlite.Commit();
        }

        public override void Rollback()
        {
            Sqlite.Rollback();
        }
    }
}
