using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using Configuration = VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class GeneralAccountingEventRepository : BusinessEventBaseRepository<ISAPIGeneralAccountingEvent>, IGeneralAccountingEventRepository, ICombineAccounts, IStartNewFinancialYear
    {
        private readonly IGeneralAccountingEventFactory _factory;

        /// <summary>
        /// Default constructor which setups up the product definition, the data context takes it's security definition and connection strings from this definition.
        /// </summary>
        /// <param name="profile">The product profile containing the definitions.</param>
        public GeneralAccountingEventRepository(Configuration.IProductProfile profile)
            : base(profile) 
        {
            // The factory returned by the base class is cast to the concrete factory type. An
            // InvalidCastException is thrown here if the profile supplies a factory of a different
            // type.
            _factory = (IGeneralAccountingEventFactory)GetFactory();
        }

        /// <summary>
        /// Builds a new copy of the passed in aggregate immediately assigning key information.
        /// </summary>
        /// <param name="other">The aggregate to duplicate.</param>
        /// <returns>The new instance.</returns>
        public override ISAPIGeneralAccountingEvent GetDuplicateItem(ISAPIGeneralAccountingEvent other)
        {
            return _factory.DuplicateItem(other);
        }

        /// <summary>
        /// Provides a new built, but empty new item.
        /// </summary>
        /// <param name="template">The source template for the new item.</param>
        /// <returns>The item.</returns>
        public ISAPIGeneralAccountingEvent GetNewItem(ISAPIGeneralAccountingEventTemplate template)
        {
            return _factory.GetNewItem(template);
        }

        /// <summary>
        /// Builds a new line.
        /// </summary>
        /// <returns>The new line of the event type as defined buy this repository.</returns>
        public ISAPIGeneralAccountingEventLine GetNewLine()
        {
            return _factory.GetNewLine();
        }

        /// <summary>
        /// Inserts an item based on the data in the aggregate.
        /// </summary>
        /// <param name="uow">The store creating the item.</param>
        /// <param name="aggregate">The aggregate with the information.</param>
        public override void Insert(IUnitOfWork uow, ISAPIGeneralAccountingEvent aggregate)
        {
            // Lines are ordered before the base insert so that the saved lines carry their
            // sequence as it stands at this point. Skipping this step would store the lines in
            // whatever order they were given.
            OrderList(aggregate.Lines.Cast<IOrderedItem>());

            base.Insert(uow, aggregate);
        }

        /// <summary>
        /// Updates an item based on the data in the aggregate.
        /// </summary>
        /// <param name="uow">The store creating the item.</param>
        /// <param name="aggregate">The aggregate with the information.</param>
        public override void Update(IUnitOfWork uow, ISAPIGeneralAccountingEvent aggregate)
        {
            // The reorder is repeated on update because lines may have been added, removed or
            // moved since the last save.
            OrderList(aggregate.Lines.Cast<IOrderedItem>());

            base.Update(uow, aggregate);
        }

        /// <summary>
        /// Retrieves the number of available items.
        /// </summary>
        /// <param name="uow">The store querying the items.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>The requested count</returns>
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIGeneralAccountingEvent> query)
        {
            // The search is limited to general journal entries within the shared BusinessEvent
            // table before the caller's query runs, so the count never includes other event types.
            var queryBase = uow.GetTable<BusinessEvent>()
                .OfType<GeneralAccountingEvent>()
                ;

            return query.DoQueryCount(queryBase);
        }

        /// <summary>
        /// Counts the entries that have at least one line on the given job. An entry with several
        /// lines on that job still counts once.
        /// </summary>
        public int GetGeneralAccountingEventByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>()
                  .OfType<GeneralAccountingEvent>()
                  .Count(s => s.BusinessEventLine.Any(l => l.JobId == jobId))
                ;
        }

        /// <summary>
        /// The result is deferred and is not materialised here. It runs only when enumerated, and
        /// it needs the unit of work to still be open at that point.
        /// </summary>
        public IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>()
                  .OfType<GeneralAccountingEvent>()
                  .Where(s => s.BusinessEventLine.Any(l => l.JobId == jobId))
                ;
        }

        /// <summary>
        /// Filters through each line's TaxTransaction. How lines that have no tax transaction are
        /// handled depends on the query provider translating the expression.
        /// </summary>
        public IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByTaxCodeId(IUnitOfWork uow, int taxCodeId)
        {
            return uow.GetTable<BusinessEvent>()
                  .OfType<GeneralAccountingEvent>()
                  .Where(s => s.BusinessEventLine.Any(l => l.TaxTransaction.TaxCodeId == taxCodeId))
                ;
        }

        /// <summary>
        /// Finds the entries whose ReversalBusinessEventId points at the given event id.
        /// </summary>
        public IEnumerable<ISAPIGeneralAccountingEvent> GetGeneralAccountingEventByReversalId(IUnitOfWork uow, int id)
        {
            return uow.GetTable<BusinessEvent>()
                  .OfType<GeneralAccountingEvent>()
                  .Where(s => s.ReversalBusinessEventId == id)
                ;
        }

        /// <summary>
        /// Retrieves a list of items from the passed in data store.
        /// </summary>
        /// <param name="uow">The store to query.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>An enumerable of items based on the specified query.</returns>
        public IEnumerable<ISAPIGeneralAccountingEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIGeneralAccountingEvent> query)
        {
            var queryBase = uow.GetTable<BusinessEvent>()
                .OfType<GeneralAccountingEvent>()
                ;

            return query.DoQuery(queryBase);
        }

        /// <summary>
        /// Returns the system-generated entries dated after startingDate whose memo is one of
        /// memos, earliest day first. At most two come back, and a second only when it falls on the
        /// same calendar day as the first. An empty memos array matches nothing and gives an empty
        /// result.
        /// </summary>
        public IEnumerable<ISAPIGeneralAccountingEvent> GetEndOfYearAdjustmentTransactions(IUnitOfWork uow, DateTime startingDate, params string[] memos)
        {
            var generalAccountingEvents = uow.GetTable<BusinessEvent>()
                .OfType<GeneralAccountingEvent>()
                .Where(_ => _.DateOccurred > startingDate.Date && _.IsSystem && memos.Contains(_.Memo))
                .OrderBy(_ => _.DateOccurred)
                .ThenByDescending(_ => _.RecordID)
                .Take(2)
                .ToList()
                ;

            // TakeWhile drops the second entry when its date differs from the first. For example,
            // entries on 1 July and 2 July give only the 1 July entry, while two entries on 1 July
            // give both. ToList above makes the index lookup run against memory, not the store.
            return generalAccountingEvents
                .TakeWhile((gae, index) => index == 0 || generalAccountingEvents[index - 1].DateOccurred.Date == gae.DateOccurred.Date);
        }

        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Moves general journal line references from one account of the pair to the other
            // through the shared combiner.
            AccountCombiner.CombineAccountsForEventLines<GeneralAccountingEventLine>(unitOfWork, accountPair);
        }

        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            // Rolls general journal entries into the new financial year through the shared helper
            // that starts the year.
            StartNewFinancialYear.StartNewFinancialYearForEvents<GeneralAccountingEvent>(unitOfWork, startOfNewFinancialYear);
        }
    }
}
