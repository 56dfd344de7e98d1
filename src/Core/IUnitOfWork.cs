/*
 * Merges the data, submit, session and cache contracts into one unit of work. It adds access to
 * the change set, a settable flow flag and a cache-tracking check.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.API.AuditHistory;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public interface IUnitOfWork : IDataContext, ISubmittableContext, IDataSession, ICacheableContext, ICacheableBusinessObjectContext
    {
        ChangeSet GetChangeSet();

        bool IsCloseAYearPairollFlow { get; set; }

        bool IsTrackedInCache(object entity);
    }
}
