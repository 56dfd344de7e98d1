namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPIPurchaseOrderAdjustmentLine : ISAPIPurchaseOrderFinancialLine
    {
    }
}
