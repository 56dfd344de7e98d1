/*
 * Serves a company file's accounting properties to callers of either service interface. Each call
 * opens its own unit of work from the company file, hands it to one AccountingPropertiesRepository
 * that is kept for the service's lifetime, and disposes the unit of work when the call returns.
 * The read passes true to GetNewUnitOfWork and the update passes false.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.CompanyFile;
using VALNEVIK.Huxley.BusinessLayer.Repositories;
using VALNEVIK.Huxley.Services.API.Core;

namespace VALNEVIK.Huxley.Example
{
    /// <summary>
    /// Stands in for the host's accounting-properties service for a company file on this computer:
    /// it reads and writes them through the library's AccountingPropertiesRepository.
    /// </summary>
    public class CompanyFileAccountingPropertiesService : IAccountingPropertiesService, ISAPIAccountingPropertiesService
    {
        private readonly ISAPICompanyFile _companyFile;
        /// <summary>
        /// One repository instance is created with the service and shared by both methods; each
        /// call passes it a unit of work.
        /// </summary>
        private readonly AccountingPropertiesRepository _repository = new AccountingPropertiesRepository();

        public CompanyFileAccountingPropertiesService(ISAPICompanyFile companyFile)
        {
            if (companyFile == null) throw new ArgumentNullException("companyFile");
            _companyFile = companyFile;
        }

        public IAccountingProperties GetAccountingProperties()
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(true))
            {
                // The return sits inside the using block, so the unit of work is disposed as the
                // method returns, after the repository has produced the properties object the
                // caller gets.
                return _repository.GetAccountingProperties(unitOfWork);
            }
        }

        public void UpdateAccountingProperties(DateTime convertDate, int lastFiscalMonth, int currentFiscalYear, DateTime? lastRolloverDate)
        {
            using (var unitOfWork = _companyFile.GetNewUnitOfWork(false))
            {
                _repository.UpdateAccountingProperties(unitOfWork, convertDate, lastFiscalMonth, currentFiscalYear, lastRolloverDate);
            }
        }
    }
}
