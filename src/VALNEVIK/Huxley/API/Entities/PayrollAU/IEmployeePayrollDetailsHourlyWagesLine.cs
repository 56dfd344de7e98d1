/*
 * Hours and payroll category ids of an hourly wages line of employee payroll details; it does not
 * extend the line base.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePayrollDetailsHourlyWagesLine
    {
        decimal Hours { get; set; }
        int PayrollCategoryId { get; set; }
        int HourlyWagesPayrollCategoryId { get; set; }
    }
}
