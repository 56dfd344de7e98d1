/*
 * Miscellaneous purchase order template line whose whole contract comes from
 * IPurchaseOrderLineTemplateBase.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderMiscellaneousLineTemplate : IPurchaseOrderLineTemplateBase
    {
    }
}
