/*
 * Reads build item events and their lines from the shared BusinessEvent table. It filters that
 * table to the BuildItemEvent subtype. Counts, job lookups and query objects run against that
 * filtered set. RemoveReversalReferenceToEvent clears reversal links to an event with one
 * set-based update. Account combining and new-financial-year processing are handed to shared
 * helpers for this event and line type.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.StartNewFinancialYear;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
	/// <summary>Repository of build item event.</summary>
	public class BuildItemEventRepository :
        Repository<ISAPIBuildItemEvent>,
        IBuildItemEventRepository,
        ICombineAccounts,
        IStartNewFinancialYear
	{
		#region Fields
		/// <summary>
		/// Factory taken from the base class in the constructor; GetNewLine uses it to create event
		/// lines.
		/// </summary>
		private readonly IBuildItemEventFactory _buildItemEventFactory;		
		#endregion

		#region Constructors
		protected BuildItemEventRepository(IProductProfile profile)
			: base (profile)
		{
			_buildItemEventFactory = (IBuildItemEventFactory) this.GetFactory();
		}
		#endregion
		#region Methods

		public ISAPIBuildItemEventLine GetNewLine()
        {
            return _buildItemEventFactory.GetNewBuildItemEventLine();
        }

        /// <summary>
        /// Counts build events that have at least one line with the given JobId. An event with
        /// several such lines is counted once.
        /// </summary>
        public int GetEventByJobIdCount(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<BusinessEvent>().OfType<BuildItemEvent>().Count(s => s.BuildEventLine.Any(l => l.JobId == jobId));
        }

        public IEnumerable<ISAPIBuildItemEvent> GetEventByJobId(IUnitOfWork uow, int jobId)
        {
            // Returns a deferred query that runs only when it is enumerated, so the unit of work
            // must still be usable at that point.
            return uow.GetTable<BusinessEvent>().OfType<BuildItemEvent>().Where(s => s.BuildEventLine.Any(l => l.JobId == jobId));
        }

        public int GetItemCount(IUnitOfWork uow, IExecutableQuery<ISAPIBuildItemEvent> query)
        {
            // Gives the caller's query object the build-event subset of BusinessEvent, and it
            // applies its own filters before counting.
            return query.DoQueryCount(uow.GetTable<BusinessEvent>().OfType<BuildItemEvent>());
        }

        public IEnumerable<ISAPIBuildItemEvent> GetItems(IUnitOfWork uow, IExecutableQuery<ISAPIBuildItemEvent> query)
        {
            return query.DoQuery(uow.GetTable<BusinessEvent>().OfType<BuildItemEvent>());
        }

        public void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId)
        {
            // Sets ReversalBusinessEventId to null on every build event whose reversal points at
            // eventId. This is a single update on the database, not a change to loaded entities.
            uow.UpdateSet<BusinessEvent, BuildItemEvent>((BuildItemEvent x) => x.ReversalBusinessEventId == eventId,
                new ColumnAssignment<BuildItemEvent, int?>(
                    x => x.ReversalBusinessEventId, null, uow.Connection));
        }

        #region  Implementation of ICombineAccounts & IStartNewFinancialYear

        public void CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            // Moves event-line accounts from the secondary to the primary account of the pair,
            // using the shared combiner for BuildItemEventLine.
            AccountCombiner.CombineAccountsForEventLines<BuildItemEventLine>(unitOfWork, accountPair);
        }
        /// <summary>
        /// Explicit interface implementation, so it can only be called through an
        /// IStartNewFinancialYear reference.
        /// </summary>
        void IStartNewFinancialYear.StartNewFinancialYear(IUnitOfWork unitOfWork, DateTime startOfNewFinancialYear)
        {
            StartNewFinancialYear.StartNewFinancialYearForEvents<BuildItemEvent>(unitOfWork, startOfNewFinancialYear);
        }
        #endregion
        #endregion
    }
}
