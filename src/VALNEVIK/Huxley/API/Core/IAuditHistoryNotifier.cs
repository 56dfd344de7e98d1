using System.Collections.Generic;
using VALNEVIK.Huxley.API.AuditHistory;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Collects the audited changes of a save and sends them as one notification.
    /// </summary>
    public interface IAuditHistoryNotifier
    {
        List<IAuditHistoryDetails> AuditHistoryChangesCache { get; }

        void CacheAuditHistoryChanges(IAuditHistoryDetails auditHistoryChanges);
        void SendAuditHistoryNotification();
    }
}
