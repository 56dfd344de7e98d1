/*
 * Build item event repository that creates new event lines, fetches or counts events by job id,
 * counts the matches for an executable query, and removes reversal references to an event.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IBuildItemEventRepository : IRepository<ISAPIBuildItemEvent>
    {
        ISAPIBuildItemEventLine GetNewLine();
        IEnumerable<ISAPIBuildItemEvent> GetEventByJobId(IUnitOfWork uow, int jobId);
        int GetEventByJobIdCount(IUnitOfWork uow, int jobId);

        int GetItemCount(IUnitOfWork ds, IExecutableQuery<ISAPIBuildItemEvent> query);
        void RemoveReversalReferenceToEvent(IUnitOfWork uow, int eventId);
    }
}
