using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote time billing lines.
    /// </summary>
    public interface ISaleQuoteTimeBillingLineManager : IBusinessObjectManager<ISAPISaleQuoteTimeBillingLine>
    {
    }
}
