using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore.Query.Internal;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    /// <summary>
    /// EF Core's query provider that hands every entity a query returns to the load invoker, so
    /// OnLoaded runs once the entity is yielded, with its included related rows attached. Being
    /// EF Core's provider type, queries built on it (Include, Where, OfType, ...) keep it.
    /// </summary>
    public class LoadInvokingQueryProvider : EntityQueryProvider
    {
        private static readonly MethodInfo InvokeOnEachMethod =
            typeof(LoadInvokingQueryProvider).GetMethod("InvokeOnEach", BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly ILoadInvoker _loadInvoker;

        public LoadInvokingQueryProvider(IQueryCompiler queryCompiler, ILoadInvoker loadInvoker)
            : base(queryCompiler)
        {
            if (loadInvoker == null) throw new ArgumentNullException("loadInvoker");

            _loadInvoker = loadInvoker;
        }

        public override TResult Execute<TResult>(Expression expression)
        {
            var result = base.Execute<TResult>(expression);

            // A sequence (the enumeration of a query) is invoked item by item as it streams; an
            // untyped one (ToQueryString) is left alone.
            if (typeof(TResult).IsGenericType && typeof(TResult).GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return (TResult)InvokeOnEachMethod.MakeGenericMethod(typeof(TResult).GetGenericArguments()[0]).Invoke(this, new object[] { result });

            if (!(result is IEnumerable))
                _loadInvoker.Invoke(result);
            return result;
        }

        private IEnumerable<T> InvokeOnEach<T>(IEnumerable<T> results)
        {
            foreach (var result in results)
            {
                _loadInvoker.Invoke(result);
                yield return result;
            }
        }
    }
}
