/*
 * Delete, insert and update contract for purchase quote lines, where each call returns a bool
 * outcome.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface IPurchaseQuoteLineManagerBase
    {
        bool Delete(IPurchaseQuoteLineBase line);
        bool InsertItem(IPurchaseQuoteLineBase line);
        bool UpdateItem(IPurchaseQuoteLineBase line);
    }
}
