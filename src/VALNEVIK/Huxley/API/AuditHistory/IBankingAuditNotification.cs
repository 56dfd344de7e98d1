/*
 * An audit notification that carries a list of banking detail changes, added one at a time.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IBankingAuditNotification : IAuditNotification
    {
        List<IBankingAuditNotificationDetails> AuditDetails { get; }
        void AddBankingNotificationDetails(IBankingAuditNotificationDetails notificationDetails);
    }
}
