using System;
using System.Data;
using System.Data.Common;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    /// <summary>
    /// A typed input parameter for a SQL text run by the data context. It is not tied to a
    /// provider: the context hands it to Dapper as a parameter object, which binds its Value to
    /// the @Value placeholder of the text.
    /// </summary>
    public class QueryParameter<T> : DbParameter
    {
        public QueryParameter(T value)
        {
            Value = value;
            ResetDbType();
        }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = "Value";

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = string.Empty;

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        /// <summary>
        /// The database type that T maps to; Object for a type without a plain mapping.
        /// </summary>
        public override void ResetDbType()
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            IsNullable = !typeof(T).IsValueType || type != typeof(T);

            if (type == typeof(int)) DbType = DbType.Int32;
            else if (type == typeof(long)) DbType = DbType.Int64;
            else if (type == typeof(short)) DbType = DbType.Int16;
            else if (type == typeof(byte)) DbType = DbType.Byte;
            else if (type == typeof(bool)) DbType = DbType.Boolean;
            else if (type == typeof(decimal)) DbType = DbType.Decimal;
            else if (type == typeof(double)) DbType = DbType.Double;
            else if (type == typeof(DateTime)) DbType = DbType.DateTime;
            else if (type == typeof(Guid)) DbType = DbType.Guid;
            else if (type == typeof(string)) DbType = DbType.String;
            else DbType = DbType.Object;
        }
    }
}
