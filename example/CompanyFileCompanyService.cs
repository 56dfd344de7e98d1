using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.Services.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's company service for a company file on this computer: the company
    /// records are read through the library's company repository.
    /// </summary>
    public class CompanyFileCompanyService : ICompanyService
    {
        private readonly ISAPICompanyFile _companyFile;

        public CompanyFileCompanyService(ISAPICompanyFile companyFile)
        {
            if (companyFile == null) throw new ArgumentNullException("companyFile");
            _companyFile = companyFile;
        }

        public ICompany GetCompanyById(int id)
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(true))
            {
                return _companyFile.RepositoryFactory.GetRepository<ISAPICompany>().GetItemById(unitOfWork, id);
            }
        }
    }
}
