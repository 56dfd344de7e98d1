/*
 * Joins aggregate root, foreign currency and event voucher contracts; adds nothing.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEvent : IAggregateRoot, IForeignCurrencyDetails, IEventVoucher
    {
    }
}
