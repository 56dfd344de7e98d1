namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using System.Collections.Generic;

	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	///     Repository for JobBudget
	/// </summary>
	public interface IJobBudgetRepository : IRepository<ISAPIJobBudget>
	{
		#region Methods

		/// <summary>
		///     Returns a job budget line based on a job id and account id.  Usefull because
		///		GetByEntityKey doesn't return newly added entities. This is a rather
		///		common scenario with job budget entry.
		/// </summary>
		/// <param name="uow">Unit of work that manages db operations.</param>
		/// <param name="jobId">The ID of the job containing the job budget.</param>
		/// <param name="accountId">The ID of the account contained in the job budget.</param>
		/// <returns>The job budget line or null if it cannot be found.</returns>
		ISAPIJobBudget GetJobBudgetByJobAndAccountId(IUnitOfWork uow, int jobId, int accountId);

		/// <summary>
		///     Returns all job budget lines for a partucular job id.
		/// </summary>
		/// <param name="uow">Unit of work that manages db operations.</param>
		/// <param name="jobId">The ID of the job for which to return budget lines.</param>
		/// <returns>A list of job budget lines, ordered by account number.</returns>
		IEnumerable<ISAPIJobBudget> GetJobBudgetsByJobId(IUnitOfWork uow, int jobId);

		/// <summary>
		/// Determines whether [has job budget by account ids] [the specified account id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		/// <returns>
		///   <c>true</c> if [has job budget by account ids] [the specified account id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasJobBudgetByAccountId(IUnitOfWork uow, int accountId);

		#endregion Methods
	}
}
