/*
 * Read-only queries over business events. Three Any queries check an event's type, whether another
 * event reverses it, and whether another event is connected to it. GetBusinessEventsByIds loads
 * events in id blocks sized by the unit of work's ParameterBlockSize and joins the results of all
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.BusinessLayer.Extensions;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Utilities.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class BusinessEventRepository : BusinessEventBaseRepository<ISAPIBusinessEvent>, IBusinessEventRepository
    {
        /// <summary>
        /// Prevent creation outside of the base class.
        /// </summary>
        /// <param name="profile"></param>
        protected BusinessEventRepository(IProductProfile profile)
            : base(profile) { }

        public bool IsBusinessEventOfType(IUnitOfWork uow, int businessEventId, BusinessEventOfType businessEventType)
        {
            return (from s in uow.GetTable<BusinessEvent>()
                    where s.RecordID == businessEventId
                    && s.Type == (int) businessEventType
                    select s).Any();
        }

        /// <summary>
        /// This looks at other events that point to this id through ReversalBusinessEventId, not at
        /// the event itself.
        /// </summary>
        public bool HasReversalsApplied(IUnitOfWork uow, int businessEventId)
        {
            return (from s in uow.GetTable<BusinessEvent>()
                    where s.ReversalBusinessEventId == businessEventId
                    select s).Any();
        }

        public bool HasConnectedEvents(IUnitOfWork uow, int businessEventId)
        {
            return (from s in uow.GetTable<BusinessEvent>()
                    where s.ConnectedBusinessEventId == businessEventId
                    select s).Any();
        }

        public IEnumerable<ISAPIBusinessEvent> GetBusinessEventsByIds(IUnitOfWork uow, int[] businessEventIds)
        {
            var businessEvents = new List<ISAPIBusinessEvent>();

            // An empty id array returns an empty list without querying.
            if (!businessEventIds.Any())
            {
                return businessEvents;
            }

            var idBlocks = businessEventIds.Split(uow.ParameterBlockSize);

            for (int i = 0; i < idBlocks.Length; i++)
            {
                var idBlock = idBlocks[i];
              
                // ToList runs each block's query at once. An id that repeats within a block gives
                // one row, an id that repeats across blocks gives one row per block, and ids with
                // no row are skipped.
                businessEvents.AddRange(
                    uow.GetTable<BusinessEvent>()
                    .Where(be => idBlock.Contains(be.RecordID))
                    .ToList()
                );
            }

            return businessEvents;
        }
    }
}
