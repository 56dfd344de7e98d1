using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order sub total lines.
    /// </summary>
    public interface ISaleOrderSubTotalLineManager : IBusinessObjectManager<ISAPISaleOrderSubTotalLine>
    {
    }
}
