/*
 * Declares turning a company file's cached audit history changes and a request id into a string
 * payload.
 */
using System.Collections.Generic;
using System;
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public interface IAuditHistoryNotificationMapper
    {
        string GetPayload( ICompanyFile cf, List<IAuditHistoryDetails> auditHistoryChangesCache, Guid requestId);
    }
}
