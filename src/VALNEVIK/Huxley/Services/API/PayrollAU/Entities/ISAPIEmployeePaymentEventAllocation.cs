/*
 * Employee payment allocation adding ICloneable typed to itself over the public allocation
 * contract.
 */
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentEventAllocation : IEmployeePaymentEventAllocation, ICloneable<ISAPIEmployeePaymentEventAllocation>
    {
    }
}
