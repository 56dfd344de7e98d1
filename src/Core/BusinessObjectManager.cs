/*
 * Turns field/value conditions into Dynamic LINQ predicate strings and runs them against the unit
 * of work's table for TEntity. BusinessObjectExpression holds the query text plus the positional
 * values that its @0, @1… placeholders refer to. The manager's read methods build such an
 * expression, mostly on the "RecordID" member, and pass it to the string-based Where from
 * System.Linq.Dynamic.Core. Inserts, deletes and attaches are handed straight to the same table
 * cast to IEFCoreTable. The Table property calls GetTable again on every access rather than
 * keeping the table in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using System.Linq.Dynamic.Core;
using VALNEVIK.Huxley.API.Services.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public struct BusinessObjectExpression
    {
        private string _query;
        private object[] _params;

        public static BusinessObjectExpression Equal(string fieldName, object value)
        {
            // For fieldName "RecordID" and value 7 this gives Query "RecordID == @0" and
            // ParamsArray [7].
            return new BusinessObjectExpression(string.Format("{0} == @0", fieldName), new[] { value });
        }

        public static BusinessObjectExpression In(string fieldName, object[] values)
        {
            var queryBuilder = new System.Text.StringBuilder();
            // Each value gets its own placeholder, joined with "||": for "RecordID" and [5, 9] the
            // query is "(RecordID == @0) || (RecordID == @1)" with the array [5, 9] passed through
            // unchanged. An empty array yields an empty query string.
            for (int index = 0; index < values.Length; index++)
            {
                queryBuilder.AppendFormat("({1} == @{0})", index, fieldName);
                if (index < values.Length - 1)
                {
                    queryBuilder.Append(" || ");
                }
            }

            return new BusinessObjectExpression(queryBuilder.ToString(), values);
        }

        /// <summary>
        /// Empty query text with null parameters; a default instance of the struct has a null query
        /// instead.
        /// </summary>
        public static BusinessObjectExpression Empty => new BusinessObjectExpression(string.Empty, null);

        public BusinessObjectExpression(string query, object[] paramsArray)
        {
            _query = query;
            _params = paramsArray;
        }

        public string Query { get { return _query; } set { _query = value; } }
        public object[] ParamsArray { get { return _params; } set { _params = value; } }
    }

	public class BusinessObjectManager<TInterface, TEntity> : IBusinessObjectManager<TInterface>
		where TEntity : BusinessObject, TInterface, new()
        where TInterface : IBusinessObject
    {
        protected IUnitOfWork UnitOfWork { get { return _unitOfWork; } }
        protected IEFCoreDataSource<TEntity> Table { get { return ((IDataContext)UnitOfWork).GetTable<TEntity>(false); } }
		protected IEnumerable<TEntity> QueryTable(BusinessObjectExpression searchParam)
        {
            // The string overload of Where parses Query at call time and binds the placeholders to
            // ParamsArray. The result is a query that runs only when it is enumerated.
            return Table.Where(searchParam.Query, searchParam.ParamsArray);
        }

        private readonly IUnitOfWork _unitOfWork;

        public BusinessObjectManager(IUnitOfWork uow)
        {
	        _unitOfWork = uow;

        }

        #region Private Methods
        protected virtual TEntity GetItem(BusinessObjectExpression searchParam)
        {

            // Returns null when nothing matches; if several rows match, the first one the query
            // yields is returned.
            return GetItems(searchParam).FirstOrDefault();
        }
        protected virtual IEnumerable<TEntity> GetItems(BusinessObjectExpression searchParams)
        {
            return QueryTable(searchParams);
        }

        #endregion // Private Methods

        #region IBusinessObjectManager Members

        /// <summary>
        /// Returns all entities.
        /// </summary>
        public virtual IEnumerable<TInterface> GetAllItems()
        {
            return Table;
        }

        /// <summary>
        /// Returns the total number of entities in the datastore
        /// </summary>
        public int ItemCount()
        {
	        // Resolves the table exactly as the Table property does, then counts the rows.
	        return ((IDataContext)UnitOfWork).GetTable<TEntity>(false).Count();
        }

        /// <summary>
        /// Delete the entity and return true. 
        /// </summary>
        public bool Delete(TInterface itemToDelete)
        {
            return Delete(itemToDelete, null);
        }

		/// <summary>
		/// Delete the entity and return true. 
		/// </summary>
		public bool Delete(TInterface itemToDelete, WarningsConfirmationDelegate warningsConfirmationCallback)
		{
			((IEFCoreTable)Table).DeleteOnSubmit(itemToDelete);
			return true;
		}

        public IQueryable<TInterface> GetTable()
        {
			// OfType narrows the rows to TEntity so the result can be returned as an IQueryable of
			// the interface type.
			return Table.OfType<TEntity>();
        }

        public virtual IQueryable<TInterface> GetMultipleItemsById(IEnumerable<int> ids)
        {
	        var searchParams = BusinessObjectExpression.In("RecordID", ids.Select(x => (object) x).ToArray());
			// For an empty id list, In builds an empty predicate string, so this returns an empty
			// query without calling Where.
			if (searchParams.ParamsArray.Length == 0)
				return Enumerable.Empty<TInterface>().AsQueryable();
			return  Table.Where(searchParams.Query,searchParams.ParamsArray);
        }

		/// <summary>
		/// Retrieves a single entity by ID.
		/// </summary>
		public virtual TInterface GetItemById(int id)
        {
            // "RecordID" is resolved by Dynamic LINQ against TEntity's members, so every TEntity
            // used here must expose a member with that name.
            return GetItem(BusinessObjectExpression.Equal("RecordID", id));
        }

		/// <summary>
		/// Retrieves a single entity by ID.
		/// </summary>
		public virtual TInterface GetItemById(int id, bool attachToContext)
		{
			return GetItemById(id);
		}

        /// <summary>
        /// Returns true is an item (id) exists, false otherwise.
        /// </summary>
        public virtual bool ItemExists(int id)
        {
            var searchParams = BusinessObjectExpression.Equal("RecordID", id);
            return Table.Where(searchParams.Query, searchParams.ParamsArray).Any();
        }

        /// <summary>
        /// Inserts a new business object into the database. Returns true if successful.
        /// </summary>
        public virtual bool InsertItem(TInterface item)
        {
            // A null item, or an implementation of TInterface other than TEntity, fails this cast
            // and is rejected before the table is touched.
            var entity = item as TEntity;
            if (entity == null)
                throw new HuxleyApplicationException(ExceptionCodes.ArgumentException, "item is not a valid type", new object[] { item });
            
            try
            {
                ((IEFCoreTable)Table).InsertOnSubmit(entity);
            }
            catch (Exception ex)
            {
                // Any failure from InsertOnSubmit is rethrown as a data exception, with the
                // original exception kept as its inner exception.
                throw new HuxleyDataException(ExceptionCodes.DataAccessLayerGenericError, ex);
            }

	        return true;
        }

        /// <summary>
        /// Updates an existing business object. Returns true if successful.
        /// </summary>
        public bool UpdateItem(TInterface item)
        {
			return true;
        }

        /// <summary>
        /// Attaches an item to context (only if supported)
        /// </summary>
        public void AttachItem(TInterface item)
        {
            ((IEFCoreTable)Table).Attach(item, true);
        }

        protected virtual Type GetTypeForTable(string tableName)
        {
            return typeof(TInterface);
        }

        #endregion

	    protected void TryAttachToContext<T>(T domainObjectBase, bool forceOverride = false) where T : class
	    {
		    try
		    {
				// Objects the unit of work already tracks are skipped unless forceOverride is set.
				// Exceptions other than InvalidOperationException still propagate to the caller.
				if (!forceOverride && UnitOfWork.IsTrackedInCache(domainObjectBase)) return;
			    ((IEFCoreTable)((IDataContext)UnitOfWork).GetTable<T>(false)).Attach(domainObjectBase);
		    }
		    catch (InvalidOperationException)
		    {
			    //Item is already attached to context, Ignore
		    }
	    }
    }
}
