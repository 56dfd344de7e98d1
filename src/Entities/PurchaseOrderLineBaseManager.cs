namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using System.Linq;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API.Managers;
    using VALNEVIK.Huxley.BusinessLayer.Core;

    /// <summary>
    /// Represents a manager for a Purchase Order Line.
    /// </summary>
    /// <typeparam name="TInterface">The type of the interface.</typeparam>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public abstract class PurchaseOrderLineBaseManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, PurchaseOrderLineBase>, IPurchaseOrderLineBaseManager<TInterface>
        where TInterface : IPurchaseOrderLineBase, IBusinessObject
        where TEntity : PurchaseOrderLineBase, TInterface, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseOrderLineBaseManager{TInterface,TEntity}"/> class.
        /// </summary>
        /// <param name="dc">The Unit Of Work.</param>
        public PurchaseOrderLineBaseManager(IUnitOfWork dc)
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
            // SingleOrDefault returns null when no record has this id and throws
            // InvalidOperationException when more than one does, so RecordID must be unique in the
            // table. The cast to TEntity throws InvalidCastException if the matching record is a
            // different kind of purchase order line.
            return (TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Deletes the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns><c>true</c> if successfully deleted; else <c>false</c>.</returns>
        public bool Delete(IPurchaseOrderLineBase line)
        {
            // Accepts any purchase order line so callers can work through the shared line
            // interface, but the cast throws InvalidCastException unless the line is this
            // manager's TInterface.
            return base.Delete((TInterface)line);
        }

        /// <summary>
        /// Inserts the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns><c>true</c> if successfully inserted; else <c>false</c>.</returns>
        public bool InsertItem(IPurchaseOrderLineBase line)
        {
            // The cast throws InvalidCastException for a line of another kind, so route each line
            // to the manager that matches its type.
            return base.InsertItem((TInterface)line);
        }

        /// <summary>
        /// Updates the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns><c>true</c> if successfully updated; else <c>false</c>.</returns>
        public bool UpdateItem(IPurchaseOrderLineBase line)
        {
            // The same cast rule as insert and delete applies: a line of another kind fails here
            // instead of returning false.
            return base.UpdateItem((TInterface)line);
        }
    }
}
