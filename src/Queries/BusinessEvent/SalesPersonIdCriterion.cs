namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to filter the Sale objects on SalesPersonId property.
    /// </summary>
    public class SalesPersonIdCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SalesPersonIdCriterion(int salesPersonId)
        {
            // Only sales credited to this salesperson are returned.
            _expression = s => s.SalesPersonId == salesPersonId;
        }
    }
}
