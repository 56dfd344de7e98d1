namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.API.Configuration;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
    using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
    using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
    using VALNEVIK.Huxley.BusinessLayer.Aspects;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.Services.API.Entities;
    using VALNEVIK.Huxley.Utilities;

    /// <summary>
    /// The inventory adjustment event repository.
    /// </summary>
    public class InventoryAdjustmentEventRepository :
        Repository<ISAPIInventoryAdjustmentEvent>, 
        IInventoryAdjustmentEventRepository,
        ICombineAccounts
    {
        /// <summary>
        /// Set once in the constructor and used for every new line this repository hands out.
        /// </summary>
        private readonly IInventoryAdjustmentEventFactory _factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryAdjustmentEventRepository"/> class.
        /// </summary>
        /// <param name="profile">
        /// The profile.
        /// </param>
        protected InventoryAdjustmentEventRepository(IProductProfile profile)
            : base(profile)
        {
            // The explicit cast throws InvalidCastException if the base factory is of another
            // type, so a misconfigured factory fails at construction rather than on first use.
            _factory =
                (IInventoryAdjustmentEventFactory)GetFactory();
        }

        /// <summary>
        /// Gets the new line.
        /// </summary>
        /// <returns>
        /// The VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryAdjustmentEventLine.
        /// </returns>
        public ISAPIInventoryAdjustmentEventLine GetNewLine()
        {
            return _factory.GetNewInventoryAdjustmentEventLine();
        }

        /// <summary>
        /// The get item count.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// The System.Int32.
        /// </returns>
        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIInventoryAdjustmentEvent> query)
        {
            // Adjustments share the BusinessEvent table with other event kinds; OfType narrows the
            // set so other events are never counted.
            IQueryable<InventoryAdjustmentEvent> adj =
                uow.GetTable<BusinessEvent>(false).OfType<InventoryAdjustmentEvent>();

            // The caller's query filters are applied to the narrowed set, so this count matches
            // what GetItems returns for the same query.
            return query.DoQueryCount(adj);
        }

        /// <summary>
        /// Gets the inventory adjustment by job id.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="jobId">
        /// The job id.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.IEnumerable`1[T -&gt; VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryAdjustmentEvent].
        /// </returns>
        public IEnumerable<ISAPIInventoryAdjustmentEvent> GetInventoryAdjustmentByJobId(
            IUnitOfWork uow,
            int jobId)
        {
            // The result is a deferred query: it runs when enumerated, and again on each
            // enumeration. An adjustment matches if any one of its lines carries the job, so an
            // adjustment with no lines never matches.
            return
                uow.GetTable<BusinessEvent>(false).OfType<InventoryAdjustmentEvent>()
                    .Where(s => s.AdjustmentInventoryEventLine.Any(l => l.JobId == jobId));

        }

        /// <summary>
        /// The get items.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.IEnumerable`1[T -&gt; VALNEVIK.Huxley.Services.API.Entities.ISAPIInventoryAdjustmentEvent].
        /// </returns>
        public IEnumerable<ISAPIInventoryAdjustmentEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIInventoryAdjustmentEvent> query)
        {
            // Same base set as GetItemCount, so paging by the count stays consistent with these
            // items.
            var adj = uow.GetTable<BusinessEvent>(false).OfType<InventoryAdjustmentEvent>();

            return query.DoQuery(adj);
        }

        /// <summary>
        /// The remove reversal reference to event.
        /// </summary>
        /// <param name="uow">
        /// The uow.
        /// </param>
        /// <param name="eventId">
        /// The event Id.
        /// </param>
        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // A single set update clears the reversal link on every adjustment that points at the
            // event. If none match, nothing changes and no error is raised.
            uow.UpdateSet<BusinessEvent, InventoryAdjustmentEvent>(
                x => x.ReversalBusinessEventId == eventId,
                new ColumnAssignment<InventoryAdjustmentEvent, int?>(x => x.ReversalBusinessEventId, null, uow.Connection));
        }

        /// <summary>
        /// Combines the accounts.
        /// </summary>
        /// <param name="unitOfWork">
        /// The unit of work.
        /// </param>
        /// <param name="accountPair">
        /// The account pair.
        /// </param>
        public void CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Only the event lines are remapped from the secondary to the primary account here.
            AccountCombiner.CombineAccountsForEventLines<InventoryAdjustmentEventLine>(unitOfWork, accountPair);
        }
    }
}
