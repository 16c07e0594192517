// Stand-in for System.Data.OleDb over SQLite through Mono.Data.Sqlite: Mono has no OLE DB and no
// Jet engine runs here. This file holds the connection. The Jet connection string names an .mdb
// file; the database used is the SQLite file of the same name with the extension .db beside it.
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        SqliteConnection connection;

        static OleDbConnection()
        {
            JetSql.RegisterFunctions();
        }

        public OleDbConnection()
        {
            ConnectionString = "";
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Set without any check here, where .NET rejects a string that names no Provider, a key
        /// this stub neither needs nor reads.
        /// </summary>
        public override string ConnectionString { get; set; }

        public override string Database
        {
            get { return ""; }
        }

        public override string DataSource
        {
            // Gives the derived .db path, unlike .NET, which gives the Data Source as written.
            get { return DatabaseFile(); }
        }

        public override string ServerVersion
        {
            // A fixed value, even when closed, where .NET throws InvalidOperationException.
            get { return "04.00.0000"; }
        }

        public override ConnectionState State
        {
            get { return connection == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection Sqlite
        {
            get { return connection; }
        }

        public override void Open()
        {
            if (connection != null)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string file = DatabaseFile();
            if (!File.Exists(file))
                throw new OleDbException("Could not find file '" + Path.ChangeExtension(file, ".mdb") + "'.", null);
            SqliteConnection sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            try
            {
                sqlite.Open();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
            connection = sqlite;
        }

        public override void Close()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Transactions are not supported here, unlike Jet under .NET.
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        // Only OleDbSchemaGuid.Columns of one table (restrictions[2]): TABLE_NAME, COLUMN_NAME,
        // DATA_TYPE and CHARACTER_MAXIMUM_LENGTH (n of VARCHAR(n), a Memo's length for TEXT).
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Columns)
                throw new NotSupportedException();
            DataTable table = new DataTable("Columns");
            table.Columns.Add("TABLE_NAME", typeof(string));
            table.Columns.Add("COLUMN_NAME", typeof(string));
            table.Columns.Add("DATA_TYPE", typeof(int));
            table.Columns.Add("CHARACTER_MAXIMUM_LENGTH", typeof(long));
            // A null restrictions array or table name fails here, where .NET treats a null
            // restriction as no restriction.
            string tableName = (string)restrictions[2];
            using (SqliteCommand command = new SqliteCommand("PRAGMA table_info(\"" + tableName.Replace("\"", "\"\"") + "\")", connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    string type = reader.GetString(2).ToUpperInvariant();
                    object length = DBNull.Value;
                    if (type.StartsWith("VARCHAR("))
                        length = long.Parse(type.Substring(8).TrimEnd(')'), CultureInfo.InvariantCulture);
                    else if (type == "TEXT")
                        length = 536870910L;
                    table.Rows.Add(tableName, reader.GetString(1), (int)JetSql.ColumnType(type), length);
                }
            }
            return table;
        }

        // Data Source=|DataDirectory|\PPlanData.mdb gives App_Data/PPlanData.db, |DataDirectory|
        // being resolved as ASP.NET does.
        string DatabaseFile()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            object source;
            if (!builder.TryGetValue("Data Source", out source))
                throw new OleDbException("No Data Source in the connection string.", null);
            string path = source.ToString();
            const string DataDirectory = "|DataDirectory|";
            if (path.StartsWith(DataDirectory, StringComparison.OrdinalIgnoreCase))
            {
                string directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(directory))
                    directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                path = directory + "/" + path.Substring(DataDirectory.Length).TrimStart('\\', '/');
            }
            return Path.ChangeExtension(path.Replace('\\', '/'), ".db");
        }
    }
}
