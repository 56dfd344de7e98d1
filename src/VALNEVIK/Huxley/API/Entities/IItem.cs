/*
 * An item contract composed of settable inventoried, purchased and sold parts.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IItem
    {
        IInventoriedItem InventoriedItem { get; set; }
        IPurchasedItem PurchasedItem { get; set; }
        ISoldItem SoldItem { get; set; }
    }
}
