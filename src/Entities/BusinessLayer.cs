/*
 * Managers that load, look up and insert journal and purchase event records, each built on a
 * generic base manager and given the unit of work through its constructor. Most classes only hand
 * that unit of work to their base, so their behaviour comes from there. The journal managers find
 * a record by matching RecordID in the base Table. The purchase event manager reads an event by
 * SQL and checks a change counter against the unit of work's cache. On a miss it builds the lines,
 * properties and e-invoice events, links the lines to the event, raises the loaded notification
 * and caches the result.
 */
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Utilities.General;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Events;
using VALNEVIK.Huxley.Utilities.Collections;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class JournalLineManager : BusinessObjectManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIJournalLine, JournalLine>,
        VALNEVIK.Huxley.API.Entities.IJournalLineManager
    {
        public JournalLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override VALNEVIK.Huxley.Services.API.Entities.ISAPIJournalLine GetItemById(int id)
        {
            // SingleOrDefault gives null when no row has this RecordID and throws when more than
            // one does.
            return Table.SingleOrDefault(x => x.RecordID == id);
        }
    }

    /// <summary>
    /// A plain holder that pairs a transaction with a line number; it has no behaviour of its own.
    /// </summary>
    public class JournalTransactionLine : VALNEVIK.Huxley.API.Entities.IJournalTransactionLine
    {

        public JournalTransactionLine()
        {

        }

        public VALNEVIK.Huxley.API.Entities.IJournalTransaction Transaction { get; set; }

        public int LineNumber { get; set; }
    }

    public class JournalTransactionManager : BusinessObjectManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIJournalTransaction, JournalTransaction>, VALNEVIK.Huxley.API.Entities.IJournalTransactionManager
    {

        public JournalTransactionManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override VALNEVIK.Huxley.Services.API.Entities.ISAPIJournalTransaction GetItemById(int id)
        {
            return Table.SingleOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// The argument must be a concrete JournalTransaction and each of its lines a JournalLine,
        /// or the casts throw InvalidCastException before anything is inserted.
        /// </summary>
        public override bool InsertItem(VALNEVIK.Huxley.Services.API.Entities.ISAPIJournalTransaction journalTransaction)
        {

            // Lines exposed through the JournalLines interface property are copied into the
            // concrete JournalLine collection so that the base insert, which gets only the
            // transaction, sees them.
            foreach (VALNEVIK.Huxley.API.Entities.IJournalLine item in ((VALNEVIK.Huxley.API.Entities.IJournalTransaction)journalTransaction).JournalLines)
            {
                ((JournalTransaction)journalTransaction).JournalLine.Add((JournalLine)item);
            }

            return base.InsertItem(journalTransaction);
        }
    }

    /// <summary>
    /// Like the other line and template managers here, this class only passes the unit of work to
    /// its base manager.
    /// </summary>
    public class PurchaseEventFreightLineManager : BusinessLineManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventFreightLine, PurchaseEventFreightLine>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventFreightLineManager
    {
        public PurchaseEventFreightLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventFreightLineTemplateManager : BusinessLineTemplateManager<ISAPIPurchaseEventFreightLineTemplate, PurchaseEventFreightLineTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventFreightLineTemplateManager
    {
        public PurchaseEventFreightLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventHeaderLineManager : BusinessLineManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventHeaderLine, PurchaseEventHeaderLine>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventHeaderLineManager
    {
        public PurchaseEventHeaderLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventHeaderLineTemplateManager : BusinessLineTemplateManager<ISAPIPurchaseEventHeaderLineTemplate, PurchaseEventHeaderLineTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventHeaderLineTemplateManager
    {
        public PurchaseEventHeaderLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventItemLineManager : BusinessLineManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventItemLine, PurchaseEventItemLine>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventItemLineManager
    {
        public PurchaseEventItemLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventItemLineTemplateManager : BusinessLineTemplateManager<ISAPIPurchaseEventItemLineTemplate, PurchaseEventItemLineTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventItemLineTemplateManager
    {
        public PurchaseEventItemLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventLineManager : BusinessLineManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventLine, PurchaseEventLine>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventLineManager
    {
        public PurchaseEventLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventLineTemplateManager : BusinessLineTemplateManager<ISAPIPurchaseEventLineTemplate, PurchaseEventLineTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventLineTemplateManager
    {
        public PurchaseEventLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventManager : BusinessEventManager<ISAPIPurchaseEvent, PurchaseEvent>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventManager
    {
        public PurchaseEventManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        #region GetItemById

        /// <summary>
        /// The header row is read first so its change counter can be checked against the cache
        /// before any lines or related records are queried.
        /// </summary>
        public override ISAPIPurchaseEvent GetItemById(int id, bool attachToContext)
        {
            var sqlConnection = ((IDataContext)UnitOfWork).Connection;
            // Fixed access level sent with the id as a query parameter.
            var accessLevel = 7;
            // FirstOrDefault takes the first returned row, or null when the id has no row.
            var record = sqlConnection.Query(SqlQueries.Init(sqlConnection).PurchaseEvent_SelectById, new { id, accessLevel }).FirstOrDefault();

            if (record == null)
                return null;

            // The row's byte-array change counter becomes a ulong version for the cache lookup. A
            // cached copy is returned only when it matches this id and version.
            ulong changeVersion = ((byte[])record.ChangeCtr).ToUlong();

            var ret = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<PurchaseEvent>(id, changeVersion);
            // On a cache hit the cached event is returned as is, so the attachToContext choice has
            // no effect on that path.
            if (ret != null)
                return ret;

            var eventLines = new System.Collections.Generic.List<PurchaseEventLineBase>();

            // The result of CreateBusinessEventLines is cast back to List, so it must return a
            // List<PurchaseEventLineBase>.
            eventLines = (System.Collections.Generic.List<PurchaseEventLineBase>)CreateBusinessEventLines(id, sqlConnection, eventLines);

            ret = PurchaseEvent.CreateFromDynamic(record, new NotifyingHashSet<PurchaseEventLineBase>(eventLines));

            // When attaching, the whole event is attached as a BusinessEvent. Otherwise only its
            // lines are attached to the context.
            if (attachToContext)
            {
                TryAttachToContext<BusinessEvent>(ret);
            }
            else
            {
                foreach (var line in eventLines)
                {
                    TryAttachToContext(line);
                }
            }

            // Tax transactions, event properties and e-invoice events are loaded only after the
            // event object exists, because the last two are given ret.
            LazyLoadTaxTransactions(eventLines);
            CreateEventPropertiesForObject(ret, id, sqlConnection, attachToContext);
            LoadEInvoiceEvents(ret, id, sqlConnection);

            // Each line is pointed at its parent event after all related data has been loaded.
            foreach (var line in eventLines)
            {
                line.UpdateParent(ret);
            }

            // The loaded notification is raised before caching, so the cached copy has already
            // passed through any load handlers.
            ret.InvokeOnLoaded();

            ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(ret);

            return ret;
        }

        public override ISAPIPurchaseEvent GetItemById(int id)
        {
            // The single-argument overload always attaches the event to the context.
            return GetItemById(id, true);
        }

        /// <summary>
        /// Reads the e-invoice rows for the event id and attaches each one to the context. Each one
        /// gets a back-reference to the event. The event's EInvoiceEvent set is then replaced with
        /// this new set, which is empty when there are no rows.
        /// </summary>
        private void LoadEInvoiceEvents(PurchaseEvent evt, int id, System.Data.Common.DbConnection conn)
        {
            var set = new NotifyingHashSet<EInvoiceEvent>();

            foreach (dynamic dr in conn.Query(SqlQueries.Init(conn).EInvoiceEvent_SelectById, new { id }))
            {
                var ei = EInvoiceEvent.CreateFromDynamic(dr);
                TryAttachToContext(ei);
                ei.BusinessEvent = evt;
                set.Add(ei);
            }

            evt.EInvoiceEvent = set;
        }

        #endregion
    }

    /// <summary>
    /// A manager for subtotal lines with nothing beyond the base BusinessLineManager.
    /// </summary>
    public class PurchaseEventSubTotalLineManager : BusinessLineManager<VALNEVIK.Huxley.Services.API.Entities.ISAPIPurchaseEventSubTotalLine, PurchaseEventSubTotalLine>,
        VALNEVIK.Huxley.BusinessLayer.API.Managers.IPurchaseEventSubTotalLineManager
    {
        public PurchaseEventSubTotalLineManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    public class PurchaseEventSubTotalLineTemplateManager : BusinessLineTemplateManager<ISAPIPurchaseEventSubTotalLineTemplate, PurchaseEventSubTotalLineTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventSubTotalLineTemplateManager
    {
        public PurchaseEventSubTotalLineTemplateManager(IUnitOfWork dc)
            : base(dc)
        {
        }
    }

    /// <summary>
    /// A manager for purchase event templates that relies entirely on BusinessEventTemplateManager.
    /// </summary>
    public class PurchaseEventTemplateManager : BusinessEventTemplateManager<ISAPIPurchaseEventTemplate, PurchaseEventTemplate>,
        VALNEVIK.Huxley.API.Entities.IPurchaseEventTemplateManager
    {

        public PurchaseEventTemplateManager(IUnitOfWork dc)
            : base(dc)
        {

        }
    }
}
