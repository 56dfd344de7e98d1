/*
 * Manages users and their login sessions through a unit of work: it creates users via a factory,
 * looks them up via a manager, and creates, finds, lists and deletes LoginSession rows. Session
 * inserts and deletes are only queued, so they reach the store when the caller submits the unit of
 * work. The public GetLoginSession overloads share one private helper that either creates a
 * session for an empty id or loads an existing one, differing only in how the user is obtained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.ServiceModel.Common;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories;

public class UserRepository : Repository<ISAPIUser>, IUserRepository
{
    internal UserRepository(IProductProfile profile)
        : base(profile)
    {
    }

    /// <summary>
    /// The direct cast throws InvalidCastException if the base class factory does not implement
    /// IUserFactory.
    /// </summary>
    public ISAPIUser GetNewItem(string userName)
    {
        return ((IUserFactory)GetFactory()).GetNewItem(userName);
    }

    public ISAPIUser GetNewItem(string userName, bool asSystemUser)
    {
        return ((IUserFactory)GetFactory()).GetNewItem(userName, asSystemUser);
    }

    public ISAPIUser GetUserByUserName(IUnitOfWork uow, string userName)
    {
        return ((IUserManager)GetManager(uow)).GetUserByUserName(userName);
    }

    public void Logout(IUnitOfWork uow, Guid sessionId)
    {
        var loginSession = GetLoginSession(uow, sessionId);

        // An unknown session id is ignored, so a repeated logout with the same id does nothing
        // more.
        if (loginSession != null)
        {
            uow.GetTable<LoginSession>().DeleteOnSubmit(loginSession);
        }
    }

    public ILoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId, string userName)
    {
        // The lookup by user name is deferred in a lambda, so it runs only when a new session has
        // to be created.
        return GetLoginSession(
            uow,
            sessionId,
            () => GetUserByUserName(uow, userName)
        );
    }

    public ILoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId, ISAPIUser user)
    {
        return GetLoginSession(
            uow,
            sessionId,
            () => user
        );
    }

    private ILoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId, Func<ISAPIUser> getUserFunc)
    {
        //if sessionId is empty a new session must be created for this user
        if (sessionId == Guid.Empty)
        {
            // An empty id always leads to a new session being created and queued.
            var user = getUserFunc();
            return CreateNewLoginSession(uow, user);
        }

        // A non-empty id that matches no row yields null rather than a new session.
        var loginSession = GetLoginSession(uow, sessionId);
        if (loginSession == null)
        {
            return null;
        }
        loginSession.UpdateCachedUser();
        return loginSession;
    }

    public ILoginSession CreateNewLoginSession(IUnitOfWork uow, ISAPIUser user)
    {
        var loginSession = new LoginSession(user);
        // The session is returned at once but exists in the store only after the unit of work is
        // submitted.
        uow.GetTable<LoginSession>().InsertOnSubmit(loginSession);
        return loginSession;
    }

    public IList<string> GetAllUsersLoggedIntoCompanyFile(IUnitOfWork uow, TimeSpan loginSessionExpiryInterval)
    {
        // A session counts as live when LastAccessed is no earlier than now minus the interval:
        // with 20 minutes at 10:00, 09:40 is included and 09:39 is not. The join gives one row per
        // session, so a user with several live sessions is listed more than once.
        return
            uow.GetTable<LoginSession>()
               .Join(
                   uow.GetTable<User>(),
                   ls => ls.UserId,
                   u => u.RecordID,
                   (ls, u) => new { ls, u })
               .Where(x =>
                      x.ls.LastAccessed >= DateUtility.NowForServices().Add(-loginSessionExpiryInterval))
               .Select(x => x.u.UserName)
               .ToList();
    }

    public bool HasUsage(IUnitOfWork uow, int userId)
    {
        var queries = SqlQueries.Init(uow.Connection);
        var query = queries.UserService_UserAccountUsagesInSystem;
        // The as cast yields null if the unit of work is not an IDynamicQueryContext, which then
        // throws here; any non-null result, even 0, counts as usage.
        var result = (uow as IDynamicQueryContext).ExecuteScalar<int?>(query, new { UserId = userId });
        return result != null;
    }

    /// <summary>
    /// Deletes all login sessions that have expired.
    /// </summary>
    public void DeleteLoginSessions(IUnitOfWork uow, bool networkMode, TimeSpan loginSessionExpiryInterval)
    {
        List<LoginSession> loginSessions;
        if (networkMode)
        {
            // In Network Locking Mode, when another user has taken control, all 'old' sessions must be deleted.
            // This is used to identify all sessions that were created before the user took control of the file.
            loginSessions = uow.GetTable<LoginSession>()
                                     .Where(ls => ls.Created < CompanyFileSessionCache.StartDateTime)
                                     .ToList();
        }
        else
        {
            // Uses the opposite comparison to GetAllUsersLoggedIntoCompanyFile, so sessions idle
            // longer than the interval are removed.
            loginSessions = uow.GetTable<LoginSession>()
                                     .Where(ls => ls.LastAccessed < DateUtility.NowForServices().Add(-loginSessionExpiryInterval))
                                     .ToList();
        }

        // The matching rows are loaded first and queued for deletion together; nothing is removed
        // until submit.
        uow.GetTable<LoginSession>().DeleteAllOnSubmit(loginSessions);
    }

    private static LoginSession GetLoginSession(IUnitOfWork uow, Guid sessionId)
    {
        // SingleOrDefault returns null when no session has the id and throws if more than one
        // does.
        return uow.GetTable<LoginSession>().SingleOrDefault(x => x.SessionId == sessionId);
    }
        
    public bool MultipleUsersExist(IUnitOfWork uow)
    {
        // True only when the table holds at least two users.
        return uow.GetTable<User>().Count() > 1;
    }
}
