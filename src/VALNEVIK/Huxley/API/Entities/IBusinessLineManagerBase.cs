/*
 * Declares deleting, inserting and updating a business event line, each reporting its outcome as a
 * bool.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessLineManagerBase
    {
        bool Delete(IBusinessEventLine line);
        bool InsertItem(IBusinessEventLine line);
        bool UpdateItem(IBusinessEventLine line);
    }
}
