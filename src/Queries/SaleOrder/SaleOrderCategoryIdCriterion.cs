/*
 * Filters sale orders to those whose CategoryId equals the given id, set as the criterion's
 * predicate at construction.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class SaleOrderCategoryIdCriterion : InvocationCriterion<Entities.SaleOrder>, ISaleOrderCriterion
    {
        public SaleOrderCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }
}
