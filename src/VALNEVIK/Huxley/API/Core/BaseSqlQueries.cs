using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Named SQL texts read from an embedded resource (a compiled .resx) of the subclass's
    /// assembly. The texts for a database type other than the default are in the resource named
    /// "{base name}.{type}" (e.g. ...SqlQueries.SQLite); a text missing there, and every text of
    /// the default type, is read from the resource with the base name.
    /// </summary>
    public abstract class BaseSqlQueries
    {
        private static readonly ConcurrentDictionary<Tuple<Assembly, string>, ResourceManager> ResourceManagers =
            new ConcurrentDictionary<Tuple<Assembly, string>, ResourceManager>();

        private readonly DatabaseType _databaseType;
        private readonly string _resourceFileName;

        protected BaseSqlQueries(DatabaseType databaseType, string resourceFileName)
        {
            if (string.IsNullOrEmpty(resourceFileName)) throw new ArgumentNullException("resourceFileName");

            _databaseType = databaseType;
            _resourceFileName = resourceFileName;
        }

        /// <summary>
        /// The database type of the connection, or Unknown, then the default type.
        /// </summary>
        public DatabaseType DatabaseType
        {
            get { return _databaseType == DatabaseType.Unknown ? GetDefaultDatabaseType() : _databaseType; }
        }

        /// <summary>
        /// The database type from the runtime type name of a connection (e.g. "SqliteConnection");
        /// Unknown for a name not recognised.
        /// </summary>
        public static DatabaseType GetTypeByConnectionName(string connectionTypeName)
        {
            switch (connectionTypeName)
            {
                case "SqliteConnection":
                case "SQLiteConnection":
                    return DatabaseType.SQLite;
                case "SqlCeConnection":
                    return DatabaseType.SQLServerCompact;
                case "SqlConnection":
                    return DatabaseType.SQLServer;
                default:
                    return DatabaseType.Unknown;
            }
        }

        /// <summary>
        /// The manifest base name of the resource (without ".resources").
        /// </summary>
        protected abstract string GetResourceFileBaseName(string resourceName);

        protected abstract DatabaseType GetDefaultDatabaseType();

        /// <summary>
        /// The SQL text of the given name for this database type.
        /// </summary>
        protected string GetSqlFromResourceFile(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");

            var assembly = GetType().Assembly;
            var baseName = GetResourceFileBaseName(_resourceFileName);
            var databaseType = DatabaseType;

            string sql = null;
            if (databaseType != GetDefaultDatabaseType())
                sql = GetString(assembly, baseName + "." + databaseType, name);
            if (sql == null)
                sql = GetString(assembly, baseName, name);
            if (sql == null)
                throw new MissingManifestResourceException($"No SQL text '{name}' for {databaseType} in resource '{baseName}'.");

            return sql;
        }

        private static string GetString(Assembly assembly, string resourceBaseName, string name)
        {
            if (!assembly.GetManifestResourceNames().Contains(resourceBaseName + ".resources"))
                return null;

            var resourceManager = ResourceManagers.GetOrAdd(Tuple.Create(assembly, resourceBaseName), key => new ResourceManager(key.Item2, key.Item1));
            return resourceManager.GetString(name, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
