/*
 * Manages sale order templates through the generic business object manager and adds only a lookup
 * by record id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Templates;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities;

public class SaleOrderTemplateManager : BusinessObjectManager<ISAPISaleOrderTemplate, SaleOrderTemplate>, ISaleOrderTemplateManager
{
    public SaleOrderTemplateManager(IUnitOfWork dc) : base(dc)
    {
    }

    public override ISAPISaleOrderTemplate GetItemById(int id)
    {
        // SingleOrDefault returns null when no template has this id and throws if more than one
        // does.
        return Table.SingleOrDefault(x => x.RecordID == id);
    }
}
