namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseQuoteAdjustmentLine : ISAPIPurchaseQuoteFinancialLine
    {
    }
}
