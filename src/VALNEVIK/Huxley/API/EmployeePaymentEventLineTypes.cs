namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// Type codes of the employee payment line rows that carry an amount, in code order (the
    /// lines listed in EmployeePaymentEventFinancialLine_TypeIds; the same codes as the employee
    /// payment template lines). 6 and 13 are the lines with hours.
    /// </summary>
    public enum EmployeePaymentEventLineTypes
    {
        EmployeeLeave = 1,
        EmployeeLeavePayout = 2,
        EmployeeLeaveAccrualRelease = 3,
        EmployeeSuperannuation = 5,
        EmployeeExpense = 6,
        FinancialEarnings = 7,
        Deduction = 8,
        EmployerContribution = 9,
        TestAccount = 11,
        FinancialAndHourlyEarnings = 13
    }
}
