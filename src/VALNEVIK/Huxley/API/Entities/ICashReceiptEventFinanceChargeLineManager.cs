/*
 * A line manager contract typed to ISAPICashReceiptEventFinanceChargeLine, with no members of its
 * own.
 */
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICashReceiptEventFinanceChargeLineManager : IBusinessLineManager<ISAPICashReceiptEventFinanceChargeLine>
    {
    }
}
