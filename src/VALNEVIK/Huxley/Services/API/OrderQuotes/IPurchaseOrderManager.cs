/*
 * Manager for purchase orders, typed through the generic business object manager.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;

namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface IPurchaseOrderManager : IBusinessObjectManager<ISAPIPurchaseOrder>
    {
    }
}
