/*
 * A sub-total line exposing a read-only SubTotal amount and a read-only SubTotalForeign decimal.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIDraftSaleEventSubTotalLine : IDraftSaleEventSubTotalLine
    {
        IAmount SubTotal { get; }
        decimal SubTotalForeign { get; }
    }
}
