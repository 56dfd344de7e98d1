/*
 * A draft sale financial line; it adds nothing to the voucher financial line contract.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Core
{
    public interface IDraftSaleEventFinancialLine : IDraftVoucherFinancialLine
    {
    }
}
