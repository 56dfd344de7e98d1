/*
 * Receive payment line base for the to-sale and to-sale-order lines, adding ICloneable typed to
 * itself, a CreateDuplicate returning this interface and a parameterless Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIReceivePaymentEventLineBase : ISAPIBusinessEventLine, ICloneable<ISAPIReceivePaymentEventLineBase>, IReceivePaymentEventLineBase
    {
        ISAPIReceivePaymentEventLineBase CreateDuplicate();
        void Reverse();
    }
}
