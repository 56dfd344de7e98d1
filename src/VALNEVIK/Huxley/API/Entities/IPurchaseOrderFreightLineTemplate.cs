/*
 * Freight variant of the purchase order financial line template; no members.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseOrderFreightLineTemplate : IPurchaseOrderFinancialLineTemplate
    {
    }
}
