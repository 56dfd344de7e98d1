using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	/// <summary>
	/// Offers a repository for SAPIUser
	/// </summary>
	public interface IUserRepository : IRepository<ISAPIUser>
	{

		/// <summary>
		/// Gets a new ISAPIUser.
		/// NOTE: most likely there should *not* be an instance of IUserRepository since we should not be able to spawn
		///		new entities.
		/// </summary>
		/// <returns>A ISAPIUser.</returns>
		ISAPIUser GetNewItem(string userName);

		/// <summary>
		/// Overload that can flag the new user as the system user, which MultipleUsersExist does
		/// not count.
		/// </summary>
		ISAPIUser GetNewItem(string userName, bool asSystemUser);
		
		/// <summary>
		/// Get a user using the user name
		/// </summary>
		/// <param name="uow"></param>
		/// <param name="userName"></param>
		/// <returns></returns>
		ISAPIUser GetUserByUserName(IUnitOfWork uow, string userName);

		/// <summary>
		/// Checks if the setup has a list of users that are not including the system user.
		/// </summary>
		/// <param name="uow"></param>
		/// <returns></returns>
		bool MultipleUsersExist(IUnitOfWork uow);


		/// <summary>
		/// Ends the login session that has the given session id.
		/// </summary>
		void Logout(IUnitOfWork uow, Guid sessionId);
		/// <summary>
		/// Finds the login session for the session id and the user name.
		/// </summary>
		ILoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId, string userName);
		/// <summary>
		/// Finds the login session for the session id and the user object.
		/// </summary>
		ILoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId, ISAPIUser user);
		/// <summary>
		/// Returns the names of users logged into the company file. Sessions older than the expiry
		/// interval are taken as expired.
		/// </summary>
		IList<string> GetAllUsersLoggedIntoCompanyFile(IUnitOfWork uow, TimeSpan loginSessionExpiryInterval);

		/// <summary>
		/// Opens a new login session for the given user.
		/// </summary>
		ILoginSession CreateNewLoginSession(IUnitOfWork uow, ISAPIUser user);

		/// <summary>
		/// Reports whether the user is referenced anywhere, which callers check before deleting the
		/// user.
		/// </summary>
		bool HasUsage(IUnitOfWork uow, int userId);

		/// <summary>
		/// Deletes login sessions. What is removed depends on networkMode and the expiry interval.
		/// </summary>
		void DeleteLoginSessions(IUnitOfWork uow, bool networkMode, TimeSpan loginSessionExpiryInterval);

	}
}
