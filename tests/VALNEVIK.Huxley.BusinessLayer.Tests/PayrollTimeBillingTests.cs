/*
 * Builds payroll, time-billing, template, schedule and query objects through the program's
 * repository and aggregate factories, saves them on a temporary company file, and reads them back
 * to check lookups and calculations. Most tests follow one path: new items come from GetNewItem or
 * a factory, their properties are set, Save inserts them in one writable unit of work and submits,
 * and a context opened with true as its second argument then runs the repository queries under
 * test. Items saved earlier supply the RecordID or Id that later items reference, so the order of
 * inserts within a test follows those references. A few tests open no file and check only
 * in-memory behaviour: cloning, building a payment from a template, and pay liability lines.
 */
using System;
using System.IO;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.BusinessLayer.Payroll;
using VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEventTemplate;
using VALNEVIK.Huxley.BusinessLayer.Queries.Card;
using VALNEVIK.Huxley.BusinessLayer.Queries.RecurringTransaction;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using Xunit;

namespace VALNEVIK.Huxley.BusinessLayer.Tests
{
    /// <summary>
    /// Payroll, time billing, templates and queries: documents built with the program's factories,
    /// saved through its repositories on a SQLite company file.
    /// </summary>
    public class PayrollTimeBillingTests
    {
        /// <summary>
        /// Both factories take a new ProductProfile. xUnit makes a new instance of the test class
        /// for each test, so no test shares repository or factory objects with another.
        /// </summary>
        private readonly RepositoryFactory _repositories = new RepositoryFactory(new ProductProfile());
        private readonly AggregateFactoryFactory _factories = new AggregateFactoryFactory(new ProductProfile());

        [Fact]
        public void WagesCategoriesAndPayrollSettings_AreSavedAndTheHourlyCategoriesPickedByWageType()
        {
            // Each test that needs data opens its own CompanyFileDatabase in a using block, so the
            // file is disposed when the test ends, whether its asserts pass or not.
            using (var file = new CompanyFileDatabase())
            {
                // GetRepository returns the general repository interface; the cast to the wages
                // category repository reaches GetNewHourlyWagesItem and the hourly and by-name
                // lookups used below.
                var repository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var salary = repository.GetNewItem();
                salary.Description = "Base Salary";
                // The salary category comes from GetNewItem and this one from
                // GetNewHourlyWagesItem. The later GetAllHourlyWages assert expects only this one,
                // so that difference is what the test checks.
                var hourly = repository.GetNewHourlyWagesItem();
                hourly.Description = "Base Hourly";
                // Both categories are saved before the settings are filled in, because the
                // settings store their Id values as the default hourly and salary categories.
                Save(file, uow =>
                {
                    repository.Insert(uow, salary);
                    repository.Insert(uow, hourly);
                });
                var settingsRepository = (IPayrollSettingsRepository)_repositories.GetRepository<ISAPIPayrollSettings>();
                // The cast to PayrollSettings reaches the settable properties that the repository
                // interface does not expose.
                var settings = (PayrollSettings)settingsRepository.GetNewItem();
                settings.CurrentYear = 2026;
                settings.HoursInWorkWeek = 38m;
                settings.DefaultHourlyWagesPayrollCategoryId = hourly.Id;
                settings.DefaultSalaryWagesPayrollCategoryId = salary.Id;
                // A value of 1e14 for HoursInWorkWeek is refused by the setter itself with
                // MSG_SQLOVERFLOW, before anything reaches the database; the earlier 38 stays, as
                // the read-back asserts.
                var overflow = Assert.Throws<HuxleyDataException>(() => settings.HoursInWorkWeek = 1e14m);
                Assert.Equal(ExceptionCodes.MSG_SQLOVERFLOW, overflow.ExceptionCode);
                // The read runs before the settings are inserted, so GetPayrollSettings is
                // expected to give null on a file that holds none.
                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Assert.Null(settingsRepository.GetPayrollSettings(uow));
                }
                // This context was opened directly rather than through Save, so
                // RemoveCachedConnection is called by hand here, the same step Save takes after
                // each of its writes.
                file.Connection.RemoveCachedConnection();
                Save(file, uow => settingsRepository.Insert(uow, settings));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var readSettings = (PayrollSettings)settingsRepository.GetPayrollSettings(uow);
                    Assert.Equal(38m, readSettings.HoursInWorkWeek);
                    Assert.Equal(hourly.Id, readSettings.DefaultHourlyWagesPayrollCategoryId);
                    // Only the category made by GetNewHourlyWagesItem is listed as hourly; the
                    // salary category from GetNewItem is left out.
                    Assert.Equal(new[] { "Base Hourly" }, repository.GetAllHourlyWages(uow).Select(c => c.Description).ToArray());
                    var byName = repository.GetWagesPayrollCategoryByName(uow, "Base Salary");
                    // No multiplier was set on the salary category, so 1.0 is the value GetNewItem
                    // gives it.
                    Assert.Equal(1.0m, byName.PayRateMultiplier);
                    // The lookup by name is case-sensitive: the same words in lower case find no
                    // category.
                    Assert.Null(repository.GetWagesPayrollCategoryByName(uow, "base salary"));
                }
            }
        }

        [Fact]
        public void EmployeePayrollDetails_AreFoundByEmployeeAndPayBasisAndReferenceTheirWagesCategory()
        {
            using (var file = new CompanyFileDatabase())
            {
                var wagesRepository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var hourly = wagesRepository.GetNewHourlyWagesItem();
                hourly.Description = "Base Hourly";
                var cards = _repositories.GetRepository<ISAPICard>();
                // This employee comes from the card aggregate factory, not the repository; both
                // ways of making a card appear across these tests and give a Card that the card
                // repository inserts.
                var employee = (Card)((ICardFactory)_factories.GetAggregateFactory<ISAPICard>()).GetNewEmployee();
                employee.Name = "Smith";
                var accounts = _repositories.GetRepository<ISAPIAccount>();
                // NewAccount builds the account unsaved; it is inserted in the same unit of work
                // as the wages category and the employee, because the payroll details reference
                // all three.
                var wagesExpense = NewAccount("Wages & Salaries", 61100);
                Save(file, uow =>
                {
                    accounts.Insert(uow, wagesExpense);
                    wagesRepository.Insert(uow, hourly);
                    cards.Insert(uow, employee);
                });

                var repository = (IEmployeePayrollDetailsRepository)_repositories.GetRepository<ISAPIEmployeePayrollDetails>();
                // The cast to EmployeePayrollDetails reaches EmployeeId, the expense account, pay
                // basis, hourly rate and Lines.
                var details = (EmployeePayrollDetails)repository.GetNewItem();
                details.EmployeeId = employee.RecordID;
                details.WagesExpenseAccountId = wagesExpense.RecordID;
                // PayBasis is stored as an int, so the enum value is cast;
                // GetEmployeesOnHourlyBasisPayroll below selects on this value.
                details.PayBasis = (int)PayrollPayBasis.Hourly;
                details.HourlyRate = 31.25m;
                var line = repository.GetNewHourlyLine();
                line.PayrollCategoryId = hourly.Id;
                // Lines holds the API line interface, so the line from GetNewHourlyLine is cast to
                // it before it is added.
                details.Lines.Add((VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePayrollDetailsLineBase)line);
                Save(file, uow => repository.Insert(uow, details));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The details are found again by the employee's RecordID, and their single
                    // hourly line is expected to be saved with them.
                    var read = (EmployeePayrollDetails)repository.GetEmployeePayrollDetailsByEmployee(uow, employee.RecordID);
                    Assert.Equal(31.25m, read.HourlyRate);
                    Assert.Single(read.Lines);
                    // The hourly-basis query gives employee ids, here only this employee; the
                    // salary-basis query is empty because the only details saved are hourly.
                    Assert.Equal(new[] { employee.RecordID }, repository.GetEmployeesOnHourlyBasisPayroll(uow).ToArray());
                    Assert.Empty(repository.GetEmployeesOnSalaryBasisPayroll(uow));
                    Assert.True(repository.HasReferenceToWagesPayrollCategory(uow, hourly.Id));
                    // hourly.Id + 1 names no saved category, which is the negative case for the
                    // reference check.
                    Assert.False(repository.HasReferenceToWagesPayrollCategory(uow, hourly.Id + 1));
                }
            }
        }

        [Fact]
        public void PlainTaxTableFile_IsReadIntoItsScalesWithTheRevisionDate()
        {
            // A unique temporary name keeps parallel runs apart; the finally block deletes the
            // file even when an assert fails.
            var path = Path.Combine(Path.GetTempPath(), "huxley-taxtable-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                // The text starts with a revision-date field padded by 159 spaces, then
                // fixed-width records from TaxLine, each 53 characters long: a 5-character key and
                // four 12-character fields. The S1 and S2 records are interleaved and a 53-space
                // blank record sits among them; the asserts expect the blank skipped and the
                // records grouped by key.
                File.WriteAllText(path, "07/01/26" + new string(' ', 159)
                    + TaxLine("S1", 0m, 359m, 0m, 0m)
                    + TaxLine("S2", 0m, 150m, 0m, 0m)
                    + TaxLine("S1", 359m, 438m, 0m, 0.19m)
                    + new string(' ', 53)
                    + TaxLine("S2", 150m, 371m, 28.5m, 0.19m).TrimEnd());

                // TaxTableFileReader is given a PlainTaxTableParser, which reads the text
                // directly; the next test uses TaxTableFileReader.Get() for a signed file.
                var document = new TaxTableFileReader(new PlainTaxTableParser()).Read(path);

                // The leading field is read as month, day and two-digit year, and becomes the
                // revision date of the header's tax table version.
                Assert.Equal(new DateTime(2026, 7, 1), document.Header.TaxTableVersion.RevisionDate);
                // The groups come out in the order their keys first appear in the file, S1 then
                // S2, although their records alternate.
                Assert.Equal(new[] { "S1", "S2" }, document.TaxTableSetUpObjects.Select(g => g.Key).ToArray());
                // S1 keeps its two records in file order, high ends 359 then 438; the blank record
                // between them added no line.
                Assert.Equal(new[] { 359m, 438m }, document.GetGroup("S1").Lines.Select(l => l.HighEnd).ToArray());
                // The last S2 record carries amount 28.5 and rate 0.19, which checks that the
                // third and fourth fields map to TaxAmount and TaxRate.
                var last = document.GetGroup("S2").Lines.Last();
                Assert.Equal(28.5m, last.TaxAmount);
                Assert.Equal(0.19m, last.TaxRate);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void SignedTaxTableFile_IsRefusedWithoutACertificateAndAMissingFileIsNotFound()
        {
            var path = Path.Combine(Path.GetTempPath(), "huxley-taxtable-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // An XML file with a header, a body and an empty XML signature element, so its
                // signature cannot be verified.
                File.WriteAllText(path, "<TaxTable><Header><MinProductVersion>1.0</MinProductVersion><Version>3</Version>"
                    + "<RevisionDate>2026-07-01</RevisionDate></Header><Body>07/01/26</Body>"
                    + "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\" /></TaxTable>");
                // Get() gives the reader that checks signed files; the test name ties its refusal
                // to the lack of a certificate.
                var reader = TaxTableFileReader.Get();

                // The refusal surfaces as TaxTableReadError, with the reason,
                // InvalidTaxTableFileAuthenticity, in an inner HuxleyServiceException; a caller
                // that checks only the outer code sees a general read error.
                var refused = Assert.Throws<HuxleyServiceException>(() => reader.Read(path));
                Assert.Equal(ExceptionCodes.TaxTableReadError, refused.ExceptionCode);
                Assert.Equal(ExceptionCodes.InvalidTaxTableFileAuthenticity, ((HuxleyServiceException)refused.InnerException).ExceptionCode);

                // A path that does not exist fails at once with TaxTableNotFound, not wrapped in a
                // read error.
                var missing = Assert.Throws<HuxleyServiceException>(() => reader.Read(path + ".none"));
                Assert.Equal(ExceptionCodes.TaxTableNotFound, missing.ExceptionCode);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TimesheetEntries_ReferenceTheirEmployeesHourlyCategoryAndRefuseADateBefore1753()
        {
            using (var file = new CompanyFileDatabase())
            {
                var wagesRepository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var hourly = wagesRepository.GetNewHourlyWagesItem();
                hourly.Description = "Base Hourly";
                // Here both employees come from the card repository cast to ICardRepository, which
                // offers GetNewEmployee as the factory does.
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                var smith = (Card)cards.GetNewEmployee();
                smith.Name = "Smith";
                // The second employee gets no timesheet entry, which makes the negative case for
                // the per-employee reference check.
                var jones = (Card)cards.GetNewEmployee();
                jones.Name = "Jones";
                Save(file, uow =>
                {
                    wagesRepository.Insert(uow, hourly);
                    cards.Insert(uow, smith);
                    cards.Insert(uow, jones);
                });

                var repository = (ITimesheetEntryRepository)_repositories.GetRepository<ISAPITimesheetEntry>();
                var monday = (TimesheetEntry)repository.GetNewItem();
                monday.EmployeeId = smith.RecordID;
                monday.HourlyWagesPayrollCategoryId = hourly.Id;
                monday.Date = new DateTime(2026, 3, 2);
                monday.Hours = 7.5m;
                // This entry only takes the refused date and is never saved.
                var early = (TimesheetEntry)repository.GetNewItem();
                // Assigning a date before 1753, the lower bound of SQL Server's datetime type,
                // throws DataValidationFailed from the setter, so the bad value never reaches the
                // unit of work.
                var refused = Assert.Throws<HuxleyDataException>(() => early.Date = new DateTime(1700, 1, 1));
                Assert.Equal(ExceptionCodes.DataValidationFailed, refused.ExceptionCode);
                // Only the Monday entry is inserted; its employee and hourly category were saved
                // in the earlier Save, so both ids exist.
                Save(file, uow => repository.Insert(uow, monday));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The check needs both the employee and the category to match: the same
                    // category on the second employee finds nothing.
                    Assert.True(repository.HasReferenceToPayrollCategoryForEmployee(uow, smith.RecordID, hourly.Id));
                    Assert.False(repository.HasReferenceToPayrollCategoryForEmployee(uow, jones.RecordID, hourly.Id));
                    Assert.True(repository.HasReferenceToEmployee(uow, smith.RecordID));
                    // A range from the entry's Monday to the Friday holds the entry, so the start
                    // day is inclusive.
                    var week = repository.GetItemsByDateRange(uow, smith.RecordID, new DateTime(2026, 3, 2), new DateTime(2026, 3, 6));
                    Assert.Equal(7.5m, ((TimesheetEntry)Assert.Single(week)).Hours);
                    // Starting the range one day later leaves the Monday entry out.
                    Assert.Empty(repository.GetItemsByDateRange(uow, smith.RecordID, new DateTime(2026, 3, 3), new DateTime(2026, 3, 6)));
                }
            }
        }

        [Fact]
        public void CardQuery_AndsItsCriteriaAndNegatesAnAddedNot()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (CardRepository)_repositories.GetRepository<ISAPICard>();
                // Two cards share a last name but differ in type, and a third shares the type but
                // not the name, so each criterion alone matches two cards and only both together
                // single one out.
                var employee = (Card)cards.GetNewEmployee();
                employee.Name = "Smith";
                var personal = (Card)cards.GetNewPersonal();
                personal.Name = "Smith";
                var other = (Card)cards.GetNewEmployee();
                other.Name = "Jones";
                Save(file, uow =>
                {
                    cards.Insert(uow, employee);
                    cards.Insert(uow, personal);
                    cards.Insert(uow, other);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Criteria added with Add are combined with AND: employee type and last name
                    // together match only the employee card.
                    var smithEmployees = new CardQuery();
                    smithEmployees.Add(new CardTypeCriterion(CardType.Employee));
                    smithEmployees.Add(new CompanyOrLastNameCriterion("Smith"));
                    Assert.Equal(new[] { employee.RecordID }, cards.GetItems(uow, smithEmployees).Select(c => c.Id).ToArray());

                    var smithOthers = new CardQuery();
                    // AddNot negates its criterion: not an employee, and the last name, leaves
                    // only the personal card.
                    smithOthers.AddNot(new CardTypeCriterion(CardType.Employee));
                    smithOthers.Add(new CompanyOrLastNameCriterion("Smith"));
                    Assert.Equal(new[] { personal.RecordID }, cards.GetItems(uow, smithOthers).Select(c => c.Id).ToArray());
                    // A CardQuery with no criteria matches all three cards; DoQueryCount takes the
                    // table itself, so the unit of work is cast to IUnitOfWork for GetTable.
                    Assert.Equal(3, new CardQuery().DoQueryCount(((IUnitOfWork)uow).GetTable<Card>()));
                }
            }
        }

        [Fact]
        public void ActivitySlips_AreFoundByNumberAndByAnInclusiveDateRangeOfTheirEmployee()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                var employee = (Card)cards.GetNewEmployee();
                employee.Name = "Smith";
                // SaveCustomer runs two Saves of its own, one for the tax code and one for the
                // customer, so the customer has its RecordID before the slips reference it.
                var customer = SaveCustomer(file, "Acme");
                var activity = (Activity)_repositories.GetRepository<ISAPIActivity>().GetNewItem();
                activity.Identifier = "CONSULT";
                activity.Name = "Consulting";
                activity.Rate = 120m;
                Save(file, uow =>
                {
                    cards.Insert(uow, employee);
                    _repositories.GetRepository<ISAPIActivity>().Insert(uow, activity);
                });

                var repository = (IActivitySlipRepository)_repositories.GetRepository<ISAPIActivitySlip>();
                // Builds an unsaved slip with the given number and date; every slip shares the
                // employee, the customer, the activity, 2 units and the rate of 120.
                Func<string, DateTime, ActivitySlip> slip = (number, date) =>
                {
                    var s = (ActivitySlip)repository.GetNewItem();
                    s.Identifier = number;
                    s.Date = date;
                    s.ProviderCardId = employee.RecordID;
                    s.CustomerId = customer.RecordID;
                    s.ActivityId = activity.RecordID;
                    s.UnitCount = 2m;
                    s.Rate = 120m;
                    return s;
                };
                // The first slip is at 9:00 on a Monday, the second at 17:30 on the Friday and the
                // third on the Saturday after, which puts the range edges to the test below.
                var first = slip("00000001", new DateTime(2026, 3, 2, 9, 0, 0));
                var lastDay = slip("00000002", new DateTime(2026, 3, 6, 17, 30, 0));
                var after = slip("00000003", new DateTime(2026, 3, 7));
                Save(file, uow =>
                {
                    repository.Insert(uow, first);
                    repository.Insert(uow, lastDay);
                    repository.Insert(uow, after);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Lookup by identifier finds the Friday slip; a number no slip carries gives
                    // null.
                    Assert.Equal(lastDay.RecordID, repository.GetActivitySlipByIdentifier(uow, "00000002").Id);
                    Assert.Null(repository.GetActivitySlipByIdentifier(uow, "00000009"));
                    // The range starts at noon on the Monday and ends at midnight on the Friday,
                    // yet the 9:00 Monday and 17:30 Friday slips are both found and the Saturday
                    // one is not, so the range is compared by whole days, inclusive at both ends.
                    // The ids are sorted because the result order is not what is checked.
                    var week = repository.GetItemsByDateRange(uow, employee.RecordID, new DateTime(2026, 3, 2, 12, 0, 0), new DateTime(2026, 3, 6));
                    Assert.Equal(new[] { first.RecordID, lastDay.RecordID }, week.Select(s => ((ActivitySlip)s).RecordID).OrderBy(i => i).ToArray());
                    // With the customer's RecordID, 0 for the next two arguments and false, all
                    // three of the customer's slips are returned.
                    Assert.Equal(3, repository.GetActivitySlipByFilterParam(uow, customer.RecordID, 0, 0, false).Count());
                    Assert.True(repository.HasReferenceToEmployee(uow, employee.RecordID));
                    // The customer's RecordID is not the provider of any slip, so
                    // HasReferenceToEmployee is false for it.
                    Assert.False(repository.HasReferenceToEmployee(uow, customer.RecordID));
                }

                var transactions = (IActivitySlipTransactionRepository)_repositories.GetRepository<ISAPIActivitySlipTransaction>();
                var transaction = (ActivitySlipTransaction)transactions.GetNewItem();
                transaction.CustomerId = customer.RecordID;
                // GetNewLine takes the slip's RecordID, the amount and the units: 240 is the 2
                // units at the rate of 120 of the first slip.
                transaction.Lines.Add(transactions.GetNewLine(first.RecordID, 240m, 2m));
                Save(file, uow => transactions.Insert(uow, transaction));
                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The transaction is read back by RecordID with its single line and the amount
                    // as given.
                    var line = (ActivitySlipTransactionLine)Assert.Single(transactions.GetItemById(uow, transaction.RecordID).Lines);
                    Assert.Equal(240m, line.Amount);
                }
            }
        }

        [Fact]
        public void ActivityTransactions_Cloned_KeepTheirLinesWhenTheCloneGetsAnotherLine()
        {
            var slipFactory = (IActivitySlipTransactionFactory)_factories.GetAggregateFactory<ISAPIActivitySlipTransaction>();
            var slipTransaction = (ActivitySlipTransaction)slipFactory.GetNewItem();
            slipTransaction.Lines.Add(slipFactory.GetNewLine());
            // Clone gives the clone its own Lines collection: a line added to the clone leaves the
            // original with one line while the clone has two.
            var slipClone = slipTransaction.Clone();
            slipClone.Lines.Add(slipFactory.GetNewLine());
            Assert.Single(slipTransaction.Lines);
            Assert.Equal(2, slipClone.Lines.Count);

            var activityFactory = (IActivityTransactionFactory)_factories.GetAggregateFactory<ISAPIActivityTransaction>();
            var activityTransaction = (ActivityTransaction)activityFactory.GetNewItem();
            activityTransaction.Lines.Add(activityFactory.GetNewLine());
            // The same is checked for activity transactions; Clone's result is cast back to
            // ActivityTransaction to reach Lines.
            var activityClone = (ActivityTransaction)activityTransaction.Clone();
            activityClone.Lines.Add(activityFactory.GetNewLine());
            Assert.Single(activityTransaction.Lines);
            Assert.Equal(2, activityClone.Lines.Count);
        }

        [Fact]
        public void RecurringJournal_TemplateActionAndScheduleAreSavedAndTheScheduleFoundByItsAction()
        {
            using (var file = new CompanyFileDatabase())
            {
                var bank = NewAccount("Cheque Account", 11110);
                var rent = NewAccount("Rent", 66000);
                Save(file, uow =>
                {
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, bank);
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, rent);
                });

                var templates = (IGeneralAccountingEventTemplateRepository)_repositories.GetRepository<ISAPIGeneralAccountingEventTemplate>();
                var template = (GeneralAccountingEventTemplate)templates.GetNewItem();
                template.Description = "Monthly rent";
                template.Memo = "Rent";
                // Two lines of 1500 each: a debit to rent and a credit to the bank account, so the
                // template balances. Both are given line number 7, and the last assert expects the
                // saved lines renumbered 0 and 1 in the order they were added.
                foreach (var (accountId, credit) in new[] { (rent.RecordID, false), (bank.RecordID, true) })
                {
                    var line = (GeneralAccountingEventLineTemplate)templates.GetNewLine();
                    line.AccountId = accountId;
                    line.Amount = 1500m;
                    line.IsCredit = credit;
                    line.LineNumber = 7;
                    template.Lines.Add(line);
                }
                Save(file, uow => templates.Insert(uow, template));

                // The action refers to the template by its Id, so the template is saved first.
                var action = (CreateGeneralAccountingEventFromTemplateAction)_repositories.GetRepository<ISAPICreateGeneralAccountingEventFromTemplateAction>().GetNewItem();
                action.EventTemplateId = template.Id;
                action.Description = "Post monthly rent";
                Save(file, uow => _repositories.GetRepository<ISAPICreateGeneralAccountingEventFromTemplateAction>().Insert(uow, action));

                var schedules = (PeriodicScheduleRepository)_repositories.GetRepository<ISAPIPeriodicSchedule>();
                var schedule = (PeriodicSchedule)schedules.GetNewItem();
                schedule.Name = "Rent";
                schedule.NextDueDate = new DateTime(2026, 4, 1);
                // Repeat(12) is expected to leave 12 remaining times and no end date on the saved
                // schedule.
                schedule.Repeat(12);
                // Actions holds action RecordIDs, so the action was saved in its own Save before
                // this.
                schedule.Actions.Add(action.RecordID);
                Save(file, uow => schedules.Insert(uow, schedule));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var query = new PeriodicScheduleQuery();
                    // PeriodicScheduleActionCriterion finds the schedules that list the given
                    // action; the next query uses an id one past it, which no schedule lists.
                    query.Add(new PeriodicScheduleActionCriterion(action.RecordID));
                    var found = (PeriodicSchedule)Assert.Single(schedules.GetItems(uow, query));
                    Assert.Equal(schedule.RecordID, found.RecordID);
                    // The start date read back is the next due date set before saving.
                    Assert.Equal(new DateTime(2026, 4, 1), found.StartDate);
                    Assert.Equal(12, found.RemainingTimes);
                    Assert.Null(found.EndDate);
                    var noAction = new PeriodicScheduleQuery();
                    noAction.Add(new PeriodicScheduleActionCriterion(action.RecordID + 1));
                    Assert.Empty(schedules.GetItems(uow, noAction));

                    var savedTemplate = (GeneralAccountingEventTemplate)templates.GetItemById(uow, template.Id);
                    Assert.Equal(new[] { 0, 1 }, savedTemplate.BusinessEventLineTemplate.OrderBy(l => l.AccountId == bank.RecordID).Select(l => l.LineNumber).ToArray());
                }
            }
        }

        [Fact]
        public void CalendarDays_GiveTheLatestWorkingDayOnOrBeforeADateAndTheWorkingFlagsOfARange()
        {
            using (var file = new CompanyFileDatabase())
            {
                var repository = (ICalendarDayRepository)_repositories.GetRepository<ISAPICalendarDay>();
                Save(file, uow =>
                {
                    // A working Friday, a weekend of two non-working days, and a working Monday.
                    foreach (var (date, working) in new[] { (new DateTime(2026, 3, 6), true), (new DateTime(2026, 3, 7), false), (new DateTime(2026, 3, 8), false), (new DateTime(2026, 3, 9), true) })
                    {
                        var day = (CalendarDay)repository.GetNewItem();
                        day.CalendarDate = date;
                        day.IsWorkingDay = working;
                        repository.Insert(uow, day);
                    }
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // From Sunday noon, the latest working day on or before it is the Friday,
                    // returned without a time of day.
                    Assert.Equal(new DateTime(2026, 3, 6), repository.GetEarliestWorkingDate(uow, new DateTime(2026, 3, 8, 12, 0, 0)));
                    // Monday at 8:00 gives the Monday itself, so the time of day is dropped before
                    // the dates are compared.
                    Assert.Equal(new DateTime(2026, 3, 9), repository.GetEarliestWorkingDate(uow, new DateTime(2026, 3, 9, 8, 0, 0)));
                    // The day before the Friday has no saved working day on or before it, so the
                    // result is null.
                    Assert.Null(repository.GetEarliestWorkingDate(uow, new DateTime(2026, 3, 5)));
                    // The range from Friday 18:00 to Sunday still includes the Friday, giving one
                    // flag per day; the pairs are keyed by date and sorted here before the flags
                    // are compared.
                    var range = repository.GetWorkingDatesByDateRange(uow, new DateTime(2026, 3, 6, 18, 0, 0), new DateTime(2026, 3, 8));
                    Assert.Equal(new[] { true, false, false }, range.OrderBy(d => d.Key).Select(d => d.Value).ToArray());
                    // A Saturday time of 15:00 finds the Saturday record, so the lookup is by day.
                    Assert.False(((CalendarDay)repository.GetCalendarDayByDate(uow, new DateTime(2026, 3, 7, 15, 0, 0))).IsWorkingDay);
                    // Of the four days saved, only one is a Monday.
                    Assert.Equal(new DateTime(2026, 3, 9), ((CalendarDay)Assert.Single(repository.GetItemsByDayOfWeek(uow, DayOfWeek.Monday))).CalendarDate);
                }
            }
        }

        [Fact]
        public void PayRun_IsSavedWithItsEmployeeFilterAndTimesheetSelectionsAndFoundByEmployee()
        {
            using (var file = new CompanyFileDatabase())
            {
                var cards = (ICardRepository)_repositories.GetRepository<ISAPICard>();
                var employee = (Card)cards.GetNewEmployee();
                employee.Name = "Smith";
                Save(file, uow => cards.Insert(uow, employee));

                var repository = (IPayRunRepository)_repositories.GetRepository<ISAPIPayRun>();
                var payRun = (PayRun)repository.GetNewItem();
                // A new pay run defaults StandardPayPeriod to 1.
                Assert.Equal(1m, payRun.StandardPayPeriod);
                payRun.PayDate = new DateTime(2026, 3, 13);
                payRun.PayPeriodStart = new DateTime(2026, 3, 2);
                payRun.PayPeriodEnd = new DateTime(2026, 3, 8);
                payRun.EmployeeId = employee.RecordID;
                // The filter comes from the repository; the assert after reading back expects its
                // employment type to be All.
                payRun.Filter = repository.GetNewProcessPayrollEmployeeFilter();
                // Lines is reached through the API pay run interface; the selection lines added to
                // it are read back as PayRunTimesheetSelection.
                var lines = ((VALNEVIK.Huxley.API.Entities.PayrollAU.IPayRun)payRun).Lines;
                // Two selection lines for the employee: the current week's start selected and the
                // previous week's start not.
                lines.Add(repository.GetNewTimesheetSelectionLine(employee.RecordID, new DateTime(2026, 3, 2), true));
                lines.Add(repository.GetNewTimesheetSelectionLine(employee.RecordID, new DateTime(2026, 2, 23), false));
                Save(file, uow => repository.Insert(uow, payRun));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var read = (PayRun)Assert.Single(repository.GetPayRunsByEmployee(uow, employee.RecordID));
                    Assert.Equal(new DateTime(2026, 3, 8), read.PayPeriodEnd);
                    Assert.Equal((int)VALNEVIK.Huxley.API.Entities.PayrollAU.ProcessPayrollEmploymentType.All, read.ProcessPayrollEmployeeFilter.EmploymentType);
                    // Both selection lines are saved, and only the selected one's start date is
                    // marked selected.
                    Assert.Equal(new[] { new DateTime(2026, 3, 2) }, read.PayRunTimesheetSelection.Where(t => t.Selected).Select(t => t.DateStart).ToArray());
                    Assert.Equal(2, read.PayRunTimesheetSelection.Count);
                    // Another RecordID finds no pay run, so the lookup is by employee.
                    Assert.Empty(repository.GetPayRunsByEmployee(uow, employee.RecordID + 1));
                }
            }
        }

        [Fact]
        public void EmployeePayment_FromTheStandardPayTemplateTakesItsLinesGroupedByType()
        {
            var detailsRepository = (IEmployeePayrollDetailsRepository)_repositories.GetRepository<ISAPIEmployeePayrollDetails>();
            var details = (EmployeePayrollDetails)detailsRepository.GetNewItem();
            // Nothing is saved in this test; 5 is any employee id, and the payment is expected to
            // take it as its CardId.
            details.EmployeeId = 5;
            var templates = (IEmployeePaymentTemplateRepository)_repositories.GetRepository<ISAPIEmployeePaymentTemplate>();
            // The standard pay is built from the details, which is how the payment below gets the
            // employee and the memo.
            var standardPay = templates.GetNewItem(details);
            var deduction = templates.GetNewDeductionLine();
            deduction.DeductionPayrollCategoryId = 21;
            // Amount is an object holding a Value, not a plain decimal, so the amount is set
            // through Value.
            deduction.Amount.Value = 12.5m;
            var salary = templates.GetNewLine();
            salary.PayrollCategoryId = 1;
            salary.Amount.Value = 2000m;
            var tax = templates.GetNewTaxLine();
            tax.TaxPayrollCategoryId = 9;
            tax.Amount.Value = 412m;
            // Lines are added in the order deduction, wages, tax.
            standardPay.Lines.Add(deduction);
            standardPay.Lines.Add(salary);
            standardPay.Lines.Add(tax);
            var payments = (IEmployeePaymentEventRepository)_repositories.GetRepository<ISAPIEmployeePaymentEvent>();

            // GetNewItem here takes the standard pay template and copies it into a new payment.
            var payment = payments.GetNewItem(standardPay);

            Assert.Equal(5, payment.CardId);
            Assert.Equal(details.Memo, payment.Memo);
            // The payment gets no account from the template, so AccountId stays null.
            Assert.Null(payment.AccountId);
            // The payment's lines come grouped by type, wages 2000, tax 412, deduction 12.5, not
            // in the deduction, wages, tax order they were added to the template.
            Assert.Equal(new[] { 2000m, 412m, 12.5m }, payment.Lines.Select(l => ((VALNEVIK.Huxley.API.Core.IEmployeePaymentEventFinancialLine)l).Amount.Value).ToArray());
            Assert.Equal(21, payment.Lines.OfType<VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEventDeductionLine>().Single().DeductionPayrollCategoryId);
            // Changing the template's salary afterwards leaves the payment at 2000, so the payment
            // holds copies of the template's amounts, not the same objects.
            salary.Amount.Value = 2100m;
            Assert.Equal(2000m, ((VALNEVIK.Huxley.API.Core.IEmployeePaymentEventFinancialLine)payment.Lines[0]).Amount.Value);
        }

        [Fact]
        public void SuperannuationCategories_ADeductionNamedLikeAnExpenseWinsAndGuaranteeCategoriesArePickedByBasis()
        {
            using (var file = new CompanyFileDatabase())
            {
                var wagesRepository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var salary = wagesRepository.GetNewItem();
                salary.Description = "Base Salary";
                Save(file, uow => wagesRepository.Insert(uow, salary));
                var funds = (ISuperannuationFundRepository)_repositories.GetRepository<ISAPISuperannuationFund>();
                var fund = (SuperannuationFund)funds.GetNewItem();
                fund.Description = "Industry Super";
                var expenses = (ISuperannuationExpensePayrollCategoryRepository)_repositories.GetRepository<ISAPISuperannuationExpensePayrollCategory>();
                var guarantee = (SuperannuationExpensePayrollCategory)expenses.GetNewItem();
                guarantee.Description = "Superannuation Guarantee";
                guarantee.ContributionBasis = (int)EmployerContributionBasisType.CalculateFromSuperannuationGuaranteeMonthlyEarningsLimit;
                // This expense category has the same description as the before-tax deduction
                // below; that shared name is what the by-name lookup is tested on.
                var shared = (SuperannuationExpensePayrollCategory)expenses.GetNewItem();
                shared.Description = "Salary Sacrifice";
                var beforeTax = _repositories.GetRepository<ISAPISuperannuationDeductionBeforeTaxPayrollCategory>();
                var sacrifice = (SuperannuationDeductionBeforeTaxPayrollCategory)beforeTax.GetNewItem();
                sacrifice.Description = "Salary Sacrifice";
                // All three categories take the salary category's Id as both their calculation
                // basis and their limit category before they are saved.
                foreach (var super in new SuperannuationPayrollCategory[] { guarantee, shared, sacrifice })
                {
                    var refs = (VALNEVIK.Huxley.API.ValueObjects.ISuperannuationPayrollCategory)super;
                    refs.CalculationBasisPayrollCategory.PayrollCategoryId = salary.Id;
                    refs.LimitPayrollCategory.PayrollCategoryId = salary.Id;
                }
                Save(file, uow =>
                {
                    funds.Insert(uow, fund);
                    expenses.Insert(uow, guarantee);
                    expenses.Insert(uow, shared);
                    beforeTax.Insert(uow, sacrifice);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Where an expense category and a before-tax deduction share a name, the
                    // lookup gives the deduction.
                    Assert.IsType<SuperannuationDeductionBeforeTaxPayrollCategory>(expenses.GetSuperannuationPayrollCategoryByName(uow, "Salary Sacrifice"));
                    Assert.IsType<SuperannuationExpensePayrollCategory>(expenses.GetSuperannuationPayrollCategoryByName(uow, "Superannuation Guarantee"));
                    // A fund's description is not a category name, so the lookup gives null for
                    // it.
                    Assert.Null(expenses.GetSuperannuationPayrollCategoryByName(uow, "Industry Super"));
                    // Only the category with the guarantee monthly earnings limit basis is listed;
                    // the other expense category kept the basis GetNewItem gave it.
                    Assert.Equal(new[] { guarantee.RecordID }, expenses.GetSuperannuationGuaranteeCategories(uow).Select(c => ((SuperannuationExpensePayrollCategory)c).RecordID).ToArray());
                    Assert.Equal(fund.RecordID, ((SuperannuationFund)funds.GetSuperannuationFundByName(uow, "Industry Super")).RecordID);
                }
            }
        }

        [Fact]
        public void PayLiabilityDeductionLine_CollectsTheCategorysLineOfEachPayThatHasDeductions()
        {
            var payments = (IEmployeePaymentEventRepository)_repositories.GetRepository<ISAPIEmployeePaymentEvent>();
            // Builds an unsaved payment with one deduction line per (category, amount) pair.
            Func<(int category, decimal amount)[], EmployeePaymentEvent> pay = deductions =>
            {
                var payment = (EmployeePaymentEvent)payments.GetNewItem();
                foreach (var (category, amount) in deductions)
                {
                    var line = (EmployeePaymentEventDeductionLine)payments.GetNewDeductionLine();
                    line.DeductionPayrollCategoryId = category;
                    line.Amount = amount;
                    payment.Lines.Add(line);
                }
                return payment;
            };
            const int unionFees = 21, childSupport = 22;
            // Three pays: the first with union fees of 12.5 and child support of 80, the second
            // with no deductions, the third with union fees of 12.75.
            var pays = new VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent[]
            {
                pay(new[] { (unionFees, 12.5m), (childSupport, 80m) }),
                pay(new (int, decimal)[0]),
                pay(new[] { (unionFees, 12.75m) }),
            };
            var liabilities = (IPayLiabilityEventRepository)_repositories.GetRepository<ISAPIPayLiabilityEvent>();

            // The union fees line holds one detail per pay that has that category, 12.5 then 12.75
            // in pay order; the pay with no deductions adds none.
            var line = liabilities.GetNewDeductionLine(pays, unionFees);

            Assert.Equal(unionFees, line.DeductionPayrollCategoryId);
            Assert.Equal(new[] { 12.5m, 12.75m }, line.PayLiabilityDetails.Select(d => d.Amount.Value).ToArray());
            // Child support is on the first pay only, while the third pay also has deductions; for
            // that category the call is expected to throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => liabilities.GetNewDeductionLine(pays, childSupport));
        }

        [Fact]
        public void PaymentSummarySessions_AreFoundByYearAndTheSpecificationInForceOnADate()
        {
            using (var file = new CompanyFileDatabase())
            {
                var dataTemplate = (ElectronicReportingSpecificationDataTemplate)_repositories.GetRepository<ISAPIElectronicReportingSpecificationDataTemplate>().GetNewItem();
                // Specifications reference a data template by RecordID, so one is saved first.
                Save(file, uow => _repositories.GetRepository<ISAPIElectronicReportingSpecificationDataTemplate>().Insert(uow, dataTemplate));
                var specifications = (IElectronicReportingSpecificationRepository)_repositories.GetRepository<ISAPIElectronicReportingSpecification>();
                Func<string, DateTime, ElectronicReportingSpecification> specification = (version, effective) =>
                {
                    var s = (ElectronicReportingSpecification)specifications.GetNewItem();
                    s.Version = version;
                    s.EffectiveDate = effective;
                    s.ElectronicReportingSpecificationDataTemplateId = dataTemplate.RecordID;
                    return s;
                };
                // The two specifications take effect a year apart; the later one at 9:00 on its
                // day, not at midnight.
                var v12 = specification("12.0", new DateTime(2025, 7, 1));
                var v13 = specification("13.0", new DateTime(2026, 7, 1, 9, 0, 0));
                Save(file, uow =>
                {
                    specifications.Insert(uow, v12);
                    specifications.Insert(uow, v13);
                });
                var sessions = (IPaymentSummarySessionRepository)_repositories.GetRepository<ISAPIPaymentSummarySession>();
                Func<int, int, PaymentSummarySession> session = (year, specificationId) =>
                {
                    var s = (PaymentSummarySession)sessions.GetNewItem();
                    s.PayrollYear = year;
                    s.ElectronicReportingSpecificationId = specificationId;
                    return s;
                };
                // The later year's session is inserted first, so the latest-session assert cannot
                // pass on insert order alone.
                var session2026 = session(2026, v12.RecordID);
                var session2025 = session(2025, v12.RecordID);
                Save(file, uow =>
                {
                    sessions.Insert(uow, session2026);
                    sessions.Insert(uow, session2025);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // On the later specification's effective day, at midnight, before its 9:00,
                    // that specification already applies, so the comparison is by day; the day
                    // before gives the earlier one, and a date before both gives null.
                    Assert.Equal("13.0", ((ElectronicReportingSpecification)specifications.GetElectronicReportingSpecification(uow, new DateTime(2026, 7, 1))).Version);
                    Assert.Equal("12.0", ((ElectronicReportingSpecification)specifications.GetElectronicReportingSpecification(uow, new DateTime(2026, 6, 30))).Version);
                    Assert.Null(specifications.GetElectronicReportingSpecification(uow, new DateTime(2025, 6, 30)));
                    // The latest session is the one for the later payroll year, although it was
                    // inserted first.
                    Assert.Equal(session2026.RecordID, ((PaymentSummarySession)sessions.GetLatestPaymentSummarySession(uow)).RecordID);
                    Assert.Equal(session2025.RecordID, ((PaymentSummarySession)sessions.GetPaymentSummarySession(uow, 2025, v12.RecordID)).RecordID);
                    // The lookup needs both year and specification to match: the 2025 session with
                    // the other specification finds nothing.
                    Assert.Null(sessions.GetPaymentSummarySession(uow, 2025, v13.RecordID));
                }
            }
        }

        [Fact]
        public void PayHistory_SumsEachPayIntoTheMonthOfThePayrollYearItFallsIn()
        {
            using (var file = new CompanyFileDatabase())
            {
                var wagesRepository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var salary = wagesRepository.GetNewItem();
                salary.Description = "Base Salary";
                var employee = (Card)((ICardFactory)_factories.GetAggregateFactory<ISAPICard>()).GetNewEmployee();
                employee.Name = "Smith";
                var wagesExpense = NewAccount("Wages & Salaries", 61100);
                Save(file, uow =>
                {
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, wagesExpense);
                    wagesRepository.Insert(uow, salary);
                    _repositories.GetRepository<ISAPICard>().Insert(uow, employee);
                });
                var detailsRepository = (IEmployeePayrollDetailsRepository)_repositories.GetRepository<ISAPIEmployeePayrollDetails>();
                var details = (EmployeePayrollDetails)detailsRepository.GetNewItem();
                details.EmployeeId = employee.RecordID;
                details.WagesExpenseAccountId = wagesExpense.RecordID;
                Save(file, uow => detailsRepository.Insert(uow, details));
                var registers = (IEmployeePayrollCategoryRegistersRepository)_repositories.GetRepository<ISAPIEmployeePayrollCategoryRegisters>();
                var payments = (IEmployeePaymentEventRepository)_repositories.GetRepository<ISAPIEmployeePaymentEvent>();
                Save(file, uow =>
                {
                    // One register row is saved for payroll year 2026, keyed by the details, the
                    // salary category and the wages category type; the pay history is built for
                    // this row.
                    registers.Insert(uow, registers.GetNewItem(new VALNEVIK.Huxley.API.Core.EmployeePayrollCategoryRegistersKey(2026, details.RecordID, salary.Id, VALNEVIK.Huxley.API.Entities.PayrollAU.PayrollCategoryType.WagesPayrollCategory)));
                    // Four salary pays, each of one line on the wages expense account; the last
                    // falls after the payroll year ends.
                    foreach (var (date, amount) in new[] { (new DateTime(2026, 3, 13), 3000m), (new DateTime(2026, 4, 1), 1000m), (new DateTime(2026, 6, 12), 2000m), (new DateTime(2026, 7, 3), 500m) })
                    {
                        var pay = (EmployeePaymentEvent)payments.GetNewItem();
                        pay.CardId = employee.RecordID;
                        pay.DateOccurred = date;
                        var line = (EmployeePaymentEventLine)payments.GetNewLine();
                        line.PayrollCategoryId = salary.Id;
                        line.AccountId = wagesExpense.RecordID;
                        line.Amount = amount;
                        pay.Lines.Add(line);
                        payments.Insert(uow, pay);
                    }
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // The payroll year 2026 runs from July 2025: March is its month 8, April month 9,
                    // June its last month 11; a pay in July 2026 belongs to the year 2027.
                    var history = Assert.Single(detailsRepository.CalculatePayHistory(uow, employee.RecordID, 2026, new DateTime(2026, 7, 1)));
                    // The twelve monthly activities, sorted by month, hold 3000, 1000 and 2000 at
                    // indexes 8, 9 and 11, zeros elsewhere; the 500 pay of the next year appears
                    // in no month.
                    Assert.Equal(new[] { 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 3000m, 1000m, 0m, 2000m }, history.EmployeePayrollCategoryRegister.OrderBy(m => m.Month).Select(m => m.Activity).ToArray());
                }
            }
        }

        [Fact]
        public void JournalTemplates_AreFoundByTheAccountOfTheirLines()
        {
            using (var file = new CompanyFileDatabase())
            {
                var rent = NewAccount("Rent", 66000);
                var power = NewAccount("Electricity", 66100);
                Save(file, uow =>
                {
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, rent);
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, power);
                });
                var templates = (IGeneralAccountingEventTemplateRepository)_repositories.GetRepository<ISAPIGeneralAccountingEventTemplate>();
                // Builds an unsaved template with one line on the given account.
                Func<string, int, GeneralAccountingEventTemplate> template = (description, accountId) =>
                {
                    var t = (GeneralAccountingEventTemplate)templates.GetNewItem();
                    t.Description = description;
                    var line = (GeneralAccountingEventLineTemplate)templates.GetNewLine();
                    line.AccountId = accountId;
                    t.Lines.Add(line);
                    return t;
                };
                var rentTemplate = template("Monthly rent", rent.RecordID);
                Save(file, uow =>
                {
                    // The power bill template is inserted first, so the rent template is not the
                    // first saved and the match below rests on its line's account.
                    templates.Insert(uow, template("Power bill", power.RecordID));
                    templates.Insert(uow, rentTemplate);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    var byRent = new GeneralAccountingEventTemplateQuery();
                    byRent.Add(new GeneralAccountingTemplateAccountIdCriterion(rent.RecordID));
                    // Only the template with a line on the rent account is found.
                    Assert.Equal(new[] { rentTemplate.Id }, templates.GetItems(uow, byRent).Select(t => t.Id).ToArray());
                    var byNoLine = new GeneralAccountingEventTemplateQuery();
                    // An account id with no template line finds nothing.
                    byNoLine.Add(new GeneralAccountingTemplateAccountIdCriterion(power.RecordID + 1));
                    Assert.Empty(templates.GetItems(uow, byNoLine));
                }
            }
        }

        [Fact]
        public void ReminderSchedules_AreDueTheirReminderDaysBeforeTheirNextDueDate()
        {
            using (var file = new CompanyFileDatabase())
            {
                var schedules = (SubPeriodicScheduleRepository)_repositories.GetRepository<ISAPISubPeriodicSchedule>();
                var quarterly = (SubPeriodicSchedule)schedules.GetNewItem();
                quarterly.Name = "Quarterly";
                quarterly.NextDueDate = new DateTime(2026, 7, 28);
                // The schedule falls due seven days before its next due date.
                quarterly.AdvancedDaysReminder = 7;
                // Repeat is called with no count, unlike the periodic schedule's Repeat(12).
                quarterly.Repeat();
                Save(file, uow => schedules.Insert(uow, quarterly));

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    Func<DateTime, string[]> dueOn = date =>
                    {
                        var due = new ScheduleQuery();
                        due.Add(new SubPeriodicScheduleDueCriterion(date));
                        // The due criterion sits in a ScheduleQuery, which
                        // SubPeriodicScheduleQuery wraps; the names of the schedules found are
                        // returned.
                        return schedules.GetItems(uow, new SubPeriodicScheduleQuery(due)).Cast<Schedule>().Select(s => s.Name).ToArray();
                    };
                    // Seven days before the next due date the schedule is due; eight days before
                    // it is not, so the reminder window opens exactly the reminder days ahead.
                    Assert.Equal(new[] { "Quarterly" }, dueOn(new DateTime(2026, 7, 21)));
                    Assert.Empty(dueOn(new DateTime(2026, 7, 20)));
                }
            }
        }

        private static string TaxLine(string key, decimal lowEnd, decimal highEnd, decimal amount, decimal rate)
        {
            // A record is the key padded right to 5 characters and four 12-character fields, 53
            // characters in all; TaxLine("S1", 0, 359, 0, 0) gives "S1" and three spaces, then
            // eleven spaces and "0", nine spaces and "359", and two more zero fields.
            return key.PadRight(5) + Field(lowEnd) + Field(highEnd) + Field(amount) + Field(rate);
        }

        private static string Field(decimal value)
        {
            // The invariant culture keeps the decimal point a full stop, so 0.19 reads the same on
            // every machine; PadLeft right-aligns the value in its 12 characters.
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(12);
        }

        private Account NewAccount(string name, int number)
        {
            var account = (Account)_repositories.GetRepository<ISAPIAccount>().GetNewItem();
            account.AccountName = name;
            account.AccountNumber = number;
            // The identifier is the first digit, a dash and the other four digits: 61100 gives
            // "6-1100", 11110 gives "1-1110". The account is returned unsaved.
            account.Identifier = (number / 10000) + "-" + (number % 10000).ToString("0000");
            return account;
        }

        /// <summary>
        /// A customer's selling details name a tax code, so one is saved first.
        /// </summary>
        private Card SaveCustomer(CompanyFileDatabase file, string name)
        {
            // One tax code serves both the sale and the freight; it is saved in its own Save so
            // that its Id exists before the customer refers to it.
            var taxCode = _factories.GetAggregateFactory<ISAPITaxCode>().GetNewItem();
            taxCode.Code = "N-T";
            taxCode.Description = "Not Reportable";
            Save(file, uow => _repositories.GetRepository<ISAPITaxCode>().Insert(uow, taxCode));
            var customer = ((ICardFactory)_factories.GetAggregateFactory<ISAPICard>()).GetNewCustomer();
            customer.Name = name;
            customer.SellingDetails.TaxCodeId = taxCode.Id;
            customer.SellingDetails.FreightTaxCodeId = taxCode.Id;
            Save(file, uow => _repositories.GetRepository<ISAPICard>().Insert(uow, customer));
            return (Card)customer;
        }

        private static void Save(CompanyFileDatabase file, Action<IUnitOfWork> save)
        {
            // The context is writable (false), the callback queues its inserts or updates, and one
            // SubmitChanges saves them all; callbacks may submit earlier themselves when a later
            // item needs an id.
            using (var uow = DataContextFactory.GetDataContext(file.Connection, false))
            {
                save(uow);
                uow.SubmitChanges();
            }
            // The cached connection is removed after the context is disposed, before the next
            // context is opened on the file.
            file.Connection.RemoveCachedConnection();
        }

        [Fact]
        public void StandardPay_SavedAgainAfterItsJobSplitChanges_KeepsOnlyTheNewSplit()
        {
            using (var file = new CompanyFileDatabase())
            {
                var jobs = _repositories.GetRepository<ISAPIJob>();
                var templates = (IEmployeePaymentTemplateRepository)_repositories.GetRepository<ISAPIEmployeePaymentTemplate>();
                var detailsRepository = (IEmployeePayrollDetailsRepository)_repositories.GetRepository<ISAPIEmployeePayrollDetails>();
                var wagesRepository = (IWagesPayrollCategoryRepository)_repositories.GetRepository<ISAPIWagesPayrollCategory>();
                var salaryCategory = wagesRepository.GetNewItem();
                salaryCategory.Description = "Base Salary";
                var employee = (Card)((ICardFactory)_factories.GetAggregateFactory<ISAPICard>()).GetNewEmployee();
                employee.Name = "Smith";
                var wagesExpense = NewAccount("Wages & Salaries", 61100);
                int firstJobId = 0, secondJobId = 0, standardPayId = 0;
                // This Save submits after the jobs, after the pay run and after the standard pay,
                // each time because the next item needs an id the earlier submit assigns: the pay
                // run's EmployeeId, the template's PayRunId.
                Save(file, uow =>
                {
                    _repositories.GetRepository<ISAPIAccount>().Insert(uow, wagesExpense);
                    wagesRepository.Insert(uow, salaryCategory);
                    _repositories.GetRepository<ISAPICard>().Insert(uow, employee);
                    var first = (Job)jobs.GetNewItem();
                    first.Identifier = "100";
                    first.Name = "Job 100";
                    jobs.Insert(uow, first);
                    var second = (Job)jobs.GetNewItem();
                    second.Identifier = "200";
                    second.Name = "Job 200";
                    jobs.Insert(uow, second);
                    uow.SubmitChanges();
                    var payRuns = (IPayRunRepository)_repositories.GetRepository<ISAPIPayRun>();
                    var payRun = (PayRun)payRuns.GetNewItem();
                    payRun.PayDate = new DateTime(2026, 3, 13);
                    payRun.PayPeriodStart = new DateTime(2026, 3, 2);
                    payRun.PayPeriodEnd = new DateTime(2026, 3, 8);
                    payRun.EmployeeId = employee.RecordID;
                    payRun.Filter = payRuns.GetNewProcessPayrollEmployeeFilter();
                    payRuns.Insert(uow, payRun);
                    uow.SubmitChanges();
                    var details = (EmployeePayrollDetails)detailsRepository.GetNewItem();
                    details.EmployeeId = employee.RecordID;
                    var standardPay = (ISAPIEmployeePaymentTemplate)templates.GetNewItem(details);
                    ((EmployeePaymentTemplate)standardPay).PayRunId = payRun.Id;
                    var salary = templates.GetNewLine();
                    salary.PayrollCategoryId = salaryCategory.Id;
                    salary.Amount.Value = 2000m;
                    ((EmployeePaymentTemplateFinancialLine)salary).AccountId = wagesExpense.RecordID;
                    standardPay.Lines.Add(salary);
                    templates.Insert(uow, standardPay);
                    uow.SubmitChanges();
                    // The ids are copied into locals so the next Save, in a new context, can load
                    // the template and point allocations at the jobs.
                    firstJobId = first.Id;
                    secondJobId = second.Id;
                    standardPayId = standardPay.Id;
                });

                Save(file, uow =>
                {
                    // The template is loaded again in the new context, so its salary line is the
                    // saved one.
                    var standardPay = templates.GetItemById(uow, standardPayId);
                    var salary = (EmployeePaymentTemplateFinancialLine)standardPay.Lines.Single();
                    // First the line is split wholly to the first job and saved.
                    salary.JobAllocationList.Add(new VALNEVIK.Huxley.BusinessLayer.ValueObjects.EmployeePaymentTemplateFinancialLineJobAllocationVO(firstJobId, 2000m));
                    templates.Update(uow, standardPay);
                    uow.SubmitChanges();
                    // The split is then replaced by one to the second job and saved; the update
                    // repeated after it is saved by Save's own submit.
                    salary.JobAllocationList.Clear();
                    salary.JobAllocationList.Add(new VALNEVIK.Huxley.BusinessLayer.ValueObjects.EmployeePaymentTemplateFinancialLineJobAllocationVO(secondJobId, 2000m));
                    templates.Update(uow, standardPay);
                    uow.SubmitChanges();
                    templates.Update(uow, standardPay);
                });

                using (var uow = DataContextFactory.GetDataContext(file.Connection, true))
                {
                    // Only the second job's allocation is left in the table: the first job's row
                    // is gone and the repeated update added no second row.
                    Assert.Equal(new[] { secondJobId }, ((VALNEVIK.Huxley.DataAccessLayer.Data.IDataContext)uow).GetTable<EmployeePaymentTemplateLineJobAllocation>().Select(j => j.JobId).ToArray());
                }
            }
        }

        [Fact]
        public void PayLiabilityDeductionLine_AmountFollowsItsDetailsAfterItWasRead()
        {
            var payments = (IEmployeePaymentEventRepository)_repositories.GetRepository<ISAPIEmployeePaymentEvent>();
            // Builds an unsaved payment with one deduction of the given amount in category 21.
            Func<decimal, EmployeePaymentEvent> pay = amount =>
            {
                var payment = (EmployeePaymentEvent)payments.GetNewItem();
                var line = (EmployeePaymentEventDeductionLine)payments.GetNewDeductionLine();
                line.DeductionPayrollCategoryId = 21;
                line.Amount = amount;
                payment.Lines.Add(line);
                return payment;
            };
            var liabilities = (IPayLiabilityEventRepository)_repositories.GetRepository<ISAPIPayLiabilityEvent>();
            var liability = liabilities.GetNewDeductionLine(new VALNEVIK.Huxley.API.Entities.PayrollAU.IEmployeePaymentEvent[] { pay(12.5m), pay(12.75m) }, 21);
            // The line's amount is the sum of its details: 12.5 + 12.75 = 25.25.
            Assert.Equal(25.25m, ((VALNEVIK.Huxley.API.Entities.PayrollAU.IPayLiabilityEventLineBase)liability).Amount.Value);

            // The second detail is removed from the line after the amount was read once.
            liability.PayLiabilityDetails.RemoveAt(1);

            // The amount now reads 12.5, so it follows the details still held, not the total first
            // read.
            Assert.Equal(12.5m, ((VALNEVIK.Huxley.API.Entities.PayrollAU.IPayLiabilityEventLineBase)liability).Amount.Value);
        }
    }
}
