using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.ValidationFramework
{
    /// <summary>
    /// What validation inside a data context may look up: the company file the context belongs to.
    /// </summary>
    public interface IValidationContext
    {
        ICompanyFile CompanyFile { get; }
    }
}
