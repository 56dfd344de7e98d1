namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// Queues audit notification messages (JSON payloads) for delivery.
    /// </summary>
    public interface IAuditNotificationQueueService
    {
        void EnqueueMessage(string message);
    }
}
