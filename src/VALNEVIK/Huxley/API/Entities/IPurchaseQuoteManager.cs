using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quotes.
    /// </summary>
    public interface IPurchaseQuoteManager : IBusinessObjectManager<ISAPIPurchaseQuote>
    {
    }
}
