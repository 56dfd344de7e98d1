/*
 * Aggregate factory interface for ISAPIActivitySlip items, with no members of its own.
 */
using VALNEVIK.Huxley.Services.API.TimeBilling;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    public interface IActivitySlipFactory : IAggregateFactory<ISAPIActivitySlip>
    {
    }
}
