/*
 * Loads one cash payment event by record id, reusing a cached instance when the row's change
 * counter matches. Otherwise it assembles the event from its row, lines, tax transactions and
 * properties, then caches it.
 */
namespace VALNEVIK.Huxley.BusinessLayer.Entities {
    using System.Collections.Generic;
    using System.Linq;
    using VALNEVIK.Huxley.API.Entities;
    using API.Managers;
    using Core;
    using Dapper;
    using Resources;
    using VALNEVIK.Huxley.DataAccessLayer.Data;
    using VALNEVIK.Huxley.Services.API.Events;
    using VALNEVIK.Huxley.Utilities.Collections;
    using VALNEVIK.Huxley.Utilities.General;


    public class CashPaymentEventManager : BusinessEventManager<ISAPICashPaymentEvent, CashPaymentEvent>, ICashPaymentEventManager {
        public CashPaymentEventManager(IUnitOfWork dc)
            : base(dc) {
        }


        public override ISAPICashPaymentEvent GetItemById(int id)
        {
            var connection = UnitOfWork.Connection;
            // FirstOrDefault gives null when no row has this id, and the next check turns that
            // into a null result.
            var result = connection.Query<dynamic>(SqlQueries.Init(connection).CashPaymentEvent_SelectById, new { RecordId = id }).FirstOrDefault();
            if (result == null)
            {
                return null;
            }

            // The change counter arrives as bytes and is converted to a number so the cache can
            // tell whether its copy is stale.
            ulong changeVersion = ((byte[])result.ChangeCtr).ToUlong();
            var cachedGeneratePayment = UnitOfWork.GetFromCache<CashPaymentEvent>(id, changeVersion);
            if (cachedGeneratePayment != null)
            {
                return cachedGeneratePayment;
            }

            var lines = new List<CashPaymentEventLineBase>();
            // The cast assumes CreateBusinessEventLines returns a List<CashPaymentEventLineBase>;
            // any other collection type throws InvalidCastException here.
            lines = (List<CashPaymentEventLineBase>)CreateBusinessEventLines(id, connection, lines);

            CashPaymentEvent obj = CashPaymentEvent.CreateFromDynamic(result, new NotifyingHashSet<CashPaymentEventLineBase>(lines));
            this.TryAttachToContext<BusinessEvent>(obj);
            LazyLoadTaxTransactions(lines);
            CreateEventPropertiesForObject(obj, id, connection, true);
            foreach (var line in lines)
            {
                line.UpdateParent(obj);
            }

            // Caching happens only after loading finishes, so a later call with an unchanged
            // counter gets the fully built event.
            obj.InvokeOnLoaded();
            UnitOfWork.InsertIntoCache(obj);

            return obj;
        }
    }
}
