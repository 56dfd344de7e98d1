/*
 * Payroll category reference typed by SuperCalculationBasisPayrollCategoryType; it adds no
 * members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface ISuperannuationCalculationBasisPayrollCategoryRef : IPayrollCategoryRef<SuperCalculationBasisPayrollCategoryType>
    {
    }
}
