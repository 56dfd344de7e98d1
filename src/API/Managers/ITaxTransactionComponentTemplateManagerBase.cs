/*
 * Delete, insert and update contract for tax transaction component templates, where each call
 * reports a bool outcome.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ITaxTransactionComponentTemplateManagerBase
    {
        bool Delete(ITaxTransactionComponentTemplate line);
        bool InsertItem(ITaxTransactionComponentTemplate line);
        bool UpdateItem(ITaxTransactionComponentTemplate line);
    }
}
