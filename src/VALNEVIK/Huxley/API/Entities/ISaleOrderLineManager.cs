using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of sale order lines.
    /// </summary>
    public interface ISaleOrderLineManager : IBusinessObjectManager<ISAPISaleOrderLine>
    {
    }
}
