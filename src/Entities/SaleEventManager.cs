/*
 * Answers existence and duplicate questions about sale events by running named SQL queries through
 * Dapper on the unit of work's connection, and loads one full sale event by id. Loading reads the
 * header row first and returns a cached instance when the cache holds one for that id and change
 * counter. On a miss it builds the lines, then the event, then tax transactions, properties,
 * payment schedules and e-invoice events. It then points each line at the event, fires the loaded
 * hook and caches the result. The private loaders take the connection already opened by their
 * caller.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleEventManager : BusinessEventManager<ISAPISaleEvent, SaleEvent>, ISaleEventManager
    {
        public SaleEventManager(BusinessLayer.Core.IUnitOfWork dc) : base(dc)
        {
        }

        /// <summary>
        /// Determines if an event exists with a given event identifier.
        /// </summary>
        /// <param name="eventId">The event identifier.</param>
        /// <returns></returns>
        public bool IsEventAvailable(string eventId)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;
            // Single throws if the count query returns no row or more than one; the method returns
            // true whenever at least one matching row is counted.
            var count = SqlMapper.Query<int>(connection, SqlQueries.Init(connection).SaleEvent_SelectCountByDescription,
                param: new { eventId }).Single();
            return count != 0;
        }

        /// <summary>
        /// Determines if an event exists with a given event ID.
        /// </summary>
        /// <param name="eventId">The event ID.</param>
        /// <returns></returns>
        public bool DoesEventExist(string eventId)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;
            // FirstOrDefault yields 0 when the query returns no rows, which converts to false; any
            // nonzero first value converts to true.
            return Convert.ToBoolean(SqlMapper.Query<int>(connection, SqlQueries.Init(connection).Sale_DoesSaleExist,
                param: new { eventId }).FirstOrDefault());
        }

        /// <summary>
        /// Returns the lowest candidate the database does not report as used, or null when the list
        /// is empty or every candidate is used. For example, candidates S003, S001 and S002 with
        /// S001 used leave S003 and S002, so S002 is returned. Ordering is by string, so "10" sorts
        /// before "9".
        /// </summary>
        public string GetNextUnusedEventIdInSequence(List<string> eventIds)
        {
            var connection = UnitOfWork.As<HuxleyDataContext>().Connection;
            var usedEventIds = SqlMapper.Query<string>(connection,
                SqlQueries.Init(connection).Sale_SelectEventIdsExist, param: new { eventIds });

            return eventIds.Except(usedEventIds).OrderBy(e => e).FirstOrDefault();
        }

        /// <summary>
        /// Determines if an event exists with a given event identifier, excluding a specific record identifier.
        /// </summary>
        /// <param name="eventId">The event identifier.</param>
        /// <param name="recordIdToExclude">The record identifier to exclude.</param>
        /// <returns>true if event is available, otherwise false.</returns>
        public bool IsEventAvailable(string eventId, int recordIdToExclude)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;
            // Same count rule as the single-argument overload, with one record id left out of the
            // count.
            var count = SqlMapper.Query<int>(connection, SqlQueries.Init(connection).SaleEvent_SelectCountByDescription_ButNot,
                param: new { recordIdToExclude, eventId }).Single();
            return count != 0;
        }

        /// <summary>
        /// Gets the event identifier for an event which references the given <see cref="SaleEventRelatedData.ReferenceForCard "/>.
        /// </summary>
        /// <param name="referenceForCard">The reference for card.</param>
        /// <param name="cardId">Only searches records with the given CardId.</param>
        /// <param name="excludeRecordId">Excludes an existing record from the search.</param>
        /// <returns></returns>
        public string GetDuplicateEventIdByCustomerPO(string referenceForCard, int cardId, int excludeRecordId)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;
            // Returns the first matching event id, or null when no other record on that card uses
            // the reference.
            return SqlMapper.Query<string>(connection, SqlQueries.Init(connection).SaleEvent_SelectDuplicateReferenceForCard,
                param: new { referenceForCard, cardId, excludeRecordId }).FirstOrDefault();
        }
        public override ISAPISaleEvent GetItemById(int id)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;

            // Only the header row is read here; lines and child collections are loaded below, and
            // only when the cache has no match.
            dynamic record = SqlMapper.Query<dynamic>(connection, SqlQueries.Init(connection).SaleEvent_SelectById, param: new { id })
                .FirstOrDefault();
            if (record == null)
                return null;

            // The stored counter comes back as a byte array and is turned into a number, then
            // passed with the id to the cache lookup.
            ulong changeCtr = ((byte[])record.ChangeCtr).ToUlong();
            var cachedItem = UnitOfWork.As<Core.ICacheableBusinessObjectContext>().GetFromCache<SaleEvent>(id, changeCtr);
            if (cachedItem != null)
                return cachedItem;

            var lines = new List<SaleEventLineBase>();
            // The cast requires the base method to return a List; any other collection type throws
            // InvalidCastException.
            lines = (List<SaleEventLineBase>)CreateBusinessEventLines(id, connection, lines);

            SaleEvent businessEvent = SaleEvent.CreateFromDynamic(record, new NotifyingHashSet<SaleEventLineBase>(lines));
            // The event is attached before its child collections are loaded, and those children
            // are attached in turn as each loader builds them.
            TryAttachToContext<BusinessEvent>(businessEvent);

            LazyLoadTaxTransactions(lines);
            CreateEventPropertiesForObject(businessEvent, id, connection, true);
            LoadInvoicePaymentSchedules(businessEvent, id, connection);
            LoadEInvoiceEvents(businessEvent, id, connection);

            // Lines were created before the event existed, so each is linked to its parent only
            // now.
            foreach (var line in lines)
            {
                line.UpdateParent(businessEvent);
            }

            // The loaded hook and the cache insert run last, so the cached instance already holds
            // every loaded collection.
            businessEvent.InvokeOnLoaded();
            UnitOfWork.As<Core.ICacheableBusinessObjectContext>().InsertIntoCache(businessEvent);
            return businessEvent;
        }
        
        /// <summary>
        /// Attaches each e-invoice row and links it back to the event; the event's collection is
        /// replaced even when no rows are found.
        /// </summary>
        private void LoadEInvoiceEvents(SaleEvent evt, int id, System.Data.Common.DbConnection connection)
        {
            var invoiceEvents = new NotifyingHashSet<EInvoiceEvent>();
            var linesInDb = SqlMapper.Query<dynamic>(connection,
                SqlQueries.Init(connection).EInvoiceEvent_SelectById,
                    param: new { id });
            foreach (var line in linesInDb)
            {
                var evnt = EInvoiceEvent.CreateFromDynamic(line);
                TryAttachToContext(evnt);
                evnt.BusinessEvent = (BusinessEvent)evt;
                invoiceEvents.Add(evnt);
            }
            evt.EInvoiceEvent = invoiceEvents;
        }

        private void LoadInvoicePaymentSchedules(SaleEvent evt, int id, System.Data.Common.DbConnection connection)
        {
            var paymentSchedules = new NotifyingHashSet<InvoicePaymentSchedule>();
            var linesInDb = SqlMapper.Query<dynamic>(connection,
                SqlQueries.Init(connection).InvoicePaymentSchedule_SelectById,
                    param: new { id });
            foreach (var line in linesInDb)
            {
                // Rows for which CreateFromDynamic returns null are skipped and never attached.
                var _record = InvoicePaymentSchedule.CreateFromDynamic(line, evt);
                if (_record != null)
                {
                    TryAttachToContext(_record);
                    paymentSchedules.Add(_record);
                }
            }
            evt.InvoicePaymentSchedule = paymentSchedules;
        }

        public override bool ItemExists(int id)
        {
            var connection = UnitOfWork.As<IDataContext>().Connection;
            // An empty result gives 0 and so false; any nonzero first value gives true.
            return Convert.ToBoolean(SqlMapper.Query<int>(connection, SqlQueries.Init(connection).SaleEvent_SelectExistsRecordId,
                param: new { id }).FirstOrDefault());
        }
    }
}
