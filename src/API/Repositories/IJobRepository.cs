namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System.Collections.Generic;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	/// 	Repository for Job
	/// </summary>
	public interface IJobRepository : IRepository<ISAPIJob>
	{
		/// <summary>
		/// Jobs the has children.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="parentJob">The parent job.</param>
		bool JobHasChildren(IUnitOfWork uow, ISAPIJob parentJob);

		/// <summary>
		/// Jobs the children.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="parentJob">The parent job.</param>
		IEnumerable<ISAPIJob> GetJobChildren(IUnitOfWork uow, ISAPIJob parentJob);

		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <param name="uow">The uow.</param>
		IEnumerable<ISAPIJob> GetParentJobs(IUnitOfWork uow);

		/// <summary>
		/// Loads all detail jobs.
		/// </summary>
		/// <param name="uow">The uow.</param>
		IEnumerable<ISAPIJob> GetDetailJobs(IUnitOfWork uow);

		/// <summary>
		/// Loads top most parent jobs.
		/// </summary>
		/// <param name="uow">
		/// The uow.
		/// </param>
		IEnumerable<ISAPIJob> GetTopMostParentJobs(IUnitOfWork uow);

		/// <summary>
		/// Gets the job by number.
		/// </summary>
		/// <param name="uow">The unit of work.</param>
		/// <param name="jobNumber">The job number.</param>
		/// <returns> a job</returns>
		ISAPIJob GetJobByNumber(IUnitOfWork uow, string jobNumber);

		/// <summary>
		/// Returns the job by card.
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="cardId">The card id.</param>
		/// <returns> a job</returns>
		IEnumerable<ISAPIJob> GetJobsByCard(IUnitOfWork uow, int cardId);

		/// <summary>
		/// Attaches the job cache on insert.
		/// </summary>
		/// <param name="ds">The session.</param>
		/// <param name="jobItem">The job item.</param>
		/// <param name="newJobCache">The new job cache.</param>
		void AttacheJobCacheOnInsert(IDataSession ds, IJob jobItem, ISAPIJobCache newJobCache);
	}
}
