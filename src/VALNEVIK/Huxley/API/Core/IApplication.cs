using System;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// The host application of a company file: it hands out the services a company file asks for.
    /// </summary>
    public interface IApplication
    {
        /// <summary>The sign-in state of the host for online files.</summary>
        ICloudContext CloudContext { get; }

        /// <summary>
        /// The service of type <typeparamref name="T"/> for <paramref name="companyFile"/>, or null
        /// when the host has none.
        /// </summary>
        T CreateService<T>(ICompanyFile companyFile) where T : class;

        /// <summary>
        /// The id the file was created with, for a file reached over the network.
        /// </summary>
        Guid GetCreationFileId(ICompanyFile companyFile, string libraryPath, int serviceLocatorPortNumber);
    }
}
