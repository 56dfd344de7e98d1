/*
 * Declares deleting, inserting and updating a sale order line, each returning a bool.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleOrderLineManagerBase
    {
        bool Delete(ISaleOrderLineBase line);
        bool InsertItem(ISaleOrderLineBase line);
        bool UpdateItem(ISaleOrderLineBase line);
    }
}
