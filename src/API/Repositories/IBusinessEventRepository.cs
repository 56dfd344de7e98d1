/*
 * Business event repository that checks an event's type against a BusinessEventOfType value and
 * reports whether reversals are applied or connected events exist. It also fetches events by an
 * array of ids.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IBusinessEventRepository : IRepository<ISAPIBusinessEvent>
    {
        bool IsBusinessEventOfType(IUnitOfWork uow, int businessEventId, BusinessEventOfType businessEventType);


        bool HasReversalsApplied(IUnitOfWork uow, int businessEventId);
        bool HasConnectedEvents(IUnitOfWork uow, int businessEventId);

        IEnumerable<ISAPIBusinessEvent> GetBusinessEventsByIds(IUnitOfWork uow, int[] businessEventIds);
    }
}
