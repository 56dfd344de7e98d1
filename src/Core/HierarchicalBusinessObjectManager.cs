namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    using VALNEVIK.Huxley.API;
    using VALNEVIK.Huxley.API.Core;
    using VALNEVIK.Huxley.API.Core.Validation;
    using VALNEVIK.Huxley.BusinessLayer.API.Managers;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using System.Linq.Dynamic.Core;
    using VALNEVIK.Huxley.API.Services.Core;
    using VALNEVIK.Huxley.ValidationFramework;

    /// <summary>
    /// Manager for one entity type stored in its base entity's table; every query filters that
    /// table down to TEntity with OfType.
    /// </summary>
    public class HierarchicalBusinessObjectManager<TInterface, TEntity, TBaseEntity> : IBusinessObjectManager<TInterface>
        where TInterface : IBusinessObject
        where TEntity : TBaseEntity, TInterface, new()
        where TBaseEntity : BusinessObject, IBusinessObject, new()
    {
        #region Initialization/Cleanup

        private readonly IUnitOfWork _unitOfWork;

        private readonly bool _isReadOnly;

        public HierarchicalBusinessObjectManager(IUnitOfWork uow)
        {
            this._unitOfWork = uow;
            // A null unit of work is treated as read-only.
            this._isReadOnly = uow?.ReadOnly ?? true;
        }

        #endregion // Initialization/Cleanup

        #region Utility methods

        protected IUnitOfWork UnitOfWork => this._unitOfWork;

        protected bool ReadOnlyDataContext => this._isReadOnly;

        protected IEFCoreDataSource<TBaseEntity> Table
        {
            get
            {
                return this.UnitOfWork.GetTable<TBaseEntity>();
            }
        }

        #endregion // Utility methods

        #region Methods

        /// <summary>
        /// Returns all the items in the specified table.
        /// </summary>
        /// <returns>An IEnumerable of BusinessObjects.</returns>
        public virtual IEnumerable<TInterface> GetAllItems()
        {
            // Returns a lazy query that runs against the unit of work each time it is enumerated.
            return this.Table.OfType<TEntity>();
        }

        /// <summary>
        /// Returns the number of items in the specified table.
        /// </summary>
        /// <returns>The number of items in the specified table.</returns>
        public int ItemCount()
        {
            return this.Table.OfType<TEntity>().Count();
        }

        /// <summary>
        /// Gets a single item of type TInterface where its ID is the same as that passed in.
        /// </summary>
        /// <param name="id">The ID of the item to find.</param>
        /// <returns>The first matching item of type TInterface, or null of no such item exists.</returns>
        public virtual TInterface GetItemById(int id)
        {
            // The field name is passed as text to a dynamic query, so the entity must expose
            // RecordID.
            return this.GetItem(BusinessObjectExpression.Equal("RecordID", id));
        }

        /// <summary>
        /// Returns true if an item exists with the specified Id.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <returns>True if exists, false otherwise.</returns>
        public virtual bool ItemExists(int id)
        {
            var exp = BusinessObjectExpression.Equal("RecordID", id);
            // Uses Any so the store checks for existence without loading the entity.
            return this.Table.OfType<TEntity>().Where(exp.Query, exp.ParamsArray).Any();
        }

        #endregion // Methods

        #region Utility Methods

        protected virtual TEntity GetItem(BusinessObjectExpression searchParam)
        {
            return this.GetItems(searchParam).FirstOrDefault();
        }

        protected virtual IEnumerable<TEntity> GetItemsByQuery(BusinessObjectExpression searchParams)
        {
            IEnumerable<TEntity> entityTable = this.GetItems(searchParams);
            return this.ApplyDefaultOrder(entityTable);
        }

        protected virtual IEnumerable<TEntity> GetItems(BusinessObjectExpression searchParams)
        {
            return this.QueryTable(searchParams);
        }

        protected virtual Type GetTypeForTable(string tableName)
        {
            return typeof(TInterface);
        }

        protected IEnumerable<TEntity> QueryTable(BusinessObjectExpression searchParam)
        {
            return this.Table.OfType<TEntity>().Where(searchParam.Query, searchParam.ParamsArray);
        }

        protected virtual IEnumerable<TEntity> ApplyDefaultOrder(IEnumerable<TEntity> entityTable)
        {
            // Derived managers override this to add a default sort; the base leaves the order as
            // the store returns it.
            return entityTable; // No automatic ordering
        }

        #endregion // Utility Methods

        /// <summary>
        /// Insert the passed in business object into the database.
        /// </summary>
        /// <param name="item">
        /// The item to insert into the database.
        /// </param>
        /// <returns>
        /// false on failure, true on success.
        /// </returns>
        public virtual bool InsertItem(TInterface item)
        {
            // Callers must pass the concrete TEntity; an interface implemented by another class is
            // rejected before anything is queued.
            TEntity entityItem = item as TEntity;
            if (entityItem == null)
            {
                throw new HuxleyApplicationException(ExceptionCodes.ItemObjectTypeIsNotMatched, "Item is not of type TEntity.", item);
            }

            try
            {
                // Only queues the insert; the row is written when the unit of work submits, so a
                // true result does not mean it is saved.
                this.Table.InsertOnSubmit(entityItem);
            }
            catch (Exception ex)
            {
                // Failures while queuing are wrapped as a save failure with the cause kept as the
                // inner exception.
                throw new HuxleyDataException(ExceptionCodes.DataSaveFailed, ex);
            }

            return true;
        }

        /// <summary>
        /// Update the passed in business object into the database.
        /// </summary>
        /// <param name="item">
        /// The item to insert into the database.
        /// </param>
        /// <returns>
        /// false on failure, true on success.
        /// </returns>
        public virtual bool UpdateItem(TInterface item)
        {
            // Always reports success without doing anything; changes to tracked entities are saved
            // by the unit of work.
            return true;
        }

        public virtual void AttachItem(TInterface item)
        {
            // Attaches the item as modified, so all of its fields are written on the next submit.
            this.Table.Attach(item, true);
        }

        protected virtual ValidationResult PerformAddValidation(TEntity entity)
        {
            return null;
        }

        /// <summary>
        /// Delete the passed in business object from the database.
        /// </summary>
        /// <param name="itemToDelete">
        /// The item that is to be deleted from the database.
        /// </param>
        /// <returns>
        /// false if the item cannot be deleted, true if it was successfully deleted.
        /// </returns>
        public bool Delete(TInterface itemToDelete)
        {
            return this.Delete(itemToDelete, null);
        }

        /// <summary>
        /// Delete the passed in business object from the database.
        /// </summary>
        /// <param name="itemToDelete">
        /// The item that is to be deleted from the database.
        /// </param>
        /// <param name="warningsConfirmationCallback"></param>
        /// <returns>
        /// false if the item cannot be deleted, true if it was successfully deleted.
        /// </returns>
        public bool Delete(TInterface itemToDelete, WarningsConfirmationDelegate warningsConfirmationCallback)
        {
            // Errors block the delete; warnings block it unless the callback sets Proceed.
            var validationResults = new List<IValidationResult>();
            this.OnDeleteValidation(itemToDelete, validationResults);
            if (validationResults.Any(v => v.Severity == Severity.Error))
            {
                return false;
            }

            var warnings = validationResults.Where(v => v.Severity == Severity.Warning).ToList();
            if (warningsConfirmationCallback != null && warnings.Any())
            {
                var eventArgs = new WarningsConfirmationEventArgs(warnings);
                warningsConfirmationCallback(eventArgs);
                if (!eventArgs.Proceed)
                {
                    return false;
                }
            }

            this.OnBeforeItemDelete(itemToDelete);
            this.Table.DeleteOnSubmit(itemToDelete);
            this.OnAfterItemDelete(itemToDelete);
            return true;
        }

        protected virtual void OnDeleteValidation(TInterface itemToDelete, List<IValidationResult> validationResults)
        {
            // Do additional validation here by overriding this in derived classes.
        }

        protected virtual void OnBeforeItemDelete(TInterface itemToDelete)
        { }

        protected virtual void OnAfterItemDelete(TInterface itemThatWasDeleted)
        { }

        /// <summary>
        /// Get entity data table linq interface to enable more complex query
        /// </summary>
        /// <returns>A queryable instance of the entity data table</returns>
        public IQueryable<TInterface> GetTable()
        {
            return this.Table.OfType<TEntity>();
        }

        /// <summary>
        ///  Return a list of items whos if are contained in ids.
        /// </summary>
        /// <param name="ids">
        /// List of ids
        /// </param>
        /// <returns>
        /// A list of TInterface with the matching ids
        /// </returns>
        public IQueryable<TInterface> GetMultipleItemsById(IEnumerable<int> ids)
        {
            // Each ID becomes a numbered parameter, e.g. IDs 4 and 9 give "(RecordID == @0) ||
            // (RecordID == @1)" with parameters [4, 9].
            var expParams = ids.Select(x => (object)x).ToArray();
            if (expParams.Length == 0)
            {
                return this.Table.OfType<TEntity>().Where(e => false);
            }

            var builder = new StringBuilder();
            for (var i = 0; i < expParams.Length; i++)
            {
                builder.AppendFormat("(RecordID == @{0})", i);
                if (i < expParams.Length - 1)
                {
                    builder.Append(" || ");
                }
            }

            // An empty ID list has already returned an empty result above.
            var exp = new BusinessObjectExpression(builder.ToString(), expParams);
            return this.Table.OfType<TEntity>().Where(exp.Query, exp.ParamsArray);
        }

        protected void TryAttachToContext<T>(T domainObjectBase)
            where T : class
        {
            try
            {
                // An InvalidOperationException, as when the object is already attached, is ignored
                // so one object can be attached several times while attaching dependency lists.
                this.UnitOfWork.GetTable<T>().Attach(domainObjectBase);
            }
            catch (InvalidOperationException)
            {
                // ignore attachment failure here as we intent to attach in lists for dependencies need another fresh attachment.
            }
        }

        public virtual TInterface GetItemById(int id, bool attachToContext)
        {
            // attachToContext is ignored here; derived managers can override this overload to use
            // it.
            return this.GetItemById(id);
        }
    }
}
