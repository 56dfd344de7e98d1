/*
 * Empty purchase order query contract, with no members and no base interfaces.
 */
namespace VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder
{
    public interface IPurchaseOrderQuery
    {
    }
}
