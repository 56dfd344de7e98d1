/*
 * Aggregate factory interface for ISAPIFormPaymentSettings items, with no members of its own.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    public interface IFormPaymentSettingsFactory : IAggregateFactory<ISAPIFormPaymentSettings>
    {
    }
}
