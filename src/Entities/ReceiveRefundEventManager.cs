/*
 * Loads a receive-refund event by id, with the unit of work's cache in front of a full load. After
 * reading the event row and checking the cache with its change counter, it builds the
 * purchase-refund lines, creates and attaches the event, loads its dependent data, links the lines
 * back, and caches the result.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class ReceiveRefundEventManager : BusinessEventManager<ISAPIReceiveRefundEvent, ReceiveRefundEvent>
                                           , IReceiveRefundEventManager
    {
        public ReceiveRefundEventManager(IUnitOfWork dc) : base(dc)
        {
        }

        public override ISAPIReceiveRefundEvent GetItemById(int id)
        {
            DbConnection cn = ((IDataContext)UnitOfWork).Connection;

            // Sent with the id as a query parameter; when no row matches, the method returns null.
            const int templateType = 15;
            var results = cn.Query<dynamic>(SqlQueries.Init(cn).BusinessEvent_SelectByRecordId
                                          , new { Id = id, TemplateType = templateType });

            var firstResult = results.FirstOrDefault();
            if (firstResult == null)
                return null;

            // The change counter read from the row is passed with the id to the cache lookup.
            var changeCtr = ((byte[])firstResult.ChangeCtr).ToUlong();
            var cachedItem = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<ReceiveRefundEvent>(id, changeCtr);
            if (cachedItem != null)
                return cachedItem;

            List<ReceiveRefundForPurchaseEventLine> businessEventDependents = new List<ReceiveRefundForPurchaseEventLine>();
            // The result is cast back to List, so any other returned collection type would throw
            // InvalidCastException.
            businessEventDependents = (List<ReceiveRefundForPurchaseEventLine>)CreateBusinessEventLines(id, cn, businessEventDependents);

            ReceiveRefundEvent businessEvent = (ReceiveRefundEvent)ReceiveRefundEvent.CreateFromDynamic(firstResult
                                                                                 , new NotifyingHashSet<ReceiveRefundForPurchaseEventLine>(businessEventDependents));
            // Attached to the context before tax transactions, properties and payment details are
            // loaded.
            TryAttachToContext<BusinessEvent>(businessEvent);

            LazyLoadTaxTransactions(businessEventDependents);
            CreateEventPropertiesForObject(businessEvent, id, cn, true);
            CreatePaymentDetails(businessEvent, cn);

            // Each line gets its parent only now, because lines are built before the event.
            foreach (ReceiveRefundForPurchaseEventLine line in businessEventDependents)
            {
                line.UpdateParent(businessEvent);
            }

            // Raised after the full load, before the event is placed in the cache.
            businessEvent.InvokeOnLoaded();
            ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(businessEvent);

            return businessEvent;
        }
    }
}
