/*
 * Query type over general accounting events that ties the entity to its service interface and
 * criterion interface. The second constructor builds one from an existing BusinessEventQuery
 * through the base constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Events;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    public class GeneralAccountingEventQuery : Query<GeneralAccountingEvent, ISAPIGeneralAccountingEvent, Services.API.Queries.BusinessEvent.IGeneralAccountingEventCriterion>
    {
        public GeneralAccountingEventQuery()
        {}

        public GeneralAccountingEventQuery(BusinessEventQuery query)
            : base(query)
        {}
    }


}
