/*
 * Purchase order header line template; inherits only the line template base.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseOrderHeaderLineTemplate : IPurchaseOrderLineTemplateBase
    {
    }
}
