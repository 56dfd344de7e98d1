/*
 * Selects purchase orders that post to a given account through their financial lines.
 */
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    public class PurchaseOrderAccountIdCriterion : InvocationCriterion<Entities.PurchaseOrder>,
        IPurchaseOrderCriterion
    {
        public PurchaseOrderAccountIdCriterion(int accountId)
        {
            // An order matches when at least one of its lines is a PurchaseOrderFinancialLine with
            // this AccountId; orders with no lines or with only non-financial lines never match.
            _expression = so => so.PurchaseOrderLine.Any(
                pl => pl is PurchaseOrderFinancialLine &&
                      ((PurchaseOrderFinancialLine)pl).AccountId == accountId);
        }
    }
}
