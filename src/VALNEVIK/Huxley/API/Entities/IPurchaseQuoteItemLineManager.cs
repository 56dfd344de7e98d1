using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote item lines.
    /// </summary>
    public interface IPurchaseQuoteItemLineManager : IBusinessObjectManager<ISAPIPurchaseQuoteItemLine>
    {
    }
}
