/*
 * Serializable audit entry for one resource. It holds the time it was created, the resource id,
 * name and entity type, the operation type and free-form metadata, plus a list of field-level
 * changes appended through AddResourceTypeChange.
 */
using VALNEVIK.Huxley.API.AuditHistory;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.AuditHistory
{
    [Serializable]
    public class AuditHistoryDetails : IAuditHistoryDetails
    {
        /// <summary>
        /// The constructor creates the list so AddResourceTypeChange can append without a null
        /// check. Assigning null to AuditChanges afterwards would make that method throw.
        /// </summary>
        public AuditHistoryDetails()
        {
            AuditChanges = new List<IAuditHistoryChange>();
        }

        public DateTime Created { get; set; }

        public int ResourceId { get; set; }

        public string ResourceName { get; set; }

        public string EntityType { get; set; }

        public AuditHistoryOperationType OperationType { get; set; }

        public string Metadata { get; set; }

        public List<IAuditHistoryChange> AuditChanges { get; set; }

        public void AddResourceTypeChange(IAuditHistoryChange resourceTypeChange)
        {
            AuditChanges.Add(resourceTypeChange);
        }
    }
}
