/*
 * Shapes audit notifications for JSON serialization with Newtonsoft.Json, where each JsonProperty
 * Order fixes where a property appears in the output. AuditNotification carries the request and
 * notification ids, the recipients, company identifiers and email properties.
 * BankingAuditNotification adds a list of banking detail records. Each record combines the common
 * resource fields of AuditNoticationDetails with old and new banking values. Callers fill a
 * BankingAuditNotification and append details through AddBankingNotificationDetails before
 * serializing.
 */
using VALNEVIK.Huxley.API.AuditHistory;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API.AuditHistory
{
    public class AuditNoticationDetails : IAuditNoticationDetails
    {
        [JsonProperty(Order = 1)]
        public string TimeStampUtc { get; set; }

        [JsonProperty(Order = 2)]
        public string ResourceId { get; set; }

        [JsonProperty(Order = 3)]
        public string ResourceName { get; set; }

        [JsonProperty(Order = 4)]
        public string ResourceType { get; set; }

        /// <summary>
        /// Order 13 leaves 5 to 12 free, so the banking fields of BankingAuditNotificationDetails
        /// fall between ResourceType and Operation in the JSON.
        /// </summary>
        [JsonProperty(Order = 13)]
        public string Operation { get; set; }
    }

    public abstract class AuditNotification : IAuditNotification
    {
        [JsonProperty(Order = 1)]
        public string RequestId { get; set; }

        [JsonProperty(Order = 2)]
        public System.Guid Id { get; set; }

        [JsonProperty(Order = 3)]
        public IEnumerable<EmailAddress> To { get; set; }

        [JsonProperty(Order = 4)]
        public string Uid { get; set; }

        [JsonProperty(Order = 5)]
        public string DataFileGuid { get; set; }

        [JsonProperty(Order = 6)]
        public string SerialNumber { get; set; }

        [JsonProperty(Order = 7)]
        public string ComplianceRegion { get; set; }

        [JsonProperty(Order = 8)]
        public string CompanyName { get; set; }

        /// <summary>
        /// Order 10 follows the Order 9 AuditDetails declared in BankingAuditNotification, so the
        /// detail list sits between CompanyName and EmailProperties.
        /// </summary>
        [JsonProperty(Order = 10)]
        public IDictionary<string, object> EmailProperties { get; set; }
    }

    public class BankingAuditNotification : AuditNotification, IBankingAuditNotification
    {
        /// <summary>
        /// The list is created once in the constructor and AuditDetails has no setter, so
        /// AuditDetails and AddBankingNotificationDetails always see the same instance.
        /// </summary>
        private readonly List<IBankingAuditNotificationDetails> _bankingDetailsList;

        public BankingAuditNotification()
        {
            _bankingDetailsList = new List<IBankingAuditNotificationDetails>();
        }

        [JsonProperty(Order = 9)]
        public List<IBankingAuditNotificationDetails> AuditDetails
        {
            get { return _bankingDetailsList; }
        }

        public void AddBankingNotificationDetails(IBankingAuditNotificationDetails notificationDetails)
        {
            _bankingDetailsList.Add(notificationDetails);
        }
    }

    public class BankingAuditNotificationDetails : AuditNoticationDetails, IBankingAuditNotificationDetails
    {
        [JsonProperty(Order = 5)]
        public string AbaAccountNumberOld { get; set; }

        [JsonProperty(Order = 6)]
        public string AbaAccountNumberNew { get; set; }

        [JsonProperty(Order = 7)]
        public string AccountNumberOld { get; set; }

        [JsonProperty(Order = 8)]
        public string AccountNumberNew { get; set; }

        [JsonProperty(Order = 9)]
        public string AccountBsbOld { get; set; }

        [JsonProperty(Order = 10)]
        public string AccountBsbNew { get; set; }

        [JsonProperty(Order = 11)]
        public string PayIdValueOld { get; set; }

        [JsonProperty(Order = 12)]
        public string PayIdValueNew { get; set; }
    }
}
