/*
 * Declares data access for before-tax superannuation deduction categories, extending the generic
 * superannuation category contract with reference checks.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
	public interface ISuperannuationDeductionBeforeTaxPayrollCategoryRepository : ISuperannuationPayrollCategoryRepository<ISAPISuperannuationDeductionBeforeTaxPayrollCategory>
	{
		/// <summary>
		/// Every check answers with a bool whether some category of this kind points at the
		/// supplied payroll category or account id.
		/// </summary>
		bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId);
		bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyPayrollCategoryId);
		bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryPayrollCategoryId);
		bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);
		bool IsAccountReferenced(IDataSession dataSession, int accountId);
	}
}
