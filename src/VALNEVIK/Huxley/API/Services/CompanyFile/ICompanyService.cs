using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Services.CompanyFile
{
    /// <summary>
    /// The company records of a company file.
    /// </summary>
    public interface ICompanyService
    {
        ICompany GetCompanyById(int id);
    }
}
