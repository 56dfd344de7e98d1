/*
 * Allocation within an employee payment template that can clone itself as this interface type.
 */
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIEmployeePaymentTemplateAllocation : IEmployeePaymentTemplateAllocation, ICloneable<ISAPIEmployeePaymentTemplateAllocation>
    {
    }
}
