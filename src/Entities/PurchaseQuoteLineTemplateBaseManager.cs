/*
 * Gives purchase quote line template managers a typed lookup by record ID, plus delete, insert and
 * update overloads that accept any line template through the shared interface. Each overload casts
 * its argument to this manager's interface type before calling the hierarchical base manager.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public abstract class PurchaseQuoteLineTemplateBaseManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, PurchaseQuoteLineTemplateBase>, IPurchaseQuoteTemplateLineBaseManager<TInterface>
		where TInterface : IPurchaseQuoteLineTemplateBase, IBusinessObject
		where TEntity : PurchaseQuoteLineTemplateBase, TInterface, new()
	{
		public PurchaseQuoteLineTemplateBaseManager(IUnitOfWork dc)
			: base(dc)
        {            
        }

		public override TInterface GetItemById(int id)
		{
            // SingleOrDefault yields null when no row matches and throws on duplicates; null
            // passes through the cast.
            return (TEntity)this.Table.SingleOrDefault(x => x.RecordID == id);
		}

		public bool Delete(IPurchaseQuoteLineTemplateBase LineTemplate)
		{
			// Casting a template of another line type throws InvalidCastException before the base
			// delete runs.
			return base.Delete((TInterface)LineTemplate);
		}

		public bool InsertItem(IPurchaseQuoteLineTemplateBase LineTemplate)
		{
			// The same cast rule applies here: a mismatched template type throws before anything
			// is inserted.
			return base.InsertItem((TInterface)LineTemplate);
		}

		public bool UpdateItem(IPurchaseQuoteLineTemplateBase LineTemplate)
		{
			// The cast throws InvalidCastException if the template does not implement this
			// manager's interface type.
			return base.UpdateItem((TInterface)LineTemplate);
		}
	}
}
