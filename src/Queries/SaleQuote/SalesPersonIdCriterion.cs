/*
 * Matches sale quotes whose SalesPersonId equals the given id, which the lambda captures when the
 * criterion is built.
 */
using System.Linq.Expressions;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SalesPersonIdCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public SalesPersonIdCriterion(int salesPersonId)
        {
            _expression = s => s.SalesPersonId == salesPersonId;
        }
    }
}
