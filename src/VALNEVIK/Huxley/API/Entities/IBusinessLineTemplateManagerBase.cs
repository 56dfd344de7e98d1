/*
 * Declares deleting, inserting and updating a business event line template, each reporting its
 * outcome as a bool.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IBusinessLineTemplateManagerBase
    {
        bool Delete(IBusinessEventLineTemplate LineTemplate);
        bool InsertItem(IBusinessEventLineTemplate LineTemplate);
        bool UpdateItem(IBusinessEventLineTemplate LineTemplate);
    }
}
