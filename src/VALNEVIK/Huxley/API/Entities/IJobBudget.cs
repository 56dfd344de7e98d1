/*
 * Links a job and an account through non-nullable ids to a mutable budget amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJobBudget
    {
        IMutableAmount Budget { get; }
        int AccountId { get; set; }
        int JobId { get; set; }
    }
}
