/*
 * Declares a sale quote manager that adds a check for whether a quote exists for an event id.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteManager : IBusinessObjectManager<ISAPISaleQuote>
    {
        bool DoesQuoteExist(string eventId);
    }
}
