using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Manager of purchase order lines.
    /// </summary>
    public interface IPurchaseOrderLineManager : IBusinessObjectManager<ISAPIPurchaseOrderLine>
    {
    }
}
