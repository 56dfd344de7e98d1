/*
 * A transfer's amount, plus a foreign amount that is null when absent.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBaseTransferEventBase
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
    }
}
