/*
 * Filters sale orders to those with at least one financial line whose account id equals the given
 * id.
 */
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderAccountIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SaleOrderAccountIdCriterion(int accountId)
        {
            // The type test runs before the cast, so lines of other types are skipped and the cast
            // cannot fail.
            _expression = s => s.SaleOrderLine.Any(pl => pl is Entities.SaleOrderFinancialLine && ((Entities.SaleOrderFinancialLine)pl).AccountId == accountId);
        }
    }


}
