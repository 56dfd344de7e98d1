/*
 * Gives the caller's IExecutableQuery the Schedule table, narrowed to periodic schedules, with
 * each schedule's action loaded eagerly through Entity Framework Core Include.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class PeriodicScheduleRepository : ScheduleRepository<ISAPIPeriodicSchedule>,
        IPeriodicScheduleRepository
    {
        internal PeriodicScheduleRepository(IProductProfile profile) : base(profile)
        {
        }

        public IEnumerable<ISAPIPeriodicSchedule> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIPeriodicSchedule> query)
        {
            // Include is applied before OfType, and the caller's query then adds its own filters
            // and runs.
            return query.DoQuery(ds.GetTable<Schedule>()
                .Include(s => s.ScheduleAction).OfType<PeriodicSchedule>());
        }
    }
}
