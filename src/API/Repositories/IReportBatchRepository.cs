using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Repository for report batches, looked up by name as well as by id. IsReportBatchExistByName
    /// tests whether a name is taken at all. IsNameUsedByOtherReportBatch skips the batch with the
    /// given id, so renaming a batch to its own current name is not reported as a clash.
    /// </summary>
    public interface IReportBatchRepository : IRepository<ISAPIReportBatch>, IQueryableRepository<ISAPIReportBatch>
    {
        /// <summary>
        /// Gets a subsidiary/line of an <see cref="IReportBatch"/>
        /// aggregate root object.
        /// </summary>
        /// <remarks>
        /// Subsidiaries/lines are contained or owned by the root objects.
        /// </remarks>
        /// <returns>
        /// An instance of type <see cref="IReportBatchLine"/>
        /// as defined by the <see cref="IReportBatch"/> aggregate root object.
        /// </returns>
        IReportBatchLine GetNewReportBatchLine();

        /// <summary>
        /// Returns an item by its name
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="batchName"> The report batch to retrieve</param>
        /// <returns>The report batch</returns>
        IReportBatch GetReportBatchByName(IUnitOfWork uow, string batchName);

        
        /// <summary>
        /// test whether a report batch exist
        /// </summary>
        /// <param name="uow">The unit of work to use</param>
        /// <param name="batchName"> The report batch to retrieve</param>
        /// <returns>true if a report batch exist</returns>
        bool IsReportBatchExistByName(IUnitOfWork uow, string batchName);

        /// <summary>
        /// test if there are report batch that uses the same report batch name.
        /// </summary>
        /// <param name="uow"> The unit of work to use</param>
        /// <param name="id"> the id the report batch will be excluded in the checking</param>
        /// <param name="batchName">report batch name</param>
        /// <returns>true if there are report batch uses the same name</returns>
        bool IsNameUsedByOtherReportBatch(IUnitOfWork uow, int id, string batchName);

    }
}
