/*
 * Pay-bill-to-purchase-order line as a plain business event line that is also a business object.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPayBillToPurchaseOrderLine : IBusinessEventLine, IBusinessObject
    {
    }
}
