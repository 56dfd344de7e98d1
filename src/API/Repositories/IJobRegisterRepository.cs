namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	using VALNEVIK.Huxley.API.Core;
	using VALNEVIK.Huxley.API.Entities;
	using VALNEVIK.Huxley.API.Services.Entities;
	using VALNEVIK.Huxley.BusinessLayer.Core;
	using VALNEVIK.Huxley.BusinessLayer.Entities;
	using VALNEVIK.Huxley.Services.API.Entities;

	/// <summary>
	/// Register repository
	/// </summary>
	public interface IJobRegisterRepository : IPeriodicValueRepository<ISAPIJobRegister, JobRegisterKey>
	{
		/// <summary>
		/// Does not waste time counting items
		/// </summary>
		/// <param name="uow">The uow.</param>
		/// <param name="query">The query.</param>
		bool HasAnyItems(IUnitOfWork uow, IExecutableQuery<ISAPIJobRegister> query);
	}
}
