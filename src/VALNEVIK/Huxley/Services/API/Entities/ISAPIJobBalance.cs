/*
 * Service-layer job balance: an aggregate root holding a periodic value keyed by JobBalanceKey.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIJobBalance : IAggregateRoot, IPeriodicValue<JobBalanceKey>
    {
    }
}
