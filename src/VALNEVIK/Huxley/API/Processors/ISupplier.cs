/*
 * Exposes a supplier's payment details, read-only, for the processors.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Processors
{
    public interface ISupplier
    {
        ISupplierPaymentDetails PaymentDetails { get; }
    }
}
