using System;
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    /// <summary>
    /// Holds sends until SendCachedAuditHistoryNotification. The no-op uses new, not override, so a
    /// call through an AuditHistoryNotifier reference still sends at once.
    /// </summary>
    [Serializable]
    public class CachedAuditHistoryNotifier : AuditHistoryNotifier, ICachedAuditHistoryNotifier
    {
        public CachedAuditHistoryNotifier(ICompanyFile companyFile, IAuditNotificationQueueService auditNotificationQueueService)
            : base(companyFile, auditNotificationQueueService)
        {
        }
       
        public CachedAuditHistoryNotifier(ICompanyFile companyFile, IAuditNotificationQueueService auditNotificationQueueService, IAuditHistoryNotificationMapper mapper)
           : base(companyFile, auditNotificationQueueService, mapper)
        {
        }

        /// <summary>
        /// For Cached audit history change (applicable to EntityRightChangeManager) - send notification will be handled once the EntityRightChanges are saved to db
        /// </summary>
        public new void SendAuditHistoryNotification()
        {
            // Do nothing.
        }

        /// <summary>
        /// When EntityRightChanges are saved to db, Call this method to send notification.
        /// </summary>
        public void SendCachedAuditHistoryNotification()
        {
            // A base call goes past the hiding no-op and sends the whole cache.
            base.SendAuditHistoryNotification();
        }

    }
}
