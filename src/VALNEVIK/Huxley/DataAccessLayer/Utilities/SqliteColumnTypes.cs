using System;
using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    /// <summary>
    /// The .NET type of each table column of a company file, as the data model maps it. SQLite
    /// hands a stored value back as a long, double, string or byte array whatever the column
    /// holds, so the plain values of int, bool, decimal, date and Guid columns come back as
    /// other types than their readers expect; <see cref="ModelTypedDataReader"/> reads them as
    /// the types kept here.
    /// </summary>
    public static class SqliteColumnTypes
    {
        private static readonly ConcurrentDictionary<string, Type> ColumnTypes = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static volatile IModel _registeredModel;

        /// <summary>
        /// Takes the column types of every table of the model. An enum column is kept as its
        /// underlying number type, a column with a value converter as the type it stores.
        /// </summary>
        public static void Register(IModel model)
        {
            if (model == null) throw new ArgumentNullException("model");
            if (ReferenceEquals(_registeredModel, model))
                return;

            foreach (var entityType in model.GetEntityTypes())
            {
                var table = entityType.GetTableName();
                if (table == null)
                    continue;

                var storeObject = StoreObjectIdentifier.Table(table, entityType.GetSchema());
                foreach (var property in entityType.GetProperties())
                {
                    var column = property.GetColumnName(storeObject);
                    if (column != null)
                        ColumnTypes[Key(table, column)] = StoredType(property);
                }
            }
            _registeredModel = model;
        }

        /// <summary>
        /// The type of the table's column, or null for a column the model does not map.
        /// </summary>
        public static Type Find(string table, string column)
        {
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(column))
                return null;

            Type type;
            return ColumnTypes.TryGetValue(Key(table, column), out type) ? type : null;
        }

        private static Type StoredType(IProperty property)
        {
            var type = property.GetTypeMapping().Converter?.ProviderClrType ?? property.ClrType;
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.GetUnderlyingType(type) : type;
        }

        private static string Key(string table, string column)
        {
            return table + "." + column;
        }
    }
}
