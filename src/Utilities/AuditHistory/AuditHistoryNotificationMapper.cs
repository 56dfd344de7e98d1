/*
 * Turns a list of audit-history entries for one company file into a banking audit notification,
 * with one details record per entry; GetPayload serializes it to indented JSON. The header comes
 * from the company file and licence. Each entry's entity type is mapped to a resource label. Old
 * and new values for four banking fields are pulled from the entry's changes by matching the end
 * of each change's ResourceType. The per-field Update methods share GetAuditChange, and each
 * writes empty strings when no matching change exists.
 */
using VALNEVIK.Huxley.API.AuditHistory;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.API.AuditHistory;
using VALNEVIK.Huxley.Services.API.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public class AuditHistoryNotificationMapper : IAuditHistoryNotificationMapper
    {
        /// <summary>
        /// Suffixes matched with EndsWith against each change's ResourceType. ABAAccountNumber ends
        /// with AccountNumber, so the two overlap and the account-number lookup must exclude the
        /// longer one.
        /// </summary>
        private readonly string BankNumber = "BankNumber";
        private readonly string AccountNumber = "AccountNumber";
        private readonly string ABAAccountNumber = "ABAAccountNumber";
        private readonly string PayIdValue = "PayIdValue";

        private readonly string ResourceTypeSupplier = "Supplier_BankingDetails";
        private readonly string ResourceTypeEmployee = "Employee_BankingDetails";
        private readonly string ResourceTypeInvPaySettings = "Invoice Payment Options";

        private readonly string EntityTypeSupplier = AuditHistoryTypes.Supplier.ToString();
        private readonly string EntityTypeEmployee = AuditHistoryTypes.Employee.ToString();
        private readonly string EntityTypeInvPaySettings = AuditHistoryTypes.InvPaySettings.ToString();

        public IBankingAuditNotification MapToBankingAuditHistoryNotification(ICompanyFile cf, List<IAuditHistoryDetails> auditHistoryChangesCache, Guid requestId)
        {
            // Prefers UserAuthenticationId and falls back to the cloud context's MyUserId; if both
            // are null, Uid is null. The cast throws InvalidCastException for a company file that
            // does not implement ISAPICompanyFile.
            var userId = ((ISAPICompanyFile)cf).UserAuthenticationId?.ToString() ?? cf.Application.CloudContext.MyUserId?.ToString();

            // CompanyName is null when cf.Company is null, while Licence must be non-null.
            // ComplianceRegion is the enum's integer value as text, so a region with value 3
            // becomes "3".
            var notification = new BankingAuditNotification
            {
                RequestId = requestId.ToString(),
                CompanyName = cf.Company?.CompanyName,
                DataFileGuid = cf.Licence.DataFileGuid.ToString(), // System Area ID
                SerialNumber = cf.Licence.SerialNumber, // System Area Serial Number
                Uid = userId,
                ComplianceRegion = ((int)cf.Licence.ProductProfile.ComplianceRegion).ToString()
            };

            // Entries are processed in list order, and an empty list yields a notification with
            // the header only. An exception from any entry, such as an unknown entity type, aborts
            // the whole mapping.
            auditHistoryChangesCache.ForEach(auditChange =>
            {
                // Created is formatted as given, to milliseconds, not converted to UTC here.
                // Enum.GetName returns null for an OperationType value the enum does not define.
                var details = new BankingAuditNotificationDetails
                {
                    TimeStampUtc = auditChange.Created.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    ResourceId = auditChange.ResourceId.ToString(),
                    ResourceName = auditChange.ResourceName,
                    ResourceType = MapEntityTypeToResourceType(auditChange.EntityType),
                    Operation = Enum.GetName(typeof(AuditHistoryOperationType), auditChange.OperationType)
                };

                // Each update sets both its old and new value, so the four calls are independent
                // and their order does not matter.
                UpdateAbaDetails(details, auditChange);
                UpdateBsbDetails(details, auditChange);
                UpdateAcctNumberDetails(details, auditChange);
                UpdatePayIdDetails(details, auditChange);

                notification.AddBankingNotificationDetails(details);
            });

            return notification;
        }

        private void UpdateAbaDetails(IBankingAuditNotificationDetails details, IAuditHistoryDetails auditHistory)
        {
            var auditHistoryChange = GetAuditChange(auditHistory, ABAAccountNumber);

            if (auditHistoryChange != null)
            {
                // A null old or new value is written as empty, which makes it look the same as the
                // no-change branch.
                details.AbaAccountNumberOld = auditHistoryChange.OldValue ?? string.Empty;
                details.AbaAccountNumberNew = auditHistoryChange.NewValue ?? string.Empty;
            }
            else
            {
                details.AbaAccountNumberOld = string.Empty; // No change
                details.AbaAccountNumberNew = string.Empty;
            }
        }

        private void UpdateBsbDetails(IBankingAuditNotificationDetails details, IAuditHistoryDetails auditHistory)
        {
            var auditHistoryChange = GetAuditChange(auditHistory, BankNumber);

            if (auditHistoryChange != null)
            {
                details.AccountBsbOld = auditHistoryChange.OldValue ?? string.Empty;
                details.AccountBsbNew = auditHistoryChange.NewValue ?? string.Empty;
            }
            else
            {
                details.AccountBsbOld = string.Empty; // No change
                details.AccountBsbNew = string.Empty;
            }
        }

        private void UpdateAcctNumberDetails(IBankingAuditNotificationDetails details, IAuditHistoryDetails auditHistory)
        {
            // Excludes ABAAccountNumber, because a ResourceType ending in "ABAAccountNumber" also
            // ends in "AccountNumber" and would otherwise fill the plain account fields too.
            var auditHistoryChange = GetAuditChange(auditHistory, AccountNumber, ABAAccountNumber);

            if (auditHistoryChange != null)
            {
                details.AccountNumberOld = auditHistoryChange.OldValue ?? string.Empty;
                details.AccountNumberNew = auditHistoryChange.NewValue ?? string.Empty;
            }
            else
            {
                details.AccountNumberOld = string.Empty; // No change
                details.AccountNumberNew = string.Empty;
            }
        }

        private void UpdatePayIdDetails(IBankingAuditNotificationDetails details, IAuditHistoryDetails auditHistory)
        {
            var auditHistoryChange = GetAuditChange(auditHistory, PayIdValue);

            if (auditHistoryChange != null)
            {
                details.PayIdValueOld = auditHistoryChange.OldValue ?? string.Empty;
                details.PayIdValueNew = auditHistoryChange.NewValue ?? string.Empty;
            }
            else
            {
                details.PayIdValueOld = string.Empty; // No change
                details.PayIdValueNew = string.Empty;
            }
        }

        private IAuditHistoryChange GetAuditChange(IAuditHistoryDetails auditHistory, string resourceType, string notInclude = null)
        {
            // Only the first matching change is used, and later matches for the same suffix are
            // ignored. A change with a null ResourceType throws NullReferenceException.
            var changes = auditHistory.AuditChanges.Where(change => change.ResourceType.EndsWith(resourceType));
            if (notInclude != null) changes = changes.Where(change => !change.ResourceType.EndsWith(notInclude));
            return changes.FirstOrDefault();
        }

        public string GetPayload(ICompanyFile cf, List<IAuditHistoryDetails> auditHistoryChangesCache, Guid requestId)
        {
            var notification = MapToBankingAuditHistoryNotification(cf, auditHistoryChangesCache, requestId);
            return JsonConvert.SerializeObject(notification, Formatting.Indented);
        }

        public string MapEntityTypeToResourceType(string entityType)
        {
            if (entityType == EntityTypeSupplier) return ResourceTypeSupplier;
            if (entityType == EntityTypeEmployee) return ResourceTypeEmployee;
            if (entityType == EntityTypeInvPaySettings) return ResourceTypeInvPaySettings;
            // Any other entity type throws, which also stops the mapping of the whole list.
            throw new ArgumentException("Invalid entity type: " + entityType);
        }
    }
}
