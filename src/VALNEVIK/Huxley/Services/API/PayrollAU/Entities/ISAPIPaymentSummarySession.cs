/*
 * Payment summary session exposed as an aggregate root with no added members.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPaymentSummarySession : IAggregateRoot, IPaymentSummarySession
    {
    }
}
