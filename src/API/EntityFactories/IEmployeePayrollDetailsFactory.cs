/*
 * Creates employee payroll details and their lines, one factory method per line kind. Deduction,
 * entitlement and the three superannuation kinds each come in a standard and a user-defined form.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.PayrollAU;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIEmployeePayrollDetails
    /// </summary>
    public interface IEmployeePayrollDetailsFactory : IAggregateFactory<ISAPIEmployeePayrollDetails>
    {
        /// <summary>
        /// Salary lines use the base IEmployeePayrollDetailsLine type rather than a salary-specific
        /// interface.
        /// </summary>
        IEmployeePayrollDetailsLine GetNewSalaryLine();

        IEmployeePayrollDetailsTaxLine GetNewTaxLine();

        IEmployeePayrollDetailsHourlyWagesLine GetNewHourlyLine();

        IEmployeePayrollDetailsDeductionLine GetNewDeductionLine();

        IEmployeePayrollDetailsEntitlementLine GetNewEntitlementLine();

        IEmployeePayrollDetailsExpenseLine GetNewExpenseLine();

        IEmployeePayrollDetailsUserDefinedDeductionLine GetNewUserDefinedDeductionLine();

        IEmployeePayrollDetailsUserDefinedEntitlementLine GetNewUserDefinedEntitlementLine();

        IEmployeePayrollDetailsSuperannuationDeductionAfterTaxLine
            GetNewSuperannuationDeductionAfterTaxLine();

        IEmployeePayrollDetailsSuperannuationDeductionBeforeTaxLine
            GetNewSuperannuationDeductionBeforeTaxLine();

        IEmployeePayrollDetailsSuperannuationExpenseLine GetNewSuperannuationExpenseLine();

        IEmployeePayrollDetailsUserDefinedSuperannuationDeductionAfterTaxLine
            GetNewUserDefinedSuperannuationDeductionAfterTaxLine();

        IEmployeePayrollDetailsUserDefinedSuperannuationDeductionBeforeTaxLine
            GetNewUserDefinedSuperannuationDeductionBeforeTaxLine();

        IEmployeePayrollDetailsUserDefinedSuperannuationExpenseLine
            GetNewUserDefinedSuperannuationExpenseLine();

        /// <summary>
        /// Keyed by entitlement payroll category id and payroll year, so each new accrual is tied
        /// to one category and one year.
        /// </summary>
        IEmployeePayrollDetailsEntitlementAccrual GetNewEntitlementAccrual(int entitlementPayrollCategoryId,
                                                                           int payrollYear);
    }
}
