namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Criterias;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Exceptions;
	using VALNEVIK.Huxley.API.Services.Objects;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.Services.API.Entities;
	using VALNEVIK.Huxley.Services.API.Objects;
	using VALNEVIK.Huxley.Services.DeploymentDependencies.Constants.Clock;
	using VALNEVIK.NetFramework.Stock.PerformanceMeasurement.PerformanceAreas;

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
