namespace VALNEVIK.Huxley.Core.API
{
    /// <summary>
    /// The kind of a user audit record, stored as its EventType number. The business layer
    /// names none of the kinds; it passes the stored number through.
    /// </summary>
    public enum UserAuditEventType
    {
    }
}
