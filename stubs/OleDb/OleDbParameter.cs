// Stand-in for System.Data.OleDb over SQLite through Mono.Data.Sqlite: Mono has no OLE DB and no
// Jet engine runs here. This file holds the parameters. As in OLE DB they are bound by position;
// each value is converted as Jet converts it for the parameter's OleDbType, so that a date given
// as text is stored as a date and an amount given as text as a number.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Empty = 0,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        Boolean = 11,
        UnsignedTinyInt = 17,
        BigInt = 20,
        WChar = 130,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter()
        {
            ParameterName = "";
            SourceColumn = "";
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, OleDbType dataType) : this()
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, byte precision, byte scale,
            string sourceColumn, DataRowVersion sourceVersion, bool sourceColumnNullMapping, object value) : this(parameterName, dbType)
        {
            Size = size;
            Direction = direction;
            SourceColumn = sourceColumn;
            SourceVersion = sourceVersion;
            SourceColumnNullMapping = sourceColumnNullMapping;
            Value = value;
        }

        /// <summary>
        /// OleDbType and DbType are two separate properties in this stub, so setting one leaves the
        /// other unchanged. In System.Data.OleDb, setting either one changes the other to a
        /// matching type.
        /// </summary>
        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        /// <summary>
        /// Only DbType is reset here, to Object. The real class resets the parameter's type so that
        /// it is again inferred from Value.
        /// </summary>
        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }

        // Dates are stored as text 'yyyy-MM-dd HH:mm:ss' (JetSql.DateText), so that they sort and
        // compare; amounts as numbers, Yes/No as 1 and 0.
        internal object SqliteValue()
        {
            object value = Value;
            if (value == null || value is DBNull)
                return DBNull.Value;
            CultureInfo culture = CultureInfo.CurrentCulture;
            switch (OleDbType)
            {
                case OleDbType.Date:
                    return JetSql.DateText(value is string ? JetSql.ParseDate((string)value) : Convert.ToDateTime(value, culture));
                case OleDbType.Currency:
                    return (double)Math.Round(Convert.ToDecimal(value, culture), 4);
                case OleDbType.Single:
                    return (double)Convert.ToSingle(value, culture);
                case OleDbType.Double:
                    return Convert.ToDouble(value, culture);
                case OleDbType.Integer:
                case OleDbType.UnsignedTinyInt:
                case OleDbType.BigInt:
                    return Convert.ToInt64(value, culture);
                case OleDbType.Boolean:
                    return Convert.ToBoolean(value, culture) ? 1 : 0;
                case OleDbType.WChar:
                case OleDbType.VarChar:
                case OleDbType.LongVarChar:
                case OleDbType.VarWChar:
                case OleDbType.LongVarWChar:
                    return Convert.ToString(value, culture);
            }
            if (value is DateTime)
                return JetSql.DateText((DateTime)value);
            if (value is decimal)
                return (double)(decimal)value;
            if (value is float)
                return (double)(float)value;
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is Enum)
                return Convert.ToInt64(value, culture);
            return value;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public new OleDbParameter this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)items).SyncRoot; }
        }

        /// <summary>
        /// This stub adds null, or a parameter already held by this or another collection, without
        /// complaint. The real OleDbParameterCollection throws ArgumentNullException or
        /// ArgumentException for these.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            items.Add(value);
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return Add(new OleDbParameter(parameterName, oleDbType));
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter { ParameterName = parameterName, Value = value });
        }

        public override int Add(object value)
        {
            Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove(value as OleDbParameter);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return items[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = (OleDbParameter)value;
        }
    }
}
