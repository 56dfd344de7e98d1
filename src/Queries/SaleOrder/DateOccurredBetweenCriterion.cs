/*
 * Matches sale orders whose DateOccurred falls within a range.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Queries;
using VALNEVIK.Huxley.Services.API.Queries.SaleOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder
{
    public class DateOccurredBetweenCriterion : InvocationCriterion<BusinessLayer.Entities.SaleOrder>, ISaleOrderCriterion
    {
        public DateOccurredBetweenCriterion(DateTime from, DateTime to)
        {
            // Both bounds are inclusive: with to at 31 March 00:00, an order at exactly that time
            // matches but one later that day does not; if from is after to, nothing matches.
            _expression = e => e.DateOccurred >= @from && e.DateOccurred <= to;
        }
    }
}
