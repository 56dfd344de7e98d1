/*
 * The fields shared by each notified change, all held as text rather than typed values.
 */
namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IAuditNoticationDetails
    {
        string TimeStampUtc { get; set; }
        string ResourceId { get; set; }
        string ResourceName { get; set; }
        string ResourceType { get; set; }
        string Operation { get; set; }
    }
}
