/*
 * Pool kinds: Normal is 0 and the default, and Negative is 1.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum InventoryPoolType
    {
        Normal,
        Negative
    }
}
