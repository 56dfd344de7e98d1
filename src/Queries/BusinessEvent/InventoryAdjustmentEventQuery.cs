/*
 * Query over InventoryAdjustmentEvent entities, typed to the service-layer inventory adjustment
 * interface and taking IInventoryAdjustmentEventCriterion criteria such as
 * InventoryAdjustmentCategoryIdCriterion.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Queries for <see cref="InventoryAdjustmentEvent"/> business projects.
    /// </summary>
    public class InventoryAdjustmentEventQuery : Query<InventoryAdjustmentEvent, Services.API.Entities.ISAPIInventoryAdjustmentEvent, IInventoryAdjustmentEventCriterion>
    {
        public InventoryAdjustmentEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery, which is passed to the base constructor.
        /// </summary>
        public InventoryAdjustmentEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
