/*
 * Serves activity records: it looks them up, checks whether an account or tax code is still used
 * by any activity, and rewrites activity rows when two accounts or two tax codes are merged.
 * Lookup by identifier goes to the manager obtained from the data session. The reference checks
 * cast the session to a unit of work and query the activity table directly. Account merging is
 * passed to AccountCombiner, while tax code merging runs one set-based update through the data
 * context.
 */
using VALNEVIK.Huxley.BusinessLayer.Aspects;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Utilities.Context;
using VALNEVIK.Huxley.Services.API.TimeBilling;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Utilities.Combine;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ActivityRepository : Repository<ISAPIActivity>, IActivityRepository, ICombineAccounts, ICombineTaxCodes
    {
        internal ActivityRepository(IProductProfile profile)
            : base(profile)
        {
        }

        public ISAPIActivity GetActivityByIdentifier(IUnitOfWork dataSession, string identifier)
        { 
            // The manager comes from the session and is cast to IActivityManager, which resolves
            // the identifier; an explicit cast throws if the manager is of another type.
            return ((IActivityManager)GetManager(dataSession)).GetActivityByIdentifier(identifier);
        }

        /// <summary>
        /// This function will return a boolean value to detmine wether the activity Table has any reference to account Id 
        /// </summary>
        public bool IsAccountReferenced(IDataSession dataSession, int accountId)
        {
            // The caller's session must also be an IUnitOfWork, or the cast throws before any
            // query runs.
            var ds = (IUnitOfWork)dataSession;
            // Only the income account column is tested, and Any stops at the first matching
            // activity.
            return ds.GetTable<Entities.Activity>().Any(a => a.IncomeAccountId == accountId);
        }

        /// <summary>
        /// This function will return a boolean value to detmine wether the activity Table has any reference to tax code id 
        /// </summary>
        public bool IsTaxCodeReferenced(IDataSession dataSession, int taxCodeId)
        {
            var ds = (IUnitOfWork)dataSession;
            return ds.GetTable<Entities.Activity>().Any(a => a.SoldTaxCodeId == taxCodeId);
        }



        /// <summary>
        /// Explicit implementation, so it is reachable only through an ICombineAccounts reference,
        /// and the work is left entirely to the shared account combiner.
        /// </summary>
        void ICombineAccounts.CombineAccounts(IUnitOfWork unitOfWork, IAccountPair accountPair)
        {
            AccountCombiner.CombineAccountsForActivity(unitOfWork, accountPair);
        }

        public void CombineTaxCodes(IUnitOfWork unitOfWork, ITaxCodePair taxCodePair)
        {
            var ds = (IDataContext)unitOfWork;

            // Every activity whose sold tax code is the secondary code is given the primary code
            // in one update on the context's connection, and other activities are untouched; for
            // example, with secondary 7 and primary 3, all rows holding 7 end up holding 3.
            ds.UpdateSet<Entities.Activity, Entities.Activity>(x => x.SoldTaxCodeId == taxCodePair.SecondaryTaxCodeId,
                                                               new
                                                               ColumnAssignment<Entities.Activity, int?>(_x => _x.SoldTaxCodeId,
                                                                                                         taxCodePair.
                                                                                                             PrimaryTaxCodeId,
                                                                                                         ds.Connection));
        }


    }
}
