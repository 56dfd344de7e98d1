/*
 * An aggregate root holding a periodic value keyed by AccountBudgetKey, with settable account id,
 * month and year.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Services.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIAccountBudget : IAggregateRoot, IPeriodicValue<AccountBudgetKey>
    {
        int AccountId { get; set; }
        int Month { get; set; }
        int Year { get; set; }
    }
}
