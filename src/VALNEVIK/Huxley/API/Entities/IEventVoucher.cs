using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A voucher that money is paid against: its amounts plus what has been paid to date.
    /// </summary>
    public interface IEventVoucher : IVoucher
    {
        IMutableAmount PaidToDate { get; }
        decimal PaidToDateForeign { get; set; }
    }
}
