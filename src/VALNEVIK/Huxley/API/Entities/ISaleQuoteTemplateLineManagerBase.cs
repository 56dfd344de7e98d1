/*
 * Declares deleting, inserting and updating a sale quote template line, each returning a bool
 * result.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteTemplateLineManagerBase
    {
        bool Delete(ISaleQuoteLineTemplateBase line);
        bool InsertItem(ISaleQuoteLineTemplateBase line);
        bool UpdateItem(ISaleQuoteLineTemplateBase line);
    }
}
