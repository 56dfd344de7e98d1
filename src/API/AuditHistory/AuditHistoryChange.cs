/*
 * Serializable record of one audited change: a resource type with its old and new values as
 * strings.
 */
using VALNEVIK.Huxley.API.AuditHistory;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.API.AuditHistory
{
    [Serializable]
    public class AuditHistoryChange : IAuditHistoryChange
    {
        public string ResourceType { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }
}
