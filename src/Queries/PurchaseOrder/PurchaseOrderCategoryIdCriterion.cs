/*
 * Filters purchase orders by exact CategoryId equality and stores the predicate in the inherited
 * _expression field.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    public class PurchaseOrderCategoryIdCriterion : InvocationCriterion<Entities.PurchaseOrder>,
        IPurchaseOrderCriterion
    {
        public PurchaseOrderCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }
}
