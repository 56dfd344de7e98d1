/*
 * Purchase quote freight line based only on IPurchaseQuoteLineBase, not on the financial quote
 * line.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteFreightLine : IPurchaseQuoteLineBase
    {
    }
}
