/*
 * Declares deleting, inserting and updating a purchase order template line, each returning a bool
 * result.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseOrderTemplateLineManagerBase
    {
        bool Delete(IPurchaseOrderLineTemplateBase line);
        bool InsertItem(IPurchaseOrderLineTemplateBase line);
        bool UpdateItem(IPurchaseOrderLineTemplateBase line);
    }
}
