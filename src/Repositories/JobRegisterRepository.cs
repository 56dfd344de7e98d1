/*
 * Keeps job register values keyed by job, account, year and month, and plugs into the
 * periodic-value base through GetNewItem, GetItemsByKey and GetByKeyQuery. Lookups must match all
 * four key fields. HasAnyItems runs a caller-supplied query over the JobRegister table to test for
 * any match.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Services.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries.JobRegister;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    internal class JobRegisterRepository : PeriodicValueRepository<ISAPIJobRegister, JobRegister, JobRegisterKey>, IJobRegisterRepository
    {
        internal JobRegisterRepository(IProductProfile productProfile) : base(productProfile)
        {
        }

        public override ISAPIJobRegister GetNewItem(JobRegisterKey key)
        {
            // All four key parts go to the factory, so the new item carries the key it was
            // requested with and the base class can match it among pending inserts before it is
            // saved.
            return ((IJobRegisterFactory)GetFactory()).GetNewItem(key.JobId, key.AccountId, key.Year, key.Month);
        }

        protected override IEnumerable<ISAPIJobRegister> GetItemsByKey(IUnitOfWork ds, JobRegisterKey key)
        {
            // The four criteria together narrow the result to a single month of a single year for
            // one job and account. Dropping any criterion would widen the match to several periods
            // or jobs.
            var query = new JobRegisterQuery();
            query.Add(new JobRegisterYearCriterion(key.Year));
            query.Add(new JobRegisterAccountIdCriterion(key.AccountId));
            query.Add(new JobRegisterMonthCriterion(key.Month));
            query.Add(new JobRegisterJobIdCriterion(key.JobId));
            return GetItems(ds, query);
        }

        protected override IQueryable<JobRegister> GetByKeyQuery(IUnitOfWork uow, JobRegisterKey key)
        {
            // This is the same four-field match as GetItemsByKey but built as an IQueryable.
            // GetItemByKey throws if it yields more than one row.
            return uow.GetTable<JobRegister>().Where(item => item.Year == key.Year && item.AccountId == key.AccountId && item.Month == key.Month && item.JobId == key.JobId);
        }

        public bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIJobRegister> query)
        {
            // The query is handed the JobRegister table source directly, so its criteria are
            // applied to that table and not to the base repository's item set.
            IEFCoreDataSource<JobRegister> jobRegisters =  uow.GetTable<JobRegister>();
            return query.DoQueryAny(jobRegisters);
        }
    }
}
