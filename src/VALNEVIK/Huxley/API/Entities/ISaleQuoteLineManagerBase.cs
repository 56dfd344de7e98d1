/*
 * Declares deleting, inserting and updating a sale quote line, each returning a bool.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteLineManagerBase
    {
        bool Delete(ISaleQuoteLineBase line);
        bool InsertItem(ISaleQuoteLineBase line);
        bool UpdateItem(ISaleQuoteLineBase line);
    }
}
