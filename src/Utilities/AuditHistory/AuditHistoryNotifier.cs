/*
 * Collects audit-history details for a few entity types and later sends the whole collection as
 * one payload to a notification queue. Callers add entries through CacheAuditHistoryChanges during
 * a unit of work, then call SendAuditHistoryNotification. The cache list is the only state the two
 * calls share, and neither method clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.Internal;
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.VersionIndependent.Utilities.Logging;


namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    [Serializable]
    public class AuditHistoryNotifier : IAuditHistoryNotifier
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private ICompanyFile _cf;
        private IAuditHistoryNotificationMapper _mapper;
        private IAuditNotificationQueueService _auditNotificationQueueService;
        
        public AuditHistoryNotifier(ICompanyFile cf, IAuditNotificationQueueService auditNotificationQueueService,
            IAuditHistoryNotificationMapper mapper = null, List<IAuditHistoryDetails> _auditHistoryChanges = null)
        {
            // A caller may pass in a list to share. Otherwise an empty one is created, so the
            // later Add and Any calls never see null.
            AuditHistoryChangesCache = _auditHistoryChanges ?? new List<IAuditHistoryDetails>();
            _cf = cf;
            _mapper = mapper ?? new AuditHistoryNotificationMapper();
            _auditNotificationQueueService = auditNotificationQueueService;
        }

        public List<IAuditHistoryDetails> AuditHistoryChangesCache { get; }

        public void CacheAuditHistoryChanges(IAuditHistoryDetails auditHistoryChanges)
        {
            // Only Supplier, Employee and InvPaySettings entries are kept, matched on the enum
            // member name. Any other EntityType is dropped without notice.
            if ((auditHistoryChanges.EntityType == AuditHistoryTypes.Supplier.ToString() ||
                 auditHistoryChanges.EntityType == AuditHistoryTypes.Employee.ToString() ||
                 auditHistoryChanges.EntityType == AuditHistoryTypes.InvPaySettings.ToString()))
            {
                AuditHistoryChangesCache.Add(auditHistoryChanges);
            }
        }

        public void SendAuditHistoryNotification()
        {
            // Offline files and empty caches return here, before the queue service is checked, so
            // a null service goes unnoticed in those cases.
            if (!_cf.IsOnlineFile || !AuditHistoryChangesCache.Any())
                return;

            // Each send gets a fresh correlation id, so sending the same cache twice yields two
            // distinct payloads.
            Guid correlationId = Guid.NewGuid();
            var payload = _mapper.GetPayload(_cf, AuditHistoryChangesCache, correlationId);

            // The null check comes after the payload is built. The error is logged before it is
            // thrown, so it is recorded even if the caller swallows it.
            if (_auditNotificationQueueService == null)
            {
                var ex = new ArgumentNullException("auditNotificationQueueService can not be null");
                Logger.ErrorException("auditNotificationQueueService can not be null", ex);

                throw ex;
            }

            _auditNotificationQueueService.EnqueueMessage(payload);
        }
    }
}
