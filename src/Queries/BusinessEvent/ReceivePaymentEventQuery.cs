/*
 * Query over ReceivePaymentEvent entities that takes IReceivePaymentEventCriterion criteria, such
 * as ReceivePaymentPaymentMethodIdCriterion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class ReceivePaymentEventQuery : Query<ReceivePaymentEvent, Services.API.Events.ISAPIReceivePaymentEvent, IReceivePaymentEventCriterion>
    {
        public ReceivePaymentEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public ReceivePaymentEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
