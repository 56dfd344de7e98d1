/*
 * Tests business jobs against a real company file through the repository factory, with no mocks.
 * Most tests use one CompanyFileDatabase and follow the same two phases. First, a writable unit of
 * work stores records through the Save helpers, and each helper submits at once so its RecordID
 * can be passed to the next step. Then a second unit of work, usually read-only, reads the data
 * back and checks it through repository queries. The helpers share no state beyond the static
 * Profile, so the order inside a test matters only because later records refer to the IDs of
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.BankFeeds;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.AuditHistory;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Security.UserSecurity;
using VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.ValueObjects;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    /// <summary>
    /// Banking, inventory, utilities, security, audit and register jobs, each through the real
    /// repositories and factories on a SQLite company file.
    /// </summary>
    public class BankingInventoryUtilityTests
    {
        /// <summary>
        /// One ProductProfile is shared by every RepositoryFactory and every ProcessAspect call in
        /// these tests, so all repositories and aspects are resolved against the same profile.
        /// </summary>
        private static readonly ProductProfile Profile = new ProductProfile();

        /// <summary>
        /// Builds a fresh data context for one phase of a test. Pass readOnly as true for the
        /// phases that only read back; phases that write or call SubmitChanges use the default
        /// writable context.
        /// </summary>
        private static HuxleyDataContext NewUnitOfWork(CompanyFileDatabase file, bool readOnly = false)
        {
            // The file's cached connection is removed before each context is made, so a phase does
            // not start from the connection kept by the previous unit of work.
            file.Connection.RemoveCachedConnection();
            return DataContextFactory.GetDataContext(file.Connection, readOnly);
        }

        /// <summary>
        /// Stores a chart account and returns its new RecordID. The RecordID is only known after
        /// the SubmitChanges call at the end.
        /// </summary>
        private static int SaveAccount(RepositoryFactory repositories, IUnitOfWork uow, string identifier, string name)
        {
            var accounts = repositories.GetRepository<ISAPIAccount>();
            var account = (Account)accounts.GetNewItem();
            account.Identifier = identifier;
            account.AccountName = name;
            // The account number is the identifier with its hyphens removed, parsed as an int. For
            // example "1-1110" gives 11110. An identifier holding any other non-digit makes
            // int.Parse throw, and so does one whose digits exceed int range.
            account.AccountNumber = int.Parse(identifier.Replace("-", ""));
            accounts.Insert(uow, account);
            uow.SubmitChanges();
            return account.RecordID;
        }

        /// <summary>
        /// Stores a user and sets its password in the same unit of work. The user row and the
        /// password data are then submitted together.
        /// </summary>
        private static int SaveUser(RepositoryFactory repositories, IUnitOfWork uow, string userName, string password)
        {
            var users = repositories.GetRepository<ISAPIUser>();
            var user = (User)users.GetNewItem();
            user.UserName = userName;
            users.Insert(uow, user);
            // The security manager is built around the user object that was just inserted.
            // CreatePassword writes through the user-data repository before SubmitChanges runs, so
            // the password is stored in the same submit as the user.
            new UserSecurityManager((IUserDataRepository)repositories.GetRepository<ISAPIUserData>(), user).CreatePassword(uow, password);
            uow.SubmitChanges();
            return user.RecordID;
        }

        /// <summary>
        /// Stores a balanced two-line journal: creditAccountId is credited and debitAccountId is
        /// debited with the same amount. eventId may be null for a journal that is not tied to a
        /// business event.
        /// </summary>
        private static int SaveJournal(RepositoryFactory repositories, IUnitOfWork uow, int userId, int? eventId, DateTime date, int creditAccountId, int debitAccountId, decimal amount)
        {
            var journals = (IJournalTransactionRepository)repositories.GetRepository<ISAPIJournalTransaction>();
            var journal = (JournalTransaction)journals.GetNewItem();
            // This link is what GetJournalTransactionByBusinessEventId looks up later. Passing a
            // null eventId leaves the journal unattached.
            journal.BusinessEventId = eventId;
            journal.DateOccurred = date;
            journal.UserId = userId;
            // The credit line comes first and the debit line second. Both use the same amount, so
            // the journal nets to zero; for 120 the credit side is 120 and the debit side is 120.
            journal.JournalLines.Add(NewJournalLine(journals, creditAccountId, amount, true));
            journal.JournalLines.Add(NewJournalLine(journals, debitAccountId, amount, false));
            journals.Insert(uow, journal);
            uow.SubmitChanges();
            return journal.RecordID;
        }

        /// <summary>
        /// Stores a spend-money payment from bankId with one expense line for the whole amount and
        /// returns the payment's RecordID. The payment has no journal of its own here; callers that
        /// need account totals also call SaveJournal.
        /// </summary>
        private static int SaveSpendMoney(RepositoryFactory repositories, IUnitOfWork uow, int bankId, int expenseId, DateTime date, decimal amount)
        {
            var payments = (ICashPaymentEventRepository)repositories.GetRepository<ISAPICashPaymentEvent>();
            var payment = (CashPaymentEvent)payments.GetNewItem();
            payment.AccountId = bankId;
            payment.DateOccurred = date;
            payment.Description = "Paper";
            var line = payments.GetNewLine();
            line.AccountId = expenseId;
            // The line amount is set through Amount.Value, not by assigning Amount itself.
            line.Amount.Value = amount;
            payment.Lines.Add(line);
            payments.Insert(uow, payment);
            uow.SubmitChanges();
            return payment.RecordID;
        }

        /// <summary>
        /// One spend-money payment of 120 is posted as a journal that credits the bank and debits
        /// the expense account. The test checks both accounts' totals on that date, an empty later
        /// range and the unreconciled bank total.
        /// </summary>
        [Fact]
        public void SpendMoney_PostedJournal_ShowsInBothAccountsBalances()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                int bankId, expenseId, eventId;
                var date = new DateTime(2026, 3, 10);
                // The user is saved before the journal because SaveJournal needs a user id. The
                // payment is saved before the journal because the journal carries the payment's
                // RecordID as its business event.
                using (var uow = NewUnitOfWork(file))
                {
                    bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var userId = SaveUser(repositories, uow, "Administrator", "secret");
                    eventId = SaveSpendMoney(repositories, uow, bankId, expenseId, date, 120m);
                    SaveJournal(repositories, uow, userId, eventId, date, bankId, expenseId, 120m);
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var payments = repositories.GetRepository<ISAPICashPaymentEvent>();
                    var saved = (CashPaymentEvent)payments.GetItemById(uow, eventId);
                    // The payment has a single 120 line and no finance charge is set, so the whole
                    // 120 is expected as the non-finance-charge amount.
                    Assert.Equal(120m, saved.NonFinanceChargeAmount);

                    var journals = (IJournalTransactionRepository)repositories.GetRepository<ISAPIJournalTransaction>();
                    // Exactly one journal must be linked to the payment's event id. A second
                    // SaveJournal call with the same eventId would make this fail.
                    Assert.Single(journals.GetJournalTransactionByBusinessEventId(uow, eventId));
                    // A credit counts negative in the total, so the bank side reads -120 and the
                    // debited expense side reads +120 for the same single-day range.
                    Assert.Equal(-120m, journals.GetAccountTransactionTotal(uow, bankId, date, date));
                    Assert.Equal(120m, journals.GetAccountTransactionTotal(uow, expenseId, date, date));
                    // The range starts the day after the posting, so it holds no lines and the
                    // expected total is 0, not null.
                    Assert.Equal(0m, journals.GetAccountTransactionTotal(uow, bankId, date.AddDays(1), date.AddDays(30)));
                    // No ReconciledDate was set on any line, so the bank's whole -120 is still
                    // unreconciled.
                    Assert.Equal(-120m, journals.GetUnReconciledTotal(uow, bankId));
                }
            }
        }

        /// <summary>
        /// Builds one journal line that is not yet attached to a journal. The caller adds it to
        /// JournalLines before Insert; isCredit picks the side and amount stays positive on both
        /// sides.
        /// </summary>
        private static IJournalLine NewJournalLine(IJournalTransactionRepository journals, int accountId, decimal amount, bool isCredit)
        {
            var line = (JournalLine)journals.GetNewLine();
            line.AccountRecordId = accountId;
            line.Amount = amount;
            line.IsCredit = isCredit;
            return line;
        }

        /// <summary>
        /// Two spend-money payments are recorded against the clearing account. An electronic
        /// payment batch from the bank then carries only the 60 payment; the 15 payment must report
        /// that it is not included.
        /// </summary>
        [Fact]
        public void ElectronicPayment_OnlyThePaymentItCarriesIsIncluded()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var payments = (ICashPaymentEventRepository)repositories.GetRepository<ISAPICashPaymentEvent>();
                int includedId, otherId;
                using (var uow = NewUnitOfWork(file))
                {
                    var clearingId = SaveAccount(repositories, uow, "1-1180", "Electronic Clearing Account");
                    var bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var date = new DateTime(2026, 3, 12);
                    // Both payments go to the clearing account with the same date and expense
                    // line. They differ only in amount, so inclusion can depend only on which
                    // event the batch line names.
                    includedId = SaveSpendMoney(repositories, uow, clearingId, expenseId, date, 60m);
                    otherId = SaveSpendMoney(repositories, uow, clearingId, expenseId, date, 15m);

                    var batch = (CashPaymentEvent)payments.GetNewItem();
                    batch.AccountId = bankId;
                    batch.DateOccurred = date;
                    // The batch line points back to the original payment through OriginalEventId.
                    // That reference is what IsIncludedInElectronicPayment is expected to find.
                    var line = (CashPaymentEventElectronicPaymentFromCashPaymentLine)payments.GetNewElectronicPaymentFromCashPaymentLine();
                    line.OriginalEventId = includedId;
                    line.AccountId = clearingId;
                    // The line amount of 60 matches the included payment. Any amount would still
                    // name the payment through OriginalEventId; the test does not try a mismatch.
                    line.Amount = 60m;
                    batch.Lines.Add(line);
                    payments.Insert(uow, batch);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // The payment entity is loaded again in the read-only phase and passed in
                    // whole, not by id.
                    Assert.True(payments.IsIncludedInElectronicPayment(uow, payments.GetItemById(uow, includedId)));
                    Assert.False(payments.IsIncludedInElectronicPayment(uow, payments.GetItemById(uow, otherId)));
                }
            }
        }

        /// <summary>
        /// Sets a password when the user is stored, then checks authentication and a password
        /// change in a later phase. A third phase confirms that the change was persisted.
        /// </summary>
        [Fact]
        public void UserPassword_SetThenVerified_WrongOneRefused()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                using (var uow = NewUnitOfWork(file))
                {
                    SaveUser(repositories, uow, "Clerk", "Opal-42");
                }

                // This phase stays writable because ChangePassword writes new password data that
                // is submitted at the end.
                using (var uow = NewUnitOfWork(file))
                {
                    var user = ((IUserRepository)repositories.GetRepository<ISAPIUser>()).GetUserByUserName(uow, "Clerk");
                    var security = new UserSecurityManager((IUserDataRepository)repositories.GetRepository<ISAPIUserData>(), user);
                    Assert.True(security.AuthenticateUser(uow, "Opal-42"));
                    // Authentication is expected to be case-sensitive: the same text with a
                    // lower-case first letter is refused.
                    Assert.False(security.AuthenticateUser(uow, "opal-42"));
                    // A change with the wrong current password returns false. The next line shows
                    // that this refusal does not stop a later change with the right password.
                    Assert.False(security.ChangePassword(uow, "wrong", "Topaz-7"));
                    Assert.True(security.ChangePassword(uow, "Opal-42", "Topaz-7"));
                    uow.SubmitChanges();
                }

                // A new context reads the stored data, so the old password must now fail and the
                // new one must pass. This proves the SubmitChanges above persisted the change.
                using (var uow = NewUnitOfWork(file))
                {
                    var user = ((IUserRepository)repositories.GetRepository<ISAPIUser>()).GetUserByUserName(uow, "Clerk");
                    var security = new UserSecurityManager((IUserDataRepository)repositories.GetRepository<ISAPIUserData>(), user);
                    Assert.False(security.AuthenticateUser(uow, "Opal-42"));
                    Assert.True(security.AuthenticateUser(uow, "Topaz-7"));
                }
            }
        }

        /// <summary>
        /// Saves a two-line general journal for 500, then stores a reversed duplicate linked to it.
        /// The test checks that the reversal flips each line's side, keeps the amounts, and is
        /// found by the original's id.
        /// </summary>
        [Fact]
        public void GeneralJournal_SavedAndReversedCopy_FlipsEachLineSide()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                int originalId, reversalId, bankId, equityId;
                using (var uow = NewUnitOfWork(file))
                {
                    bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    equityId = SaveAccount(repositories, uow, "3-1000", "Owner's Capital");
                    var journals = (IGeneralAccountingEventRepository)repositories.GetRepository<ISAPIGeneralAccountingEvent>();
                    var entry = (GeneralAccountingEvent)journals.GetNewItem();
                    entry.DateOccurred = new DateTime(2026, 1, 5);
                    entry.Memo = "Capital injected";
                    // The bank is debited and the capital account credited, both for 500, so the
                    // entry balances.
                    entry.Lines.Add(NewGeneralJournalLine(journals, bankId, 500m, false));
                    entry.Lines.Add(NewGeneralJournalLine(journals, equityId, 500m, true));
                    journals.Insert(uow, entry);
                    uow.SubmitChanges();
                    // The original RecordID is read after SubmitChanges because the reversal has
                    // to refer to it.
                    originalId = entry.RecordID;

                    // GetDuplicateItem gives a separate entity. Reverse is called on the copy, so
                    // the original saved above keeps its sides.
                    var reversal = (GeneralAccountingEvent)journals.GetDuplicateItem(entry);
                    reversal.Reverse();
                    // ReversalBusinessEventId ties the copy to the original.
                    // GetGeneralAccountingEventByReversalId relies on this link further down.
                    reversal.ReversalBusinessEventId = originalId;
                    journals.Insert(uow, reversal);
                    uow.SubmitChanges();
                    reversalId = reversal.RecordID;
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var journals = (IGeneralAccountingEventRepository)repositories.GetRepository<ISAPIGeneralAccountingEvent>();
                    var original = (GeneralAccountingEvent)journals.GetItemById(uow, originalId);
                    var reversal = (GeneralAccountingEvent)journals.GetItemById(uow, reversalId);
                    // Lines and BusinessEventLine are both read back: the counts come from Lines,
                    // and the per-account side and amount checks use BusinessEventLine.
                    Assert.Equal(2, original.Lines.Count);
                    Assert.Equal(2, reversal.Lines.Count);
                    // The original bank line was a debit (IsCredit false). The reversal's bank
                    // line must be a credit and its equity line a debit, while the amount stays
                    // 500.
                    Assert.False(original.BusinessEventLine.Single(l => l.AccountId == bankId).IsCredit);
                    Assert.True(reversal.BusinessEventLine.Single(l => l.AccountId == bankId).IsCredit);
                    Assert.False(reversal.BusinessEventLine.Single(l => l.AccountId == equityId).IsCredit);
                    Assert.Equal(500m, reversal.BusinessEventLine.Single(l => l.AccountId == equityId).Amount);
                    Assert.Single(journals.GetGeneralAccountingEventByReversalId(uow, originalId));
                }
            }
        }

        /// <summary>
        /// Builds one general journal line that is not yet attached to an entry. The caller adds it
        /// to the entry's Lines before Insert.
        /// </summary>
        private static ISAPIGeneralAccountingEventLine NewGeneralJournalLine(IGeneralAccountingEventRepository journals, int accountId, decimal amount, bool isCredit)
        {
            var line = (GeneralAccountingEventLine)journals.GetNewLine();
            line.AccountId = accountId;
            line.Amount = amount;
            line.IsCredit = isCredit;
            return line;
        }

        /// <summary>
        /// A payment and its journal are posted to a secondary bank account, and the secondary
        /// account is combined into the primary one. Afterwards the payment and the bank side of
        /// the journal must belong to the primary account.
        /// </summary>
        [Fact]
        public void CombineAccounts_MovesPaymentsAndJournalLinesToThePrimaryAccount()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                int primaryId, secondaryId, expenseId, eventId;
                var date = new DateTime(2026, 2, 1);
                using (var uow = NewUnitOfWork(file))
                {
                    primaryId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    secondaryId = SaveAccount(repositories, uow, "1-1120", "Old Cheque Account");
                    expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var userId = SaveUser(repositories, uow, "Administrator", "secret");
                    // The payment and the journal both use secondaryId as the bank account, so
                    // both have to be moved by the combine.
                    eventId = SaveSpendMoney(repositories, uow, secondaryId, expenseId, date, 75m);
                    SaveJournal(repositories, uow, userId, eventId, date, secondaryId, expenseId, 75m);

                    var pair = new AccountPair { PrimaryAccountId = primaryId, SecondaryAccountId = secondaryId };
                    // ProcessAspect resolves the ICombineAccounts aspect for the profile and calls
                    // the lambda with the unit of work and the trailing arguments. args[0] is the
                    // pair passed last and is cast back to IAccountPair.
                    RepositoryFactory.ProcessAspect<ICombineAccounts>(Profile, uow, (aspect, u, args) => aspect.CombineAccounts(u, (IAccountPair)args[0]), pair);
                    // The combine's changes are only persisted by this SubmitChanges call in the
                    // same unit of work.
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var payment = (CashPaymentEvent)repositories.GetRepository<ISAPICashPaymentEvent>().GetItemById(uow, eventId);
                    Assert.Equal(primaryId, payment.AccountId);
                    var journals = (IJournalTransactionRepository)repositories.GetRepository<ISAPIJournalTransaction>();
                    // The -75 credit now sums under the primary account, the secondary sums to 0
                    // for that date, and the debited expense stays at +75.
                    Assert.Equal(-75m, journals.GetAccountTransactionTotal(uow, primaryId, date, date));
                    Assert.Equal(0m, journals.GetAccountTransactionTotal(uow, secondaryId, date, date));
                    Assert.Equal(75m, journals.GetAccountTransactionTotal(uow, expenseId, date, date));
                }
            }
        }

        /// <summary>
        /// Saves an inventoried item with 30 units valued at 150, then reads the average cost. It
        /// also shows how an unsaved quantity change is seen by the quantity and value queries with
        /// and without their final flag.
        /// </summary>
        [Fact]
        public void InventoriedItem_OnHandAverageCostAndOriginalQuantity()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
                using (var uow = NewUnitOfWork(file))
                {
                    var item = (Item)items.GetNewItem();
                    item.ItemNumber = "WID-1";
                    item.ItemName = "Widget";
                    var inventoried = (InventoriedItem)items.GetNewInventoriedItem();
                    inventoried.QuantityOnHandForPurchasesAndAdjustments = 30;
                    inventoried.CurrentValueOnHandForPurchasesAndAdjustments = 150m;
                    ((IItem)item).InventoriedItem = inventoried;
                    items.Insert(uow, item);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file))
                {
                    var itemId = items.GetItemIdByItemNumber(uow, "WID-1");
                    // The method name is used as it stands; it must report true for an item stored
                    // with an inventoried part.
                    Assert.True(items.IsItemExistIsInventoriedItem(uow, itemId));
                    // The average cost is the stored value divided by the stored quantity: 150 /
                    // 30 = 5.
                    Assert.Equal(5m, items.GetOnHandAverageCostForPurchasesAndAdjustments(uow, itemId));

                    var inventoried = (InventoriedItem)((IItem)items.GetItemById(uow, itemId)).InventoriedItem;
                    // This change is made in memory and never submitted.
                    inventoried.QuantityOnHandForPurchasesAndAdjustments = 40;
                    // Without the flag, the call is expected to see the unsubmitted 40. With true
                    // it is expected to return the stored 30, and the stored value of 150 is
                    // likewise read with true.
                    Assert.Equal(40d, items.GetOnHandQuantityForPurchasesAndAdjustments(uow, itemId));
                    Assert.Equal(30d, items.GetOnHandQuantityForPurchasesAndAdjustments(uow, itemId, true));
                    Assert.Equal(150m, items.GetCurrentValueOnHandForPurchasesAndAdjustments(uow, itemId, true));
                }
            }
        }

        /// <summary>
        /// Saves a money transfer of 250 between two bank accounts, then checks the cached amount.
        /// It also checks that a reversed duplicate, stored as a new record, swaps the two
        /// accounts.
        /// </summary>
        [Fact]
        public void TransferMoney_SavedCachesTheAmountAndReverseSwapsAccounts()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var transfers = repositories.GetRepository<ISAPITransferMoneyEvent>();
                int chequeId, savingsId, transferId;
                using (var uow = NewUnitOfWork(file))
                {
                    chequeId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    savingsId = SaveAccount(repositories, uow, "1-1120", "Savings Account");
                    var transfer = (TransferMoneyEvent)transfers.GetNewItem();
                    transfer.DateOccurred = new DateTime(2026, 4, 1);
                    transfer.FromAccountId = chequeId;
                    transfer.ToAccountId = savingsId;
                    transfer.Amount = 250m;
                    transfers.Insert(uow, transfer);
                    uow.SubmitChanges();
                    // The transfer's RecordID is kept so the second phase can load it and compare
                    // it with the reversal's id.
                    transferId = transfer.RecordID;
                }

                using (var uow = NewUnitOfWork(file))
                {
                    var saved = (TransferMoneyEvent)transfers.GetItemById(uow, transferId);
                    // After the save, CachedAmount is expected to equal the 250 that was set on
                    // Amount.
                    Assert.Equal(250m, saved.CachedAmount);
                    Assert.Equal(chequeId, saved.FromAccountId);
                    Assert.Equal(savingsId, saved.ToAccountId);

                    // The reversal is duplicated from the loaded transfer and inserted in the same
                    // writable phase. It must get a new RecordID and must not overwrite the
                    // original.
                    var reversal = (TransferMoneyEvent)transfers.GetDuplicateItem(saved);
                    reversal.Reverse();
                    transfers.Insert(uow, reversal);
                    uow.SubmitChanges();
                    Assert.NotEqual(transferId, reversal.RecordID);
                    // Reverse swaps the accounts (savings becomes From and cheque becomes To) and
                    // leaves the amount at 250, not negated.
                    Assert.Equal(savingsId, reversal.FromAccountId);
                    Assert.Equal(chequeId, reversal.ToAccountId);
                    Assert.Equal(250m, reversal.Amount);
                }
            }
        }

        /// <summary>
        /// Two receipts are recorded into undeposited funds. A bank deposit line names only the 80
        /// receipt, so only that receipt counts as included in a deposit; the 20 receipt is still
        /// waiting.
        /// </summary>
        [Fact]
        public void ReceiveMoney_OnlyTheDepositedReceiptIsIncludedInTheBankDeposit()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var receipts = (ICashReceiptEventRepository)repositories.GetRepository<ISAPICashReceiptEvent>();
                int depositedId, waitingId;
                using (var uow = NewUnitOfWork(file))
                {
                    var undepositedId = SaveAccount(repositories, uow, "1-1210", "Undeposited Funds");
                    var bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var incomeId = SaveAccount(repositories, uow, "4-1000", "Interest Income");
                    depositedId = SaveReceipt(receipts, uow, undepositedId, incomeId, 80m);
                    waitingId = SaveReceipt(receipts, uow, undepositedId, incomeId, 20m);

                    var deposit = (CashReceiptEvent)receipts.GetNewItem();
                    deposit.AccountId = bankId;
                    deposit.DateOccurred = new DateTime(2026, 5, 2);
                    // The deposit line refers to its receipt through OriginalEventId, and the
                    // line's account is the undeposited-funds account the receipt was recorded to.
                    var line = (CashReceiptEventBankDepositFromCashReceiptLine)receipts.GetNewBankDepositFromCashReceiptLine();
                    line.OriginalEventId = depositedId;
                    line.AccountId = undepositedId;
                    line.Amount = 80m;
                    deposit.Lines.Add(line);
                    receipts.Insert(uow, deposit);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // Each receipt is loaded again in the read-only phase and passed as an entity.
                    // Inclusion is decided for that receipt alone.
                    Assert.True(receipts.IsIncludedInBankDeposit(uow, receipts.GetItemById(uow, depositedId)));
                    Assert.False(receipts.IsIncludedInBankDeposit(uow, receipts.GetItemById(uow, waitingId)));
                }
            }
        }

        /// <summary>
        /// Stores a receipt into accountId with one income line for the whole amount and returns
        /// its RecordID. All receipts from this helper share one fixed date.
        /// </summary>
        private static int SaveReceipt(ICashReceiptEventRepository receipts, IUnitOfWork uow, int accountId, int incomeId, decimal amount)
        {
            var receipt = (CashReceiptEvent)receipts.GetNewItem();
            receipt.AccountId = accountId;
            receipt.DateOccurred = new DateTime(2026, 5, 1);
            var line = receipts.GetNewLine();
            line.AccountId = incomeId;
            line.Amount.Value = amount;
            receipt.Lines.Add(line);
            receipts.Insert(uow, receipt);
            uow.SubmitChanges();
            return receipt.RecordID;
        }

        /// <summary>
        /// Stores one payment dated the day before the new year and one dated on the new year's
        /// first day, then runs the new financial year. Only the earlier payment must become
        /// locked.
        /// </summary>
        [Fact]
        public void StartNewFinancialYear_LocksOnlyEventsDatedBeforeTheNewYear()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var newYear = new DateTime(2026, 7, 1);
                int lastYearId, newYearId;
                using (var uow = NewUnitOfWork(file))
                {
                    var bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    lastYearId = SaveSpendMoney(repositories, uow, bankId, expenseId, newYear.AddDays(-1), 10m);
                    // The second payment falls exactly on the new year's first day. This shows the
                    // boundary: events on that day are not locked, only those strictly before it.
                    newYearId = SaveSpendMoney(repositories, uow, bankId, expenseId, newYear, 10m);

                    // The aspect is resolved for the profile, and args[0] is the new-year date
                    // passed as the last argument, cast back to DateTime.
                    RepositoryFactory.ProcessAspect<IStartNewFinancialYear>(Profile, uow, (aspect, u, args) => aspect.StartNewFinancialYear(u, (DateTime)args[0]), newYear);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var payments = repositories.GetRepository<ISAPICashPaymentEvent>();
                    var lastYear = (CashPaymentEvent)payments.GetItemById(uow, lastYearId);
                    var thisYear = (CashPaymentEvent)payments.GetItemById(uow, newYearId);
                    // A locked event reports both IsEditable and IsDeletable as false. The event
                    // on the boundary day keeps both true.
                    Assert.False(lastYear.IsEditable);
                    Assert.False(lastYear.IsDeletable);
                    Assert.True(thisYear.IsEditable);
                    Assert.True(thisYear.IsDeletable);
                }
            }
        }

        /// <summary>
        /// Sets up bank feeds in steps and checks IsBankFeedsSetUp before and after. It then links
        /// one feed transaction to the bank side of a journal and sets status 2 on that transaction
        /// only.
        /// </summary>
        [Fact]
        public void BankFeed_LinkedAccountMatchedLineAndStatusUpdate()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var feedTransactions = (IBankFeedTransactionRepository)repositories.GetRepository<ISAPIBankFeedTransaction>();
                var feedLinks = (IBankFeedJournalLineRepository)repositories.GetRepository<ISAPIBankFeedJournalLine>();
                int matchedId, otherId, journalLineId;
                using (var uow = NewUnitOfWork(file))
                {
                    var bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var userId = SaveUser(repositories, uow, "Administrator", "secret");
                    // The journal credits the bank for 42 with no business event. Its bank-side
                    // line is the one the feed transaction will be matched to.
                    var journalId = SaveJournal(repositories, uow, userId, null, new DateTime(2026, 6, 3), bankId, expenseId, 42m);
                    // The line id is read straight from the JournalLine table, filtered by journal
                    // and by the bank account. This is needed because SaveJournal returns only the
                    // journal's id.
                    journalLineId = ((IDataContext)uow).GetTable<JournalLine>().Single(l => l.JournalTransactionRecordId == journalId && l.AccountRecordId == bankId).RecordID;

                    // The feed account is inserted through the raw table with no AccountId, so it
                    // is not yet linked to a chart account.
                    var feedAccount = new BankFeedAccount { BankAccountName = "Everyday", TranslatorAccountId = "T-1" };
                    ((IDataContext)uow).GetTable<BankFeedAccount>().InsertOnSubmit(feedAccount);
                    uow.SubmitChanges();
                    // With an unlinked feed account and no feed event, setup must report false.
                    Assert.False(feedTransactions.IsBankFeedsSetUp(uow));
                    // The account link and the feed event are added together before the next
                    // check. The test therefore does not show which of the two the setup check
                    // needs.
                    feedAccount.AccountId = bankId;
                    var feedEvent = new BankFeedEvent { BankFeedAccountId = feedAccount.RecordID };
                    ((IDataContext)uow).GetTable<BankFeedEvent>().InsertOnSubmit(feedEvent);
                    uow.SubmitChanges();
                    Assert.True(feedTransactions.IsBankFeedsSetUp(uow));

                    // Both feed transactions belong to the same feed event. Only the 42 one
                    // matches the journal amount and is linked below.
                    matchedId = SaveFeedTransaction(feedTransactions, uow, feedEvent.RecordID, 42m);
                    otherId = SaveFeedTransaction(feedTransactions, uow, feedEvent.RecordID, 7m);
                    var link = (BankFeedJournalLine)feedLinks.GetNewItem();
                    link.BankFeedTransactionId = matchedId;
                    link.JournalLineId = journalLineId;
                    feedLinks.Insert(uow, link);
                    // The status is set by id list in this unit of work and submitted with the
                    // link. 2 is a raw status value cast to the enum.
                    feedTransactions.UpdateStatus(uow, new[] { matchedId }, (FeedTransactionStatus)2);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // Exactly one link must exist for the matched transaction, and it must point
                    // at the bank-side journal line. The unmatched transaction has no links.
                    Assert.Equal(journalLineId, ((BankFeedJournalLine)Assert.Single(feedLinks.GetItemsByBankFeedTransactionId(uow, matchedId))).JournalLineId);
                    Assert.Empty(feedLinks.GetItemsByBankFeedTransactionId(uow, otherId));
                    Assert.Single(feedLinks.GetItemsByJournalLines(uow, new[] { journalLineId }));
                    // Status is read back as a number. The matched transaction holds 2, and the
                    // other keeps 0 because it was never in the id list.
                    Assert.Equal(2, ((BankFeedTransaction)feedTransactions.GetItemById(uow, matchedId)).Status);
                    Assert.Equal(0, ((BankFeedTransaction)feedTransactions.GetItemById(uow, otherId)).Status);
                }
            }
        }

        /// <summary>
        /// Stores a feed transaction under the given feed event and returns its RecordID. The date
        /// and description are fixed, so transactions differ only by amount.
        /// </summary>
        private static int SaveFeedTransaction(IBankFeedTransactionRepository feedTransactions, IUnitOfWork uow, int feedEventId, decimal amount)
        {
            var transaction = (BankFeedTransaction)feedTransactions.GetNewItem();
            transaction.BankFeedEventId = feedEventId;
            transaction.Date = new DateTime(2026, 6, 3);
            transaction.Amount = amount;
            transaction.Description = "Card purchase";
            feedTransactions.Insert(uow, transaction);
            uow.SubmitChanges();
            return transaction.RecordID;
        }

        /// <summary>
        /// Stores and reads back one audit history entry. It then checks the notifier's cache
        /// filter and how the helper chooses Insert or Update from a list of changes.
        /// </summary>
        [Fact]
        public void AuditHistory_SavedRecordAndNotificationCacheKeepsOnlyWatchedTypes()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var history = repositories.GetRepository<ISAPIAuditHistory>();
                using (var uow = NewUnitOfWork(file))
                {
                    var entry = (AuditHistory)history.GetNewItem();
                    entry.ResourceId = 12;
                    entry.ResourceName = "Acme Supplies";
                    // EntityType and Operation are stored as the enum names through ToString, not
                    // as numbers.
                    entry.EntityType = AuditHistoryTypes.Supplier.ToString();
                    entry.ResourceType = "Card_Name";
                    entry.OldValue = "Acme";
                    entry.NewValue = "Acme Supplies";
                    entry.Operation = AuditHistoryOperationType.Update.ToString();
                    entry.DateCreated = new DateTime(2026, 6, 1);
                    entry.CorrelationId = Guid.NewGuid();
                    history.Insert(uow, entry);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // GetAllItemsE must return exactly this one entry, with both old and new
                    // values kept.
                    var saved = (AuditHistory)Assert.Single(history.GetAllItemsE(uow));
                    Assert.Equal("Acme", saved.OldValue);
                    Assert.Equal("Acme Supplies", saved.NewValue);
                }

                // The notifier is built with null for both constructor arguments. Only its
                // in-memory cache is used here, and no file or unit of work is touched.
                var notifier = new AuditHistoryNotifier(null, null);
                notifier.CacheAuditHistoryChanges(new AuditHistoryDetails { EntityType = AuditHistoryTypes.Supplier.ToString() });
                // The assertion expects the Supplier entry to be kept and the "Customer" entry to
                // be dropped from the cache.
                notifier.CacheAuditHistoryChanges(new AuditHistoryDetails { EntityType = "Customer" });
                Assert.Equal(AuditHistoryTypes.Supplier.ToString(), Assert.Single(notifier.AuditHistoryChangesCache).EntityType);

                var helper = new AuditableHelper<AuditHistoryDetails>();
                // A change with only a new value counts as Insert, and one with both old and new
                // values counts as Update.
                Assert.Equal(AuditHistoryOperationType.Insert, helper.GetAuditHistoryOperationType(new List<IAuditHistoryChange> { new AuditHistoryChange { NewValue = "x" } }));
                Assert.Equal(AuditHistoryOperationType.Update, helper.GetAuditHistoryOperationType(new List<IAuditHistoryChange> { new AuditHistoryChange { OldValue = "a", NewValue = "b" } }));
            }
        }

        /// <summary>
        /// Saves one adjustment line, then three inventory pools for one item: an open normal pool
        /// of 8 in the shop, a closed normal pool of 100 in the shop, and an open negative pool of
        /// -2 in the store. The on-hand queries must count only the pools that suit each query.
        /// </summary>
        [Fact]
        public void InventoryAdjustment_OnHandByLocationCountsOnlyOpenPoolsOfTheRightKind()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
                var pools = (IInventoryPoolRepository)repositories.GetRepository<ISAPIInventoryPool>();
                var adjustments = (IInventoryAdjustmentEventRepository)repositories.GetRepository<ISAPIInventoryAdjustmentEvent>();
                int itemId, shopId, storeId, adjustmentId;
                using (var uow = NewUnitOfWork(file))
                {
                    var item = (Item)items.GetNewItem();
                    item.ItemNumber = "WID-1";
                    item.ItemName = "Widget";
                    var inventoried = (InventoriedItem)items.GetNewInventoriedItem();
                    inventoried.QuantityOnHandForPurchasesAndAdjustments = 10;
                    inventoried.CurrentValueOnHandForPurchasesAndAdjustments = 50m;
                    ((IItem)item).InventoriedItem = inventoried;
                    items.Insert(uow, item);
                    uow.SubmitChanges();
                    itemId = item.RecordID;
                    shopId = SaveLocation(repositories, uow, "SHOP");
                    storeId = SaveLocation(repositories, uow, "STORE");

                    var adjustment = (InventoryAdjustmentEvent)adjustments.GetNewItem();
                    adjustment.DateOccurred = new DateTime(2026, 8, 1);
                    adjustment.Memo = "Stocktake";
                    var line = (InventoryAdjustmentEventLine)adjustments.GetNewLine();
                    line.ItemId = itemId;
                    line.LocationId = storeId;
                    // Removing 2 units at a unit cost of 5 gives a line amount of -2 × 5 = -10.
                    line.UnitCount = -2;
                    line.UnitAmount = 5m;
                    line.Amount = -10m;
                    adjustment.Lines.Add(line);
                    adjustments.Insert(uow, adjustment);
                    uow.SubmitChanges();
                    adjustmentId = adjustment.RecordID;

                    // The 8 units at 5 are what the shop counts. The closed pool of 100 must be
                    // left out of every total below.
                    SavePool(pools, uow, itemId, shopId, InventoryPoolType.Normal, 8, 5m, false);
                    SavePool(pools, uow, itemId, shopId, InventoryPoolType.Normal, 100, 5m, true);
                    // The negative pool in the store stores -2 as its quantity and has type
                    // Negative.
                    SavePool(pools, uow, itemId, storeId, InventoryPoolType.Negative, -2, 5m, false);
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var saved = (InventoryAdjustmentEvent)adjustments.GetItemById(uow, adjustmentId);
                    Assert.Equal(-2m, ((InventoryAdjustmentEventLine)Assert.Single(saved.Lines)).UnitCount);

                    // The shop reads 8 because the closed 100 is excluded. The store reads -2
                    // because the by-location total counts the negative pool.
                    Assert.Equal(8d, pools.GetQuantityOnHandByItemAndLocation(uow, itemId, shopId));
                    Assert.Equal(-2d, pools.GetQuantityOnHandByItemAndLocation(uow, itemId, storeId));
                    // For purchases and adjustments the store reads 0, so that query leaves out
                    // the negative pool.
                    Assert.Equal(0d, pools.GetQuantityOnHandForPurchasesAndAdjustmentsByLocation(uow, itemId, storeId));
                    // The item total across locations is 8 + (-2) = 6, again without the closed
                    // pool.
                    Assert.Equal(6d, pools.GetQuantityOnHandByItem(uow, itemId));
                    // The item id is passed twice, but the result is indexed by item id, so one
                    // entry is read. It holds count 8 and value 8 × 5 = 40, which means the
                    // negative pool is left out of this query.
                    var countAndValue = pools.GetCurrentCountAndValueByItemIds(uow, new[] { itemId, itemId })[itemId];
                    Assert.Equal(8d, countAndValue.Count);
                    Assert.Equal(40m, countAndValue.Value);
                }
            }
        }

        /// <summary>
        /// Stores a location whose identifier and name are the same string and returns its
        /// RecordID.
        /// </summary>
        private static int SaveLocation(RepositoryFactory repositories, IUnitOfWork uow, string identifier)
        {
            var locations = repositories.GetRepository<ISAPILocation>();
            var location = (Location)locations.GetNewItem();
            location.Identifier = identifier;
            location.Name = identifier;
            locations.Insert(uow, location);
            uow.SubmitChanges();
            return location.RecordID;
        }

        /// <summary>
        /// Stores one inventory pool for an item and location. The type is stored as its int value,
        /// and isClosed marks a pool that the on-hand queries above leave out.
        /// </summary>
        private static void SavePool(IInventoryPoolRepository pools, IUnitOfWork uow, int itemId, int locationId, InventoryPoolType type, double quantity, decimal cost, bool isClosed)
        {
            var pool = (InventoryPool)pools.GetNewItem();
            pool.ItemId = itemId;
            pool.LocationId = locationId;
            pool.Type = (int)type;
            pool.Quantity = quantity;
            pool.ActualCost = cost;
            pool.IsClosed = isClosed;
            pools.Insert(uow, pool);
            uow.SubmitChanges();
        }

        /// <summary>
        /// Three journals credit the bank for 30, 12 and 5. The first two are reconciled at two
        /// month-ends and the third is left open. Undoing the later reconciliation must reopen only
        /// the 12 and keep the earlier reconciled line.
        /// </summary>
        [Fact]
        public void Reconciliation_UndoingTheLatestLeavesEarlierReconciledLinesAlone()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var journals = (IJournalTransactionRepository)repositories.GetRepository<ISAPIJournalTransaction>();
                var march = new DateTime(2026, 3, 31);
                var april = new DateTime(2026, 4, 30);
                int bankId;
                using (var uow = NewUnitOfWork(file))
                {
                    bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var userId = SaveUser(repositories, uow, "Administrator", "secret");
                    var marchId = SaveJournal(repositories, uow, userId, null, march.AddDays(-5), bankId, expenseId, 30m);
                    var aprilId = SaveJournal(repositories, uow, userId, null, april.AddDays(-5), bankId, expenseId, 12m);
                    // This 5 credit falls inside the later period but gets no ReconciledDate, so
                    // it stays unreconciled throughout.
                    SaveJournal(repositories, uow, userId, null, april.AddDays(-1), bankId, expenseId, 5m);
                    // The bank-side lines are loaded from the table and their ReconciledDate is
                    // set directly. These changes are persisted by the next SubmitChanges.
                    var lines = ((IDataContext)uow).GetTable<JournalLine>().Where(l => l.AccountRecordId == bankId).ToList();
                    lines.Single(l => l.JournalTransactionRecordId == marchId).ReconciledDate = march;
                    lines.Single(l => l.JournalTransactionRecordId == aprilId).ReconciledDate = april;
                    uow.SubmitChanges();

                    // Only the open 5 credit is unreconciled, so the total is -5.
                    Assert.Equal(-5m, journals.GetUnReconciledTotal(uow, bankId));
                    // The previous reconciled date before the april date is the march date.
                    // Nothing is reconciled before march, so that query gives null.
                    Assert.Equal(march, journals.GetPreviousReconciledDate(uow, bankId, april));
                    Assert.Null(journals.GetPreviousReconciledDate(uow, bankId, march));

                    // Resetting at the april date clears that date from the bank's lines. The test
                    // expects the march line to keep its date.
                    journals.ResetReconciliationDate(uow, bankId, april);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // After the reset the 12 credit is open again with the 5, so the unreconciled
                    // total is -12 + -5 = -17. The march date is still found as the previous
                    // reconciled date.
                    Assert.Equal(-17m, journals.GetUnReconciledTotal(uow, bankId));
                    Assert.Equal(march, journals.GetPreviousReconciledDate(uow, bankId, april));
                }
            }
        }

        /// <summary>
        /// Two register periods are stored for the bank: activity of -120 in month 3 and an
        /// adjustment of -30 in month 4. Missing periods are then filled for the expense account,
        /// and the test checks the row count, the zero checks and the summed totals.
        /// </summary>
        [Fact]
        public void AccountRegister_PostedActivityTotalsAndMissingPeriodsFilledForAnotherAccount()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var registers = (IAccountRegisterRepository)repositories.GetRepository<ISAPIAccountRegister>();
                int bankId, expenseId;
                using (var uow = NewUnitOfWork(file))
                {
                    bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    // The register row is keyed by account, year and month through
                    // AccountRegisterKey.
                    var march = (AccountRegister)registers.GetNewItem(new AccountRegisterKey(bankId, 2026, 3));
                    march.Register.Activity.Value = -120m;
                    registers.Insert(uow, march);
                    var april = (AccountRegister)registers.GetNewItem(new AccountRegisterKey(bankId, 2026, 4));
                    april.Register.Adjustment.Value = -30m;
                    registers.Insert(uow, april);
                    uow.SubmitChanges();

                    // The fill is called twice with the same arguments. The expense account must
                    // still end up with exactly one row for each of months 3 and 4, so a repeated
                    // call adds no duplicate rows.
                    registers.InsertDefaultRecordsForMissingPeriods(uow, bankId, new[] { expenseId });
                    registers.InsertDefaultRecordsForMissingPeriods(uow, bankId, new[] { expenseId });
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var expenseRows = ((IDataContext)uow).GetTable<AccountRegister>().Where(r => r.AccountId == expenseId).ToList();
                    // The expense rows copy the months that exist for the bank account, and
                    // nothing more.
                    Assert.Equal(new[] { 3, 4 }, expenseRows.Select(r => r.Month).OrderBy(m => m).ToArray());
                    // The filled expense rows hold no amounts, so the total is zero. The bank
                    // holds -120 and -30, so its total is not.
                    Assert.True(registers.IsAccountRegisterTotalZero(uow, expenseId));
                    Assert.False(registers.IsAccountRegisterTotalZero(uow, bankId));

                    var totals = registers.GetActivityAdjustmentTotal(uow, new[] { bankId, expenseId }, 2026, 3, 2026, 4);
                    // Activity and adjustment are summed over months 3 and 4: -120 + -30 = -150.
                    // The expense account gets an entry of 0 rather than none.
                    Assert.Equal(-150m, totals[bankId]);
                    Assert.Equal(0m, totals[expenseId]);
                    // For months 1 to 3 only month 3 exists, so only its -120 activity counts.
                    Assert.Equal(-120m, registers.GetActivityAdjustmentTotal(uow, new[] { bankId }, 2026, 1, 2026, 3)[bankId]);
                }
            }
        }

        /// <summary>
        /// Saves a build that uses 4 parts to make 1 kit, then stores a reversed duplicate linked
        /// to it. Every unit count and amount on the reversal must be negated, and the original
        /// must stay unchanged. Finally the reversal's link is removed.
        /// </summary>
        [Fact]
        public void BuildItems_SavedBuildAndItsReversalNegateEveryLine()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var builds = (IBuildItemEventRepository)repositories.GetRepository<ISAPIBuildItemEvent>();
                int buildId, reversalId, partId, kitId;
                using (var uow = NewUnitOfWork(file))
                {
                    partId = SaveInventoriedItem(repositories, uow, "PART");
                    kitId = SaveInventoriedItem(repositories, uow, "KIT");
                    var locationId = SaveLocation(repositories, uow, "SHOP");
                    var build = (BuildItemEvent)builds.GetNewItem();
                    build.DateOccurred = new DateTime(2026, 9, 1);
                    // The part line takes 4 units out for -20, and the kit line adds 1 unit for
                    // 20, so the amounts net to zero.
                    build.Lines.Add(NewBuildLine(builds, partId, locationId, -4m, -20m));
                    build.Lines.Add(NewBuildLine(builds, kitId, locationId, 1m, 20m));
                    builds.Insert(uow, build);
                    uow.SubmitChanges();
                    buildId = build.RecordID;

                    // The reversal is a duplicate of the stored build. Reverse changes only the
                    // copy, which the check on the original kit line below confirms.
                    var reversal = (BuildItemEvent)builds.GetDuplicateItem(build);
                    reversal.Reverse();
                    ((ISAPIBuildItemEvent)reversal).ReversedBuildItemEventId = buildId;
                    builds.Insert(uow, reversal);
                    uow.SubmitChanges();
                    reversalId = reversal.RecordID;
                }

                using (var uow = NewUnitOfWork(file))
                {
                    var reversal = (BuildItemEvent)builds.GetItemById(uow, reversalId);
                    Assert.Equal(buildId, ((ISAPIBuildItemEvent)reversal).ReversedBuildItemEventId);
                    var part = reversal.Lines.Cast<BuildItemEventLine>().Single(l => l.ItemId == partId);
                    var kit = reversal.Lines.Cast<BuildItemEventLine>().Single(l => l.ItemId == kitId);
                    // The part line flips from -4 and -20 to 4 and 20, and the kit line from 1 and
                    // 20 to -1 and -20.
                    Assert.Equal(4m, part.UnitCount);
                    Assert.Equal(20m, part.Amount);
                    Assert.Equal(-1m, kit.UnitCount);
                    Assert.Equal(-20m, kit.Amount);
                    // The original build read back still has +1 kit units, so reversing the
                    // duplicate did not touch it.
                    Assert.Equal(1m, ((BuildItemEventLine)((BuildItemEvent)builds.GetItemById(uow, buildId)).Lines.Single(l => ((BuildItemEventLine)l).ItemId == kitId)).UnitCount);

                    // No SubmitChanges follows this call, yet the next phase reads the link as
                    // null. The test therefore expects this call to write the change by itself.
                    builds.RemoveReversalReferenceToEvent(uow, buildId);
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    Assert.Null(((ISAPIBuildItemEvent)builds.GetItemById(uow, reversalId)).ReversedBuildItemEventId);
                }
            }
        }

        /// <summary>
        /// Builds one build line that is not yet attached. The unit amount is derived as amount /
        /// units; for -20 over -4 units that gives 5. A units value of 0 makes the decimal division
        /// throw.
        /// </summary>
        private static ISAPIBuildItemEventLine NewBuildLine(IBuildItemEventRepository builds, int itemId, int locationId, decimal units, decimal amount)
        {
            var line = (BuildItemEventLine)builds.GetNewLine();
            line.ItemId = itemId;
            line.LocationId = locationId;
            line.UnitCount = units;
            line.UnitAmount = amount / units;
            line.Amount = amount;
            return line;
        }

        /// <summary>
        /// Stores an item whose number and name are the same string, with an empty inventoried part
        /// attached, and returns the item's RecordID.
        /// </summary>
        private static int SaveInventoriedItem(RepositoryFactory repositories, IUnitOfWork uow, string number)
        {
            var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
            var item = (Item)items.GetNewItem();
            item.ItemNumber = number;
            item.ItemName = number;
            ((IItem)item).InventoriedItem = items.GetNewInventoriedItem();
            items.Insert(uow, item);
            uow.SubmitChanges();
            return item.RecordID;
        }

        /// <summary>
        /// Saves a move of 3 units from the shop to the store and checks both lines on read-back.
        /// It then reverses the loaded move in memory.
        /// </summary>
        [Fact]
        public void MoveStock_SavedMoveKeepsBothLocationsAndReverseNegatesCounts()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var moves = (IInventoryMoveEventRepository)repositories.GetRepository<ISAPIInventoryMoveEvent>();
                int moveId, itemId, shopId, storeId;
                using (var uow = NewUnitOfWork(file))
                {
                    itemId = SaveInventoriedItem(repositories, uow, "WID-1");
                    shopId = SaveLocation(repositories, uow, "SHOP");
                    storeId = SaveLocation(repositories, uow, "STORE");
                    var move = (InventoryMoveEvent)moves.GetNewItem();
                    move.TransactionDate = new DateTime(2026, 10, 1);
                    move.Lines.Add(NewMoveLine(moves, itemId, shopId, -3m));
                    // The two lines are for the same item and cancel out: -3 leaves the shop and
                    // +3 arrives in the store.
                    move.Lines.Add(NewMoveLine(moves, itemId, storeId, 3m));
                    moves.Insert(uow, move);
                    uow.SubmitChanges();
                    moveId = move.RecordID;
                    // The check reads an int and expects 1 after one inventoried item has been
                    // stored.
                    Assert.Equal(1, moves.HasInventoriedItem(uow));
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var move = (InventoryMoveEvent)moves.GetItemById(uow, moveId);
                    Assert.Equal(-3m, move.Lines.Cast<InventoryMoveEventLine>().Single(l => l.LocationId == shopId).UnitCount);
                    Assert.Equal(3m, move.Lines.Cast<InventoryMoveEventLine>().Single(l => l.LocationId == storeId).UnitCount);
                    // Reverse runs on the entity loaded in the read-only phase and is never saved.
                    // It only shows that the counts swap sign: the shop becomes +3 and the store
                    // -3.
                    move.Reverse();
                    Assert.Equal(3m, move.Lines.Cast<InventoryMoveEventLine>().Single(l => l.LocationId == shopId).UnitCount);
                    Assert.Equal(-3m, move.Lines.Cast<InventoryMoveEventLine>().Single(l => l.LocationId == storeId).UnitCount);
                }
            }
        }

        private static ISAPIInventoryMoveEventLine NewMoveLine(IInventoryMoveEventRepository moves, int itemId, int locationId, decimal units)
        {
            var line = (InventoryMoveEventLine)moves.GetNewLine();
            line.ItemId = itemId;
            line.LocationId = locationId;
            line.UnitCount = units;
            return line;
        }

        /// <summary>
        /// Saves a system administrator role and a plain clerk role, and gives a user both. It
        /// checks the lookups between role id and system role, then removes the admin role from the
        /// user and checks that only the clerk role remains.
        /// </summary>
        [Fact]
        public void UserRoles_AdministratorRoleGivenToAUserIsReadBack()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var users = (IUserRepository)repositories.GetRepository<ISAPIUser>();
                var roles = (IRoleRepository)repositories.GetRepository<ISAPIRole>();
                int adminRoleId, clerkRoleId;
                using (var uow = NewUnitOfWork(file))
                {
                    adminRoleId = SaveRole(roles, uow, "Administrator", SystemRoleId.DefaultAdminRole);
                    clerkRoleId = SaveRole(roles, uow, "Clerk", null);
                    // The user is created from a user name passed to GetNewItem instead of setting
                    // UserName afterwards.
                    var user = (User)users.GetNewItem("Anna");
                    user.RoleIds.Add(adminRoleId);
                    user.RoleIds.Add(clerkRoleId);
                    users.Insert(uow, user);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file))
                {
                    // Looking up by system role gives the admin role's id, and looking up the
                    // admin id gives back the system role. The clerk role has no system role, so
                    // its lookup gives null.
                    Assert.Equal(adminRoleId, roles.GetRoleIdBySystemRole(uow, SystemRoleId.DefaultAdminRole));
                    Assert.Equal(SystemRoleId.DefaultAdminRole, roles.GetSystemRoleIdByRoleId(uow, adminRoleId));
                    Assert.Null(roles.GetSystemRoleIdByRoleId(uow, clerkRoleId));

                    var user = (User)users.GetUserByUserName(uow, "Anna");
                    // The role ids are sorted before comparing, so the order in which they are
                    // read back does not matter.
                    Assert.Equal(new[] { adminRoleId, clerkRoleId }, user.RoleIds.OrderBy(id => id).ToArray());
                    user.RoleIds.Remove(adminRoleId);
                    // The removal is saved through Update. The last phase then reads back only the
                    // clerk role id.
                    users.Update(uow, user);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    Assert.Equal(new[] { clerkRoleId }, ((User)users.GetUserByUserName(uow, "Anna")).RoleIds.ToArray());
                }
            }
        }

        /// <summary>
        /// Stores a role and returns its RecordID. IsSystem is true only when a system role is
        /// given, and SystemRoleEnum keeps that role's int value or null.
        /// </summary>
        private static int SaveRole(IRoleRepository roles, IUnitOfWork uow, string name, SystemRoleId? systemRole)
        {
            var role = (Role)roles.GetNewItem();
            role.Name = name;
            role.IsSystem = systemRole.HasValue;
            role.SystemRoleEnum = (int?)systemRole;
            roles.Insert(uow, role);
            uow.SubmitChanges();
            return role.RecordID;
        }

        /// <summary>
        /// An item is stored with both a purchased part and a sold part attached, and on read-back
        /// it must report IsPurchased and IsSold.
        /// </summary>
        [Fact]
        public void Item_BoughtAndSoldIsReadBackWithBothRoles()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
                int itemId;
                using (var uow = NewUnitOfWork(file))
                {
                    var item = (Item)items.GetNewItem();
                    item.ItemNumber = "WID-1";
                    item.ItemName = "Widget";
                    ((IItem)item).PurchasedItem = items.GetNewPurchasedItem();
                    ((IItem)item).SoldItem = items.GetNewSoldItem();
                    items.Insert(uow, item);
                    uow.SubmitChanges();
                    itemId = item.RecordID;
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var item = (Item)items.GetItemById(uow, itemId);
                    Assert.True(item.IsPurchased);
                    Assert.True(item.IsSold);
                }
            }
        }

        /// <summary>
        /// An auto-build is defined for the kit's inventoried record with one component line for
        /// the part. The test then loads the auto-build first and the kit item second, and expects
        /// the kit item to hold that same auto-build object once.
        /// </summary>
        [Fact]
        public void ItemAutoBuild_ReadBeforeItsItemIsReadBackOnce()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
                int kitId, kitStockId;
                using (var uow = NewUnitOfWork(file))
                {
                    kitId = SaveInventoriedItem(repositories, uow, "KIT");
                    var partId = SaveInventoriedItem(repositories, uow, "PART");
                    // The auto-build refers to the kit's inventoried record id, not to the item
                    // id, so that record id is read from the stored item.
                    kitStockId = ((Item)items.GetItemById(uow, kitId)).InventoriedItem.Single().RecordID;
                    var autoBuild = (ItemAutoBuild)items.GetNewItemAutoBuild();
                    autoBuild.BuiltInventoriedItemId = kitStockId;
                    autoBuild.QuantityBuilt = 1;
                    items.SetItemAutoBuild(uow, autoBuild);
                    // The auto-build is submitted first so that its RecordID exists. The line
                    // below needs that id as BuiltItemId.
                    uow.SubmitChanges();
                    var line = (ItemAutoBuildLine)items.GetNewItemAutoBuildLine();
                    line.BuiltItemId = autoBuild.RecordID;
                    // The component is also given by the part's inventoried record id. Two part
                    // units go into one kit.
                    line.ComponentInventoriedItemId = ((Item)items.GetItemById(uow, partId)).InventoriedItem.Single().RecordID;
                    line.ComponentQuantity = 2;
                    items.SetItemAutoBuildLine(uow, autoBuild.RecordID, line);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // The auto-build is loaded before the kit item in the same context.
                    var autoBuild = (ItemAutoBuild)items.GetItemAutoBuild(uow, kitStockId);
                    var kitStock = ((Item)items.GetItemById(uow, kitId)).InventoriedItem.Single();
                    // Assert.Same requires the kit's collection to hold the very object loaded
                    // just above, not an equal copy, and it must hold it only once.
                    Assert.Same(autoBuild, Assert.Single(kitStock.ItemAutoBuild));
                    Assert.Single(kitStock.ItemAutoBuild.Single().ItemAutoBuildLine);
                }
            }
        }
        /// <summary>
        /// Records activity for an item in two slots of one year index, then reads it back by item
        /// and year. The totals must add both slots.
        /// </summary>
        [Fact]
        public void ItemActivity_ReadBack_TotalsEveryPeriodFromTheFirst()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var items = (IItemRepository)repositories.GetRepository<ISAPIItem>();
                var activities = (IItemActivityRepository)repositories.GetRepository<ISAPIItemActivity>();
                int itemId;
                using (var uow = NewUnitOfWork(file))
                {
                    var item = (Item)items.GetNewItem();
                    item.ItemNumber = "WID-2";
                    item.ItemName = "Gadget";
                    items.Insert(uow, item);
                    uow.SubmitChanges();
                    itemId = item.RecordID;
                    var activity = (ItemActivity)activities.GetNewItem();
                    activity.ItemId = itemId;
                    activity.YearIndex = 2026;
                    // Slots 0 and 12 each receive an amount and a quantity, so the totals are 40 +
                    // 15 = 55 and 4 + 1 = 5.
                    activity.AddToActivityAmount(0, 40m);
                    activity.AddToActivityQuantity(0, 4m);
                    activity.AddToActivityAmount(12, 15m);
                    activity.AddToActivityQuantity(12, 1m);
                    activities.Insert(uow, activity);
                    uow.SubmitChanges();
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    // The item id comes before the year index in this call, which is the reverse
                    // of the method name's order.
                    var activity = activities.GetItemActivityByYearIndexAndItemId(uow, itemId, 2026);
                    Assert.Equal(55m, activity.TotalAmount);
                    Assert.Equal(5m, activity.TotalQuantity);
                }
            }
        }

        /// <summary>
        /// Both setters are expected to refuse a date far in the past by throwing
        /// HuxleyDataException. No company file is needed for this.
        /// </summary>
        [Fact]
        public void MessageTimestampAndJournalDateBefore1753_AreRefusedWithTheDataException()
        {
            var message = new OscMessage();
            Assert.Throws<VALNEVIK.Huxley.API.HuxleyDataException>(() => message.MessageTimestamp = new DateTime(1700, 1, 1));
            var journal = new JournalTransaction();
            Assert.Throws<VALNEVIK.Huxley.API.HuxleyDataException>(() => journal.DateOccurred = new DateTime(1700, 1, 1));
        }

        /// <summary>
        /// Saves a receipt's details into a new template. The template must get its own payment
        /// details object, keeping the bank number but with an empty cheque number, while the
        /// receipt keeps its cheque number.
        /// </summary>
        [Fact]
        public void ReceiveMoney_SavedIntoAnExistingTemplate_TemplateGetsItsOwnDetailsWithoutTheChequeNumber()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                var receipts = (ICashReceiptEventRepository)repositories.GetRepository<ISAPICashReceiptEvent>();
                var templates = (ICashReceiptEventTemplateRepository)repositories.GetRepository<ISAPICashReceiptEventTemplate>();
                using (var uow = NewUnitOfWork(file))
                {
                    var receipt = (CashReceiptEvent)receipts.GetNewItem();
                    receipt.AccountId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    receipt.DateOccurred = new DateTime(2026, 5, 1);
                    // The payment details carry a cheque number and a bank number, so the template
                    // copy can show which field is cleared and which is kept.
                    receipt.PaymentBankingDetails = new PaymentDetailsVO { PaymentMethodId = 1, ChequeNumber = "000123", BankNumber = "062-000" };
                    var line = receipts.GetNewLine();
                    line.AccountId = SaveAccount(repositories, uow, "4-1000", "Interest Income");
                    line.Amount.Value = 50m;
                    receipt.Lines.Add(line);

                    var template = templates.GetNewItem();
                    // The receipt itself is never inserted, so the template is built from the
                    // unsaved receipt entity. Nothing in this phase is submitted.
                    templates.Save2Template(uow, receipt, template);

                    // The template must hold a separate details object. Clearing its cheque number
                    // must not change the receipt's details.
                    Assert.NotSame(receipt.PaymentBankingDetails, template.PaymentBankingDetails);
                    var details = (ISAPIBankPaymentDetails)template.PaymentBankingDetails;
                    Assert.Equal("062-000", details.BankNumber);
                    // The cheque number in the template is an empty string rather than null, while
                    // the receipt still holds its own value.
                    Assert.Equal(string.Empty, details.ChequeNumber);
                    Assert.Equal("000123", ((ISAPIBankPaymentDetails)receipt.PaymentBankingDetails).ChequeNumber);
                }
            }
        }

        /// <summary>
        /// Two journals are stored one after the other, and GetLastItemId must return the RecordID
        /// of the second.
        /// </summary>
        [Fact]
        public void JournalTransactions_LastItemIdIsTheNewestJournal()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repositories = new RepositoryFactory(Profile);
                int lastId;
                var date = new DateTime(2026, 2, 1);
                using (var uow = NewUnitOfWork(file))
                {
                    var bankId = SaveAccount(repositories, uow, "1-1110", "Cheque Account");
                    var expenseId = SaveAccount(repositories, uow, "6-1000", "Office Supplies");
                    var userId = SaveUser(repositories, uow, "Administrator", "secret");
                    SaveJournal(repositories, uow, userId, null, date, bankId, expenseId, 40m);
                    // Only the id of the later journal is kept, because it is the one the last-id
                    // query must return.
                    lastId = SaveJournal(repositories, uow, userId, null, date, bankId, expenseId, 60m);
                }

                using (var uow = NewUnitOfWork(file, true))
                {
                    var journals = (IJournalTransactionRepository)repositories.GetRepository<ISAPIJournalTransaction>();
                    Assert.Equal(lastId, journals.GetLastItemId(uow));
                }
            }
        }
    }
}
