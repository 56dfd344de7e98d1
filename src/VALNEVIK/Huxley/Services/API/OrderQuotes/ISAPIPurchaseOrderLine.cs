/*
 * Generic purchase order line; it adds nothing to the financial line.
 */
namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrderLine : ISAPIPurchaseOrderFinancialLine
    {
    }
}
