/*
 * Declares deleting, inserting and updating a purchase quote template line, each returning a bool
 * result.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseQuoteTemplateLineManagerBase
    {
        bool Delete(IPurchaseQuoteLineTemplateBase line);
        bool InsertItem(IPurchaseQuoteLineTemplateBase line);
        bool UpdateItem(IPurchaseQuoteLineTemplateBase line);
    }
}
