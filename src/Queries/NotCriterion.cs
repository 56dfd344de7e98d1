using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries
{
    /// <summary>
    /// Criterion to invert like not operation on a criteria
    /// </summary>
    public class NotCriterion : Criterion
    {
        private readonly ICriterion _criterion;

        /// <summary>
        /// Inverts the criteria passed in
        /// </summary>
        /// <param name="criterionToInvert">Criterion to invert, such as Not A</param>
        public NotCriterion(ICriterion criterionToInvert)
        {
            // Any ICriterion is accepted, not only a Criterion, so NotCriterion can wrap criteria
            // defined elsewhere.
            _criterion = criterionToInvert;
        }

        public override Expression GetExpression(ParameterExpression e)
        {
            // Expression.Not requires the wrapped expression to be boolean for it to serve as a
            // where condition.
            return Expression.Not(_criterion.GetExpression(e));
        }
    }
}
