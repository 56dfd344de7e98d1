namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderAdjustmentLine : ISAPISaleOrderFinancialLine
    {
    }
}
