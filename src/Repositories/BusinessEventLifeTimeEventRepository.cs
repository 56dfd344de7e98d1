/*
 * Returns the lifetime events that belong to one business event by filtering on BusinessEventId.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class BusinessEventLifeTimeEventRepository : Repository<ISAPIBusinessEventLifeTimeEvent>, IBusinessEventLifeTimeEventRepository
    {

        protected BusinessEventLifeTimeEventRepository(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// The query is returned without being run, so it executes each time the result is
        /// enumerated, and the unit of work must still be usable at that point.
        /// </summary>
        public IEnumerable<ISAPIBusinessEventLifeTimeEvent> GetByBusinessEventId(IUnitOfWork ds, int businessEventId)
        {
            return ds.GetTable<BusinessEventLifeTimeEvent>().Where(x => x.BusinessEventId == businessEventId);
        }
    }
}
