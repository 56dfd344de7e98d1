/*
 * Declares an inventory event line with optional item and location ids, a decimal unit count and
 * Reverse.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IInventoryBasedEventLine : IBusinessObjectLine, IDomainObject
    {
        int? ItemId { get; set; }
        int? LocationId { get; set; }
        decimal UnitCount { get; set; }

        void Reverse();
    }
}
