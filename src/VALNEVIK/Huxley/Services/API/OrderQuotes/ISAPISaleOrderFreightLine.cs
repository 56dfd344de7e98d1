namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderFreightLine : ISAPISaleOrderFinancialLine
    {
    }
}
