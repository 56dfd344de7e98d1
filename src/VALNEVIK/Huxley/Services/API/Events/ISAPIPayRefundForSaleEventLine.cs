/*
 * Refund-for-sale line adding ICloneable typed to itself, a CreateDuplicate returning this
 * interface type, and a parameterless Reverse that returns nothing.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPayRefundForSaleEventLine : IPayRefundForSaleEventLine, ICloneable<ISAPIPayRefundForSaleEventLine>
    {
        ISAPIPayRefundForSaleEventLine CreateDuplicate();
        void Reverse();
    }
}
