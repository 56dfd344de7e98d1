/*
 * Matches sale quotes whose CategoryId equals the given id. The parameterless base constructor is
 * called explicitly before the predicate is set.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteCategoryIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SaleQuoteCategoryIdCriterion(int id)
            : base()
        {
            _expression = c => c.CategoryId == id;
        }
    }
}
