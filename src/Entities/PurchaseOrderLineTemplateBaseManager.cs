namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System.Linq;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.BusinessLayer.Core;

    /// <summary>
    /// Represents a manager for a Purchase Order Line Template.
    /// </summary>
    /// <typeparam name="TInterface">The type of the interface.</typeparam>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public abstract class PurchaseOrderLineTemplateBaseManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, PurchaseOrderLineTemplateBase>, IPurchaseOrderTemplateLineBaseManager<TInterface>
        where TInterface : IPurchaseOrderLineTemplateBase, IBusinessObject
        where TEntity : PurchaseOrderLineTemplateBase, TInterface, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderLineTemplateBaseManager{TInterface,TEntity}"/> class.
        /// </summary>
        /// <param name="dc">The Unit Of Work.</param>
        public PurchaseOrderLineTemplateBaseManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        /// <summary>
        /// Gets the item by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The instance of <see cref="TInterface"/>.</returns>
        public override TInterface GetItemById(int id)
        {
            // SingleOrDefault gives null when no template has this id and throws
            // InvalidOperationException if two share it, so RecordID must stay unique. A matching
            // template of another kind makes the cast to TEntity throw InvalidCastException.
            return (TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Deletes the specified line template.
        /// </summary>
        /// <param name="LineTemplate">The line template.</param>
        /// <returns><c>true</c> if successfully deleted; else <c>false</c>.</returns>
        public bool Delete(IPurchaseOrderLineTemplateBase LineTemplate)
        {
            // Takes any line template through the shared interface, but the cast throws
            // InvalidCastException unless the template is this manager's TInterface.
            return base.Delete((TInterface)LineTemplate);
        }

        /// <summary>
        /// Inserts the specified line template.
        /// </summary>
        /// <param name="LineTemplate">The line template.</param>
        /// <returns><c>true</c> if successfully inserted; else <c>false</c>.</returns>
        public bool InsertItem(IPurchaseOrderLineTemplateBase LineTemplate)
        {
            // A template of a different kind fails the cast with an exception rather than a false
            // result, so pick the manager that matches the template type.
            return base.InsertItem((TInterface)LineTemplate);
        }

        /// <summary>
        /// Updates the specified line template.
        /// </summary>
        /// <param name="LineTemplate">The line template.</param>
        /// <returns><c>true</c> if successfully updated; else <c>false</c>.</returns>
        public bool UpdateItem(IPurchaseOrderLineTemplateBase LineTemplate)
        {
            // Same cast rule as insert and delete: only templates of this manager's TInterface can
            // be updated here.
            return base.UpdateItem((TInterface)LineTemplate);
        }
    }
}
