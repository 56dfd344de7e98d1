/*
 * Delete, insert and update contract for purchase order lines, where each call returns a bool
 * outcome.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPurchaseOrderLineManagerBase
    {
        bool Delete(IPurchaseOrderLineBase line);
        bool InsertItem(IPurchaseOrderLineBase line);
        bool UpdateItem(IPurchaseOrderLineBase line);
    }
}
