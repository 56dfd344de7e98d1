/*
 * Payroll category reference typed by SuperExemptPayrollCategoryType; it adds no members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationExemptPayrollCategoryRef : IPayrollCategoryRef<SuperExemptPayrollCategoryType>
    {
    }
}
