using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote header lines.
    /// </summary>
    public interface IPurchaseQuoteHeaderLineManager : IBusinessObjectManager<ISAPIPurchaseQuoteHeaderLine>
    {
    }
}
