using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// Set-based updates that go straight to the database without loading or tracking the rows:
    /// one parameterised UPDATE for all rows that match.
    /// </summary>
    public static class BulkOperations
    {
        /// <summary>
        /// Limits a bulk update to the rows whose selected property is (IncludeItems true) or is
        /// not (IncludeItems false) one of the values.
        /// </summary>
        public class ItemSetSpecifier<TObject, TValue>
        {
            public ItemSetSpecifier()
            {
                IncludeItems = true;
            }

            public Expression<Func<TObject, TValue>> PropertySelector { get; set; }

            public IEnumerable<TValue> Values { get; set; }

            public bool IncludeItems { get; set; }

            internal Expression<Func<TObject, bool>> ToPredicate()
            {
                if (PropertySelector == null) throw new InvalidOperationException("ItemSetSpecifier has no PropertySelector.");

                var values = (Values ?? Enumerable.Empty<TValue>()).ToList();
                var parameter = PropertySelector.Parameters[0];
                Expression body = Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), new[] { typeof(TValue) },
                    Expression.Constant(values, typeof(IEnumerable<TValue>)), PropertySelector.Body);
                if (!IncludeItems)
                    body = Expression.Not(body);
                return Expression.Lambda<Func<TObject, bool>>(body, parameter);
            }
        }

        /// <summary>
        /// For a TObject that has a table of its own: UpdateSet&lt;TObject, TObject&gt;.
        /// </summary>
        public static int UpdateSet<TObject>(this IDataContext context, Expression<Func<TObject, bool>> filter, params object[] assignments)
        {
            return context.UpdateSet<TObject, TObject>(filter, assignments);
        }

        /// <summary>
        /// For a TObject that has a table of its own, limited by an item set:
        /// UpdateSet&lt;TObject, TObject, TValue&gt;.
        /// </summary>
        public static int UpdateSet<TObject, TValue>(this IDataContext context, Expression<Func<TObject, bool>> filter,
            ItemSetSpecifier<TObject, TValue> items, params object[] assignments)
        {
            return context.UpdateSet<TObject, TObject, TValue>(filter, items, assignments);
        }

        public static int UpdateSet<TTable, TObject>(DbContext context, Expression<Func<TObject, bool>> filter, params object[] assignments)
        {
            return UpdateSet<TTable, TObject, int>(context, filter, null, assignments);
        }

        /// <summary>
        /// Updates the rows of TTable's table that are TObject, match the filter (none: every row)
        /// and the item set (none: every row), setting each <see cref="ColumnAssignment{TObject,TValue}"/>.
        /// Returns the number of rows updated.
        /// </summary>
        public static int UpdateSet<TTable, TObject, TValue>(DbContext context, Expression<Func<TObject, bool>> filter,
            ItemSetSpecifier<TObject, TValue> items, params object[] assignments)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (assignments == null || assignments.Length == 0)
                throw new ArgumentException("A bulk update needs at least one column assignment.", "assignments");

            var predicates = new List<Expression<Func<TObject, bool>>>();
            if (filter != null)
                predicates.Add(filter);
            if (items != null)
                predicates.Add(items.ToPredicate());

            if (context.Model.FindEntityType(typeof(TObject)) == null)
                return UpdateSetByEntityTypes<TTable, TObject>(context, predicates, assignments);

            var apply = new List<Action<UpdateSettersBuilder<TObject>>>();
            foreach (var assignment in assignments)
            {
                apply.Add(ToSetter<TObject>(assignment));
            }

            // TTable and TObject carry no constraints here (the context's UpdateSet has none), so the
            // query over the table is built through the constrained method by reflection.
            var method = typeof(BulkOperations).GetMethod(nameof(Execute), BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(typeof(TTable), typeof(TObject));
            try
            {
                return (int)method.Invoke(null, new object[] { context, predicates, apply });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static int Execute<TTable, TObject>(DbContext context, List<Expression<Func<TObject, bool>>> predicates,
            List<Action<UpdateSettersBuilder<TObject>>> apply)
            where TTable : class
            where TObject : class
        {
            IQueryable<TObject> query = typeof(TTable) == typeof(TObject)
                ? (IQueryable<TObject>)context.Set<TTable>()
                : context.Set<TTable>().OfType<TObject>();

            foreach (var predicate in predicates)
            {
                query = query.Where(predicate);
            }

            return query.ExecuteUpdate(setters =>
            {
                foreach (var set in apply)
                {
                    set(setters);
                }
            });
        }

        /// <summary>
        /// A TObject that is no entity type (an interface of entity classes): the update runs for
        /// each entity type of TTable's table that is a TObject while its base type is not (its
        /// derived types go with it), the filter and columns bound to that type's own properties.
        /// </summary>
        private static int UpdateSetByEntityTypes<TTable, TObject>(DbContext context,
            List<Expression<Func<TObject, bool>>> predicates, object[] assignments)
        {
            var tableType = context.Model.FindEntityType(typeof(TTable));
            if (tableType == null)
                throw new InvalidOperationException($"'{typeof(TTable).Name}' is not an entity type of the model.");

            var targets = tableType.GetDerivedTypesInclusive()
                .Where(t => typeof(TObject).IsAssignableFrom(t.ClrType)
                            && (t == tableType || !typeof(TObject).IsAssignableFrom(t.BaseType.ClrType)))
                .Select(t => t.ClrType)
                .ToList();

            var method = typeof(BulkOperations).GetMethod(nameof(ExecuteAs), BindingFlags.NonPublic | BindingFlags.Static);
            var count = 0;
            foreach (var target in targets)
            {
                try
                {
                    count += (int)method.MakeGenericMethod(typeof(TTable), typeof(TObject), target)
                        .Invoke(null, new object[] { context, predicates, assignments });
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            return count;
        }

        private static int ExecuteAs<TTable, TObject, TEntity>(DbContext context,
            List<Expression<Func<TObject, bool>>> predicates, object[] assignments)
            where TTable : class
            where TEntity : class
        {
            var rebound = predicates.Select(Rebind<TObject, TEntity, bool>).ToList();

            var apply = new List<Action<UpdateSettersBuilder<TEntity>>>();
            foreach (var assignment in assignments)
            {
                var type = assignment?.GetType();
                if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(ColumnAssignment<,>)
                    || type.GetGenericArguments()[0] != typeof(TObject))
                {
                    throw new ArgumentException($"'{type}' is not a column assignment of {typeof(TObject).Name}.", "assignments");
                }

                var setter = typeof(BulkOperations).GetMethod(nameof(ToSetterAs), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(typeof(TObject), typeof(TEntity), type.GetGenericArguments()[1]);
                apply.Add((Action<UpdateSettersBuilder<TEntity>>)setter.Invoke(null, new[] { assignment }));
            }

            return Execute<TTable, TEntity>(context, rebound, apply);
        }

        private static Action<UpdateSettersBuilder<TEntity>> ToSetterAs<TObject, TEntity, TValue>(ColumnAssignment<TObject, TValue> assignment)
        {
            var column = Rebind<TObject, TEntity, TValue>(assignment.Column);
            var value = assignment.Value;
            return setters => setters.SetProperty(column, value);
        }

        /// <summary>
        /// The lambda over TEntity: its parameter becomes a TEntity and each member of TObject read
        /// from it becomes TEntity's public property of that name.
        /// </summary>
        private static Expression<Func<TEntity, TResult>> Rebind<TObject, TEntity, TResult>(Expression<Func<TObject, TResult>> lambda)
        {
            var parameter = Expression.Parameter(typeof(TEntity), lambda.Parameters[0].Name);
            var body = new ParameterRebinder(lambda.Parameters[0], parameter).Visit(lambda.Body);
            return Expression.Lambda<Func<TEntity, TResult>>(body, parameter);
        }

        private sealed class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }

            protected override Expression VisitMember(MemberExpression node)
            {
                if (node.Expression == _from)
                {
                    var property = _to.Type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        .FirstOrDefault(p => p.Name == node.Member.Name && p.PropertyType == node.Type);
                    if (property != null)
                        return Expression.Property(_to, property);
                }
                return base.VisitMember(node);
            }
        }

        private static Action<UpdateSettersBuilder<TObject>> ToSetter<TObject>(object assignment)
        {
            var type = assignment?.GetType();
            if (type == null || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(ColumnAssignment<,>)
                || type.GetGenericArguments()[0] != typeof(TObject))
            {
                throw new ArgumentException($"'{type}' is not a column assignment of {typeof(TObject).Name}.", "assignments");
            }

            var applyMethod = type.GetMethod("Apply", BindingFlags.NonPublic | BindingFlags.Instance);
            return setters => applyMethod.Invoke(assignment, new object[] { setters });
        }
    }
}
