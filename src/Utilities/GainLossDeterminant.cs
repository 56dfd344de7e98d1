/*
 * Enumerates the payment, refund and return settlement cases, numbered from zero and ending with
 * Unknown.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    public enum GainLossDeterminant
    {
        PayBill = 0,
        ReceiveRefund,
        SettlePurchaseReturn,
        ReceivePayment,
        PayRefund,
        SettleSaleReturn,
        Unknown
    }
}
