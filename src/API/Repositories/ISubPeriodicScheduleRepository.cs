/*
 * Repository for ISAPISubPeriodicSchedule records, adding a GetItems overload that runs an
 * executable query inside a unit of work.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ISubPeriodicScheduleRepository : IRepository<ISAPISubPeriodicSchedule>
    {
        /// <summary>
        /// The query is typed to the same schedule entity it returns.
        /// </summary>
        IEnumerable<ISAPISubPeriodicSchedule> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPISubPeriodicSchedule> query);
    }
}
