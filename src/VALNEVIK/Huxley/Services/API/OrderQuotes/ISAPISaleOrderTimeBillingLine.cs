/*
 * Time billing sale order line; it adds nothing to the financial line.
 */
namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderTimeBillingLine : ISAPISaleOrderFinancialLine
    {
    }
}
