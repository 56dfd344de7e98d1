using System;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    /// <summary>
    /// Generic factory for constructing an aggregate independent of a specific type implementing that interface.
    /// This is to accommodate caching and inversion of control.
    /// </summary>
    /// <typeparam name="TInterface">Interface</typeparam>
    /// <typeparam name="TEntity">Implementing type</typeparam>
    internal class AggregateFactory<TInterface, TEntity> : AggregateFactoryBase, IAggregateFactory<TInterface>
        where TInterface : IAggregateRoot
        where TEntity : BusinessObject, TInterface, new()
    {
        public IProductProfile ProductProfile { get; private set; }
        /// <summary>
        /// The profile is kept so that subclasses can read settings such as ComplianceRegion when
        /// they build defaults.
        /// </summary>
        public AggregateFactory(IProductProfile prof)
        {
            ProductProfile = prof;
        }

        /// <summary>
        /// Creates a new concrete instance of the specified object with default values.
        /// </summary>
        /// <returns>
        /// An object of <typeparamref name="TInterface"/>, in a default state.
        /// </returns>
        public virtual TInterface GetNewItem()
        {
            // Overrides may skip this method, and then the new item gets no UID or timestamp.
            var newEntity = new TEntity();
            SetUidAndTimestamps(newEntity);            
            return newEntity;
        }

        /// <summary>
        /// Creates a duplicate instance of the item. Guid (aggregate root id) is updated.
        /// </summary>
        /// <param name="original">The item the duplicate will be copied from.</param>
        /// <returns>A new instance of <typeparamref name="TInterface"/>. The duplicate value in the properties of this item match those of the original item.</returns>
        public virtual TInterface DuplicateItem(TInterface original)
        {
            // Only value-type members are copied from the original, so collections and references
            // on the duplicate stay as GetNewItem made them.
            var duplicate = GetNewItem();
            LinqEntityCopier.CopyValueTypes(duplicate, original);
            // This runs after the copy, because the copy also copies UID and LastModified from the
            // original. Without it the duplicate would share the original's identity.
            SetUidAndTimestamps(duplicate);
            return duplicate;
        }

        protected static void SetUidAndTimestamps(object entity)
        {
            // Entities that do not implement IEntityUidSupport pass through unchanged.
            if (entity is IEntityUidSupport iEntityUid)
            {
                iEntityUid.UID = Guid.NewGuid();
                // The timestamp comes from the services clock helper rather than DateTime.Now.
                iEntityUid.LastModified = DateUtility.NowForServices();
            }
        }
    }
}
