/*
 * A line template contract exposing a mutable Amount and an optional, settable AccountId.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashPaymentEventLineTemplateBase : IBusinessEventLineTemplate
    {
        IMutableAmount Amount { get; }
        int? AccountId { get; set; }
    }
}
