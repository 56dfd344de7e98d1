/*
 * Activity slip transaction aggregate root joining IAggregateRoot with IActivitySlipTransaction,
 * nothing added.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.TimeBilling
{
    public interface ISAPIActivitySlipTransaction : IAggregateRoot, IActivitySlipTransaction
    {
    }
}
