/*
 * Voucher line contract combining the financial-line and amounts-line contracts with an optional
 * account id.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IVoucherFinancialLine : IFinancialLineBase, IAmountsLine
    {
        int? AccountId { get; set; }
    }
}
