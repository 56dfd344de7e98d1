namespace VALNEVIK.Huxley.Utilities.AzureQueue
{
    /// <summary>
    /// A named message queue in the cloud, reached with a connection string. The business layer
    /// only builds providers (for audit notifications); messages go out through the host's
    /// notification queue service, so no queue operation is declared here.
    /// </summary>
    public interface ICloudQueueProvider
    {
    }
}
