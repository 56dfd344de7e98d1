namespace VALNEVIK.Huxley.API
{
    /// <summary>
    /// A time billing line of an order.
    /// </summary>
    public interface IOrderVoucherTimeBillingLine : IVoucherTimeBillingLine
    {
    }
}
