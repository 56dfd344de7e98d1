/*
 * The envelope of an audit notification: the request and message ids, the recipients, the company
 * file and company it concerns, and extra named values for the email.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IAuditNotification
    {
        string RequestId { get; set; }
        Guid Id { get; set; }
        IEnumerable<EmailAddress> To { get; set; }
        string Uid { get; set; }
        string DataFileGuid { get; set; }
        string SerialNumber { get; set; }
        string ComplianceRegion { get; set; }
        string CompanyName { get; set; }
        IDictionary<string, object> EmailProperties { get; set; }
    }
}
