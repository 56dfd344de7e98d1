/*
 * Purchase order contract that exposes only a settable status.
 */
using VALNEVIK.Huxley.API.ValueObjects;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseOrder
    {
        PurchaseOrderStatus Status { get; set; }
    }
}
