using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.Services.API.OrderQuotes;

namespace VALNEVIK.Huxley.API.Extensions
{
    public static class VoucherExtensions
    {
        /// <summary>
        /// An order is miscellaneous when it has lines and every line is a miscellaneous line; any
        /// other voucher is not.
        /// </summary>
        public static bool IsMiscellaneousVoucher(this IVoucher voucher)
        {
            switch (voucher)
            {
                case ISAPIPurchaseOrder purchaseOrder:
                    return IsMiscellaneous(purchaseOrder.Lines, line => line is IPurchaseOrderMiscellaneousLine);
                case ISAPISaleOrder saleOrder:
                    return IsMiscellaneous(saleOrder.Lines, line => line is ISaleOrderMiscellaneousLine);
                default:
                    return false;
            }
        }

        private static bool IsMiscellaneous<T>(IEnumerable<T> lines, System.Func<T, bool> isMiscellaneousLine)
        {
            return lines.Any() && lines.All(isMiscellaneousLine);
        }
    }
}
