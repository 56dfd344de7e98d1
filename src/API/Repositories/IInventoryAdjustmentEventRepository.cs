/*
 * Declares the queryable repository for inventory adjustment events. It offers a line factory,
 * counting over an IExecutableQuery, lookup by job id, and removal of reversal references.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IInventoryAdjustmentEventRepository : IRepository<ISAPIInventoryAdjustmentEvent>, IRepositoryBase, IQueryableRepository<ISAPIInventoryAdjustmentEvent>
    {
        ISAPIInventoryAdjustmentEventLine GetNewLine();

        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIInventoryAdjustmentEvent> query);

        IEnumerable<ISAPIInventoryAdjustmentEvent> GetInventoryAdjustmentByJobId(IUnitOfWork iUnitOfWork, int jobId);

        /// <summary>
        /// Takes an event id and returns nothing, so its effect is on the data reached through the
        /// unit of work rather than a result.
        /// </summary>
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
    }
}
