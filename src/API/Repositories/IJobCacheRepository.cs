namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	///     The JobCache repository interface
	/// </summary>
	public interface IJobCacheRepository : IRepository<ISAPIJobCache>
	{
		#region Methods

		/// <summary>
		/// Gets a job cache by the job id.
		/// </summary>
		/// <param name="ds">
		/// The data session.
		/// </param>
		/// <param name="jobId">
		/// The job id.
		/// </param>
		/// <returns>
		/// a job cache
		/// </returns>
		ISAPIJobCache GetItemByJobId(IDataSession ds, int jobId);
		#endregion Methods
	}
}
