using System.Collections;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// The context's <see cref="ILoadInvoker"/> service (registered by
    /// <see cref="EntityServicesOptionsExtension"/>): runs OnLoaded once on every loadable entity a
    /// navigation property returns, be it a single entity or a collection of them.
    /// </summary>
    public class LoadInvoker : ILoadInvoker
    {
        public void Invoke<T>(T entity)
        {
            if (entity == null)
                return;

            if (entity is IEnumerable collection && !(entity is string))
            {
                InvokeAll(collection);
                return;
            }

            InvokeOne(entity);
        }

        public void Invoke<T>(IEnumerable<T> entities)
        {
            if (entities != null)
                InvokeAll(entities);
        }

        private static void InvokeAll(IEnumerable entities)
        {
            foreach (var entity in entities)
            {
                InvokeOne(entity);
            }
        }

        private static void InvokeOne(object entity)
        {
            // OnLoaded exists only on ILoadable entities; the executor keeps it to one run.
            if (entity is ILoadable && entity is ILoadExecutor executor)
            {
                executor.InvokeOnLoadedIfNecessary();
            }
        }
    }
}
