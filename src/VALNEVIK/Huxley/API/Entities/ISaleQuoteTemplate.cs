/*
 * A sale quote template with shipping data, a read-only amount, a nullable foreign amount and a
 * settable intended document action.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Services.API.Validation;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleQuoteTemplate : IBusinessObject, IShipping
    {
        IAmount Amount { get; }
        decimal? AmountForeign { get; }
        DocumentAction DocumentActionIntended { get; set; }
    }
}
