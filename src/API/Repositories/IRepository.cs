using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    /// <summary>
    /// Template for repositories.
    /// </summary>
    /// <typeparam name="TISAPI">A BLL aggregate root type.</typeparam>
    /// <remarks>
    /// Repositories provide an abstract backing data store where BLL aggregates are persisted.
    /// BLL aggregate calls the appropriate repository to manage the persistence.
    /// </remarks>
    public interface IRepository<TISAPI> : IRepositoryBase where TISAPI : IAggregateRoot
    {
        /// <summary>
        /// Gets an aggregate root object instance not concretely persisted.
        /// </summary>
        /// <remarks>
        /// This method is primarily used by code to help create aggregates.
        /// </remarks>
        /// <returns>
        /// A new instance of an aggregate root object.
        /// </returns>
        TISAPI GetNewItem();

        /// <summary>
        /// Gets a duplicate of an instance of an aggregate root.
        /// </summary>
        /// <remarks>
        /// This may be used when using an instance of an aggregate root as a template to create a new instance.
        /// The newly created instance will be independent and unlinked to the template instance.
        /// </remarks>
        /// <param name="other">The instance to be used as a template from which to create a new instance.</param>
        /// <returns>An independent instance of an aggregate root with properties set to duplicates of the instance provided.</returns>
        TISAPI GetDuplicateItem(TISAPI other);

        /// <summary>
        /// Gets all items in the data store.
        /// </summary>
        /// <param name="uow">unit of work in which to perform the operation</param>
        /// <returns>
        /// A lazy evaluated collection of all instances 
        /// of the aggregate with this repository.
        /// </returns>
        IEnumerable<TISAPI> GetAllItemsE(IUnitOfWork uow);

        /// <summary>
        /// Gets an aggregate whose id matches that provided.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="id">
        /// The unique value of the surrogate key representing the persisted
        /// aggregate to retrieve.
        /// </param>
        /// <returns>An instance of the specified aggregate root object.</returns>
        /// <exception cref="HuxleyObjectIdNotFoundException">
        /// If the specifed identifier could not be matched.
        /// </exception>
        TISAPI GetItemById(IUnitOfWork uow, int id);

        /// <summary>
        /// Gets multiple entites by Id
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="ids">
        /// The unique values of the surrogate keys representing the persisted
        /// aggregates to retrieve.
        /// </param>        
        IQueryable<TISAPI> GetMultipleItemsById(IUnitOfWork uow, IEnumerable<int> ids);

        /// <summary>
        /// Gets an aggregate whose id matches that provided.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="attachToContext"> Whether to attach the instance to the context - should be true unless instance is going to be used to delete</param>
        /// <param name="id">
        /// The unique value of the surrogate key representing the persisted
        /// aggregate to retrieve.
        /// </param>
        /// <returns>An instance of the specified aggregate root object.</returns>
        /// <exception cref="HuxleyObjectIdNotFoundException">
        /// If the specifed identifier could not be matched.
        /// </exception>
        TISAPI GetItemById(IUnitOfWork uow, bool attachToContext, int id);

        /// <summary>
        /// Returns the whether the given ID exists in the data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="id">
        /// The unique value of the surrogate key representing the persisted
        /// aggregate to retrieve.
        /// </param>
        /// <returns>True if the ID exists, otherwise false.</returns>
        bool ItemExists(IUnitOfWork uow, int id);

        /// <summary>
        /// Gets a count of all items in the data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <returns>
        /// The total number of aggregates with this repository.
        /// </returns>
        int ItemCount(IUnitOfWork uow);

        /// <summary>
        /// Inserts the specified instance of an aggreggate
        /// into the repository's backing data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="aggregate">An aggregate object to persist.</param>
        void Insert(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Updates the specified instance of an aggreggate
        /// into the repository's backing data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="aggregate">An aggregate object to update.</param>
        void Update(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Deletes the specified instance of an aggreggate
        /// into the repository's backing data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="aggregate">An aggregate object to delete.</param>
        void Delete(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Attaches the specified instance of an aggreggate to the end data store
        /// contained within the unit of work specified.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>
        /// <param name="aggregate">An aggregate object to update.</param>
        void Attach(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Prepares item for insert into the data store.
        /// </summary>
        /// <remarks>
        /// This method assumes the aggregate does not already exist, and therefore
        /// collections will be inserted; use with discretion.
        /// </remarks>
        /// <param name="uow">The unit of work in which to perform the operation</param>        
        /// <param name="aggregate">An aggregate object to prepare for insert.</param>
        /// <returns>The aggregate prepared for insert.</returns>
        TISAPI PrepareItemForInsert(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Prepares item for update to be attached to the data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>        
        /// <param name="aggregate">An aggregate object to prepare for update.</param>
        /// <returns>The aggregate prepared for update.</returns>
        TISAPI PrepareItemForUpdate(IUnitOfWork uow, TISAPI aggregate);

        /// <summary>
        /// Prepares item for deletion to be attached to the unit of work data store.
        /// </summary>
        /// <param name="uow">The unit of work in which to perform the operation</param>        
        /// <param name="aggregate">An aggregate object to prepare for deletion.</param>
        /// <returns>The aggregate prepared for deletion.</returns>
        TISAPI PrepareItemForDelete(IUnitOfWork uow, TISAPI aggregate);
    }
}
