/*
 * Superannuation fund aggregate root that can clone itself as this interface type.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIIBoxSuperannuationFund : IAggregateRoot, ICloneable<ISAPIIBoxSuperannuationFund>
    {
    }
}
