/*
 * A money transfer template: a non-nullable amount with nullable from and to account ids, a
 * nullable category id and a memo.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITransferMoneyEventTemplate : IBusinessEventTemplate
    {
        decimal Amount { get; set; }
        int? CategoryId { get; set; }
        int? FromAccountId { get; set; }
        string Memo { get; set; }
        int? ToAccountId { get; set; }
    }
}
