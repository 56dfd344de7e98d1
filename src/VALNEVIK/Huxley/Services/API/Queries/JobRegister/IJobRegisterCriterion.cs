/*
 * Marker criterion for job register queries; its only member is ICriterion.GetExpression.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.JobRegister
{
    public interface IJobRegisterCriterion : ICriterion
    {
    }
}
