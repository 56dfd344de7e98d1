/*
 * Declares the queries and factory methods for wages payroll categories, on top of the generic
 * repository over ISAPIWagesPayrollCategory. Most of the queries take an IDataSession, so the
 * caller picks the session they run in. The two GetNew methods take no session.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IWagesPayrollCategoryRepository : IRepository<ISAPIWagesPayrollCategory>
    {   
        /// <summary>
        /// Takes a whole list of category ids and answers with one boolean for all of them.
        /// </summary>
        bool ExemptionsAreTaxCategoryType(IDataSession dataSession, IList<int> exemptTaxCategories);

        bool ExemptionsAreDeductionCategoryType(IDataSession dataSession, IList<int> exemptDeductionCategories);

        IWagesPayrollCategory GetWagesPayrollCategoryByName(IDataSession dataSession, string categoryName);

        IEnumerable<ISAPIWagesPayrollCategory> GetWagesByExemptionDeduction(IDataSession dataSession, IWagesExemptPayrollCategoryRef exemptionDeduction);

        IEnumerable<ISAPIWagesPayrollCategory> GetHourlyWagesByExemptionTax(IDataSession dataSession, IWagesExemptPayrollCategoryRef exemptionTax);

        IEnumerable<IWagesExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession);

        /// <summary>
        /// The single boolean argument chooses which kind of new system item is built.
        /// </summary>
        ISAPIWagesPayrollCategory GetNewSystemItem(bool salaryWagesPayrollCategory);

        ISAPIWagesPayrollCategory GetNewHourlyWagesItem();

        /// <summary>
        /// Reports whether an account id is referenced, found through the given session.
        /// </summary>
        bool IsAccountReferenced(IDataSession dataSession, int accountId);

        IEnumerable<ISAPIWagesPayrollCategory> GetAllHourlyWages(IDataSession dataSession);

        IEnumerable<ISAPIWagesPayrollCategory> GetWagesPayrollCategoriesByStp2Category(IDataSession dataSession, int stpCategory);

        IEnumerable<ISAPIWagesPayrollCategory> GetAllOldLumpSumEWages(IDataSession dataSession);
    }
}
