using System;
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    public class CompanyFileTests
    {
        [Fact]
        public void TheStart_CreatesOpensAndSavesThroughCompanyFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "huxley-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "demo.db");
            try
            {
                Assert.Equal(0, Example.Program.Main(new[] { path }));

                var connection = new SqlCeConnection(path);
                using (var unitOfWork = DataContextFactory.GetDataContext(connection, true))
                {
                    var account = ((IDataContext)unitOfWork).GetTable<Account>().Single();
                    Assert.Equal("1-1110", account.Identifier);
                    Assert.Equal("Harbour Cafe", ((IDataContext)unitOfWork).GetTable<Card>().Single().Name);
                }
                connection.RemoveCachedConnection();

                // The company-file manager refuses to make a file where one already is.
                Assert.Equal(1, Example.Program.Main(new[] { path }));
            }
            finally
            {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }
    }
}
