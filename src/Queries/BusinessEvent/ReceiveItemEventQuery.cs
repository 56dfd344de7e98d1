/*
 * Query over ReceiveItemEvent entities, typed to the service-layer receive item interface and
 * taking IReceiveItemEventCriterion criteria such as ReceiveItemCategoryIdCriterion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Queries for <see cref="ReceiveItemEvent"/> business projects.
    /// </summary>
    public class ReceiveItemEventQuery : Query<ReceiveItemEvent, Services.API.Entities.ISAPIReceiveItemEvent, IReceiveItemEventCriterion>
    {
        public ReceiveItemEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery via the base constructor.
        /// </summary>
        public ReceiveItemEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
