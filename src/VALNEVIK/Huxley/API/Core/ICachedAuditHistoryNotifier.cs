namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An audit notifier that holds back its notification until
    /// <see cref="SendCachedAuditHistoryNotification"/> is called.
    /// </summary>
    public interface ICachedAuditHistoryNotifier : IAuditHistoryNotifier
    {
        void SendCachedAuditHistoryNotification();
    }
}
