namespace VALNEVIK.Huxley.Services.API.OrderQuotes
{
    public interface ISAPISaleOrderHeaderLine : ISAPISaleOrderLineBase
    {
    }
}
