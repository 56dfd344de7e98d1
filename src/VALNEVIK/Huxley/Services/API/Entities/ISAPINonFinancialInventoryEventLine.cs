/*
 * Service-layer non-financial inventory event line that links to its event by id and names an
 * item. It can also name a location and a job, and it carries a memo, a description, an int Type
 * and an optional decimal unit count.
 */
using VALNEVIK.Huxley.API.Entities.Common;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPINonFinancialInventoryEventLine : INonFinancialInventoryEventLine
    {
        int NonFinancialInventoryEventId { get; set; }
        int ItemId { get; set; }
        int? LocationId { get; set; }
        int? JobId { get; set; }
        string Memo { get; set; }
        decimal? UnitCount { get; set; }
        int Type { get; set; }
        string Description { get; set; }
    }
}
