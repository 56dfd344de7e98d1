/*
 * Stores job balances keyed by job and account on top of the periodic-value base, which calls back
 * into GetNewItem, GetItemsByKey and GetByKeyQuery when it resolves a key. Key lookups match both
 * AccountId and JobId, and a separate check reports whether any balance uses an account.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.JobBalance;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class JobBalanceRepository : PeriodicValueRepository<ISAPIJobBalance, JobBalance, JobBalanceKey>, IJobBalanceRepository
    {
        internal JobBalanceRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        public override ISAPIJobBalance GetNewItem(JobBalanceKey key)
        {
            // A new balance takes JobId and AccountId from the key, so before it is saved the base
            // class can find it again in pending inserts by the same key.
            return ((IJobBalanceFactory) GetFactory()).GetNewItem(key.JobId, key.AccountId);
        }

        protected override IEnumerable<ISAPIJobBalance> GetItemsByKey(IUnitOfWork ds, JobBalanceKey key)
        {
            var query = new JobBalanceQuery();
            query.Add(new JobBalanceJobIdCriterion(key.JobId));
            query.Add(new JobBalanceAccountIdCriterion(key.AccountId));
            return GetItems(ds, query);
        }

        protected override IQueryable<JobBalance> GetByKeyQuery(IUnitOfWork uow, JobBalanceKey key)
        {
            // Both fields must match. GetItemByKey in the base class expects zero or one row from
            // this query and throws when two or more rows share a key.
            return uow.GetTable<JobBalance>().Where(item => item.AccountId == key.AccountId && item.JobId == key.JobId);
        }

        public bool HasJobBalanceByAccountId(IUnitOfWork uow, int accountId)
        {
            // Any stops at the first matching row, so this is an existence check and does not
            // count balances.
            return uow.GetTable<JobBalance>().Any(j => j.AccountId == accountId);
        }
    }
}
