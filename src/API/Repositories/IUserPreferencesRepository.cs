/*
 * Declares access to per-user preference records, looked up by user id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    ///	<summary>
	/// Offers a repository for the User Preferences.
    ///	</summary>
	public interface IUserPreferencesRepository : IRepository<ISAPIUserPreferences>
    {
		IUserPreferences GetPreferences(IUnitOfWork uow, int userId);

		/// <summary>
		/// Reads only the row version of a user's preferences, as a ulong, apart from loading them
		/// through GetPreferences.
		/// </summary>
		ulong GetPreferenceRowVersion(IUnitOfWork uow, int userId);
    }
}
