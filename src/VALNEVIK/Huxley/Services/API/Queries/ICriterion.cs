/*
 * Criterion contract: GetExpression turns a criterion into a LINQ expression over parameter e.
 */
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Services.API.Queries
{
    public interface ICriterion
    {
        Expression GetExpression(ParameterExpression e);
    }
}
