/*
 * Shared manager for each kind of sale order line template, typed by an interface and its concrete
 * entity. Untyped insert, update and delete calls are cast to the interface and passed to the
 * hierarchical base.
 */
#region

using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;

#endregion

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
	public abstract class SaleOrderLineTemplateBaseManager<TInterface, TEntity>
		: HierarchicalBusinessObjectManager<TInterface, TEntity, SaleOrderLineTemplateBase>,
			ISaleOrderTemplateLineBaseManager<TInterface>
		where TInterface :
		ISaleOrderLineTemplateBase,
		IBusinessObject
		where TEntity :
		SaleOrderLineTemplateBase,
		TInterface, new()
	{
		protected SaleOrderLineTemplateBaseManager(IUnitOfWork dc) : base(dc)
		{
		}

		public override TInterface GetItemById(int id)
		{
			// SingleOrDefault gives null when no record has this ID and throws if more than one
			// does.
			return (TEntity)Table.SingleOrDefault(x => x.RecordID == id);
		}

		public bool Delete(ISaleOrderLineTemplateBase lineTemplate)
		{
			// The cast throws InvalidCastException for a template of another line kind; a null
			// template passes through unchanged.
			return base.Delete((TInterface)lineTemplate);
		}

		public bool InsertItem(ISaleOrderLineTemplateBase lineTemplate)
		{
			return base.InsertItem((TInterface)lineTemplate);
		}

		public bool UpdateItem(ISaleOrderLineTemplateBase lineTemplate)
		{
			return base.UpdateItem((TInterface)lineTemplate);
		}
	}
}
