using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale quote header lines.
    /// </summary>
    public interface ISaleQuoteHeaderLineManager : IBusinessObjectManager<ISAPISaleQuoteHeaderLine>
    {
    }
}
