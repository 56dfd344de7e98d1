using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core.Validation;

namespace VALNEVIK.Huxley.API.Security.Licensing
{
    /// <summary>
    /// The host's licence service for a company file.
    /// </summary>
    public interface ILicenceService
    {
        /// <summary>The licence of the file, or null when it has none.</summary>
        ICompanyFileLicence GetCompanyFileLicence();

        /// <summary>The findings of checking the licence; errors when it is not valid.</summary>
        IEnumerable<IValidationResult> ValidateLicence();
    }
}
