/*
 * Base for the sale quote line template managers. It roots the hierarchy at the quote line
 * template base and accepts any quote line template, narrowing it to this manager's interface
 * before the inherited operation runs.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public abstract class SaleQuoteLineTemplateBaseManager<TInterface, TEntity> : HierarchicalBusinessObjectManager<TInterface, TEntity, SaleQuoteLineTemplateBase>, ISaleQuoteTemplateLineBaseManager<TInterface>
    where TInterface : ISaleQuoteLineTemplateBase, IBusinessObject
    where TEntity : SaleQuoteLineTemplateBase, TInterface, new()
{
    protected SaleQuoteLineTemplateBaseManager(IUnitOfWork dc) : base(dc)
    {
    }

    public override TInterface GetItemById(int id)
    {
        // Returns null when no row has the id. A matching row that is not a TEntity makes the cast
        // throw.
        return (TInterface)(TEntity)Table.SingleOrDefault(x => x.RecordID == id);
    }

    public bool Delete(ISaleQuoteLineTemplateBase lineTemplate)
    {
        // A template of another line kind, such as a freight template passed to the item manager,
        // fails this cast with InvalidCastException. Insert and update below cast the same way.
        return base.Delete((TInterface)lineTemplate);
    }

    public bool InsertItem(ISaleQuoteLineTemplateBase lineTemplate)
    {
        return base.InsertItem((TInterface)lineTemplate);
    }

    public bool UpdateItem(ISaleQuoteLineTemplateBase lineTemplate)
    {
        return base.UpdateItem((TInterface)lineTemplate);
    }
}
