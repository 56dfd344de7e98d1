/*
 * Sale order adjustment line: a financial line plus the public adjustment contract.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderAdjustmentLine : ISAPISaleOrderFinancialLine, ISaleOrderAdjustmentLine
    {
    }
}
