namespace VALNEVIK.Huxley.API.Enums.Payroll
{
    /// <summary>
    /// Type codes of the superannuation payroll category rows, in code order (the categories
    /// listed in SuperannuationPayrollCategory_TypeIds). SGC is the plain superannuation category.
    /// </summary>
    public enum PayrollCategoryTypes
    {
        Superannuation = 8,
        SuperannuationSalaryPackaging = 9,
        SuperannuationSalaryPackaging_Personal = 10,
        SuperannuationSGC = 14,
        SuperannuationSalaryPackaging_Business = 15
    }
}
