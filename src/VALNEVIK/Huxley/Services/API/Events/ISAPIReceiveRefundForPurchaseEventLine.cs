/*
 * Refund-for-purchase line that is both a business event line and a finance line, with ICloneable
 * typed to itself, a CreateDuplicate returning this interface and a parameterless Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIReceiveRefundForPurchaseEventLine : ISAPIBusinessEventLine, ICloneable<ISAPIReceiveRefundForPurchaseEventLine>, IReceiveRefundForPurchaseEventLine, IFinanceLine
    {
        ISAPIReceiveRefundForPurchaseEventLine CreateDuplicate();
        void Reverse();
    }
}
