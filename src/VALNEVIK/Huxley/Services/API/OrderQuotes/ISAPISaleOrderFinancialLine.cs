/*
 * Sale order financial line joining the line base, the financial line base and the public
 * financial contract.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderFinancialLine : ISAPISaleOrderLineBase, IFinancialLineBase, ISaleOrderFinancialLine
    {
    }
}
