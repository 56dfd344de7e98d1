using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Security.Licensing;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host application that hands a company file its services. It hands out
    /// only the licence service, which refuses; for every other service it has none (null), so
    /// what needs one stops where the company file asks for it.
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
