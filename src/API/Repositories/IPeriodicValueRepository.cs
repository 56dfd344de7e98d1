using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// This interface defines all possible operations on periodic values
    /// </summary>
    /// <typeparam name="TISAPIAggregate">The DTO.</typeparam>
    /// <typeparam name="TKey">The key.</typeparam>
    public interface IPeriodicValueRepository<TISAPIAggregate, TKey> : IRepository<TISAPIAggregate>
        where TISAPIAggregate : IAggregateRoot
    {
        /// <summary>
        /// Gets the Period value by its key
        /// </summary>
        /// <param name="uow">The unit of work.</param>
        /// <param name="key">The key.</param>
        /// <returns>A DTO or <c>null</c> if it does not exist.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="key"/> or <paramref name="uow"/> must not be <c>null</c>.</exception>
        TISAPIAggregate GetItemByKey(IUnitOfWork uow, TKey key);

        /// <summary>
        /// Get a new DTO with the given key
        /// </summary>
        /// <param name="key">The instance key</param>
        /// <returns>An instance of <typeparamref name="TISAPIAggregate"/></returns>
        TISAPIAggregate GetNewItem(TKey key);

        /// <summary>
        /// Used to determine which fields were changed as part of new/updated entries
        /// </summary>
        ChangeSet CurrentChangeSet { get; set; }

        /// <summary>
        /// Resets the current operations change set.
        /// </summary>
        void ResetCurrentChangeSet();
    }
}
