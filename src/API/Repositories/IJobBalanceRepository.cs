namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Services.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	/// Repository for JobBalance
	/// </summary>
	public interface IJobBalanceRepository : IPeriodicValueRepository<ISAPIJobBalance, JobBalanceKey>
	{
		/// <summary>
		/// Determines whether [has job balance by account ids] [the specified account id].
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="accountId">The account id.</param>
		/// <returns>
		///   <c>true</c> if [has job balance by account ids] [the specified account id]; otherwise, <c>false</c>.
		/// </returns>
		bool HasJobBalanceByAccountId(IUnitOfWork uow, int accountId);
	}
}
