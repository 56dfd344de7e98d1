/*
 * Signs a company file user in by name and password, and refuses every other sign-in route with
 * NotSupportedException. The password login uses one unit of work for the whole sign-in. It looks
 * the user up through the user repository, checks the password through UserSecurityManager with
 * the user-data repository, then creates a login session and submits it before returning.
 * Overloads that take an access token or an online user name throw the online-only exception. The
 * tokenless system and third-party logins throw the password-only one.
 */
using System;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Security.UserSecurity;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's login service for a company file on this computer. The password is
    /// checked by the library's UserSecurityManager and the session is opened through the
    /// library's user repository. Sign-in through an online account or access token, and system
    /// and third-party users, are not offered by this host.
    /// </summary>
    public class CompanyFileLoginService : ILoginService
    {
        private readonly ISAPICompanyFile _companyFile;

        public CompanyFileLoginService(ISAPICompanyFile companyFile)
        {
            if (companyFile == null) throw new ArgumentNullException("companyFile");
            _companyFile = companyFile;
        }

        public ILoginSession Login(string userName, string password)
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(false))
            {
                // Both repositories are fetched from the factory by entity interface and cast to
                // their wider repository interfaces. If the factory returns some other type, the
                // cast throws InvalidCastException.
                var users = (IUserRepository)_companyFile.RepositoryFactory.GetRepository<ISAPIUser>();
                var userData = (IUserDataRepository)_companyFile.RepositoryFactory.GetRepository<ISAPIUserData>();
                var user = users.GetUserByUserName(unitOfWork, userName);
                // An unknown user name and a wrong password raise the same InvalidLogin code, so
                // the caller cannot tell them apart. The || short-circuits, so no security manager
                // is built for a null user.
                if (user == null || !new UserSecurityManager(userData, user).AuthenticateUser(unitOfWork, password))
                {
                    throw new HuxleySecurityException(ExceptionCodes.InvalidLogin);
                }

                // The session is created and then submitted in the same unit of work before it is
                // returned. It is created only after authentication has passed.
                var session = users.CreateNewLoginSession(unitOfWork, user);
                unitOfWork.SubmitChanges();
                return session;
            }
        }

        public ILoginSession Login(string userName, string password, string accessToken)
        {
            throw OnlineOnly();
        }

        public ILoginSession LoginWithMydot(string myDotUserName)
        {
            throw OnlineOnly();
        }

        public ILoginSession LoginWithMydot(string myDotUserName, string accessToken)
        {
            throw OnlineOnly();
        }

        public ILoginSession SystemLogin(string userName)
        {
            throw NotOffered();
        }

        public ILoginSession SystemLogin(string userName, string accessToken)
        {
            throw OnlineOnly();
        }

        public ILoginSession TpaLogin(string userName, string password)
        {
            throw NotOffered();
        }

        public ILoginSession TpaLogin(string userName, string password, string accessToken)
        {
            throw OnlineOnly();
        }

        /// <summary>
        /// This helper builds the exception rather than throwing it, so each caller writes throw
        /// OnlineOnly() and the compiler sees that the method ends there.
        /// </summary>
        private static NotSupportedException OnlineOnly()
        {
            return new NotSupportedException("This host has no online sign-in.");
        }

        private static NotSupportedException NotOffered()
        {
            return new NotSupportedException("This host signs in company file users with a password only.");
        }
    }
}
