/*
 * Filters purchase quotes to those whose DateOccurred falls inside a date range.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    public class DateOccurredBetweenCriterion : InvocationCriterion<Entities.PurchaseQuote>,
        IPurchaseQuoteCriterion
    {
        public DateOccurredBetweenCriterion(DateTime from, DateTime to)
        {
            // Both bounds are inclusive, and if from is later than to, nothing matches.
            _expression = e => e.DateOccurred >= from && e.DateOccurred <= to;
        }
    }
}
