/*
 * Serves as a base repository for schedule entities that stamps a creation date on every new item
 * it builds.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ScheduleRepository<T> : Repository<T> where T : class, ISchedule
    {
        protected ScheduleRepository(IProductProfile profile) : base(profile)
        {
        }

        public override T GetNewItem()
        {
            T entity = base.GetNewItem();

            // The date is set when the item is created in memory, not when it is saved.
            entity.CreationDate = DateUtility.NowForServices();

            return entity;
        }
    }
}
