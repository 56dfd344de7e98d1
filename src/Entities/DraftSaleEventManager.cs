/*
 * Loads one draft sale event by id through the unit of work's connection with Dapper, returning a
 * cached instance when the cache holds one for the row's change counter. Otherwise it builds the
 * event from its row, its lines, optional terms and event properties, attaches it, signals that
 * loading finished, and inserts it into the cache.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class DraftSaleEventManager : DraftEntityManager<ISAPIDraftSaleEvent, DraftSaleEvent>, IDraftSaleEventManager
    {
        public DraftSaleEventManager(IUnitOfWork dc) : base(dc)
        {
        }

        public override ISAPIDraftSaleEvent GetItemById(int id)
        {
            var conn = ((IDataContext)UnitOfWork).Connection;
            // No row for the id gives null before any cache or line work.
            var eventMap = conn.Query<dynamic>(SqlQueries.Init(conn).DraftSaleEvent_SelectById, new {id}).FirstOrDefault();
            if (eventMap == null) return null;

            // The row's ChangeCtr bytes become a ulong, which is passed with the id to the cache
            // lookup.
            var ctr = ((byte[])eventMap.ChangeCtr).ToUlong();
            var found = ((ICacheableBusinessObjectContext) UnitOfWork).GetFromCache<DraftSaleEvent>(id, ctr);
            if (found != null) return found;

            var lines = new List<DraftSaleEventLineBase>();
            // Lines are loaded before their event exists; their parent is set further down.
            lines = (List<DraftSaleEventLineBase>) CreateDraftEntityLines(id, conn, lines);      

            var termsId = (int?) eventMap.TermsId;
            Term terms = null;
            // Terms are queried only when TermsId is not null; otherwise the event gets null
            // terms.
            if (termsId != null)
            {
                var termsDb = conn.Query<dynamic>(SqlQueries.Init(conn).Term_Select, new { id = termsId}).FirstOrDefault();
                terms = Term.CreateFromDynamic(termsDb);
            }


            DraftSaleEvent draftSaleEvent = DraftSaleEvent.CreateFromDynamic(eventMap, new NotifyingHashSet<DraftSaleEventLineBase>(lines), terms);
            this.TryAttachToContext(draftSaleEvent);
            CreateEventPropertiesForObject(draftSaleEvent, id, conn, true);

            // Each line gets the built event as its parent before the loaded notification fires.
            foreach (var line in lines) line.UpdateParent(draftSaleEvent);
            draftSaleEvent.InvokeOnLoaded();

            ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(draftSaleEvent);

            return draftSaleEvent;
        }
    }
}
