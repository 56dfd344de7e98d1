/*
 * One notified change to banking details: for each bank field, such as account number and PayID
 * value, its value before and after, both held as text.
 */
namespace VALNEVIK.Huxley.API.AuditHistory
{
    public interface IBankingAuditNotificationDetails : IAuditNoticationDetails
    {
        string AbaAccountNumberOld { get; set; }
        string AbaAccountNumberNew { get; set; }
        string AccountNumberOld { get; set; }
        string AccountNumberNew { get; set; }
        string AccountBsbOld { get; set; }
        string AccountBsbNew { get; set; }
        string PayIdValueOld { get; set; }
        string PayIdValueNew { get; set; }
    }
}
