/*
 * Declares the repository contract for entitlement payroll categories on top of the generic
 * repository. Besides a name lookup, its members check how entitlement categories relate to hourly
 * wages categories, either as linked wages or as exemptions. They also list allowable exemptions
 * and check whether an account is referenced.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface IEntitlementPayrollCategoryRepository : IRepository<ISAPIEntitlementPayrollCategory>, IRepositoryBase
    {
        VALNEVIK.Huxley.API.Entities.PayrollAU.IEntitlementPayrollCategory GetEntitlementCategoryByName(IDataSession dataSession, string entitlementName);
        bool HasReferenceToHourlyWagesPayrollCategory(IDataSession session, int hourlyWagesPayrollCategoryId);
        /// <summary>
        /// Takes a list of wages category ids and returns one bool for the whole list, not a result
        /// per id.
        /// </summary>
        bool LinkedWagesAreHourlyWagesCategoryType(IDataSession dataSession, IList<int> linkedWagesCategories);
        IEnumerable<ISAPIEntitlementPayrollCategory> GetEntitlementByExemptionHourly(IDataSession dataSession, IEntitlementExemptPayrollCategoryRef exemptionHourly);
        IEnumerable<IEntitlementExemptPayrollCategorySummary> GetAllAllowableExemptions(IDataSession dataSession);
        bool IsAccountReferenced(IDataSession dataSession, int accountId);
        bool ExemptionsAreHourlyWagesCategoryType(IDataSession dataSession, IList<int> exemptHourlyWagesCategories);
        /// <summary>
        /// The last two members take a BusinessLayer.Core.IUnitOfWork instead of an IDataSession.
        /// The second narrows the search to one employee and returns ids, not category records.
        /// </summary>
        IEnumerable<ISAPIEntitlementPayrollCategory> GetEntitlementsByWagePayrollCategoryLink(BusinessLayer.Core.IUnitOfWork uow, int hourlyWagesPayrollCategoryId);
        IEnumerable<int> GetEmployeeEntitlementIdsWithLinkedWagesPayrollCategory(BusinessLayer.Core.IUnitOfWork uow, int employeeId, int linkedHourlyPayrollCategoryId);
    }
}
