/*
 * Purchased item with its last purchase price and an optional supplier.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchasedItem : IBusinessObject
    {
        decimal LastPurchasedPrice { get; }
        int? SupplierId { get; set; }
    }
}
