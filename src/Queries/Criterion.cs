using System.Linq.Expressions;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries
{
    using Services.API.Queries.SaleOrder;

    /// <summary>
    /// Base Criterion for Data Access Layer
    /// </summary>
    public abstract class Criterion : ICriterion
    {
        /// <summary>
        /// Abstract method to force implementing class to return a valid linq expression to be used
        /// within the where condition of a querying
        /// </summary>
        /// <param name="e">Expression parameter</param>
        /// <returns>Valid linq expression to be used in a where condition</returns>
        public abstract Expression GetExpression(ParameterExpression e);

        /// <summary>
        /// Operation for AndCriterion
        /// </summary>
        /// <param name="left">Left criterion</param>
        /// <param name="right">Right criterion</param>
        /// <returns>AndCriterion</returns>
        public static Criterion operator &(Criterion left, Criterion right)
        {
            // Combines the two criteria into a tree that is only evaluated when GetExpression is
            // called. Nesting order follows C# operator precedence, so & binds tighter than |.
            return new AndCriterion(left, right);
        }

        /// <summary>
        /// Operation for OrCriterion
        /// </summary>
        /// <param name="left">Left criterion</param>
        /// <param name="right">Right criterion</param>
        /// <returns>OrCriterion</returns>
        public static Criterion operator |(Criterion left, Criterion right)
        {
            // For example, a | b & c becomes a Or (b And c).
            return new OrCriterion(left, right);
        }

        private class AndCriterion : Criterion
        {
            private Criterion _left;
            private Criterion _right;

            public AndCriterion(Criterion left, Criterion right)
            {
                _left = left;
                _right = right;
            }

            /// <summary>
            /// Implementation to return a linq expression to be used in querying
            /// </summary>
            /// <param name="e">Expression parameter</param>
            /// <returns>Valid linq expression used with an and within a where condition</returns>
            public override Expression GetExpression(ParameterExpression e)
            {
                // Both sides are built against the same parameter so that they refer to the same
                // row. AndAlso short-circuits, so the right side is skipped when the left is
                // false.
                return Expression.AndAlso(_left.GetExpression(e), _right.GetExpression(e));
            }
        }

        private class OrCriterion : Criterion
        {
            private Criterion _left;
            private Criterion _right;

            public OrCriterion(Criterion left, Criterion right)
            {
                _left = left;
                _right = right;
            }

            /// <summary>
            /// Implementation to return a linq expression to be used in querying
            /// </summary>
            /// <param name="e">Expression parameter</param>
            /// <returns>Valid linq expression used with an or within a where condition</returns>
            public override Expression GetExpression(ParameterExpression e)
            {
                // OrElse skips the right side when the left is true. Both sides share the
                // parameter e.
                return Expression.OrElse(_left.GetExpression(e), _right.GetExpression(e));
            }
        }
    }
}
