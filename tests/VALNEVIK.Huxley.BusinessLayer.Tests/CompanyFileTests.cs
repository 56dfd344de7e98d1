/*
 * Runs the business layer against real SQLite company files in temp folders. It covers the example
 * program end to end, seeding from string-only DataTables, the read-only mark, the major-version
 * check on upgrade, and login with role entitlements. Most tests go through InNewFile, which has
 * the company-file manager create the file and its settings, runs the test, then clears the SQLite
 * pools and deletes the folder. Each read or write opens its own connection and data context, and
 * calls RemoveCachedConnection once that context is disposed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Security.UserSecurity;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Example;
using VALNEVIK.Huxley.Services.API.Entities;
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
                // Main is expected to return 0 once it has created the file at the given path and
                // saved the sample account and card into it.
                Assert.Equal(0, Example.Program.Main(new[] { path }));

                var connection = new SqlCeConnection(path);
                using (var unitOfWork = DataContextFactory.GetDataContext(connection, true))
                {
                    var account = ((IDataContext)unitOfWork).GetTable<Account>().Single();
                    Assert.Equal("1-1110", account.Identifier);
                    Assert.Equal("Harbour Cafe", ((IDataContext)unitOfWork).GetTable<Card>().Single().Name);
                }
                // The cached connection is dropped before Main runs again on the same path.
                connection.RemoveCachedConnection();

                // The company-file manager refuses to make a file where one already is.
                Assert.Equal(1, Example.Program.Main(new[] { path }));
            }
            finally
            {
                // Pooled SQLite connections are cleared first, so that deleting the folder is not
                // blocked by a file that is still open.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void NewFile_SeededFromTables_HoldsEachValueInItsColumn()
        {
            InNewFile(new Version(1, 0), (path, manager) =>
            {
                var profiles = Table("CCme", "CCToEmail", "FromName", "ReplyToEmail", "SendEmailOption");
                // Every column of these tables holds strings, so the manager has to convert each
                // value to its column's type, as the asserts below show.
                profiles.Rows.Add("True", "", "Harbour Cafe", "reply@harbour.test", "1");
                manager.InsertCompanySendEmailProfile(profiles);
                var taxCodes = Table("id", "CodeType", "CalculationMethod", "Code", "CollectedBehaviour", "Description",
                    "IncludeInGstReturn", "IsSystem", "PayedBehaviour", "Rate", "RoundingMethod", "Threshold");
                taxCodes.Rows.Add("1", "1", "Standard", "GST", "1", "Goods and Services Tax", "True", "False", "1", "10", "Nearest", "0");
                manager.InsertTaxCodes(taxCodes);
                var accounts = Table("ParentPtr", "TaxCodeRecordId", "AccountDescription", "AccountName", "AccountNumber",
                    "AccountantLinkCode", "AcctType", "ChartLevel", "ClassificationForStatementOfCashFlow", "ConversionOpeningBalance",
                    "DisplayInLocalCurrency", "Identifier", "IsHeader", "IsImmutable", "IsSystem", "IsVisible", "LastCheckNumber",
                    "LastReconcileDate", "PostingDisabled", "ReportSubtotal", "SubAcctType");
                // DBNull leaves ParentPtr and LastReconcileDate empty, and the TaxCodeRecordId of
                // "1" matches the id given to the GST row above.
                accounts.Rows.Add(DBNull.Value, "1", "", "Cheque Account", "11110", "", "0", "2", "0", "0", "False", "1-1110",
                    "False", "False", "False", "True", "100", DBNull.Value, "False", "False", "1");
                manager.InsertAccounts(accounts);

                Read(path, context =>
                {
                    Assert.Equal("Harbour Cafe", context.GetTable<CompanySendEmailProfile>().Single().FromName);
                    var taxCode = context.GetTable<TaxCode>().Single();
                    // The text "10" must come back as the double 10, just as "11110" and "1" must
                    // come back as ints on the account.
                    Assert.Equal(("GST", 10d), (taxCode.Code, taxCode.Rate));
                    var account = context.GetTable<Account>().Single();
                    Assert.Equal(("Cheque Account", 11110, 1), (account.AccountName, account.AccountNumber, account.TaxCodeRecordId));
                });
            });
        }

        [Fact]
        public void MarkAsReadOnly_NewFileRefusesWrites()
        {
            InNewFile(new Version(1, 0), (path, manager) =>
            {
                manager.MarkAsReadOnly();

                var connection = new SqlCeConnection(path);
                // A fresh data context is opened after the mark, so the read-only state has to
                // come from the file itself.
                using (var unitOfWork = DataContextFactory.GetDataContext(connection, false))
                {
                    ((IDataContext)unitOfWork).GetTable<TaxCode>().InsertOnSubmit(new TaxCode { Code = "RO" });
                    // Queuing the insert is accepted, and the refusal only comes when
                    // SubmitChanges tries to write.
                    Assert.Throws<HuxleyDataSessionReadOnlyException>(() => unitOfWork.SubmitChanges());
                }
                connection.RemoveCachedConnection();
            });
        }

        [Fact]
        public void Upgrade_RefusesAFileMadeForAnotherMajorVersion()
        {
            InNewFile(new Version(7, 0, 0, 0), (path, manager) =>
            {
                manager.RunUpgradeProcess(path, new Version(7, 0));
                Assert.Throws<HuxleyApplicationException>(() => manager.RunUpgradeProcess(path, new Version(1, 0, 0, 0)));
            });
        }

        /// <summary>
        /// Runs a test on a new company file made by the program's company-file manager in a temp folder.
        /// </summary>
        private static void InNewFile(Version version, Action<string, SQLCompactCompanyFileManager> test)
        {
            var folder = Path.Combine(Path.GetTempPath(), "huxley-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "company.db");
            try
            {
                var manager = new SQLCompactCompanyFileManager(path);
                // Disposing DatabaseManager once the test has finished, including when it throws,
                // releases the manager's database before the folder is deleted.
                using (manager.DatabaseManager)
                {
                    manager.CreateDatabase(version, 0);
                    // Company settings are inserted before the test runs, so every test starts
                    // from a file that already holds them.
                    manager.InsertCompanySettings();
                    test(path, manager);
                }
            }
            finally
            {
                // This runs in finally so that the temp folder is removed even when the test
                // fails.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        private static DataTable Table(params string[] columns)
        {
            var table = new DataTable();
            foreach (var column in columns)
            {
                // Adding a column by name alone gives it the DataTable default type of string.
                table.Columns.Add(column);
            }
            return table;
        }

        private static void Read(string path, Action<IDataContext> read)
        {
            var connection = new SqlCeConnection(path);
            using (var context = DataContextFactory.GetDataContext(connection, true))
            {
                read(context);
            }
            // The cached connection is dropped only after the context has been disposed.
            connection.RemoveCachedConnection();
        }

        [Fact]
        public void UserEntitlements_OfALoggedInUser_AreTheirRolesEntitlements_AndTheNextUsersAfterALogout()
        {
            InNewFile(new Version(1, 0), (path, manager) =>
            {
                var connection = new SqlCeConnection(path);
                var fileProfiles = new FileProfileRepository();
                ISAPIFileProfile fileProfile;
                using (var dataContext = DataContextFactory.GetDataContext(connection, false))
                {
                    // The key data has to be created before the profile can be read back, and that
                    // profile is then handed to CompanyFile.
                    fileProfiles.CreateCompanyFileKeyData(dataContext);
                    fileProfile = fileProfiles.GetCompanyFileProfile(dataContext);
                }
                var serviceContext = new ExampleServiceContext("1.0");
                var companyFile = new CompanyFile(new ExampleApplication(serviceContext), connection, serviceContext, null, fileProfile);
                try
                {
                    using (var unitOfWork = companyFile.GetNewUnitOfWork(false))
                    {
                        var users = (IUserRepository)companyFile.RepositoryFactory.GetRepository<ISAPIUser>();
                        // Anna gets entitlement 12 as read-only and Ben gets 30 as writable, each
                        // through a role of their own.
                        foreach (var (name, entitlementId, readOnly) in new[] { ("Anna", 12, true), ("Ben", 30, false) })
                        {
                            var role = new Role { Name = name + " role" };
                            companyFile.RepositoryFactory.GetRepository<ISAPIRole>().Insert(unitOfWork, role);
                            // The role is submitted before its RecordID is read by the entitlement
                            // and the user on the next lines.
                            unitOfWork.SubmitChanges();
                            unitOfWork.GetTable<RoleEntitlement>().InsertOnSubmit(new RoleEntitlement { RoleId = role.RecordID, EntitlementId = entitlementId, IsReadOnly = readOnly });
                            var user = (User)users.GetNewItem(name);
                            user.RoleIds.Add(role.RecordID);
                            users.Insert(unitOfWork, user);
                            // The password set here, for example "Anna-42", is the one the logins
                            // below must match.
                            new UserSecurityManager((IUserDataRepository)companyFile.RepositoryFactory.GetRepository<ISAPIUserData>(), user).CreatePassword(unitOfWork, name + "-42");
                            // This second submit saves the role entitlement, the user and the
                            // password together.
                            unitOfWork.SubmitChanges();
                        }
                    }

                    Assert.True(companyFile.Login("Anna", "Anna-42"));
                    // After Anna logs in, only her role's entitlement 12 is expected, with its
                    // read-only flag.
                    var entitlement = (Entitlement)Assert.Single(companyFile.UserEntitlements.Entitlements);
                    Assert.Equal((12, true), ((int)entitlement.Id, entitlement.IsReadOnly));
                    companyFile.Logout();

                    // After Logout and Ben's login, the entitlements hold only Ben's 30, with
                    // nothing left over from Anna.
                    Assert.True(companyFile.Login("Ben", "Ben-42"));
                    Assert.Equal(30, (int)((Entitlement)Assert.Single(companyFile.UserEntitlements.Entitlements)).Id);
                    companyFile.Logout();
                }
                finally
                {
                    // The company file is disposed before its cached connection is dropped,
                    // including when an assert has failed.
                    companyFile.Dispose();
                }
                connection.RemoveCachedConnection();
            });
        }
    }
}
