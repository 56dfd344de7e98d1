/*
 * Filters sale orders to those assigned to the given sales person by comparing SalesPersonId for
 * equality.
 */
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SalesPersonIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SalesPersonIdCriterion(int salesPersonId)
        {
            _expression = s => s.SalesPersonId == salesPersonId;
        }
    }


}
