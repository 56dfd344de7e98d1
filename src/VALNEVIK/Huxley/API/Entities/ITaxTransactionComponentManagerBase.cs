/*
 * Declares deleting, inserting and updating a tax transaction component, each returning a bool
 * result.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxTransactionComponentManagerBase
    {
        bool Delete(ITaxTransactionComponent line);
        bool InsertItem(ITaxTransactionComponent line);
        bool UpdateItem(ITaxTransactionComponent line);
    }
}
