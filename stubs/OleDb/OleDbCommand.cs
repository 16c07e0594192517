// Stand-in for System.Data.OleDb over SQLite through Mono.Data.Sqlite: Mono has no OLE DB and no
// Jet engine runs here. This file holds the command, which runs its Jet SQL translated by JetSql
// with its parameters bound by position, and the reader, which gives values back in Jet's types.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandText = "";
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public OleDbCommand(string commandText, OleDbConnection connection) : this(commandText)
        {
            Connection = connection;
        }

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout starts at 0 here and is never given to SQLite, unlike .NET, where it
        /// defaults to 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Only text is run here: StoredProcedure and TableDirect are stored but ignored, unlike
        /// .NET.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }

        public new OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        /// <summary>
        /// The transaction is stored but never given to the SQLite command.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Does nothing here, unlike .NET, which tries to cancel a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing here, unlike .NET, which prepares the command on the provider.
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
            JetSql jet;
            using (SqliteCommand command = CreateSqliteCommand("ExecuteNonQuery", out jet))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteReader())
                return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            JetSql jet;
            SqliteCommand command = CreateSqliteCommand("ExecuteReader", out jet);
            try
            {
                return new OleDbDataReader(command, command.ExecuteReader(behavior), jet.ColumnTypes);
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw new OleDbException(e);
            }
        }

        SqliteCommand CreateSqliteCommand(string method, out JetSql jet)
        {
            // A null Connection gets the closed-connection message here, where .NET says instead
            // that the Connection property has not been initialized.
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
            jet = JetSql.Translate(CommandText);
            if (jet.ParameterCount > parameters.Count)
                throw new OleDbException("No value given for one or more required parameters.", null);
            SqliteCommand command = new SqliteCommand(jet.Sql, Connection.Sqlite);
            for (int i = 0; i < jet.ParameterCount; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, parameters[i].SqliteValue()));
            return command;
        }
    }

    // Jet's types come from the declared column types (TINYINT Byte, SMALLINT Int16, INT Int32,
    // MONEY Decimal, DOUBLE Double, REAL Single, BIT Boolean, DATETIME DateTime, text String).
    // Counters and aggregates, which SQLite gives as Int64, come back as Int32 like Jet's Long;
    // expressions take the type JetSql saw in them, else the type of their first value.
    public sealed class OleDbDataReader : DbDataReader
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader reader;
        readonly Dictionary<string, Type> columnTypes;
        Type[] types;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader, Dictionary<string, Type> columnTypes)
        {
            this.command = command;
            this.reader = reader;
            this.columnTypes = columnTypes;
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public override bool HasRows
        {
            get { return reader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return reader.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return reader.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override void Close()
        {
            reader.Close();
            command.Dispose();
        }

        public override bool Read()
        {
            try
            {
                return reader.Read();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public override bool NextResult()
        {
            types = null;
            try
            {
                return reader.NextResult();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e);
            }
        }

        public override DataTable GetSchemaTable()
        {
            // The schema table is SQLite's, so its types need not match those GetFieldType gives.
            return reader.GetSchemaTable();
        }

        public override string GetName(int ordinal)
        {
            return reader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            // Gives SQLite's declared type name, not an OLE DB name such as DBTYPE_I4 as .NET
            // does.
            return reader.GetDataTypeName(ordinal);
        }

        public override Type GetFieldType(int ordinal)
        {
            if (types == null)
                types = new Type[reader.FieldCount];
            if (types[ordinal] == null)
            {
                Type type;
                if (columnTypes == null || !columnTypes.TryGetValue(reader.GetName(ordinal), out type))
                    type = reader.GetFieldType(ordinal);
                types[ordinal] = type == typeof(long) ? typeof(int) : type;
            }
            return types[ordinal];
        }

        public override object GetValue(int ordinal)
        {
            Type type = GetFieldType(ordinal);
            object value = reader.GetValue(ordinal);
            if (value is DBNull || value.GetType() == type)
                return value;
            if (type == typeof(object))
                return value is long ? Convert.ToInt32(value) : value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, reader.FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal)
        {
            return reader.IsDBNull(ordinal);
        }

        public override bool GetBoolean(int ordinal)
        {
            // The typed getters here pass the value through Convert, so a value of another type is
            // converted, where .NET throws InvalidCastException unless the column already has that
            // type.
            return Convert.ToBoolean(GetValue(ordinal));
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal));
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(GetValue(ordinal));
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal));
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(GetValue(ordinal));
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(GetValue(ordinal));
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal));
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(GetValue(ordinal));
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return Convert.ToDateTime(GetValue(ordinal));
        }

        public override string GetString(int ordinal)
        {
            return Convert.ToString(GetValue(ordinal));
        }

        public override char GetChar(int ordinal)
        {
            return GetString(ordinal)[0];
        }

        public override Guid GetGuid(int ordinal)
        {
            return reader.GetGuid(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }
    }
}
