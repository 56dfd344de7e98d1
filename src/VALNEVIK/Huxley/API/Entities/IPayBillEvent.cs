/*
 * Unlike ICashPaymentEvent, this declares no method for changing the read-only
 * DocumentActionPerformed.
 */
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPayBillEvent
    {
        DocumentAction DocumentActionIntended { get; set; }
        DocumentAction DocumentActionPerformed { get; }
    }
}
