/*
 * Build item line with settable item, location, unit count, unit amount and total, a mutable
 * amount object, and a Reverse operation.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBuildItemEventLine : IBusinessEventLine
    {
        IMutableAmount Amount { get; }
        void Reverse();
        decimal TotalAmount { get; set; }
        decimal UnitAmount { get; set; }
        decimal UnitCount { get; set; }
        int? ItemId { get; set; }
        int? LocationId { get; set; }
    }
}
