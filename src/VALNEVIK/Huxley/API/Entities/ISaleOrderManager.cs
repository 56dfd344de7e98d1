/*
 * Declares a sale order manager that adds a check for whether an order exists for an event id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleOrderManager : IBusinessObjectManager<ISAPISaleOrder>
    {
        bool DoesOrderExist(string eventId);
    }
}
