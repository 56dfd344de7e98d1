/*
 * Declares deleting, inserting and updating a sale order template line, each returning a bool
 * result.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleOrderTemplateLineManagerBase
    {
        bool Delete(ISaleOrderLineTemplateBase line);
        bool InsertItem(ISaleOrderLineTemplateBase line);
        bool UpdateItem(ISaleOrderLineTemplateBase line);
    }
}
