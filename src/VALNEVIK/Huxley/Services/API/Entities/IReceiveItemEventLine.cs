/*
 * Line contract over IBusinessObject. Amount and UnitAmount are get-only IMutableAmount values
 * that are changed in place, while ids, unit count and tax transaction are settable.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface IReceiveItemEventLine : IBusinessObject
    {
        IMutableAmount Amount { get; }
        decimal? AmountForeign { get; set; }
        int? ItemId { get; set; }
        int? LocationId { get; set; }
        void Reverse();
        ITaxTransaction TaxTransaction { get; set; }
        IMutableAmount UnitAmount { get; }
        decimal UnitCount { get; set; }
    }
}
