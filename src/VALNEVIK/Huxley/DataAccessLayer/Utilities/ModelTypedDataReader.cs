/*
 * Wraps another DbDataReader and retypes its untyped reads. On the first lookup in a result set it
 * asks the inner reader's schema table which table and column each result column comes from. It
 * then looks up each one in SqliteColumnTypes and caches the resulting types until the next result
 * set. GetValue, GetValues and both indexers go through ReadAs, which calls the inner typed getter
 * that matches the cached type; NULLs and unmapped columns fall back to the inner GetValue. Until
 * SqliteColumnTypes.Register has filled its table, every lookup yields null and all values pass
 * through unchanged.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// A SQLite data reader whose untyped values (GetValue, GetValues, the indexers) and field
    /// types are those the data model gives a table column (<see cref="SqliteColumnTypes"/>):
    /// an int column gives an int rather than a long, a bool column a bool, a decimal, date or
    /// Guid column a decimal, DateTime or Guid rather than text. Columns the model does not map
    /// (expressions, unknown tables) and all typed getters are the inner reader's own.
    /// </summary>
    public class ModelTypedDataReader : DbDataReader
    {
        /// <summary>
        /// Every call ends up on this reader; the wrapper disposes it in Dispose(true).
        /// </summary>
        private readonly DbDataReader _reader;
        /// <summary>
        /// The model type for each ordinal of the current result set, with null for an unmapped
        /// column. GetColumnType builds it lazily, and NextResult resets it so that the next set's
        /// columns are read afresh.
        /// </summary>
        private Type[] _columnTypes;

        public ModelTypedDataReader(DbDataReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            _reader = reader;
        }

        /// <summary>
        /// Example: an INTEGER column mapped to int that stores 5 comes back from the inner reader
        /// as a long 5; here it goes through GetInt32 and comes back as an int 5.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            var type = GetColumnType(ordinal);
            // A NULL never reaches a typed getter; it is returned as the inner reader's own value.
            if (type == null || _reader.IsDBNull(ordinal))
                return _reader.GetValue(ordinal);

            return ReadAs(ordinal, type);
        }

        public override int GetValues(object[] values)
        {
            if (values == null) throw new ArgumentNullException("values");

            // Fills only the shorter of the array and the row. For example, 3 slots for 5 columns
            // fill ordinals 0 to 2 and return 3, while a longer array keeps its trailing entries
            // untouched.
            var count = Math.Min(values.Length, FieldCount);
            for (var ordinal = 0; ordinal < count; ordinal++)
            {
                values[ordinal] = GetValue(ordinal);
            }
            return count;
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            // The name is resolved through the inner reader's GetOrdinal, so this indexer applies
            // the same model type as the numeric one.
            get { return GetValue(GetOrdinal(name)); }
        }

        public override Type GetFieldType(int ordinal)
        {
            // Reports the model type wherever one is mapped, so a caller that shapes values by
            // field type sees the same type GetValue returns.
            return GetColumnType(ordinal) ?? _reader.GetFieldType(ordinal);
        }

        public override bool NextResult()
        {
            // Drops the cached types, since the next result set may come from other tables with
            // other columns.
            _columnTypes = null;
            return _reader.NextResult();
        }

        public override async Task<bool> NextResultAsync(CancellationToken cancellationToken)
        {
            // Same reset as NextResult; it happens before the await, so the cache is cleared even
            // if moving on fails.
            _columnTypes = null;
            return await _reader.NextResultAsync(cancellationToken).ConfigureAwait(false);
        }

        private Type GetColumnType(int ordinal)
        {
            if (_columnTypes == null)
                _columnTypes = ReadColumnTypes();

            // Gives null for an ordinal outside the cached array, so a bad ordinal goes on to the
            // inner reader to be rejected there.
            return ordinal >= 0 && ordinal < _columnTypes.Length ? _columnTypes[ordinal] : null;
        }

        /// <summary>
        /// The model's type of each result column that is a plain table column (SQLite names the
        /// table and column a result column comes from, whatever its alias).
        /// </summary>
        private Type[] ReadColumnTypes()
        {
            // Starts with every entry null, so any column left unmatched is not retyped.
            var types = new Type[_reader.FieldCount];
            var schema = _reader.GetSchemaTable();
            // Without base table and column names there is nothing to look up, so no column is
            // retyped.
            if (schema == null || !schema.Columns.Contains("BaseTableName") || !schema.Columns.Contains("BaseColumnName"))
                return types;

            // Row i of the schema table describes ordinal i, and the loop stops at whichever of
            // the two counts is shorter.
            for (var ordinal = 0; ordinal < types.Length && ordinal < schema.Rows.Count; ordinal++)
            {
                var row = schema.Rows[ordinal];
                // The as-casts turn DBNull (for example, an expression column with no base table)
                // into null, and Find answers null with null.
                types[ordinal] = SqliteColumnTypes.Find(row["BaseTableName"] as string, row["BaseColumnName"] as string);
            }
            return types;
        }

        private object ReadAs(int ordinal, Type type)
        {
            // Types without a TypeCode of their own, such as Guid, DateTimeOffset, TimeSpan and
            // byte[], report TypeCode.Object and are matched by the checks below instead.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return _reader.GetBoolean(ordinal);
                case TypeCode.Byte: return _reader.GetByte(ordinal);
                // Types that have no named getter on DbDataReader go through GetFieldValue<T>.
                case TypeCode.SByte: return _reader.GetFieldValue<sbyte>(ordinal);
                case TypeCode.Int16: return _reader.GetInt16(ordinal);
                case TypeCode.UInt16: return _reader.GetFieldValue<ushort>(ordinal);
                case TypeCode.Int32: return _reader.GetInt32(ordinal);
                case TypeCode.UInt32: return _reader.GetFieldValue<uint>(ordinal);
                case TypeCode.Int64: return _reader.GetInt64(ordinal);
                case TypeCode.UInt64: return _reader.GetFieldValue<ulong>(ordinal);
                case TypeCode.Single: return _reader.GetFloat(ordinal);
                case TypeCode.Double: return _reader.GetDouble(ordinal);
                case TypeCode.Decimal: return _reader.GetDecimal(ordinal);
                case TypeCode.DateTime: return _reader.GetDateTime(ordinal);
                case TypeCode.Char: return _reader.GetChar(ordinal);
                case TypeCode.String: return _reader.GetString(ordinal);
            }

            if (type == typeof(Guid))
                return _reader.GetGuid(ordinal);
            if (type == typeof(DateTimeOffset))
                return _reader.GetFieldValue<DateTimeOffset>(ordinal);
            if (type == typeof(TimeSpan))
                return _reader.GetFieldValue<TimeSpan>(ordinal);
            if (type == typeof(byte[]))
                return _reader.GetFieldValue<byte[]>(ordinal);

            // Any other mapped type keeps the inner reader's own value.
            return _reader.GetValue(ordinal);
        }

        #region Passed on to the inner reader

        public override int Depth
        {
            get { return _reader.Depth; }
        }

        public override int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        public override int VisibleFieldCount
        {
            get { return _reader.VisibleFieldCount; }
        }

        public override bool HasRows
        {
            get { return _reader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return _reader.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return _reader.RecordsAffected; }
        }

        /// <summary>
        /// Moving to the next row keeps the cached types, because they belong to the result set,
        /// not to the row.
        /// </summary>
        public override bool Read()
        {
            return _reader.Read();
        }

        public override Task<bool> ReadAsync(CancellationToken cancellationToken)
        {
            return _reader.ReadAsync(cancellationToken);
        }

        public override bool IsDBNull(int ordinal)
        {
            return _reader.IsDBNull(ordinal);
        }

        public override Task<bool> IsDBNullAsync(int ordinal, CancellationToken cancellationToken)
        {
            return _reader.IsDBNullAsync(ordinal, cancellationToken);
        }

        public override string GetName(int ordinal)
        {
            return _reader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return _reader.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return _reader.GetDataTypeName(ordinal);
        }

        public override DataTable GetSchemaTable()
        {
            return _reader.GetSchemaTable();
        }

        /// <summary>
        /// Typed getters do no model lookup. For example, GetValue on an int column gives an int
        /// while GetInt64 on the same column gives a long.
        /// </summary>
        public override bool GetBoolean(int ordinal)
        {
            return _reader.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return _reader.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return _reader.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return _reader.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return _reader.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return _reader.GetDouble(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return _reader.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return _reader.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return _reader.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return _reader.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return _reader.GetInt64(ordinal);
        }

        public override string GetString(int ordinal)
        {
            return _reader.GetString(ordinal);
        }

        public override T GetFieldValue<T>(int ordinal)
        {
            return _reader.GetFieldValue<T>(ordinal);
        }

        public override Task<T> GetFieldValueAsync<T>(int ordinal, CancellationToken cancellationToken)
        {
            return _reader.GetFieldValueAsync<T>(ordinal, cancellationToken);
        }

        public override Stream GetStream(int ordinal)
        {
            return _reader.GetStream(ordinal);
        }

        public override TextReader GetTextReader(int ordinal)
        {
            return _reader.GetTextReader(ordinal);
        }

        public override IEnumerator GetEnumerator()
        {
            // Records are read through this wrapper rather than the inner reader, so their values
            // are the retyped ones; passing false leaves the reader open when enumeration ends.
            return new DbEnumerator(this, false);
        }

        public override void Close()
        {
            _reader.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The inner reader is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
                _reader.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
