/*
 * Purchase quote subtotal template that exposes its subtotal as a read-only IAmount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteSubTotalLineTemplate : IPurchaseQuoteLineTemplateBase
    {
        IAmount SubTotal { get; }
    }
}
