/*
 * Supplier buying details type; adds no members.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPISupplierBuyingDetails : ISupplierBuyingDetails
    {
    }
}
