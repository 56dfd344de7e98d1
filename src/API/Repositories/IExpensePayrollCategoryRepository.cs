/*
 * Declares the repository contract for expense payroll categories. It adds reference checks
 * against deduction, hourly wages, salary wages and superannuation categories, a wages-type check
 * over a list of exemption ids, a name lookup, exemption queries and an account-reference check.
 * Every member takes an IDataSession first.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IExpensePayrollCategoryRepository : IRepository<ISAPIExpensePayrollCategory>, IRepositoryBase
    {
        bool HasReferenceToDeductionPayrollCategory(IDataSession session, int deductionPayrollCategoryId);
        bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyPayrollCategoryId);
        bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryPayrollCategoryId);
        bool HasReferenceToSuperannuationPayrollCategory(IDataSession session, int superannuationPayrollCategoryId);
        /// <summary>
        /// Returns a single bool for the whole list of exemption category ids, not one result per
        /// id.
        /// </summary>
        bool ExemptionsAreWagesCategoryType(IDataSession dataSession, IList<int> exemptWagesCategories);
        VALNEVIK.Huxley.API.Entities.PayrollAU.IExpensePayrollCategory GetExpensePayrollCategoryByName(IDataSession dataSession, string categoryName);
        IEnumerable<ISAPIExpensePayrollCategory> GetExpenseByExemptionWages(IDataSession dataSession, IExpenseExemptPayrollCategoryRef exemptWages);
        IEnumerable<IExpenseExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession);
        bool IsAccountReferenced(IDataSession dataSession, int accountId);
    }
}
