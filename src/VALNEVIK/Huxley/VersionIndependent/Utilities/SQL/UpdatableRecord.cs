/*
 * Holds one pending row as two parallel arrays indexed by column ordinal, values and set flags,
 * both sized from the column list. A fill callback, such as the one InsertDataToTable takes,
 * writes values through the Set methods. The reader then walks FieldCount with GetName, IsSet and
 * GetValue.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.VersionIndependent.Utilities.SQL
{
    /// <summary>
    /// One row to insert into a table, set by column ordinal. Columns left unset are left out of
    /// the insert, so they take the table's defaults.
    /// </summary>
    public class UpdatableRecord
    {
        private readonly IList<string> _columnNames;
        private readonly object[] _values;
        /// <summary>
        /// Kept apart from the values because a column set to null still counts as set and holds
        /// DBNull, while an unset column holds plain null.
        /// </summary>
        private readonly bool[] _isSet;

        public UpdatableRecord(IList<string> columnNames)
        {
            if (columnNames == null) throw new ArgumentNullException("columnNames");

            // The given list is kept as is, and both arrays are sized to its count at this point.
            _columnNames = columnNames;
            _values = new object[columnNames.Count];
            _isSet = new bool[columnNames.Count];
        }

        public int FieldCount
        {
            get { return _columnNames.Count; }
        }

        public string GetName(int ordinal)
        {
            return _columnNames[ordinal];
        }

        /// <summary>
        /// An unset column gives null, and a column set to null gives DBNull.Value. There is no
        /// range check here, so a bad ordinal throws from the array.
        /// </summary>
        public object GetValue(int ordinal)
        {
            return _values[ordinal];
        }

        public bool IsSet(int ordinal)
        {
            return _isSet[ordinal];
        }

        /// <summary>
        /// A null value is written as NULL.
        /// </summary>
        public void SetValue(int ordinal, object value)
        {
            // Every typed setter below routes through here, so all of them get this range error
            // and mark the column as set.
            if (ordinal < 0 || ordinal >= _values.Length)
                throw new ArgumentOutOfRangeException("ordinal", ordinal, $"The table has {_values.Length} columns.");

            _values[ordinal] = value ?? DBNull.Value;
            _isSet[ordinal] = true;
        }

        /// <summary>
        /// Each typed setter boxes its value and passes it to SetValue.
        /// </summary>
        public void SetString(int ordinal, string value)
        {
            SetValue(ordinal, value);
        }

        public void SetInt16(int ordinal, short value)
        {
            SetValue(ordinal, value);
        }

        public void SetInt32(int ordinal, int value)
        {
            SetValue(ordinal, value);
        }

        public void SetInt64(int ordinal, long value)
        {
            SetValue(ordinal, value);
        }

        public void SetDecimal(int ordinal, decimal value)
        {
            SetValue(ordinal, value);
        }

        public void SetDouble(int ordinal, double value)
        {
            SetValue(ordinal, value);
        }

        public void SetBoolean(int ordinal, bool value)
        {
            SetValue(ordinal, value);
        }

        public void SetDateTime(int ordinal, DateTime value)
        {
            SetValue(ordinal, value);
        }

        public void SetGuid(int ordinal, Guid value)
        {
            SetValue(ordinal, value);
        }
    }
}
