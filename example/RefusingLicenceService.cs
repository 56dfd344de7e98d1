using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core.Validation;
using VALNEVIK.Huxley.API.Security.Licensing;
using VALNEVIK.Huxley.ValidationFramework;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's licence service (the licensing server and the licence file it
    /// checks). This host holds no licence: it gives none, and validating the licence fails.
    /// </summary>
    public class RefusingLicenceService : ILicenceService
    {
        public ICompanyFileLicence GetCompanyFileLicence()
        {
            return null;
        }

        public IEnumerable<IValidationResult> ValidateLicence()
        {
            yield return new ValidationResult(Severity.Error, null, "No licence is available for this company file.");
        }
    }
}
