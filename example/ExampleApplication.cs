using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Security.Licensing;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Core;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host application that hands a company file its services. The licence
    /// service refuses; login, users, roles, the company record, accounting properties and linked
    /// accounts are handed on to the library's own logic; for every other service it has none
    /// (null), so what needs one stops where the company file asks for it.
    /// </summary>
    public class ExampleApplication : IApplication
    {
        private readonly ExampleServiceContext _serviceContext;

        public ExampleApplication(ExampleServiceContext serviceContext)
        {
            _serviceContext = serviceContext;
        }

        public ICloudContext CloudContext
        {
            get { return _serviceContext; }
        }

        public T CreateService<T>(ICompanyFile companyFile) where T : class
        {
            if (typeof(T) == typeof(ILicenceService))
            {
                return (T)(object)new RefusingLicenceService();
            }

            var sapiCompanyFile = companyFile as ISAPICompanyFile;
            if (sapiCompanyFile == null)
            {
                return null;
            }
            if (typeof(T) == typeof(ILoginService))
            {
                return (T)(object)new CompanyFileLoginService(sapiCompanyFile);
            }
            if (typeof(T) == typeof(IUserService))
            {
                return (T)(object)new CompanyFileUserService(sapiCompanyFile);
            }
            if (typeof(T) == typeof(IRoleService))
            {
                return (T)(object)new CompanyFileRoleService(sapiCompanyFile);
            }
            if (typeof(T) == typeof(ICompanyService))
            {
                return (T)(object)new CompanyFileCompanyService(sapiCompanyFile);
            }
            if (typeof(T) == typeof(IAccountingPropertiesService) || typeof(T) == typeof(ISAPIAccountingPropertiesService))
            {
                return (T)(object)new CompanyFileAccountingPropertiesService(sapiCompanyFile);
            }
            if (typeof(T) == typeof(IDefaultAccountSettingsService))
            {
                return (T)(object)new DefaultAccountSettingsManager(sapiCompanyFile);
            }
            return null;
        }

        /// <summary>
        /// Only a file reached over the network has a creation id from the network service; this
        /// host opens files on this computer only.
        /// </summary>
        public Guid GetCreationFileId(ICompanyFile companyFile, string libraryPath, int serviceLocatorPortNumber)
        {
            throw new NotSupportedException("This host opens company files on this computer only.");
        }
    }
}
