/*
 * Query over CashReceiptEvent entities that takes ICashReceiptEventCriterion criteria, such as
 * CashReceiptPaymentMethodIdCriterion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    public class CashReceiptEventQuery : Query<CashReceiptEvent, Services.API.Events.ISAPICashReceiptEvent, ICashReceiptEventCriterion>
    {
        public CashReceiptEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public CashReceiptEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
