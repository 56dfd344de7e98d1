/*
 * Activity aggregate root uniting IAggregateRoot with the API IActivity contract, nothing added.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.TimeBilling;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ISAPIActivity : IAggregateRoot, IActivity
    {
    }
}
