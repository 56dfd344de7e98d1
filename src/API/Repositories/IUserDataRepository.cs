using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
	/// Offers a repository for the User Data.
    /// </summary>
	public interface IUserDataRepository : IRepository<ISAPIUserData>
    {
		/// <summary>
		/// Returns the user data row that belongs to the given user id.
		/// </summary>
		ISAPIUserData GetByUserId(IUnitOfWork uow, int userId);
    }
}
