/*
 * Loads a general accounting event by record id through one SQL query and reuses the cached
 * instance when the row's change counter matches. Otherwise it builds the lines, creates and
 * attaches the event, loads tax transactions, adds event properties, sets line parents and caches
 * the result. Unlike the cash receipt manager, it loads no payment details.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;
using System.Data;
using System.Data.Common;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.Events;
using Dapper;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class GeneralAccountingEventManager : BusinessEventManager<ISAPIGeneralAccountingEvent, GeneralAccountingEvent>, IGeneralAccountingEventManager
    {
        public GeneralAccountingEventManager(IUnitOfWork dc)
            : base(dc)
        { }

        public override ISAPIGeneralAccountingEvent GetItemById(int id)
        {
            DbConnection connection = UnitOfWork.Connection;
            // Passed as the TemplateType parameter of BusinessEvent_SelectByRecordId, together
            // with the id.
            const int tranCode = 2;
            var connectionResult = connection.Query(SqlQueries.Init(connection).BusinessEvent_SelectByRecordId, new { Id = id, TemplateType = tranCode }).FirstOrDefault();

            // Get a timestamp for the immuteable fields so that we can detect whether those fields have changed.
            if (connectionResult == null)
                return null;

            // The counter is the cache version: an unchanged value returns the earlier instance,
            // and a changed one forces a full reload below.
            var immuteableTimestamp = ((byte[])connectionResult.ChangeCtr).ToUlong();
            var existingCachedItem = UnitOfWork.GetFromCache<GeneralAccountingEvent>(id, immuteableTimestamp);
            if (existingCachedItem != null)
                return existingCachedItem;

            //we need to load the lines before instanciating the event to force taxtransactions retrive to be attached to the context.TK-116468!!!            
            var lines = new List<GeneralAccountingEventLine>();
            // The cast to List throws if CreateBusinessEventLines returns a different collection
            // type.
            lines = (List<GeneralAccountingEventLine>)CreateBusinessEventLines(id, connection, lines);

            GeneralAccountingEvent businessEvent = GeneralAccountingEvent.CreateFromDynamic(connectionResult, new NotifyingHashSet<GeneralAccountingEventLine>(lines));
            //we need to attach the event before attempting to process taxCode.TK-116468
            TryAttachToContext<BusinessEvent>(businessEvent);
            LazyLoadTaxTransactions(lines);

            CreateEventPropertiesForObject(businessEvent, id, connection, true);

            foreach (var item in lines)
            {
                // Parents are set only after the event's properties exist, after the lines were
                // already used to create the event.
                item.UpdateParent(businessEvent);
            }

            ((BusinessObject)businessEvent).InvokeOnLoaded();

            // Inserted after InvokeOnLoaded so that the cache holds only fully loaded events.
            this.UnitOfWork.InsertIntoCache(businessEvent);

            return businessEvent;
        }        
    }
}
