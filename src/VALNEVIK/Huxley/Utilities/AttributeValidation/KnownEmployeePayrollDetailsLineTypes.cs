namespace VALNEVIK.Huxley.Utilities.AttributeValidation
{
    /// <summary>
    /// Discriminator values of the employee payroll details line table (its Type column). The
    /// line classes that do not use this enum hold their values as literals: tax 2, deduction 3,
    /// user-defined deduction 4, entitlement 5, user-defined entitlement 6, expenses 7,
    /// user-defined superannuation expense, before-tax and after-tax deduction 12, 13, 14 and
    /// financial 16; the values here are chosen not to meet them.
    /// </summary>
    public enum KnownEmployeePayrollDetailsLineTypes
    {
        Base = 0,
        SalaryWagesLine = 1,
        HourlyWagesLine = 8,
        SuperannuationExpenseLine = 9,
        SuperannuationDeductionBeforeTaxLine = 10,
        SuperannuationDeductionAfterTaxLine = 11,
        ProvisionForLeaveLine = 15,
        SettableFinancialLine = 17,
        ReportableFringeBenefitsAmountLine = 18,
        ReportableEmployerSuperannuationContributionsLine = 19
    }
}
