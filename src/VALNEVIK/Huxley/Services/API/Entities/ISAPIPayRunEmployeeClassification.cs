/*
 * Service-layer pay run employee classification that combines the payroll contract with cloning
 * typed as this interface.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPayRunEmployeeClassification : IPayRunEmployeeClassification, ICloneable<ISAPIPayRunEmployeeClassification>
    {
    }
}
