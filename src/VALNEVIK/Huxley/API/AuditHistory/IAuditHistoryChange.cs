/*
 * One changed value of an audit record, old and new, as text.
 */
namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IAuditHistoryChange
    {
        string ResourceType { get; set; }
        string OldValue { get; set; }
        string NewValue { get; set; }
    }
}
