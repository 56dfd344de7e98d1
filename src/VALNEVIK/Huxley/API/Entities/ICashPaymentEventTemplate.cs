/*
 * Combines the business event template and transfer event template contracts and adds a settable
 * intended DocumentAction.
 */
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventTemplate : IBusinessEventTemplate, IBaseTransferEventTemplate
    {
        DocumentAction DocumentActionIntended { get; set; }
    }
}
