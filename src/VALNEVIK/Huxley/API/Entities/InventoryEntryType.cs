/*
 * An enum with a single member, AdjustableItemCreateSystemAdjustment, which is 0 and the default.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum InventoryEntryType
    {
        AdjustableItemCreateSystemAdjustment
    }
}
