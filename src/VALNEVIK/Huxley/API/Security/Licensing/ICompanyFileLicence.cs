using System;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.API.Security.Licensing
{
    /// <summary>
    /// The licence a company file is opened under, as the licence service gives it.
    /// </summary>
    public interface ICompanyFileLicence
    {
        string SerialNumber { get; }
        Guid? DataFileGuid { get; }
        IProductProfile ProductProfile { get; }
        LicenceReadOnlyStatus ReadOnlyStatus { get; }
    }
}
