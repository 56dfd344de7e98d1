/*
 * General query over BusinessEvent entities, exposed as IBusinessEventQuery; each typed event
 * query in this namespace can be built from one of these.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Queries for <see cref="BusinessEvent"/> business projects.
    /// </summary>
    public class BusinessEventQuery : Query<BusinessEvent, Services.API.Events.ISAPIBusinessEvent, IBusinessEventCriterion>, IBusinessEventQuery
    {
        public BusinessEventQuery()
        {
        }

        /// <summary>
        /// Hands another instance of this query to the base constructor.
        /// </summary>
        public BusinessEventQuery(BusinessEventQuery query)
            : base(query)
        {
        }
    }
}
