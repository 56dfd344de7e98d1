namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleQuoteAdjustmentLine : ISAPISaleQuoteFinancialLine
    {
    }
}
