namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    /// <summary>
    /// The kind of a payroll category. The numbers are the type codes stored in the payroll
    /// category table (see the *_TypeId fields of the payroll category entities). The line
    /// names give the category type of the employee payment lines.
    /// </summary>
    public enum PayrollCategoryType
    {
        Unknown = 0,
        WagesPayrollCategory = 2,
        Deduction = 3,
        Entitlement = 4,
        Expense = 5,
        WagesGroup = 6,
        Tax = 7,
        SuperDeductionBeforeTax = 8,
        SuperDeductionAfterTax = 9,
        SuperExpense = 10,
        HourlyGroupPayrollCategory = 11,
        Superannuation = 12,
        WagesDonational = 14,

        Expence = Expense,
        Allowance = WagesPayrollCategory,
        EmployeePaymentEventIncomeLine = WagesPayrollCategory,
        EmployeePaymentEventSuperannuationDeductionBeforeTaxLine = SuperDeductionBeforeTax,
        EmployeePaymentEventSuperannuationDeductionAfterTaxLine = SuperDeductionAfterTax,
        EmployeePaymentEventSuperannuationExpenseLine = SuperExpense
    }
}
