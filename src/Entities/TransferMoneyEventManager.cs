/*
 * Loads a transfer money event by record number with Dapper on the unit of work connection. When
 * the stored change counter matches a cached copy, that copy is returned. Otherwise the event is
 * rebuilt from its lines and properties and then cached.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class TransferMoneyEventManager : BusinessEventManager<ISAPITransferMoneyEvent, TransferMoneyEvent>,
                                             ITransferMoneyEventManager
    {
        public TransferMoneyEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPITransferMoneyEvent GetItemById(int id)
        {
            DbConnection conn = UnitOfWork.Connection;
            // Reads the event header row by record number and transfer event type; the row also
            // carries the change counter used for the cache check.
            var guid = conn.Query(SqlQueries.Init(conn).BusinessEvent_SelectByRecordId, new { Id = id, TemplateType = TransferMoneyEvent.TransferMoneyEvent_TypeId }).FirstOrDefault();

            // No header row means there is no transfer event with this id.
            if (guid == null)
                return null;
            // The change counter arrives as a byte array and is turned into a number, so a cached
            // copy is reused only while the row is unchanged.
            ulong ctr = ((byte[])guid.ChangeCtr).ToUlong();
            var fromCache = UnitOfWork.GetFromCache<TransferMoneyEvent>(id, ctr);
            if (fromCache != null) return fromCache;
            var linesA = new List<TransferMoneyEventLine>();
            // The result is cast back to List, so CreateBusinessEventLines must return that type
            // or the cast throws.
            linesA = (List<TransferMoneyEventLine>)CreateBusinessEventLines(id, conn, linesA);
            TransferMoneyEvent txn = TransferMoneyEvent.CreateFromDynamic(guid, new NotifyingHashSet<TransferMoneyEventLine>(linesA));

            this.TryAttachToContext<BusinessEvent>(txn);
            LazyLoadTaxTransactions(linesA);

            CreateEventPropertiesForObject(txn, id, conn, true);
            foreach (TransferMoneyEventLine l in linesA)
            {
                l.UpdateParent(txn);
            }
            // Loaded handlers run only once the lines, properties and parent links are in place,
            // and caching comes last.
            txn.InvokeOnLoaded();
            UnitOfWork.InsertIntoCache(txn);
            return txn;
        }
    }
}
