/*
 * Activity transaction aggregate root that adds nothing at all to IAggregateRoot.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ISAPIActivityTransaction : IAggregateRoot
    {
    }
}
