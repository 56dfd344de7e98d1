/*
 * Base contract for voucher lines that holds only a date, which may be null.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IVoucherLineBase
    {
        DateTime? Date { get; set; }
    }
}
