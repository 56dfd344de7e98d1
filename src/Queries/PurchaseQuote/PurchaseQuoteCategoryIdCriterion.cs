/*
 * Filters purchase quotes by exact CategoryId equality and stores the predicate in the inherited
 * _expression field.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    public class PurchaseQuoteCategoryIdCriterion : InvocationCriterion<Entities.PurchaseQuote>,
        IPurchaseQuoteCriterion
    {
        public PurchaseQuoteCategoryIdCriterion(int id)
        {
            _expression = c => c.CategoryId == id;
        }
    }
}
