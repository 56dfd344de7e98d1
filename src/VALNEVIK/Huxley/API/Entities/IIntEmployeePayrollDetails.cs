/*
 * Extends IEmployeePayrollDetails and adds nothing, inheriting all of its payroll settings.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IIntEmployeePayrollDetails : IEmployeePayrollDetails
    {
    }
}
