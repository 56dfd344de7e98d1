/*
 * Abstract base that gives each kind of tax transaction component manager a lookup by ID plus
 * insert, update and delete calls that take the shared ITaxTransactionComponent interface. Each
 * call casts to the concrete type the subclass names, then hands off to the hierarchical base
 * manager.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract class TaxTransactionComponentManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, TaxTransactionComponent>, ITaxTransactionComponentManager<TInterface>
        where TInterface : ITaxTransactionComponent, IBusinessObject
        where TEntity : TaxTransactionComponent, TInterface, new ()
    {
        protected TaxTransactionComponentManager(IUnitOfWork dc) : base(dc) { }

        public override TInterface GetItemById(int id)
        {
            // A null result passes through both casts unchanged. A matched row that is not a
            // TEntity makes the cast throw InvalidCastException.
            return (TInterface)(TEntity)Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// This method and the two below cast the line to TInterface, so passing a component of
        /// another kind throws InvalidCastException before the base call runs.
        /// </summary>
        public bool Delete(ITaxTransactionComponent line)
        {
            return base.Delete((TInterface)line);
        }

        public bool InsertItem(ITaxTransactionComponent line)
        {
            return base.InsertItem((TInterface)line);
        }

        public bool UpdateItem(ITaxTransactionComponent line)
        {
            return base.UpdateItem((TInterface)line);
        }
    }
}
