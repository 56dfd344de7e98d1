/*
 * Entitlement line of an employee payment event that takes only the line base, with no financial
 * members.
 */
namespace VALNEVIK.Huxley.API.Entities.PayrollAU
{
    public interface IEmployeePaymentEventEntitlementLine : IEmployeePaymentEventLineBase
    {
    }
}
