/*
 * Filters purchase orders to those whose DateOccurred falls inside a date range.
 */
using System;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseOrder;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseOrder
{
    public class DateOccurredBetweenCriterion : InvocationCriterion<Entities.PurchaseOrder>,
        IPurchaseOrderCriterion
    {
        public DateOccurredBetweenCriterion(DateTime from, DateTime to)
        {
            // Both bounds are inclusive, and if from is later than to, nothing matches; a to value
            // at midnight excludes later times on that day.
            _expression = e => e.DateOccurred >= from && e.DateOccurred <= to;
        }
    }
}
