/*
 * Inventory event line carrying item, location and unit count, plus a Reverse operation.
 */
namespace VALNEVIK.Huxley.API.Entities.Common
{
    public interface INonFinancialInventoryEventLine
    {
        int? ItemId { get; set; }
        int? LocationId { get; set; }
        decimal UnitCount { get; set; }
        void Reverse();
    }
}
