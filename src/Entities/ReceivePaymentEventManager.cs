/*
 * Loads a receive-payment event by id, with the unit of work's cache in front of a full load. It
 * reads the event row, checks the cache against that row's change counter, and on a miss builds
 * the lines, creates and attaches the event, loads its dependent data, and caches it.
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
    public class ReceivePaymentEventManager : BusinessEventManager<ISAPIReceivePaymentEvent
                                                                 , ReceivePaymentEvent>
                                            , IReceivePaymentEventManager
    {
        public ReceivePaymentEventManager(IUnitOfWork dc) : base(dc)
        {
        }

        public override ISAPIReceivePaymentEvent GetItemById(int id)
        {
            DbConnection cn = ((IDataContext)UnitOfWork).Connection;

            // Sent with the id as a query parameter; when no row matches, the method returns null.
            const int templateType = 11;
            var results = cn.Query<dynamic>(SqlQueries.Init(cn).BusinessEvent_SelectByRecordId
                                          , new { Id = id, TemplateType = templateType });

            var firstResult = results.FirstOrDefault();
            if (firstResult == null)
                return null;

            // The row's change counter is passed with the id to the cache lookup, so the cache is
            // consulted only after the current row has been read.
            var changeCtr = ((byte[])firstResult.ChangeCtr).ToUlong();
            var cachedItem = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<ReceivePaymentEvent>(id, changeCtr);
            if (cachedItem != null)
                return cachedItem;

            List<ReceivePaymentEventLineBase> businessEventDependents = new List<ReceivePaymentEventLineBase>();
            // The result is cast back to List, so any other returned collection type would throw
            // InvalidCastException.
            businessEventDependents = (List<ReceivePaymentEventLineBase>)CreateBusinessEventLines(id, cn, businessEventDependents);

            var businessEvent = (ReceivePaymentEvent)ReceivePaymentEvent.CreateFromDynamic(firstResult
                                                                                 , new NotifyingHashSet<ReceivePaymentEventLineBase>(businessEventDependents));

            // Attached to the context before tax transactions, event properties and payment
            // details are loaded onto it.
            TryAttachToContext<BusinessEvent>(businessEvent);

            LazyLoadTaxTransactions(businessEventDependents);
            CreateEventPropertiesForObject(businessEvent, id, cn, true);
            CreatePaymentDetails(businessEvent, cn);

            // Lines are created before their event exists, so each back-reference is set only now.
            foreach (ReceivePaymentEventLineBase line in businessEventDependents)
            {
                line.UpdateParent(businessEvent);
            }

            // Raised only after every part is loaded; the finished event is then cached for later
            // lookups.
            businessEvent.InvokeOnLoaded();
            ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(businessEvent);

            return businessEvent;
        }
    }
}
