/*
 * Query over PurchaseEvent entities that takes IPurchaseEventCriterion criteria, such as the
 * purchase account and card criteria.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class PurchaseEventQuery : Query<PurchaseEvent, Services.API.Events.ISAPIPurchaseEvent, IPurchaseEventCriterion>
    {
        public PurchaseEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public PurchaseEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
