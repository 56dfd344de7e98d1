using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// Binds a data context to its company file for the rules that validate inside it.
    /// </summary>
    public class ValidationContext : IValidationContext
    {
        public ValidationContext(ICompanyFile companyFile)
        {
            CompanyFile = companyFile;
        }

        public ICompanyFile CompanyFile { get; private set; }
    }
}
