/*
 * A line with a read-only mutable amount and a settable, nullable foreign amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IAmountsLine
    {
        IMutableAmount Amount { get; }
        decimal? AmountForeign { get; set; }
    }
}
