/*
 * Repository for business event lifetime events, which are fetched as a sequence by the id of the
 * owning business event.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IBusinessEventLifeTimeEventRepository : IRepository<ISAPIBusinessEventLifeTimeEvent>
    {
        IEnumerable<ISAPIBusinessEventLifeTimeEvent> GetByBusinessEventId(IUnitOfWork ds, int businessEventId);
    }
}
