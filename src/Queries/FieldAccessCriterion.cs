using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.BusinessLayer.Queries
{
    /// <summary>
    /// Used to create a simple field access criterion
    /// Note when using comparison operators will use non nullable types. E.g.
    /// You must use long instead of long? when using GreaterThan, GreaterThanEqual, LessThan, and so forth
    /// </summary>
    /// <typeparam name="T">Generic type</typeparam>
    public class FieldAccessCriterion<T> : Criterion
    {
        private readonly string _fieldName;
        private readonly ExpressionType _expressionType;
        private readonly T _value;

        /// <summary>
        /// Criteria for field access operation
        /// </summary>
        /// <param name="fieldName">Name of the field to access E.g. "Id"....</param>
        /// <param name="expressionType">Type of operation, Equal, GreaterThan, GreaterThanEqual, LessThan, ect.. </param>
        /// <param name="value">Value setup to be compared to with the operation</param>
        public FieldAccessCriterion(string fieldName, ExpressionType expressionType, T value)
        {
            _fieldName = fieldName;
            _expressionType = expressionType;
            _value = value;
        }

        /// <summary>
        /// Implementation to get a valid linq expression to use in query statement
        /// </summary>
        /// <param name="e">Expression parameter</param>
        /// <returns>Binary expression comparing the field with the value</returns>
        public sealed override Expression GetExpression(ParameterExpression e)
        {
            // Boxed so that either the original value or its kind-adjusted copy can be passed to
            // Constant.
            object value = _value;

            //Linq to sql will not set the correct kind when comparing two dates as a result comparing a null date to a valid
            //DateTime may fail on a DateTime.Kind comparison. Linq to Entities may have a similar behaviour.
            //This would only happen if one date has a DateTimeKind other than unspecified, the other is 10:30am 10/2/2000 with DateTimeKind.Unspecified
            if (typeof(T) == typeof(DateTime))
            {
                // Only the Kind changes. The ticks stay the same, so 10:30 on 10/2/2000 marked
                // Local becomes 10:30 marked Unspecified.
                value = DateTime.SpecifyKind((DateTime)(object)_value, DateTimeKind.Unspecified);
            }

            // A null nullable date is kept as null. Only a value that is present has its kind
            // reset.
            if (typeof(T) == typeof(DateTime?))
            {
                var dt = (DateTime?)(object)_value;
                if (dt != null)
                {
                    dt = DateTime.SpecifyKind(dt.Value, DateTimeKind.Unspecified);
                }

                value = dt;
            }

            // Expression.Property throws unless fieldName names a property of the parameter type.
            // MakeBinary needs the constant type T to be compatible with that property's type and
            // the operator.
            return Expression.MakeBinary(_expressionType, Expression.Property(e, _fieldName), Expression.Constant(value, typeof(T)));
        }
    }
}
