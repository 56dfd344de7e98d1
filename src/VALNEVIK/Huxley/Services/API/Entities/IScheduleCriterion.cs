/*
 * Query criterion for schedules that adds nothing to ICriterion.
 */
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface IScheduleCriterion : ICriterion
    {
    }
}
