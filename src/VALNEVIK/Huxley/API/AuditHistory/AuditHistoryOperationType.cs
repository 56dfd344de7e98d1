/*
 * The kinds of audited change; Insert is the first, so it is the default value.
 */
namespace VALNEVIK.Huxley.API.AuditHistory
{
    public enum AuditHistoryOperationType
    {
        Insert,
        Update,
    }
}
