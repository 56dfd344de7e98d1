namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPITransferMoneyEvent : ISAPIBusinessEvent
    {
        int? FromAccountId { get; set; }

        int? ToAccountId { get; set; }

        decimal Amount { get; set; }
    }
}
