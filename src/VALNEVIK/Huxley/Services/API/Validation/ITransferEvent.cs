/*
 * Validation contract exposing a get-only IAmount and an optional decimal AmountForeign.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Validation
{
    public interface ITransferEvent
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
    }
}
