using System;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.DataAccessLayer.Utilities
{
    public static class DbContextOptionsBuilderExtensions
    {
        /// <summary>
        /// The options of a company file context on the given connection. The company file is a
        /// SQLite database (standing in for SQL Server and SQL Server Compact); the context uses
        /// the connection as given and does not close it. The entity services the context hands to
        /// its entities are registered with it.
        /// </summary>
        public static DbContextOptions GetOptions(this DbContextOptionsBuilder builder, DbConnection connection)
        {
            if (builder == null) throw new ArgumentNullException("builder");
            if (connection == null) throw new ArgumentNullException("connection");

            return builder.UseSqlite(connection).UseEntityServices().Options;
        }
    }
}
