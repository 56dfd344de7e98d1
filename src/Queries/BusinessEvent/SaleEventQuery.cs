/*
 * Query over SaleEvent entities that takes ISaleEventCriterion criteria, such as the sale card and
 * category criteria.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class SaleEventQuery : Query<SaleEvent, Services.API.Events.ISAPISaleEvent, ISaleEventCriterion>
    {
        public SaleEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public SaleEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
