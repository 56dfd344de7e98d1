namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A transfer event settled against a negative voucher (a credit or debit note), found by TransactionEventId.
    /// </summary>
    public interface IBaseTransferEventToNegativeEventVoucher
    {
        int? TransactionEventId { get; }
    }
}
