/*
 * Tests that run business-layer managers and repositories against a SQLite company file. Each test
 * seeds rows through one data context, then reads or acts through a fresh one. Seed inserts rows,
 * submits them and drops the cached connection, so the next context starts anew. The balance test
 * does the same after its update, before it reads back. AccountHierarchy hands the balance update
 * the account ids to change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    /// <summary>
    /// The named SQL texts of SqlQueries and SqlEmbeddedQueries, run by their readers on a SQLite
    /// company file.
    /// </summary>
    public class SqlTextTests
    {
        [Fact]
        public void CategorySelectById_ReadsTheCategoryRow()
        {
            using (var file = new CompanyFileDatabase())
            {
                var category = new Category { CategoryName = "Retail", CategoryNumber = "R-01", CategoryDescription = "Shop sales" };
                // RecordID is read after Seed, so the test relies on the submit to fill in the new
                // row's id.
                Seed(file, context => context.GetTable<Category>().InsertOnSubmit(category));

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var read = (Category)ManagerFactory.GetManager<ISAPICategory>(unitOfWork).GetItemById(category.RecordID);

                    Assert.Equal(category.RecordID, read.RecordID);
                    Assert.Equal("Retail", read.CategoryName);
                    Assert.Equal("R-01", read.CategoryNumber);
                    Assert.Equal(category.UID, read.UID);
                    Assert.False(read.IsInactive);
                    // No row has the next id, so the manager returns null rather than throwing.
                    Assert.Null(ManagerFactory.GetManager<ISAPICategory>(unitOfWork).GetItemById(category.RecordID + 1));
                }
            }
        }

        [Fact]
        public void WagesPayrollCategoryItemExists_CountsOnlyWagesRows()
        {
            using (var file = new CompanyFileDatabase())
            {
                var wages = new WagesPayrollCategory { Description = "Base Hourly" };
                var tax = new TaxPayrollCategory { Description = "PAYG Withholding" };
                // Both categories go into the shared PayrollCategoryBase table, so only the row's
                // kind tells them apart.
                Seed(file, context =>
                {
                    context.GetTable<PayrollCategoryBase>().InsertOnSubmit(wages);
                    context.GetTable<PayrollCategoryBase>().InsertOnSubmit(tax);
                });

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var manager = ManagerFactory.GetManager<ISAPIWagesPayrollCategory>(unitOfWork);

                    Assert.True(manager.ItemExists(wages.RecordID));
                    // The tax row exists in the table but is not a wages row, so the wages manager
                    // reports false. The unseeded id 999 also gives false.
                    Assert.False(manager.ItemExists(tax.RecordID));
                    Assert.False(manager.ItemExists(999));
                }
            }
        }

        [Fact]
        public void AccountBalanceUpdate_AddsTheDeltaToEveryAccountOfTheHierarchy()
        {
            using (var file = new CompanyFileDatabase())
            {
                var header = new Account { AccountName = "Assets", AccountNumber = 10000, Identifier = "1-0000", IsHeader = true };
                var bank = new Account { AccountName = "Cheque Account", AccountNumber = 11110, Identifier = "1-1110" };
                var other = new Account { AccountName = "Sales", AccountNumber = 41000, Identifier = "4-1000" };
                var seeded = new[]
                {
                    new AccountBalance { Account = header, CurrentBalance = 100m },
                    new AccountBalance { Account = bank, CurrentBalance = 40.25m },
                    new AccountBalance { Account = other, CurrentBalance = 7m }
                };
                Seed(file, context =>
                {
                    foreach (var balance in seeded)
                        context.GetTable<AccountBalance>().InsertOnSubmit(balance);
                });

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // The factory's repository is cast to IAccountBalanceRepository to reach
                    // UpdateAccountCurrentBalances.
                    var repository = (IAccountBalanceRepository)new RepositoryFactory(new ProductProfile()).GetRepository<ISAPIAccountBalance>();
                    // The hierarchy holds the bank account and then its header. The delta is added
                    // to each: header 100 + 25.5 = 125.5, bank 40.25 + 25.5 = 65.75. Sales is not
                    // listed, so it should stay at 7.
                    repository.UpdateAccountCurrentBalances(unitOfWork, new AccountHierarchy(bank.RecordID, header.RecordID), 25.5m);
                }
                // Dropping the cached connection makes the reading context open anew, as Seed does
                // after each write.
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Keyed by AccountId, which is unique here because each account was seeded
                    // with exactly one balance row.
                    var balances = ((IDataContext)unitOfWork).GetTable<AccountBalance>().ToDictionary(b => b.AccountId);

                    Assert.Equal(125.5m, balances[header.RecordID].CurrentBalance);
                    Assert.Equal(65.75m, balances[bank.RecordID].CurrentBalance);
                    Assert.Equal(7m, balances[other.RecordID].CurrentBalance);
                    // The updated rows get a new row version, as SQL Server gives them.
                    Assert.NotEqual(seeded[0].ChangeCtr, balances[header.RecordID].ChangeCtr);
                    Assert.NotEqual(seeded[1].ChangeCtr, balances[bank.RecordID].ChangeCtr);
                    // The Sales row was outside the hierarchy, so its row version must be
                    // unchanged.
                    Assert.Equal(seeded[2].ChangeCtr, balances[other.RecordID].ChangeCtr);
                }
            }
        }

        [Fact]
        public void UserAccountUsagesInSystem_FindsAUserWhoPostedAJournal()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(new ProductProfile());
                var users = (IUserRepository)repositories.GetRepository<ISAPIUser>();
                var ben = (User)users.GetNewItem("Ben");
                var carl = (User)users.GetNewItem("Carl");
                Seed(file, context =>
                {
                    context.GetTable<User>().InsertOnSubmit(ben);
                    context.GetTable<User>().InsertOnSubmit(carl);
                });
                // This runs as a separate Seed after the users are submitted, so ben.RecordID
                // already holds Ben's id when the journal row is built.
                Seed(file, context => context.GetTable<JournalTransaction>().InsertOnSubmit(
                    new JournalTransaction { DateOccurred = new DateTime(2026, 3, 2), UserId = ben.RecordID }));

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Ben has a journal row carrying his UserId, so he counts as used. Carl has no
                    // rows, so he does not.
                    Assert.True(users.HasUsage(unitOfWork, ben.RecordID));
                    Assert.False(users.HasUsage(unitOfWork, carl.RecordID));
                }
            }
        }

        /// <summary>
        /// Runs the insert callback on its own context and submits it. It then removes the cached
        /// connection so later contexts see the committed rows.
        /// </summary>
        private static void Seed(CompanyFileDatabase file, Action<IDataContext> insert)
        {
            using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
            {
                insert(unitOfWork);
                unitOfWork.SubmitChanges();
            }
            file.Connection.RemoveCachedConnection();
        }

        /// <summary>
        /// The posting caller's list of an account and the headers above it.
        /// </summary>
        private sealed class AccountHierarchy : IAccountHierarchy
        {
            /// <summary>
            /// Ids in the order the caller gave them: the account first, then the headers above it.
            /// </summary>
            private readonly int[] _ids;

            /// <summary>
            /// The ids are not checked, so an empty or null list is stored as given.
            /// </summary>
            public AccountHierarchy(params int[] ids)
            {
                _ids = ids;
            }

            /// <summary>
            /// Returns a copy, so a caller changing the array leaves the hierarchy's ids as they
            /// were.
            /// </summary>
            public int[] ToArray() => (int[])_ids.Clone();

            /// <summary>
            /// Enumerates the stored ids in their given order.
            /// </summary>
            public IEnumerator<int> GetEnumerator() => ((IEnumerable<int>)_ids).GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
