/*
 * Declares job hierarchy lookups: parent, detail and top-most parent jobs, and active detail jobs
 * overall or under one parent. It also covers the children of a parent, one job by number, and the
 * jobs for a card.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJobManager : IBusinessObjectManager<ISAPIJob>
    {
        IEnumerable<ISAPIJob> GetParentJobs();
        IEnumerable<ISAPIJob> GetDetailJobs();
        IEnumerable<ISAPIJob> GetDetailActiveJobs();
        IEnumerable<ISAPIJob> GetDetailActiveJobs(ISAPIJob parentJob);
        IEnumerable<ISAPIJob> GetTopMostParentJobs();
        ISAPIJob GetJobByNumber(string jobNumber);
        IEnumerable<ISAPIJob> GetJobChildren(ISAPIJob parentJob);
        IEnumerable<ISAPIJob> GetJobsByCard(int cardId);
    }
}
