/*
 * Builds a queue provider for audit notifications, either a cloud queue or a Service Bus queue,
 * from a queue name and connection string, with a new instance per call.
 */
using VALNEVIK.Huxley.Utilities.AzureQueue;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public class AuditNotificationQueueProviderFactory : IAuditNotificationQueueProviderFactory
    {
        public ICloudQueueProvider CreateCloudQueueProvider(string queueName, string connectionString)
        {
            return new CloudQueueProvider(queueName, connectionString);
        }

        public ICloudQueueProvider CreateServiceBusQueueProvider(string queueName, string connectionString)
        {
            return new ServiceBusQueueProvider(queueName, connectionString);
        }
    }
}
