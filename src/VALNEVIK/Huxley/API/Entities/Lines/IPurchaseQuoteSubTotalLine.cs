/*
 * Purchase quote subtotal line that adds nothing to IPurchaseQuoteLineBase.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteSubTotalLine : IPurchaseQuoteLineBase
    {
    }
}
