/*
 * Transfer money event with nullable from and to account ids and a non-nullable decimal amount.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPITransferMoneyEvent : ISAPIBusinessEvent, ITransferMoneyEvent
    {
        int? FromAccountId { get; set; }

        int? ToAccountId { get; set; }

        decimal Amount { get; set; }
    }
}
