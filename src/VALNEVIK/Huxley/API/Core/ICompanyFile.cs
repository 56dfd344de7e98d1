using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Security.Licensing;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An open company file as the host and the services see it.
    /// </summary>
    public interface ICompanyFile
    {
        IApplication Application { get; }
        ICompanyFileLicence Licence { get; }
        ICompany Company { get; }
        IProductProfile ProductProfile { get; }

        /// <summary>True for a file reached online rather than in process or on the network.</summary>
        bool IsOnlineFile { get; }
    }
}
