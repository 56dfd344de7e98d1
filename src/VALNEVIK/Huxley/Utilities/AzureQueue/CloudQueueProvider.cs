namespace VALNEVIK.Huxley.Utilities.AzureQueue
{
    /// <summary>
    /// A storage queue.
    /// </summary>
    public class CloudQueueProvider : ICloudQueueProvider
    {
        /// <summary>
        /// Both values are stored exactly as given; neither is checked for null or empty.
        /// </summary>
        public CloudQueueProvider(string queueName, string connectionString)
        {
            QueueName = queueName;
            ConnectionString = connectionString;
        }

        public string QueueName { get; }

        public string ConnectionString { get; }
    }
}
