/*
 * Sale order financial voucher line with an optional account, job, tax transaction and date, plus
 * a flag for tax base price.
 */
using System;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderFinancialLine : IVoucherLine
    {
        int? AccountId { get; set; }
        int? JobId { get; set; }
        int? TaxTransactionId { get; set; }
        DateTime? Date { get; set; }
        bool IsTaxBasePrice { get; set; }
    }
}
