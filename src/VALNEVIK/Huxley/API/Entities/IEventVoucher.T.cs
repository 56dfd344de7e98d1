namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// An event voucher whose lines are of type TLine.
    /// </summary>
    public interface IEventVoucher<TLine> : IEventVoucher, IVoucher<TLine>
    {
    }
}
