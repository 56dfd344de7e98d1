namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.PayrollAU;
    using Services.API.Entities;

    /// <summary>
    /// Entity Factory for ISAPIEmployeePayrollCategoryRegisters
    /// </summary>
    public interface IEmployeePayrollCategoryRegistersFactory : IAggregateFactory<ISAPIEmployeePayrollCategoryRegisters>
    {
        /// <summary>
        /// Gets the new item.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="employeePayrollDetailsId">The employee payroll details id.</param>
        /// <param name="payrollCategoryId">The payroll category id.</param>
        /// <param name="payrollCategoryType">Type of the payroll category.</param>
        ISAPIEmployeePayrollCategoryRegisters GetNewItem(
            int year,
            int employeePayrollDetailsId,
            int payrollCategoryId,
            PayrollCategoryType payrollCategoryType);

        /// <summary>
        /// Gets the new item.
        /// </summary>
        /// <param name="registers">The registers.</param>
        /// <param name="employeePayrollDetailsId">The employee payroll details id.</param>
        ISAPIEmployeePayrollCategoryRegisters GetNewItem(
            ISAPIEmployeePayrollCategoryRegisters registers,
            int employeePayrollDetailsId);
    }
}
