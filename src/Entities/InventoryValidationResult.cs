/*
 * A plain data holder pairing an item id with a location id.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class InventoryValidationResult : IInventoryValidationResult
    {
        public int ItemId { get; set; }
        public int LocationId { get; set; }
    }
}
