using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderFinancialLine : ISAPISaleOrderLineBase, IFinancialLineBase
    {
    }
}
