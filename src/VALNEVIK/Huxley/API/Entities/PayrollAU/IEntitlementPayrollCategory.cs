/*
 * Settings of an entitlement payroll category. They cover which payroll categories are exempt,
 * which wages category ids are linked, and how the entitlement is calculated: the basis, the
 * category the basis refers to, the period, and the hours.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEntitlementPayrollCategory
    {
        /// <summary>
        /// Both lists are get-only: callers change their contents and cannot swap the list objects.
        /// </summary>
        IList<IEntitlementExemptPayrollCategoryRef> ExemptPayrollCategories { get; }
        IList<int> LinkedWagesCategoryIds { get; }
        EntitlementCalculationBasis CalculationBasis { get; set; }
        IEntitlementCalculationBasisPayrollCategoryRef CalculationBasisPayrollCategory { get; set; }
        PayrollLimitBasisPeriod CalculationBasisPeriod { get; set; }
        decimal CalculationBasisHours { get; set; }
    }
}
