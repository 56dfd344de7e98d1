/*
 * One audited insert or update of a resource: when it happened, which resource and entity type it
 * concerns, extra metadata, and the changed values it carries.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IAuditHistoryDetails
    {
        DateTime Created { get; set; }
        int ResourceId { get; set; }
        string ResourceName { get; set; }
        string EntityType { get; set; }
        AuditHistoryOperationType OperationType { get; set; }
        string Metadata { get; set; }
        List<IAuditHistoryChange> AuditChanges { get; set; }
        /// <summary>
        /// Takes one more changed value for this record.
        /// </summary>
        void AddResourceTypeChange(IAuditHistoryChange resourceTypeChange);
    }
}
