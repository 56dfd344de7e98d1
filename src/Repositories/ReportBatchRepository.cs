/*
 * Serves report batch lookups by name and id through the unit of work and hands out new batch
 * lines from the factory cast at construction; GetItems applies a query built by the caller to the
 * batch table.
 */
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class ReportBatchRepository : Repository<ISAPIReportBatch>, IReportBatchRepository
    {
        private readonly IReportBatchFactory _reportBatchFactory;

        protected ReportBatchRepository(IProductProfile profile) : base(profile)
        {
            // The factory is cast once to IReportBatchFactory, and the cast throws if the returned
            // factory does not implement it.
            _reportBatchFactory = (IReportBatchFactory)GetFactory();
        }

        public IReportBatchLine GetNewReportBatchLine()
        {
            return _reportBatchFactory.GetNewReportBatchLine();
        }

        public IReportBatch GetReportBatchByName(IUnitOfWork uow, string batchName)
        {
            // If several batches share a name, FirstOrDefault returns one of them with no ordering
            // applied; null comes back when none match.
            var reportBatch = (from rb in uow.GetTable<ReportBatch>()
                               where rb.BatchName == batchName
                               select rb).FirstOrDefault();

            return reportBatch;
        }
        
        public bool IsReportBatchExistByName(IUnitOfWork uow, string batchName)
        {
            var isExist= (from rb in uow.GetTable<ReportBatch>()
                               where rb.BatchName == batchName
                               select rb).Any();

            return isExist;
        }
        
        public bool IsNameUsedByOtherReportBatch(IUnitOfWork uow, int id, string batchName)
        {
            // Leaving out the batch's own RecordID lets a batch keep its name on update while a
            // clash with any other batch is still caught.
            var isNameUsed = (from rb in uow.GetTable<ReportBatch>()
                          where rb.RecordID != id && rb.BatchName == batchName
                          select rb).Any();

            return isNameUsed;
        }

        public System.Collections.Generic.IEnumerable<ISAPIReportBatch> GetItems(IUnitOfWork ds, IExecutableQuery<ISAPIReportBatch> query)
        {
            return query.DoQuery(ds.GetTable<ReportBatch>());
        }
    }
}
