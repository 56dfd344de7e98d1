using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities.Context
{
    /// <summary>
    /// Runs the after-load step (<see cref="ILoadable.OnLoaded"/>) of entities read through a
    /// navigation property; the navigation getters hand it the entity or the collection they return.
    /// </summary>
    public interface ILoadInvoker
    {
        /// <summary>
        /// <paramref name="entity"/> may also be a collection of entities (a getter that passes its
        /// collection without naming the item type).
        /// </summary>
        void Invoke<T>(T entity);

        void Invoke<T>(IEnumerable<T> entities);
    }
}
