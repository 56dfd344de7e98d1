/*
 * Declares creating cloud queue providers from a queue name and a connection string, in a service
 * bus variant and a plain cloud queue variant.
 */
using VALNEVIK.Huxley.Utilities.AzureQueue;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public interface IAuditNotificationQueueProviderFactory
    {
        ICloudQueueProvider CreateServiceBusQueueProvider(string queueName, string connectionString);

        ICloudQueueProvider CreateCloudQueueProvider(string queueName, string connectionString);
    }
}
