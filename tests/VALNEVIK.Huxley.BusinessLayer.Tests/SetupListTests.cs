/*
 * Saves setup-list entities to a new SQLite company file and reads them back, covering accounts,
 * budgets, cards, tax codes, jobs and the smaller lists. Each test opens its own
 * CompanyFileDatabase and builds entities with the aggregate factories or a repository's
 * GetNewItem methods. It inserts them and calls SubmitChanges in one unit of work, then checks the
 * repository queries in a later unit of work on the same connection. Generated ids are copied into
 * locals before the writing unit of work is disposed, because only those numbers carry over to the
 * reading one. A few tests go through managers or the company file's services instead, or write
 * rows straight into data context tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Example;
using VALNEVIK.Huxley.Services.API.Entities;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    /// <summary>
    /// Setup lists (accounts, cards, tax codes, jobs and the smaller lists) created with the
    /// program's own factories, saved through its repositories and read back on a SQLite company
    /// file.
    /// </summary>
    public class SetupListTests
    {
        /// <summary>
        /// Shared by every test. Both factories below are built from this same profile, so the
        /// repositories and the aggregate factories work with the same product profile.
        /// </summary>
        private static readonly IProductProfile Profile = new ProductProfile();
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own repository
        /// factory and aggregate factory. Repositories are looked up by their ISAPI interface type
        /// and then cast to the specific repository interface to reach the list-specific queries.
        /// </summary>
        private readonly RepositoryFactory _repositories = new RepositoryFactory(Profile);
        private readonly AggregateFactoryFactory _factories = new AggregateFactoryFactory(Profile);

        /// <summary>
        /// The header must be inserted and submitted before the bank account is built, because the
        /// child refers to it only through the generated header Id.
        /// </summary>
        [Fact]
        public void Account_SavedUnderAHeader_IsReadBackWithItsBankDetailsAndHierarchy()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (IAccountRepository)_repositories.GetRepository<ISAPIAccount>();
                var factory = (IAccountFactory)_factories.GetAggregateFactory<ISAPIAccount>();
                // These are declared outside the using block so the ids outlive the writing unit
                // of work and can be used by the reading one.
                int headerId, bankId;
                // In this file, every unit of work that submits changes is opened with false, and
                // the ones opened with true only read.
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // The cast to Account is needed for the header; the bank account below is set
                    // through the interface, except for its banking details.
                    var header = (Account)factory.GetNewItem();
                    header.AccountNumber = 11000;
                    header.Identifier = "1-1000";
                    header.AccountName = "Bank Accounts";
                    header.SubType = SubAccountType.Bank;
                    header.IsHeader = true;
                    repository.Insert(unitOfWork, header);
                    // Submitting here assigns header.Id, which the next step copies into headerId
                    // so it can be given to the child's ParentAccountId.
                    unitOfWork.SubmitChanges();
                    headerId = header.Id;

                    var bank = factory.GetNewItem();
                    bank.AccountNumber = 11110;
                    bank.Identifier = "1-1110";
                    bank.AccountName = "Cheque Account";
                    bank.SubType = SubAccountType.Bank;
                    bank.ParentAccountId = headerId;
                    ((Account)bank).BankingDetails = factory.GetNewAccountBankDetail();
                    ((Account)bank).BankingDetails.BankCode = "WBC";
                    ((Account)bank).BankingDetails.BankDetails.AccountNumber = "123456";
                    repository.Insert(unitOfWork, bank);
                    unitOfWork.SubmitChanges();
                    bankId = bank.Id;
                }
                // The cached connection is removed between the writing and the reading unit of
                // work; the later assertions then see what was stored in the file.
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var bank = (Account)repository.GetItemById(unitOfWork, bankId);
                    Assert.Equal("Cheque Account", bank.AccountName);
                    // The sub type sets the account type.
                    Assert.Equal(AccountType.Asset, bank.AccountType);
                    Assert.True(bank.IsPaymentAccount);
                    Assert.Equal("WBC", bank.BankingDetails.BankCode);
                    Assert.Equal("123456", bank.BankingDetails.BankDetails.AccountNumber);

                    // Only the bank account was given the header as its parent, so GetChildren
                    // must return exactly that one id.
                    Assert.Equal(new[] { bankId }, repository.GetChildren(unitOfWork, headerId).Select(a => a.Id).ToArray());
                    Assert.True(repository.IsHeaderAccount(unitOfWork, headerId));
                    Assert.False(repository.IsPostableAccount(unitOfWork, headerId));
                    Assert.True(repository.IsPostableAccount(unitOfWork, bankId));
                    // For an id beyond the bank account's, IsPostableAccount returns null rather
                    // than false, so callers get three outcomes: postable, not postable, or no
                    // such account.
                    Assert.Null(repository.IsPostableAccount(unitOfWork, bankId + 1));
                    // Among asset accounts, the header is the one found before identifier 1-1500.
                    // Asking for 1-1000 itself gives null, so the search looks only at identifiers
                    // before the given one and never at an equal one.
                    Assert.Equal(headerId, repository.GetPreviousHeaderAccount(unitOfWork, AccountType.Asset, "1-1500").Id);
                    Assert.Null(repository.GetPreviousHeaderAccount(unitOfWork, AccountType.Asset, "1-1000"));
                    // GetDetailAccounts returns the non-header account only; the header is left
                    // out.
                    Assert.Equal(new[] { bankId }, repository.GetDetailAccounts(unitOfWork).Select(a => a.Id).ToArray());
                }
            }
        }

        [Fact]
        public void Budgets_AreKeyedByAccountAndMonth_AndListedForEveryMonthOfARange()
        {
            using (var file = new CompanyFileDatabase())
            {
                // The account repository is not cast, because only the generic GetNewItem and
                // Insert are used on it.
                var accounts = _repositories.GetRepository<ISAPIAccount>();
                var budgets = (IAccountBudgetRepository)_repositories.GetRepository<ISAPIAccountBudget>();
                int salesId, serviceId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var sales = accounts.GetNewItem();
                    sales.AccountNumber = 41000; sales.Identifier = "4-1000"; sales.AccountName = "Sales"; sales.SubType = SubAccountType.Income;
                    var service = accounts.GetNewItem();
                    service.AccountNumber = 42000; service.Identifier = "4-2000"; service.AccountName = "Service"; service.SubType = SubAccountType.Income;
                    // The bank account is an asset account with no budgets, so the range query
                    // below has something to leave out. Two income accounts times three months
                    // gives the six rows counted later.
                    var bank = accounts.GetNewItem();
                    bank.AccountNumber = 11110; bank.Identifier = "1-1110"; bank.AccountName = "Cheque Account"; bank.SubType = SubAccountType.Bank;
                    accounts.Insert(unitOfWork, sales);
                    accounts.Insert(unitOfWork, service);
                    accounts.Insert(unitOfWork, bank);
                    unitOfWork.SubmitChanges();
                    salesId = sales.Id;
                    serviceId = service.Id;

                    // Asking for a key with no stored row returns a new item rather than null;
                    // that is why IsNew is true here.
                    var february = budgets.GetItemByKey(unitOfWork, new AccountBudgetKey(salesId, 2026, 2));
                    Assert.True(((IBusinessObject)february).IsNew);
                    ((AccountBudget)february).Amount = 500m;
                    // The budget is put in the pending changes with Update, not Insert; the check
                    // after this shows that a lookup by the same key returns that pending instance
                    // before anything is submitted.
                    budgets.Update(unitOfWork, february);
                    // Before the save, the pending budget is the one found for its key.
                    Assert.Same(february, budgets.GetItemByKey(unitOfWork, new AccountBudgetKey(salesId, 2026, 2)));
                    unitOfWork.SubmitChanges();

                    // Sales is the reference account and service is the one receiving rows. Sales
                    // has a stored row only for month 2, so service gets one stored zero row for
                    // month 2 and none for months 12 and 1, as the assertions below check.
                    budgets.InsertDefaultRecordsForMissingPeriods(unitOfWork, salesId, serviceId);
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The range runs from month 12 of one year to month 2 of the next, so it
                    // crosses a year end. Each account appears once per month, in the order 12, 1,
                    // 2.
                    var range = budgets.GetProfitAndLossBudgets(unitOfWork, 2025, 12, 2026, 2)
                        .Select(b => new { b.AccountId, b.Month, ((AccountBudget)b).Amount, ((IBusinessObject)b).IsNew }).ToList();
                    Assert.Equal(6, range.Count);
                    // The two months without a stored sales row come back as new items with zero,
                    // and month 2 carries the 500 saved earlier.
                    Assert.Equal(new[] { 0m, 0m, 500m }, range.Where(b => b.AccountId == salesId).Select(b => b.Amount).ToArray());
                    Assert.Equal(new[] { 12, 1, 2 }, range.Where(b => b.AccountId == serviceId).Select(b => b.Month).ToArray());
                    // The copy gives the new account a zero budget row for each month the reference
                    // account has one; the other months are new, unsaved budgets.
                    Assert.Equal(new[] { true, true, false }, range.Where(b => b.AccountId == serviceId).Select(b => b.IsNew).ToArray());
                    Assert.Equal(0m, range.Single(b => b.AccountId == serviceId && b.Month == 2).Amount);
                    // Here the start month is after the end month within the same year, and the
                    // test expects an empty list rather than an exception.
                    Assert.Empty(budgets.GetBalanceSheetBudgets(unitOfWork, 2026, 3, 2026, 2));
                }
            }
        }

        [Fact]
        public void Cards_OfEachTypeAndAContactLog_AreSavedAndReadBack()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                var contactLogs = (IContactLogRepository)_repositories.GetRepository<ISAPIContactLog>();
                var ids = new Dictionary<CardType, int>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // A tax code is inserted and submitted first, so its Id exists before the
                    // customer's and supplier's tax code fields are set to it.
                    var taxCode = _factories.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
                    taxCode.Code = "GST";
                    taxCode.Description = "Goods and Services Tax";
                    _repositories.GetRepository<ISAPITaxCode>().Insert(unitOfWork, taxCode);
                    unitOfWork.SubmitChanges();

                    var customer = cards.GetNewCustomer();
                    customer.SellingDetails.TaxCodeId = taxCode.Id;
                    customer.SellingDetails.FreightTaxCodeId = taxCode.Id;
                    // The supplier is cast to Card to reach SupplierBuyingDetails; only the first
                    // buying detail entry gets the tax codes.
                    var supplier = (Card)cards.GetNewSupplier();
                    supplier.SupplierBuyingDetails.First().TaxCodeId = taxCode.Id;
                    supplier.SupplierBuyingDetails.First().FreightTaxCodeId = taxCode.Id;
                    // The employee and personal cards are given no tax codes; all four go through
                    // the same insert loop.
                    var all = new ISAPICard[] { customer, supplier, (Card)cards.GetNewEmployee(), (Card)cards.GetNewPersonal() };
                    foreach (var card in all)
                    {
                        // The identifier is built from the enum's name. For example, the employee
                        // card becomes C-Employee, which is the string the lookup after the
                        // read-back uses.
                        card.Identifier = "C-" + card.Type;
                        card.Name = card.Type + " card";
                        cards.Insert(unitOfWork, card);
                    }
                    // A single submit stores all four cards; their Ids are read only after it,
                    // since they are assigned on save.
                    unitOfWork.SubmitChanges();
                    foreach (var card in all)
                    {
                        // Each card type appears once in the array, so the dictionary gets exactly
                        // one id per type, and the read-back loop visits four cards.
                        ids[card.Type] = card.Id;
                    }

                    // The contact log is created already tied to the customer's id, so
                    // GetItemsByCardId and the counts below find it under the customer only.
                    var log = (ContactLog)contactLogs.GetNewItem(ids[CardType.Customer]);
                    log.ContactName = "Ann";
                    log.Notes = "Asked for a quote";
                    log.ContactDate = new DateTime(2026, 3, 2);
                    contactLogs.Insert(unitOfWork, log);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    foreach (var pair in ids)
                    {
                        var card = cards.GetItemById(unitOfWork, pair.Value);
                        Assert.Equal(pair.Key, card.Type);
                        Assert.Equal("C-" + pair.Key, card.Identifier);
                        // CardIsType is checked both for each card's own type and, after the loop,
                        // for a mismatch (supplier asked as customer), which must give false.
                        Assert.True(cards.CardIsType(unitOfWork, pair.Value, pair.Key));
                    }
                    Assert.False(cards.CardIsType(unitOfWork, ids[CardType.Supplier], CardType.Customer));
                    Assert.Equal(ids[CardType.Employee], cards.GetCardIdByIdentifier(unitOfWork, "C-Employee"));
                    // An identifier no card has gives null, not an exception or zero.
                    Assert.Null(cards.GetCardIdByIdentifier(unitOfWork, "C-Nobody"));
                    var customer = (ISAPICustomer)cards.GetItemById(unitOfWork, ids[CardType.Customer]);
                    // This only checks that a positive tax code id was stored for the customer's
                    // selling details, not which one.
                    Assert.True(customer.SellingDetails.TaxCodeId > 0);

                    Assert.Equal(1, contactLogs.GetContactLogCountByCardId(unitOfWork, ids[CardType.Customer]));
                    // A card with no logs gives a count of zero.
                    Assert.Equal(0, contactLogs.GetContactLogCountByCardId(unitOfWork, ids[CardType.Supplier]));
                    var read = (ContactLog)contactLogs.GetItemsByCardId(unitOfWork, ids[CardType.Customer]).Single();
                    Assert.Equal("Asked for a quote", read.Notes);
                    Assert.Equal(new DateTime(2026, 3, 2), read.ContactDate);
                }
            }
        }

        [Fact]
        public void TaxCodes_TakeTheirTypesRules_AndDeletingAGroupCodeDropsItsGroupRows()
        {
            using (var file = new CompanyFileDatabase())
            {
                // Every tax code below is built by NewTaxCode, which sets code, description and
                // type but saves nothing; each one is inserted here.
                var repository = (ITaxCodeRepository)_repositories.GetRepository<ISAPITaxCode>();
                int gstId, dutyId, groupId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var gst = NewTaxCode(repository, "GST", TaxCodeType.GST);
                    var duty = NewTaxCode(repository, "DUT", TaxCodeType.Duty);
                    repository.Insert(unitOfWork, gst);
                    repository.Insert(unitOfWork, duty);
                    unitOfWork.SubmitChanges();
                    gstId = gst.Id;
                    dutyId = duty.Id;

                    // The group code's Children hold tax code ids, so the GST and duty codes must
                    // be submitted first to have those ids.
                    var group = NewTaxCode(repository, "GRP", TaxCodeType.Consolidated);
                    group.Children.Add(gstId);
                    group.Children.Add(dutyId);
                    repository.Insert(unitOfWork, group);
                    unitOfWork.SubmitChanges();
                    groupId = group.Id;
                }
                file.Connection.RemoveCachedConnection();

                // This unit of work is opened with false because it ends by deleting the group and
                // submitting.
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var gst = (TaxCode)repository.GetItemById(unitOfWork, gstId);
                    // The GST code never had these values set, so the inclusion in the GST return,
                    // the rounding method and the collected behaviour all follow from its code
                    // type.
                    Assert.True(gst.IncludeInGstReturn);
                    Assert.Equal("RoundMoney", gst.RoundingMethod);
                    Assert.Equal(TransactionType.Deposit, ((ITaxCode)gst).CollectedBehaviour);
                    // The duty code's collected behaviour does not allow a tax paid account, which
                    // the repository decides from the behaviour value alone.
                    Assert.False(repository.IsTaxPaidAccountAllowed(((ITaxCode)repository.GetItemById(unitOfWork, dutyId)).CollectedBehaviour));
                    var group = (TaxCode)repository.GetItemById(unitOfWork, groupId);
                    // The calculation method of the consolidated code also follows from its type
                    // alone.
                    Assert.Equal("BasicConsolidated", group.CalculationMethod);
                    // A group keeps no accounts of its own; its children do.
                    Assert.False(repository.IsTaxCollectedAccountAllowed(((ITaxCode)group).CollectedBehaviour));
                    // Assert.All calls NewTaxCode for every TaxCodeType value and passes if none
                    // of them throws, so building an unsaved code must work for every type.
                    Assert.All(Enum.GetValues<TaxCodeType>(), type => NewTaxCode(repository, "ANY", type));
                    // The children are sorted before comparing, so the test does not depend on the
                    // order they are read back in.
                    Assert.Equal(new[] { gstId, dutyId }, group.Children.OrderBy(i => i));
                    Assert.Equal(TaxCodeType.Duty, repository.GetTaxCodeTypeByTaxCodeId(unitOfWork, dutyId));
                    // For an id no tax code has, GetTaxCodeTypeByTaxCodeId returns the value -1
                    // cast to TaxCodeType, rather than null or an exception.
                    Assert.Equal((TaxCodeType)(-1), repository.GetTaxCodeTypeByTaxCodeId(unitOfWork, groupId + 1));

                    // Deleting the group must also remove its consolidated rows. The following
                    // unit of work checks both that the group is gone and that the duty code it
                    // grouped still exists.
                    repository.Delete(unitOfWork, group);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.False(repository.ItemExists(unitOfWork, groupId));
                    // GroupedIds reads the consolidated tax code table directly, so this checks
                    // the stored rows rather than anything the repository caches.
                    Assert.Empty(GroupedIds(unitOfWork, groupId));
                    Assert.True(repository.ItemExists(unitOfWork, dutyId));
                }
            }
        }

        [Fact]
        public void Jobs_DeletingAHeaderJob_DeletesItsSubJobsAtEveryLevel()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (IJobRepository)_repositories.GetRepository<ISAPIJob>();
                int topId, middleId, detailId, otherId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Jobs 100 and 200 have no parent. Job 110 can only be built after the first
                    // submit gives job 100 its Id, and job 111 only after the next submit gives
                    // job 110 its Id.
                    var top = NewJob(repository, "100", true, null);
                    var other = NewJob(repository, "200", false, null);
                    repository.Insert(unitOfWork, top);
                    repository.Insert(unitOfWork, other);
                    unitOfWork.SubmitChanges();
                    var middle = NewJob(repository, "110", true, top.Id);
                    repository.Insert(unitOfWork, middle);
                    unitOfWork.SubmitChanges();
                    var detail = NewJob(repository, "111", false, middle.Id);
                    ((Job)detail).IsVisible = true;
                    repository.Insert(unitOfWork, detail);
                    unitOfWork.SubmitChanges();
                    topId = top.Id; middleId = middle.Id; detailId = detail.Id; otherId = other.Id;
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var top = repository.GetItemById(unitOfWork, topId);
                    // JobHasChildren and GetJobChildren look one level down only: the top job's
                    // children are just job 110, not job 111 under it.
                    Assert.True(repository.JobHasChildren(unitOfWork, top));
                    Assert.Equal(new[] { middleId }, repository.GetJobChildren(unitOfWork, top).Select(j => j.Id).ToArray());
                    Assert.Equal(detailId, repository.GetJobByNumber(unitOfWork, "111").Id);
                    // Top-most parent jobs are the ones with no parent, header or not, so both 100
                    // and 200 are returned.
                    Assert.Equal(new[] { topId, otherId }, repository.GetTopMostParentJobs(unitOfWork).Select(j => j.Id).OrderBy(i => i).ToArray());
                    // Header jobs are always visible; of the detail jobs only 111 was made visible.
                    Assert.Equal(new[] { topId, middleId }, repository.GetParentJobs(unitOfWork).Select(j => j.Id).OrderBy(i => i).ToArray());
                    // The job manager is taken from ManagerFactory on the same unit of work as the
                    // repository.
                    var jobs = ManagerFactory.GetJobManager(unitOfWork);
                    // Without an argument only job 111 is returned; job 200, also a detail job, is
                    // not. With job 110 as the argument, the result is the detail job under it.
                    Assert.Equal(detailId, jobs.GetDetailActiveJobs().Single().Id);
                    Assert.Equal(detailId, jobs.GetDetailActiveJobs(repository.GetItemById(unitOfWork, middleId)).Single().Id);

                    // Deleting the top header job must also delete job 110 and job 111 beneath it.
                    // The read-back uses the Job table directly and expects job 200 as the only
                    // record left.
                    repository.Delete(unitOfWork, top);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.Equal(new[] { otherId }, ((IDataContext)unitOfWork).GetTable<Job>().Select(j => j.RecordID).ToArray());
                }
            }
        }

        [Fact]
        public void DefaultAccounts_UpdateRefusesANonBankUndepositedFundsAccount_AndStoresAValidChange()
        {
            using (var file = new CompanyFileDatabase())
            {
                // These accounts are built with new rather than a factory and are inserted
                // straight into the Account table, so the tests use their RecordID after the
                // submit instead of an Id.
                var bank = new Account { AccountName = "Cheque Account", AccountNumber = 11110, Identifier = "1-1110", SubType = SubAccountType.Bank };
                var undeposited = new Account { AccountName = "Undeposited Funds", AccountNumber = 11120, Identifier = "1-1120", SubType = SubAccountType.Bank };
                var freight = new Account { AccountName = "Freight Paid", AccountNumber = 66100, Identifier = "6-6100", SubType = SubAccountType.Expense };
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var context = (IDataContext)unitOfWork;
                    context.GetTable<Account>().InsertAllOnSubmit(new[] { bank, undeposited, freight });
                    unitOfWork.SubmitChanges();
                    // Default account rows are written straight into the table. Electronic payment
                    // points at the bank account, undeposited funds at the second bank account,
                    // and freight is stored with no account.
                    context.GetTable<CompanyDefaultAccount>().InsertAllOnSubmit(new[]
                    {
                        new CompanyDefaultAccount { AccountIndex = (int)DefaultAccountSettingType.ElectronicPayment, AccountRecordId = bank.RecordID },
                        new CompanyDefaultAccount { AccountIndex = (int)DefaultAccountSettingType.UndepositedFunds, AccountRecordId = undeposited.RecordID },
                        new CompanyDefaultAccount { AccountIndex = (int)DefaultAccountSettingType.Freight }
                    });
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                // The default account service is reached through a CompanyFile built on the same
                // connection; the finally block disposes the company file whether or not an
                // assertion fails.
                var serviceContext = new ExampleServiceContext(null);
                var companyFile = new CompanyFile(new ExampleApplication(serviceContext), file.Connection, serviceContext, null, null);
                try
                {
                    var manager = companyFile.DefaultAccountSettingsService;

                    // Setting undeposited funds to the expense account must throw a validation
                    // exception carrying this code.
                    var refused = Assert.Throws<HuxleyValidationException>(() => manager.UpdateDefaultAccounts(new[]
                        { new DefaultAccountSetting { SettingType = DefaultAccountSettingType.UndepositedFunds, AccountId = freight.RecordID } }));
                    Assert.Contains(refused.ValidationResults, r => r.Code == ValidationCodes.DefaultAccountMustBeBankOrCreditCardOSX);
                    // After the refusal, the stored undeposited funds default is still the one
                    // written earlier, so a failed update leaves the earlier value in place.
                    Assert.Equal(undeposited.RecordID, manager.GetDefaultAccount(DefaultAccountSettingType.UndepositedFunds).AccountId);

                    // Freight accepts an expense account, and the new setting is stored and
                    // returned by GetDefaultAccount.
                    manager.UpdateDefaultAccounts(new[] { new DefaultAccountSetting { SettingType = DefaultAccountSettingType.Freight, AccountId = freight.RecordID } });
                    Assert.Equal(freight.RecordID, manager.GetDefaultAccount(DefaultAccountSettingType.Freight).AccountId);
                }
                finally
                {
                    companyFile.Dispose();
                }
            }
        }

        [Fact]
        public void Location_SavedWithItsAddress_IsReadBack_AndThePrimaryOneIsTheDefault()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (ILocationRepository)_repositories.GetRepository<ISAPILocation>();
                int storeId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Without a primary location the default falls back to location 1.
                    Assert.Equal(1, repository.GetDefaultLocationId(unitOfWork));
                    // Even while GetDefaultLocationId reports 1, GetDefaultLocation returns null
                    // on a new file, so the two methods must be treated separately.
                    Assert.Null(repository.GetDefaultLocation(unitOfWork));

                    var store = (Location)repository.GetNewItem();
                    store.Identifier = "STORE";
                    store.Name = "Back Store";
                    // Marking this location primary is what makes it the default once saved, as
                    // the last two assertions of the read-back check.
                    store.IsPrimary = true;
                    ((ILocation)store).Address.Street = "1 Quay Street";
                    ((ILocation)store).Address.City = "Auckland";
                    repository.Insert(unitOfWork, store);
                    unitOfWork.SubmitChanges();
                    storeId = store.Id;
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var store = (ILocation)repository.GetLocationByIdentifier(unitOfWork, "STORE");
                    Assert.Equal("1 Quay Street", store.Address.Street);
                    Assert.Equal("Auckland", ((ILocation)repository.GetItemById(unitOfWork, storeId)).Address.City);
                    Assert.Equal(storeId, repository.GetDefaultLocationId(unitOfWork));
                    Assert.Equal(storeId, repository.GetDefaultLocation(unitOfWork).Id);
                }
            }
        }

        [Fact]
        public void Currency_IsFoundByCode_AndIsInUseOnceAnAccountHoldsIt()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (ICurrencyRepository)_repositories.GetRepository<ISAPICurrency>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // A new company file starts with no currencies.
                    Assert.True(repository.IsCurrencyListEmpty(unitOfWork));
                    var euro = (Currency)repository.GetNewItem();
                    euro.Code = "EUR";
                    euro.Name = "Euro";
                    // The manual exchange rate is a decimal and must read back as exactly 0.55.
                    euro.ManualExchangeRate = 0.55m;
                    repository.Insert(unitOfWork, euro);
                    unitOfWork.SubmitChanges();

                    // Right after its own insert, the currency is not yet referenced by any
                    // account.
                    Assert.False(repository.IsCurrencyReferencedByAccount(unitOfWork, euro.Id));
                    var account = _repositories.GetRepository<ISAPIAccount>().GetNewItem();
                    account.AccountNumber = 11180;
                    account.Identifier = "1-1180";
                    account.AccountName = "Euro Account";
                    account.SubType = SubAccountType.Bank;
                    ((Account)account).LinkedCurrency = euro;
                    _repositories.GetRepository<ISAPIAccount>().Insert(unitOfWork, account);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var euro = (Currency)repository.GetCurrencyByCode(unitOfWork, "EUR");
                    Assert.Equal(0.55m, euro.ManualExchangeRate);
                    Assert.Null(repository.GetCurrencyByCode(unitOfWork, "USD"));
                    // True means the code is taken.
                    Assert.True(repository.CheckCodeIsUnusedOrUnique(unitOfWork, "EUR"));
                    // For a code no currency uses, the method returns false.
                    Assert.False(repository.CheckCodeIsUnusedOrUnique(unitOfWork, "USD"));
                    Assert.True(repository.IsCurrencyReferencedByAccount(unitOfWork, euro.Id));
                    // Only an account holds the currency, so the card check stays false.
                    Assert.False(repository.IsCurrencyReferencedByCard(unitOfWork, euro.Id));
                    Assert.False(repository.IsCurrencyListEmpty(unitOfWork));
                }
            }
        }

        [Fact]
        public void IdentifierSequences_SharingOneCounter_AreFoundByEventTypeAndCountTogether()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (IIdentifierSequenceRepository)_repositories.GetRepository<ISAPIIdentifierSequence>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // One sequence number is taken and given to both sequences below, so they
                    // share one counter.
                    var counter = repository.GetNewSequenceNumber();
                    foreach (var eventType in new[] { IdentifierSequenceEventType.Purchase, IdentifierSequenceEventType.MiscellaneousPurchase })
                    {
                        var sequence = (IdentifierSequence)repository.GetNewItem();
                        sequence.SequenceType = eventType;
                        sequence.Prefix = "PO";
                        sequence.FormatSpecifier = "00000000";
                        sequence.MaxValue = 99999999;
                        ((ISAPIIdentifierSequence)sequence).SequenceNumber = counter;
                        repository.Insert(unitOfWork, sequence);
                    }
                    // One submit stores both sequences.
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var purchase = (IdentifierSequence)repository.GetItemByEventType(unitOfWork, IdentifierSequenceEventType.Purchase);
                    Assert.Equal(IdentifierSequenceEventType.Purchase, purchase.SequenceType);
                    // An event type with no sequence gives null.
                    Assert.Null(repository.GetItemByEventType(unitOfWork, IdentifierSequenceEventType.SaleOrder));
                    // LastNumber is changed on the entity the repository returned and saved by
                    // SubmitChanges alone, with no Update call.
                    purchase.LastNumber = 41;
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var miscellaneous = (IdentifierSequence)repository.GetItemByEventType(unitOfWork, IdentifierSequenceEventType.MiscellaneousPurchase);
                    // Only the purchase sequence was changed, yet the miscellaneous purchase
                    // sequence reads 41, because the two share one counter.
                    Assert.Equal(41, miscellaneous.LastNumber);
                }
            }
        }

        [Fact]
        public void TagsAndPriceLevels_AreFoundByNameAndIndex()
        {
            using (var file = new CompanyFileDatabase())
            {
                var tags = (ITagRepository)_repositories.GetRepository<ISAPITag>();
                var priceLevels = (IPriceLevelRepository)_repositories.GetRepository<ISAPIPriceLevel>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Tags are created already named through GetNewItem and inserted without
                    // further changes.
                    tags.Insert(unitOfWork, tags.GetNewItem("Wholesale"));
                    tags.Insert(unitOfWork, tags.GetNewItem("Retail"));
                    // The price level index is given to GetNewItem; index 2 is found later by
                    // GetPriceLevelByIndex, and the unused index 3 gives null.
                    var level = (PriceLevel)priceLevels.GetNewItem(2);
                    level.Name = "Level B";
                    priceLevels.Insert(unitOfWork, level);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.Equal("Retail", ((Tag)tags.GetTagByName(unitOfWork, "Retail")).Name);
                    Assert.Null(tags.GetTagByName(unitOfWork, "Trade"));
                    Assert.Equal("Level B", ((PriceLevel)priceLevels.GetPriceLevelByIndex(unitOfWork, 2)).Name);
                    Assert.Null(priceLevels.GetPriceLevelByIndex(unitOfWork, 3));
                }
            }
        }

        [Fact]
        public void CustomListsAndFields_AreFoundByTypeAndIndex_WithTheListsValues()
        {
            using (var file = new CompanyFileDatabase())
            {
                var lists = (ICustomListRepository)_repositories.GetRepository<ISAPICustomList>();
                var values = (ICustomListValueRepository)_repositories.GetRepository<ISAPICustomListValue>();
                var fields = (ICustomFieldRepository)_repositories.GetRepository<ISAPICustomField>();
                // List and field types are given as numbers cast to the enums; each lookup below
                // pairs a type with an index.
                var cardLists = (CustomListType)1;
                var itemLists = (CustomListType)2;
                int regionId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Index 1 is used under both list types, so lookups must match on type and
                    // index together.
                    var region = (CustomList)lists.GetNewItem(cardLists, 1);
                    region.ListName = "Region";
                    var grade = (CustomList)lists.GetNewItem(cardLists, 2);
                    grade.ListName = "Grade";
                    var colour = (CustomList)lists.GetNewItem(itemLists, 1);
                    colour.ListName = "Colour";
                    foreach (var list in new[] { region, grade, colour })
                    {
                        lists.Insert(unitOfWork, list);
                    }
                    // A custom field is created for type 1 at index 3; asking for type 2 at index
                    // 3 later must give null.
                    var field = (CustomField)fields.GetNewItem((CustomFieldType)1, 3);
                    field.FieldName = "Birthday";
                    fields.Insert(unitOfWork, field);
                    // Submitting here assigns the Region list's Id, which the list values below
                    // need.
                    unitOfWork.SubmitChanges();
                    regionId = region.Id;

                    foreach (var name in new[] { "North", "South" })
                    {
                        // Each value is created tied to the Region list by its id and must be cast
                        // to ISAPICustomListValue for Insert.
                        var value = values.GetNewCustomListValue(regionId);
                        value.Value = name;
                        values.Insert(unitOfWork, (ISAPICustomListValue)value);
                    }
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.Equal("Grade", ((CustomList)lists.GetCustomListByTypeIndex(unitOfWork, cardLists, 2)).ListName);
                    Assert.Equal("Colour", ((CustomList)lists.GetCustomListByTypeIndex(unitOfWork, itemLists, 1)).ListName);
                    // Index 2 exists only under the card list type, so the item list type gives
                    // null.
                    Assert.Null(lists.GetCustomListByTypeIndex(unitOfWork, itemLists, 2));
                    // GetCustomListByType returns only the lists of that type; the names are
                    // sorted before comparing, so order of return does not matter.
                    Assert.Equal(new[] { "Grade", "Region" }, lists.GetCustomListByType(unitOfWork, cardLists).Select(l => ((CustomList)l).ListName).OrderBy(n => n).ToArray());
                    Assert.Equal(new[] { "North", "South" }, values.GetCustomListValuesByCustomList(unitOfWork, regionId).Select(v => ((ICustomListValue)v).Value).OrderBy(n => n).ToArray());
                    Assert.Equal("Birthday", ((CustomField)fields.GetCustomFieldByTypeIndex(unitOfWork, (CustomFieldType)1, 3)).FieldName);
                    Assert.Null(fields.GetCustomFieldByTypeIndex(unitOfWork, (CustomFieldType)2, 3));
                }
            }
        }

        [Fact]
        public void CompanyPreferences_OnceSaved_AreTheOneItemTheGenericRepositoryLists_AndTheirLoadedSnapshotHasTheSavedTerms()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (ICompanyPreferencesRepository)_repositories.GetRepository<ISAPICompanyPreferences>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // A GST code is inserted so the four default tax code ids on the preferences
                    // point at a stored tax code.
                    var gst = NewTaxCode((ITaxCodeRepository)_repositories.GetRepository<ISAPITaxCode>(), "GST", TaxCodeType.GST);
                    _repositories.GetRepository<ISAPITaxCode>().Insert(unitOfWork, gst);
                    unitOfWork.SubmitChanges();

                    // On a new file, GetPreferences returns an object that is saved with Insert;
                    // in the next unit of work the same call returns the stored row, which is
                    // saved with Update.
                    var preferences = (CompanyPreferences)repository.GetPreferences(unitOfWork);
                    preferences.DaysInFirstAgePeriod = 30;
                    preferences.DefaultCustomerTaxStatusTaxCodeId = gst.Id;
                    preferences.DefaultCustomerFreightTaxCodeId = gst.Id;
                    preferences.DefaultSupplierTaxStatusTaxCodeId = gst.Id;
                    preferences.DefaultSupplierFreightTaxCodeId = gst.Id;
                    repository.Insert(unitOfWork, preferences);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    var preferences = (CompanyPreferences)repository.GetPreferences(unitOfWork);
                    // The credit terms are replaced with a new TermVO that sets only the days
                    // until the balance is due.
                    preferences.CustomerCreditTerms = new TermVO { NumberOfDaysForBalanceDue = 14 };
                    repository.Update(unitOfWork, preferences);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Assert.Single checks that the generic GetAllItemsE lists exactly one
                    // preferences item after both saves.
                    var loaded = (CompanyPreferences)Assert.Single(repository.GetAllItemsE(unitOfWork));
                    Assert.Equal(30, loaded.DaysInFirstAgePeriod);
                    Assert.Equal(14, loaded.CustomerCreditTerms.NumberOfDaysForBalanceDue);
                    // The snapshot in TrackCompanyPreferences, taken when the item is loaded, must
                    // also hold the saved 14 days.
                    Assert.Equal(14, ((CompanyPreferences)loaded.TrackCompanyPreferences.Value).CustomerCreditTerms.NumberOfDaysForBalanceDue);
                }
            }
        }

        /// <summary>
        /// Builds an unsaved tax code for the given code and type; the description is the code plus
        /// " tax", for example GST tax. Callers insert it themselves.
        /// </summary>
        private static ISAPITaxCode NewTaxCode(ITaxCodeRepository repository, string code, TaxCodeType type)
        {
            var taxCode = repository.GetNewItem();
            taxCode.Code = code;
            taxCode.Description = code + " tax";
            taxCode.CodeType = type;
            return taxCode;
        }

        /// <summary>
        /// Returns the sorted element ids of the consolidated tax code rows owned by the given
        /// group, read straight from the table; a row with a null element id would make Value throw
        /// InvalidOperationException.
        /// </summary>
        private static int[] GroupedIds(IUnitOfWork unitOfWork, int groupId)
        {
            return ((IDataContext)unitOfWork).GetTable<ConsolidatedTaxCode>()
                .Where(c => c.TaxCodeOwnerRecordId == groupId).Select(c => c.TaxCodeElementRecordId.Value).OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// Same pattern as the preferences test: GetSettings on a new file returns an object that
        /// is stored with Insert, and the read-back returns the saved backup folder name.
        /// </summary>
        [Fact]
        public void CompanySettings_OfANewFile_AreANewItemThatIsStoredOnInsert()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (ICompanySettingsRepository)_repositories.GetRepository<ISAPICompanySettings>();
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // The cast to CompanySettings is needed to set BackupDirName.
                    var settings = (CompanySettings)repository.GetSettings(unitOfWork);
                    settings.BackupDirName = "Backups";
                    repository.Insert(unitOfWork, settings);
                    unitOfWork.SubmitChanges();
                }

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.Equal("Backups", ((CompanySettings)repository.GetSettings(unitOfWork)).BackupDirName);
                }
            }
        }

        /// <summary>
        /// Builds an unsaved job whose identifier is the given number and whose name is "Job " plus
        /// that number. A null parentId makes a top-level job. Callers insert the job and must have
        /// the parent saved first so its id exists.
        /// </summary>
        private static ISAPIJob NewJob(IJobRepository repository, string number, bool isHeader, int? parentId)
        {
            var job = (Job)repository.GetNewItem();
            job.Identifier = number;
            job.Name = "Job " + number;
            job.IsHeader = isHeader;
            job.ParentJobId = parentId;
            return job;
        }

        [Fact]
        public void CardCustomFieldValues_AreFoundByTheCardTheyBelongTo()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                int firstId, secondId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Both cards are personal cards, so no tax codes are needed before insert.
                    var first = (Card)cards.GetNewPersonal();
                    first.Identifier = "P-1";
                    first.Name = "First";
                    var second = (Card)cards.GetNewPersonal();
                    second.Identifier = "P-2";
                    second.Name = "Second";
                    cards.Insert(unitOfWork, first);
                    cards.Insert(unitOfWork, second);
                    unitOfWork.SubmitChanges();
                    // RecordID is read after the submit, since it is assigned on save, and is used
                    // below as the card id for the custom field value rows.
                    firstId = first.RecordID;
                    secondId = second.RecordID;

                    // Custom field values are written straight into their table, each with its own
                    // submit; the second card gets values for field indexes 1 and 2.
                    var values = ((IDataContext)unitOfWork).GetTable<CardCustomFieldValue>();
                    values.InsertOnSubmit(new CardCustomFieldValue { CardRecordId = firstId, FieldIndex = 1, Value = "red" });
                    unitOfWork.SubmitChanges();
                    values.InsertOnSubmit(new CardCustomFieldValue { CardRecordId = secondId, FieldIndex = 1, Value = "blue" });
                    unitOfWork.SubmitChanges();
                    values.InsertOnSubmit(new CardCustomFieldValue { CardRecordId = secondId, FieldIndex = 2, Value = "large" });
                    unitOfWork.SubmitChanges();
                }

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The manager must return only the values whose card id matches: one for the
                    // first card and two for the second, sorted before comparing.
                    var manager = ManagerFactory.GetCardCustomFieldValueManager(unitOfWork);
                    Assert.Equal(new[] { "red" }, manager.GetCardCustomFieldValueTypes(firstId).Select(v => ((CardCustomFieldValue)v).Value).ToArray());
                    Assert.Equal(new[] { "blue", "large" }, manager.GetCardCustomFieldValueTypes(secondId).Select(v => ((CardCustomFieldValue)v).Value).OrderBy(v => v).ToArray());
                }
            }
        }

        [Fact]
        public void CustomerShippingAddress_WithoutAState_KeepsCityAndPostcodeApart()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                int id;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // Only the code is set on this tax code; the customer needs a stored tax code
                    // id for its selling and freight tax codes.
                    var taxCode = _factories.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
                    taxCode.Code = "GST";
                    _repositories.GetRepository<ISAPITaxCode>().Insert(unitOfWork, taxCode);
                    unitOfWork.SubmitChanges();

                    var customer = cards.GetNewCustomer();
                    customer.SellingDetails.TaxCodeId = taxCode.Id;
                    customer.SellingDetails.FreightTaxCodeId = taxCode.Id;
                    customer.Identifier = "C-1";
                    customer.Name = "Harbour Cafe";
                    // Index 1 of Addresses is the entry that ShippingAddress reads, as the
                    // read-back shows. State and country are empty strings.
                    customer.Addresses[1] = new AddressVO { Street = "1 Quay Street", City = "Auckland", State = "", PostalCode = "1010", Country = "" };
                    cards.Insert(unitOfWork, customer);
                    unitOfWork.SubmitChanges();
                    id = customer.Id;
                }

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var customer = (Card)cards.GetItemById(unitOfWork, id);
                    // With an empty state, the city and postcode stay separated by two spaces on
                    // the second line, after the street and a line break.
                    Assert.Equal("1 Quay Street" + Environment.NewLine + "Auckland  1010", customer.ShippingAddress);
                }
            }
        }

        [Fact]
        public void JobBudget_ReadBack_KeepsItsStoredBudgetAsTheFirstLoadedOne()
        {
            using (var file = new CompanyFileDatabase())
            {
                var jobs = (IJobRepository)_repositories.GetRepository<ISAPIJob>();
                var accounts = _repositories.GetRepository<ISAPIAccount>();
                var budgets = (IJobBudgetRepository)_repositories.GetRepository<ISAPIJobBudget>();
                int jobId, accountId;
                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // The job and the income account are saved in one submit, before the budget
                    // that refers to both ids.
                    var job = NewJob(jobs, "300", false, null);
                    jobs.Insert(unitOfWork, job);
                    var sales = accounts.GetNewItem();
                    sales.AccountNumber = 41000; sales.Identifier = "4-1000"; sales.AccountName = "Sales"; sales.SubType = SubAccountType.Income;
                    accounts.Insert(unitOfWork, sales);
                    unitOfWork.SubmitChanges();
                    jobId = job.Id;
                    accountId = sales.Id;
                    // The job budget comes from the aggregate factory rather than the repository,
                    // and is cast to JobBudget to set its job, account and amount.
                    var budget = (JobBudget)_factories.GetAggregateFactory<ISAPIJobBudget>().GetNewItem();
                    budget.JobId = jobId;
                    budget.AccountId = accountId;
                    budget.Budget = 1250m;
                    budgets.Insert(unitOfWork, budget);
                    unitOfWork.SubmitChanges();
                }
                file.Connection.RemoveCachedConnection();

                using (var unitOfWork = DataContextFactory.GetDataContext(file.Connection, false))
                {
                    // The budget is found by job and account id together.
                    var budget = (JobBudget)budgets.GetJobBudgetByJobAndAccountId(unitOfWork, jobId, accountId);
                    // Changing Budget after load leaves FirstLoadedBudget at the stored 1250.
                    // Nothing is submitted here, so the stored value stays 1250.
                    budget.Budget = 900m;
                    Assert.Equal(1250m, budget.FirstLoadedBudget.Value);
                }
            }
        }
    }
}
