/*
 * Supplier payment details type; adds no members.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPISupplierPaymentDetails : ISupplierPaymentDetails
    {
    }
}
