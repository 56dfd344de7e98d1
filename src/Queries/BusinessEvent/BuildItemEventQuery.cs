/*
 * Query over BuildItemEvent entities, typed to the service-layer build item event interface and
 * taking IBuildItemEventCriterion criteria.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Queries for <see cref="BuildItemEvent"/> business projects.
    /// </summary>
    public class BuildItemEventQuery : Query<BuildItemEvent, Services.API.Entities.ISAPIBuildItemEvent, IBuildItemEventCriterion>
    {
        public BuildItemEventQuery()
        {
        }

        /// <summary>
        /// Can start from a general BusinessEventQuery, which is passed to the base constructor.
        /// </summary>
        public BuildItemEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
