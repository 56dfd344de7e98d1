/*
 * Gives purchase quote line managers a typed lookup by record ID, plus delete, insert and update
 * overloads that take the shared line interface. Each overload casts the line to this manager's
 * interface type and passes it to the hierarchical base manager.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public abstract class PurchaseQuoteLineBaseManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, PurchaseQuoteLineBase>, IPurchaseQuoteLineBaseManager<TInterface>
		where TInterface : IPurchaseQuoteLineBase, IBusinessObject
		where TEntity : PurchaseQuoteLineBase, TInterface, new()
	{
		protected PurchaseQuoteLineBaseManager(IUnitOfWork dc)
			: base(dc)
		{
		}

		public override TInterface GetItemById(int id)
		{
            // A missing row gives null, and the cast passes that null through unchanged.
            return (TEntity)this.Table.SingleOrDefault(x => x.RecordID == id);
		}

		public bool Delete(IPurchaseQuoteLineBase line)
		{
			// The cast throws InvalidCastException when the line is of another line type, so
			// callers must send it to the manager for that type.
			return base.Delete((TInterface)line);
		}

		public bool InsertItem(IPurchaseQuoteLineBase line)
		{
			return base.InsertItem((TInterface)line);
		}

		public bool UpdateItem(IPurchaseQuoteLineBase line)
		{
			return base.UpdateItem((TInterface)line);
		}
	}
}
