using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Utilities.Reflection
{
    /// <summary>
    /// Names of members taken from expressions, so a rename of the member renames its uses.
    /// </summary>
    public static class ObjectDescriber
    {
        /// <summary>
        /// The name of the member the expression reads: <c>GetName&lt;IFoo, int&gt;(f =&gt; f.Bar)</c>
        /// is "Bar".
        /// </summary>
        public static string GetName<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));

            var body = expression.Body;
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            switch (body)
            {
                case MemberExpression member:
                    return member.Member.Name;
                case MethodCallExpression call:
                    return call.Method.Name;
                default:
                    throw new ArgumentException("The expression does not read a member.", nameof(expression));
            }
        }
    }
}
