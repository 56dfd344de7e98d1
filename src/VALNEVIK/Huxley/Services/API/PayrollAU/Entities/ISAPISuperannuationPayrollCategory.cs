/*
 * Superannuation payroll category settings covering how the amount is calculated, how it is
 * limited, threshold and exclusion figures, whether it prints on the pay advice, and which
 * categories are exempt.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPISuperannuationPayrollCategory : ISuperannuationPayrollCategory
    {
        bool PrintOnPayAdvice { get; set; }
        /// <summary>
        /// Held as an int code, as is LimitType.
        /// </summary>
        int CalculationBasis { get; set; }
        decimal CalculationBasisPercentage { get; set; }
        decimal CalculationBasisAmount { get; set; }
        int CalculationBasisPeriod { get; set; }
        int LimitType { get; set; }
        decimal LimitPercentage { get; set; }
        decimal LimitAmount { get; set; }
        int LimitBasisPeriod { get; set; }
        /// <summary>
        /// Id and type of the payroll category that the calculation basis refers to; the limit has
        /// its own pair below.
        /// </summary>
        int CalculationBasisPayrollCategoryId { get; set; }
        int CalculationBasisPayrollCategoryType { get; set; }
        int LimitPayrollCategoryId { get; set; }
        int LimitPayrollCategoryType { get; set; }
        decimal Threshold { get; set; }
        decimal Exclusion { get; set; }
        /// <summary>
        /// Only a getter, so the exempt list itself cannot be replaced through this interface.
        /// </summary>
        IList<ISuperannuationExemptPayrollCategoryRef> ExemptPayrollCategories { get; }
    }
}
