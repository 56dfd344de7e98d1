/*
 * A line template contract exposing a mutable Amount and an optional, settable AccountId.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventLineTemplateBase : IBusinessEventLineTemplate
    {
        IMutableAmount Amount { get; }
        int? AccountId { get; set; }
    }
}
