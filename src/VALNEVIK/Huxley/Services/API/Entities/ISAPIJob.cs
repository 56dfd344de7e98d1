/*
 * Service-layer job: an aggregate root over the shared job contract that adds two cached decimal
 * budget figures.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIJob : IAggregateRoot, IJob
    {
        decimal CachedBudgetedAmountCompleted { get; set; }
        decimal CachedTotalBudget { get; set; }
    }
}
