/*
 * An empty contract with no members and no base interface.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoryCustomListValue
    {
    }
}
