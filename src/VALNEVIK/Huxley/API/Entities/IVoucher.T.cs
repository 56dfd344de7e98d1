using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// A voucher whose lines are of type T.
    /// </summary>
    public interface IVoucher<T> : IVoucher
    {
        IList<T> Lines { get; }
    }
}
