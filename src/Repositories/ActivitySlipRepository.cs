/*
 * Reads and updates activity slips. It provides lookups by card, customer, activity, job or slip
 * ids, and existence checks that tell whether an employee, job or hourly payroll category is still
 * referenced. It also repoints slips when two cards are merged, and builds a projection that pairs
 * each slip with its activity and an hourly cost. Most queries take the ActivitySlip table from
 * the caller's unit of work and return a deferred Where filter. GetItemsByDateRange and the
 * projection build lists instead. Lookup by slip number goes through the manager from the session.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ActivitySlipRepository : Repository<ISAPIActivitySlip>, IActivitySlipRepository, ICombineCards
    {
        internal ActivitySlipRepository(IProductProfile profile)
            : base(profile)
        {
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipByCardId(IUnitOfWork uow, int cardId)
        {
            // Matches the provider card on each slip; as with the other Where results, the query
            // runs only when the caller enumerates it.
            return uow.GetTable<Entities.ActivitySlip>().Where(a => a.ProviderCardId == cardId);
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipByCustomerId(IUnitOfWork uow, int cardId)
        {
            // The value passed as cardId is compared against the slip's customer id.
            return uow.GetTable<Entities.ActivitySlip>().Where(a => a.CustomerId == cardId);
        }

        public ISAPIActivitySlip GetActivitySlipByIdentifier(IUnitOfWork dataSession, string identifier)
        {
            // The identifier is resolved by the manager as a slip number.
            return ((IActivitySlipManager)GetManager(dataSession)).GetActivitySlipByNumber(identifier);
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipsByActivityId(IUnitOfWork uow, int activityId)
        {
            return uow.GetTable<Entities.ActivitySlip>().Where(a => a.ActivityId == activityId);
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipsBySlipIds(IUnitOfWork uow, IEnumerable<int> slipIds)
        {
            // Each slip's RecordID is tested against the captured id set, so an empty set yields
            // no slips.
            return uow.GetTable<Entities.ActivitySlip>().Where(a => slipIds.Contains(a.RecordID));
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipByFilterParam(IUnitOfWork uow, int customerid, int cardid, int jobid, bool workindollar)
        {
            // The customer filter is always applied; the card and job filters below narrow it
            // further only when given.
            var retval = uow.GetTable<Entities.ActivitySlip>().Where(a => a.CustomerId == customerid);

            // When IsNew reports cardid as new, no provider filter is added, so slips from any
            // provider for the customer are kept.
            if (!cardid.IsNew())
            {
                retval = retval.Where(a => a.ProviderCardId == cardid);
            }

            // Likewise, a job id that IsNew reports as new leaves the job unrestricted.
            if (!jobid.IsNew())
            {
                retval = retval.Where(a => a.JobId == jobid);
            }

            return retval;
        }

        /// <summary>
        /// This function will return a boolean value to Determine whether the job has any events referencing it 
        /// </summary>
        public bool HasEventsReferenceJobId(IDataSession ds, int jobId)
        {
            var dataSession = (IUnitOfWork)ds;
            // True as soon as any slip points at the job.
            return dataSession.GetTable<Entities.ActivitySlip>().Any(a => a.JobId == jobId);
        }

        public IEnumerable<ISAPIActivitySlip> GetActivitySlipsByJobId(IUnitOfWork uow, int jobId)
        {
            return uow.GetTable<Entities.ActivitySlip>().Where(a => a.JobId == jobId);
        }

        public bool HasReferenceToEmployee(IDataSession ds, int cardId)
        {
            IUnitOfWork dataSession = (IUnitOfWork)ds;
            return dataSession.GetTable<Entities.ActivitySlip>().Any(e => e.ProviderCardId == cardId);
        }

        public bool HasReferenceToJob(IDataSession ds, int jobId)
        {
            IUnitOfWork dataSession = (IUnitOfWork)ds;
            return dataSession.GetTable<Entities.ActivitySlip>().Any(e => e.JobId == jobId);
        }

        public bool HasReferenceToPayrollCategoryForEmployee(IUnitOfWork uow, int cardId, int hourlyWagesPayrollCategoryId)
        {
            // Both conditions must hold on the same slip, so an employee's slips under other
            // payroll categories do not count.
            return uow.GetTable<Entities.ActivitySlip>().Any(e => e.ProviderCardId == cardId && e.HourlySalaryPayrollCategoryId == hourlyWagesPayrollCategoryId);
        }
        public bool HasReferenceToHourlyWagesPayrollCategory(IUnitOfWork uow, int hourlyWagesPayrollCategoryId)
        {
            return uow.GetTable<Entities.ActivitySlip>().Any(e => e.HourlySalaryPayrollCategoryId == hourlyWagesPayrollCategoryId);
        }

        /// <summary>
        /// Explicit implementation used when two cards are merged; slips of the secondary card are
        /// moved onto the primary card.
        /// </summary>
        void ICombineCards.CombineCards(IUnitOfWork unitOfWork, ICardPair cardPair)
        {
            var ds = (IDataContext)unitOfWork;

            // The customer column is updated first, then the provider column in a separate
            // statement, so each role is handled on its own; with secondary 12 and primary 5, a
            // slip with customer 12 and provider 9 becomes customer 5 and provider 9.
            ds.UpdateSet<Entities.ActivitySlip, Entities.ActivitySlip>(x => x.CustomerId == cardPair.SecondaryCardId,
                                                               new
                                                               ColumnAssignment<Entities.ActivitySlip, int?>(_x => _x.CustomerId,
                                                                                                         cardPair.PrimaryCardId,
                                                                                                         ds.Connection));
            ds.UpdateSet<Entities.ActivitySlip, Entities.ActivitySlip>(x => x.ProviderCardId == cardPair.SecondaryCardId,
                                                               new
                                                               ColumnAssignment<Entities.ActivitySlip, int?>(_x => _x.ProviderCardId,
                                                                                                         cardPair.PrimaryCardId,
                                                                                                         ds.Connection));

        }


        public IEnumerable<IActivitySlip> GetItemsByDateRange(IUnitOfWork uow, int employeeId, DateTime from, DateTime to)
        {
            // Whole days are covered: the range starts at the beginning of the from day and stops
            // just before the start of the day after to, so equal from and to return that full
            // day; ToList runs the query at once.
            return uow.GetTable<Entities.ActivitySlip>(false).Where(e => e.ProviderCardId == employeeId && e.Date >= from.StartOfDay() && e.Date < to.StartOfNextDay()).ToList();
        }

        public IEnumerable<ISaleEventSlipTransactionLineProjection> GetSaleEventSlipTransactionLineProjection(IUnitOfWork unitOfWork, IEnumerable<int> slipIds)
        {
            // Materialised once so the same id list is used by the Contains in the query.
            var ids = slipIds.ToList();
            // Inner join, so a slip whose ActivityId matches no activity is left out of the
            // result.
            var slips = (from slip in unitOfWork.GetTable<Entities.ActivitySlip>()
                         join act in unitOfWork.GetTable<Entities.Activity>() on slip.ActivityId equals act.RecordID
                         where ids.Contains(slip.RecordID)
                         select new { slip.RecordID, slip.ProviderCardId, Activity = act }).ToList();

            // The slip's provider is an employee or a supplier: the hourly cost is the employee's
            // payroll cost per hour, else the supplier's buying cost per hour, else nothing.
            var providerIds = slips.Select(s => s.ProviderCardId).Distinct().ToList();
            // Only payroll rows for the slips' providers are read; grouping happens in memory, and
            // when an employee has several rows the first one's cost is kept.
            var employeeCosts = unitOfWork.GetTable<Entities.EmployeePayrollDetails>()
                .Where(e => providerIds.Contains(e.EmployeeId))
                .Select(e => new { e.EmployeeId, e.CostPerHour })
                .ToList()
                .GroupBy(e => e.EmployeeId)
                .ToDictionary(g => g.Key, g => g.First().CostPerHour);
            // Built the same way from supplier buying rows, keyed by supplier id.
            var supplierCosts = unitOfWork.GetTable<Entities.SupplierBuyingDetails>()
                .Where(s => providerIds.Contains(s.SupplierId))
                .Select(s => new { s.SupplierId, s.CostPerHour })
                .ToList()
                .GroupBy(s => s.SupplierId)
                .ToDictionary(g => g.Key, g => g.First().CostPerHour);

            // For example, a provider with employee cost 30 and supplier cost 25 gets 30, one with
            // only supplier cost 25 gets 25, and one with neither gets 0.
            return slips.Select(s => new SaleEventSlipTransactionLineProjection
            {
                SlipId = s.RecordID,
                Activity = s.Activity,
                CostPerHour = employeeCosts.TryGetValue(s.ProviderCardId, out var employeeCost)
                    ? employeeCost
                    : supplierCosts.TryGetValue(s.ProviderCardId, out var supplierCost) ? supplierCost : 0m
            }).ToList();
        }

        /// <summary>
        /// Plain holder filled by GetSaleEventSlipTransactionLineProjection and handed out through
        /// its interface.
        /// </summary>
        internal class SaleEventSlipTransactionLineProjection : ISaleEventSlipTransactionLineProjection
        {
            public int SlipId { get; set; }
            public IActivity Activity { get; set; }
            public decimal CostPerHour { get; set; }
        }
    }
}
