/*
 * Payroll category reference typed by EntitlementCalculationBasisPayrollCategoryType; it adds no
 * members.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IEntitlementCalculationBasisPayrollCategoryRef : IPayrollCategoryRef<EntitlementCalculationBasisPayrollCategoryType>
    {
    }
}
