/*
 * Repository for sub-periodic schedules built on the shared schedule repository; it adds only a
 * lookup that runs a caller-supplied query over every stored schedule.
 */
#region

using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class SubPeriodicScheduleRepository : ScheduleRepository<ISAPISubPeriodicSchedule>,
        ISubPeriodicScheduleRepository
    {
        internal SubPeriodicScheduleRepository(IProductProfile profile) : base(profile)
        {
        }

        #region Implementation of IQueryableRepository<ISAPISubPeriodicSchedule>

        public IEnumerable<ISAPISubPeriodicSchedule> GetItems(IUnitOfWork ds,
            IExecutableQuery<ISAPISubPeriodicSchedule> query)
        {
            // Passes every item from GetAllItems to the query, and whatever DoQuery produces from
            // that set is returned unchanged.
            return query.DoQuery(GetAllItems(ds));
        }

        #endregion
    }
}
