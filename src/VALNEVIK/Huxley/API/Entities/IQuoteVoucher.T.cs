namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A quote voucher whose lines are of type T.
    /// </summary>
    public interface IQuoteVoucher<T> : IQuoteVoucher, IVoucher<T>
    {
    }
}
