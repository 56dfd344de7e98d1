using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order financial lines.
    /// </summary>
    public interface ISaleOrderFinancialLineManager : IBusinessObjectManager<ISAPISaleOrderFinancialLine>
    {
    }
}
