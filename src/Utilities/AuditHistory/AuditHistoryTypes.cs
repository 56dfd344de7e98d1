/*
 * Lists the kinds of record that audit history covers, numbered from zero.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Utilities.AuditHistory
{
    public enum AuditHistoryTypes
    {
        Supplier = 0,
        Employee,
        InvPaySettings
    }
}
