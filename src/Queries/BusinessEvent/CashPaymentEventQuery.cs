/*
 * Query over CashPaymentEvent entities that takes ICashPaymentEventCriterion criteria, such as
 * CashPaymentCategoryIdCriterion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class CashPaymentEventQuery : Query<CashPaymentEvent, Services.API.Events.ISAPICashPaymentEvent, ICashPaymentEventCriterion>
    {
        public CashPaymentEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public CashPaymentEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
