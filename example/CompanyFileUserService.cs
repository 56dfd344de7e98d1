using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's user service for a company file on this computer: sessions are
    /// found and ended through the library's user repository. Linking online accounts is not
    /// offered by this host.
    /// </summary>
    public class CompanyFileUserService : IUserService
    {
        private readonly ISAPICompanyFile _companyFile;

        public CompanyFileUserService(ISAPICompanyFile companyFile)
        {
            if (companyFile == null) throw new ArgumentNullException("companyFile");
            _companyFile = companyFile;
        }

        public ILoginSession GetLoginSession(Guid sessionId, string userName)
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(false))
            {
                var session = Users.GetLoginSession(unitOfWork, sessionId, userName);
                unitOfWork.SubmitChanges();
                return session;
            }
        }

        public void Logout(Guid sessionId, string userName)
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(false))
            {
                Users.Logout(unitOfWork, sessionId);
                unitOfWork.SubmitChanges();
            }
        }

        public void LinkMydotUser(string userName, string mydotUsername)
        {
            throw new NotSupportedException("This host has no online sign-in.");
        }

        private IUserRepository Users
        {
            get { return (IUserRepository)_companyFile.RepositoryFactory.GetRepository<ISAPIUser>(); }
        }
    }
}
