/*
 * Declares comparing a previous and an updated copy of T into a list of audit changes, and then
 * classifying those changes as an operation type.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.AuditHistory;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public interface  IAuditableHelper<T>    
    {
        List<IAuditHistoryChange> GetAuditableChanges(T previousCopy, T updatedCopy);

        AuditHistoryOperationType GetAuditHistoryOperationType(List<IAuditHistoryChange> changedValues);
    }
}
