using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase quote sub total lines.
    /// </summary>
    public interface IPurchaseQuoteSubTotalLineManager : IBusinessObjectManager<ISAPIPurchaseQuoteSubTotalLine>
    {
    }
}
