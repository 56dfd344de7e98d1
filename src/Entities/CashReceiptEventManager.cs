/*
 * Loads a cash receipt event by record id from a single SQL query row and returns a cached
 * instance when one matches that row's change counter. Otherwise it builds the event from its
 * lines, event properties and payment details, then caches it. The steps must run in order: build
 * the lines, create the event, attach it to the context, and only then load tax transactions. The
 * template manager class adds only a constructor over its base.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Services.API.Templates;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class CashReceiptEventManager : BusinessEventManager<ISAPICashReceiptEvent, CashReceiptEvent>, ICashReceiptEventManager
    {
        public CashReceiptEventManager(IUnitOfWork dc)
            : base(dc)
        { }

        public override ISAPICashReceiptEvent GetItemById(int id)
        {
            var connection = UnitOfWork.Connection;

            // Sent with the id as the query's tranCode parameter; it is the only thing that
            // differs from an unfiltered lookup by record id.
            const int tranCodeCashReceipt = 5;
            var connectionResult = connection.Query(SqlQueries.Init(connection).CashReceiptEvent_SelectById, new { recordId = id, tranCode = tranCodeCashReceipt }).FirstOrDefault();

            // Get a timestamp for the immuteable fields so that we can detect whether those fields have changed.
            if (connectionResult == null)
                return null;

            // The ChangeCtr bytes become a ulong version, which is passed with the id to
            // GetFromCache; a non-null result is returned as is, skipping all loading below.
            var immuteableTimestamp = ((byte[])connectionResult.ChangeCtr).ToUlong();
            var existingCachedItem = this.UnitOfWork.GetFromCache<CashReceiptEvent>(id, immuteableTimestamp);
            if (existingCachedItem != null)
                return existingCachedItem;

            //we need to load the lines before instanciating the event to force taxtransactions retrive to be attached to the context.TK-116468!!!
            var lines = new List<CashReceiptEventLineBase>();
            // The returned collection is cast back to List, so a CreateBusinessEventLines override
            // returning any other type would throw InvalidCastException here.
            lines = (List<CashReceiptEventLineBase>)CreateBusinessEventLines(id, connection, lines);

            CashReceiptEvent businessEvent = CashReceiptEvent.CreateFromDynamic(connectionResult, new NotifyingHashSet<CashReceiptEventLineBase>(lines));
            //we need to attach the event before attempting to process taxCode.TK-116468
            TryAttachToContext<BusinessEvent>(businessEvent);
            LazyLoadTaxTransactions(lines);

            CreateEventPropertiesForObject(businessEvent, id, connection, true);
            CreatePaymentDetails(businessEvent, connection);

            foreach (var item in lines)
            {
                // Each line gets its parent only after properties and payment details are built,
                // so every line sees the finished event.
                item.UpdateParent(businessEvent);
            }

            ((BusinessObject)businessEvent).InvokeOnLoaded();

            // Cached after InvokeOnLoaded, so a later call whose change counter matches gets this
            // fully loaded instance.
            this.UnitOfWork.InsertIntoCache(businessEvent);

            return businessEvent;

        }
    }

    public class CashReceiptEventTemplateManager : BusinessEventTemplateManager<ISAPICashReceiptEventTemplate,CashReceiptEventTemplate>, ICashReceiptEventTemplateManager
    {
        public CashReceiptEventTemplateManager(IUnitOfWork dc)
            : base(dc)
        {}
    }
}
