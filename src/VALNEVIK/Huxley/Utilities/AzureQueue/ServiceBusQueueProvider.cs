namespace VALNEVIK.Huxley.Utilities.AzureQueue
{
    /// <summary>
    /// A service bus queue.
    /// </summary>
    public class ServiceBusQueueProvider : ICloudQueueProvider
    {
        /// <summary>
        /// Both values are stored exactly as given, unchecked; only the type tells this apart from
        /// CloudQueueProvider.
        /// </summary>
        public ServiceBusQueueProvider(string queueName, string connectionString)
        {
            QueueName = queueName;
            ConnectionString = connectionString;
        }

        public string QueueName { get; }

        public string ConnectionString { get; }
    }
}
