/*
 * Matches sale quotes whose DateOccurred lies between from and to, with both ends included. If
 * from is later than to, no quote can match.
 */
using System;
using System.Linq.Expressions;

using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class DateOccurredBetweenCriterion : InvocationCriterion<Entities.SaleQuote>, ISaleQuoteCriterion
    {
        public DateOccurredBetweenCriterion(DateTime from, DateTime to)
        {
            _expression = e => e.DateOccurred >= from && e.DateOccurred <= to;
        }
    }
}
