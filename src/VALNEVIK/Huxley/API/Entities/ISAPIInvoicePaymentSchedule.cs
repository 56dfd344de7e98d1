/*
 * Invoice payment schedule made clonable to its own type; no members.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIInvoicePaymentSchedule : IInvoicePaymentSchedule, ICloneable<ISAPIInvoicePaymentSchedule>
    {
    }
}
