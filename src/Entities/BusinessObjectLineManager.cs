/*
 * Adapts the generic hierarchical manager to the non-generic IBusinessObjectLineManager contract.
 * Callers holding only an IBusinessObjectLine can delete, insert or update it through the typed
 * base methods.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    using VALNEVIK.Huxley.API.Entities.Lines;
    using VALNEVIK.Huxley.BusinessLayer.API.Managers;
    using VALNEVIK.Huxley.BusinessLayer.Core;


    public abstract class BusinessObjectLineManager<TInterface, TEntity, TBaseEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, TBaseEntity>, IBusinessObjectLineManager<TInterface>
        where TInterface : IBusinessObjectLine
        where TEntity : TBaseEntity, TInterface, new()
        where TBaseEntity : BusinessObject, new()
    {
        protected BusinessObjectLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }


        public bool Delete(IBusinessObjectLine line)
        {
            // The cast throws InvalidCastException when the line is not a TInterface rather than
            // returning false. InsertItem and UpdateItem behave the same way.
            return base.Delete((TInterface) line);
        }


        public bool InsertItem(IBusinessObjectLine line)
        {
            return base.InsertItem((TInterface) line);
        }


        public bool UpdateItem(IBusinessObjectLine line)
        {
            return base.UpdateItem((TInterface) line);
        }
    }
}
