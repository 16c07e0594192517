// Stand-in for System.Data.OleDb over SQLite through Mono.Data.Sqlite: Mono has no OLE DB and no
// Jet engine runs here. This file holds the data adapter, whose Fill and Update are those of
// DbDataAdapter, the command builder, the schema GUID and the exception.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public new OleDbCommand SelectCommand
        {
            get { return (OleDbCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return (OleDbCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return (OleDbCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            if (RowUpdating != null)
                RowUpdating(this, value);
        }
    }

    // Builds [bracketed] Jet commands with ? placeholders. The WHERE of UPDATE and DELETE holds
    // the key alone (ConflictOption.OverwriteChanges): values pass through type conversions here,
    // so comparing every column could miss rows that did not change.
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            ConflictOption = ConflictOption.OverwriteChanges;
            DataAdapter = adapter;
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "?";
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == DataAdapter)
                ((OleDbDataAdapter)adapter).RowUpdating -= OnRowUpdating;
            else
                ((OleDbDataAdapter)adapter).RowUpdating += OnRowUpdating;
        }

        void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception innerException) : base(message, innerException)
        {
        }

        // SQLite's message without Mono's first line, "SQLite error".
        internal OleDbException(SqliteException e) : base(e.Message.Substring(e.Message.IndexOf('\n') + 1), e)
        {
        }
    }
}
