using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.Services.API.Queries;

namespace VALNEVIK.Huxley.BusinessLayer.Queries
{
    public abstract class QueryBase
    {
        protected internal IList<ICriterion> _criterionList;
    }

    /// <summary>
    /// Query used by repository to do a either individual or compile queries.
    /// </summary>
    /// <typeparam name="T">Type to do query on</typeparam>
    /// <typeparam name="I">Type to return result as</typeparam>
    /// <typeparam name="C">Type of criteria to do query with</typeparam>
    public abstract class Query<T, I, C> : QueryBase, IExecutableQuery<I>, IQuery<C> where C : ICriterion
                                                                                     where I : IAggregateRoot
    {
        protected Query()
        {
            _criterionList = new List<ICriterion>();
        }

        protected Query(QueryBase query)
        {
            // Copies the list, so criteria added to this query later do not change the source
            // query.
            _criterionList = query._criterionList.ToList();
        }

        /// <summary>
        /// Add a criteria to the query
        /// </summary>
        /// <param name="criterion">Criteria to add to query</param>
        public void Add(C criterion)
        {
            _criterionList.Add(criterion);
        }

        public void AddNot(C criterion)
        {
            // Wrapped in NotCriterion so that it joins the others with the same implied And.
            _criterionList.Add(new NotCriterion(criterion));
        }

        /// <summary>
        /// Returns a valid linq expression based on previously added Criterion items.
        /// If no criterion objects exist a True statement is returned.
        /// The Criteria are separated by And statements at the moment
        /// </summary>
        /// <returns>Linq expression suitable for a where condition</returns>
        protected Expression<Func<T, bool>> GetExpression()
        {
            Expression localExpression = null;
            var parameter = Expression.Parameter(typeof(T), "p");

            if (_criterionList.Count == 0)
            {
                // An empty query matches every row.
                return Expression.Lambda<Func<T, bool>>(Expression.Constant(true), parameter);
            }

            //Accumulate all of the the criterion in the query together via an and, basically there is an implied
            //A and B and C,... assuming there are lots of items
            foreach (var criterion in _criterionList)
            {
                if (localExpression == null)
                {
                    localExpression = criterion.GetExpression(parameter);
                }
                else
                {
                    // With criteria A, B and C this builds (A AndAlso B) AndAlso C, in insertion
                    // order.
                    localExpression = Expression.AndAlso(localExpression, criterion.GetExpression(parameter));
                }
            }

            return Expression.Lambda<Func<T, bool>>(localExpression, parameter);
        }

        /// <summary>
        /// Execute the query on a specific source
        /// </summary>
        /// <param name="source">Object to do query on, this should be something that is queryable</param>
        /// <returns>List of entities based on the criteria</returns>
        public IEnumerable<I> DoQuery(IQueryable<I> source)
        {
            // The source must really be an IQueryable<T>, otherwise this cast throws. The filter
            // runs in the store, and the results are loaded into a list before the cast to I.
            return ((IQueryable<T>)source).Where(GetExpression()).ToList().Cast<I>();
        }

        /// <summary>
        /// Returns the number of domain objects selected by this query
        /// </summary>
        /// <param name="source">Object to do query on, this should be something that is queryable</param>
        /// <returns>Number of domain objects matching the criteria</returns>
        public int DoQueryCount(IQueryable<I> source)
        {
            // Counting happens in the store without loading any rows.
            return ((IQueryable<T>)source).Count(GetExpression());
        }

        /// <summary>
        /// Returns if the criteria finds any results
        /// </summary>
        /// <param name="source">Object to do query on, this should be something that is queryable</param>
        /// <returns>True if any domain object matches the criteria</returns>
        public bool DoQueryAny(IQueryable<I> source)
        {
            // Stops at the first match rather than counting.
            return ((IQueryable<T>)source).Any(GetExpression());
        }
    }
}
