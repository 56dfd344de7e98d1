/*
 * Declares data access for deduction payroll categories on top of the generic repository over
 * ISAPIDeductionPayrollCategory. It adds a lookup by name, tax-exemption queries and reference
 * checks. Every member takes an IDataSession from the caller, so each read runs inside a session
 * the caller already holds. The bool members answer whether other records point at a given id.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.API.ValueObjects;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IDeductionPayrollCategoryRepository : IRepository<ISAPIDeductionPayrollCategory>
    {
        IDeductionPayrollCategory GetDeductionPayrollCategoryByName(IDataSession dataSession, string deductionName);

        /// <summary>
        /// Takes a whole list of tax category ids and returns one bool for the list, not one result
        /// per id.
        /// </summary>
        bool ExemptionsAreTaxCategoryType(IDataSession dataSession, IList<int> exemptTaxCategories);

        bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyWagesPayrollCategoryId);

        bool HasReferenceToSalaryWagesPayrollCategory(IDataSession session, int salaryWagesPayrollCategoryId);

        IEnumerable<ISAPIDeductionPayrollCategory> GetDeductionByExemptionTax(IDataSession dataSession, IDeductionExemptPayrollCategoryRef exemptionTax);

        IEnumerable<IDeductionExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession);

        bool IsAccountReferenced(IDataSession dataSession, int accountId);
    }        
}
