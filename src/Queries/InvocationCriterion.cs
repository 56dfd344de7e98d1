/*
 * Lets a subclass state a criterion as a typed lambda, invoked on the shared query parameter so it
 * combines with other criteria.
 */
using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Queries
{
    public abstract class InvocationCriterion<T> : Criterion
    {
        /// <summary>
        /// Subclasses must assign this in their constructor.
        /// </summary>
        protected Expression<Func<T, bool>> _expression;

        public sealed override Expression GetExpression(ParameterExpression e)
        {
            return Expression.Invoke(_expression, e);
        }
    }
}
