/*
 * Construction makes a unique temp folder and an empty file, builds the schema through a
 * short-lived context, then drops the cached connection. Disposal drops that connection again,
 * clears the SQLite pools and deletes the folder, so no open handle should keep the file from
 * being removed.
 */
using System;
using System.IO;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    /// <summary>
    /// A SQLite company file in a temp folder whose schema the program's own context creates.
    /// </summary>
    public sealed class CompanyFileDatabase : IDisposable
    {
        public CompanyFileDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "huxley-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Path_ = Path.Combine(Folder, "company.db");
            // Creating and then disposing the stream leaves an empty file and releases its handle
            // before the connection opens it.
            File.Create(Path_).Dispose();
            Connection = new SqlCeConnection(Path_);
            try
            {
                using (var context = DataContextFactory.GetDataContext(Connection, false))
                {
                    context.Database.EnsureCreated();
                }
            }
            catch
            {
                // If schema creation fails, the folder is removed before rethrowing, because the
                // caller never gets an instance it could dispose.
                Dispose();
                throw;
            }
            Connection.RemoveCachedConnection();
        }

        public string Folder { get; }

        public string Path_ { get; }

        public SqlCeConnection Connection { get; }

        public void Dispose()
        {
            Connection.RemoveCachedConnection();
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            // A folder that is still locked is left behind instead of failing the teardown.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
