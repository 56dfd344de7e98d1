/*
 * An aggregate root holding a periodic value keyed by CategoryRegisterKey, with no other members.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPICategoryRegister : IAggregateRoot, IPeriodicValue<CategoryRegisterKey>
    {
    }
}
