/*
 * A result contract holding the non-nullable item id and location id it refers to.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoryValidationResult
    {
        int ItemId { get; set; }
        int LocationId { get; set; }
    }
}
