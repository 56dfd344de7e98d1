/*
 * Sale freight line that adds an optional account to the financial and amounts lines.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventFreightLine : ISaleEventFinancialLine, IAmountsLine
    {
        int? AccountId { get; set; }
    }
}
