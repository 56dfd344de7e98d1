/*
 * Loads purchase orders from the database through Dapper and assembles them into PurchaseOrder
 * objects. A single-order lookup queries the order row, returns a cached order when one matches
 * the row's change counter, and otherwise builds the lines, the terms and the properties. Each
 * line's numeric Type is mapped to a line class, and each property's filled value column picks its
 * property class. The finished order is attached to the unit of work, becomes the parent of its
 * lines, and is cached.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class PurchaseOrderManager :
        BusinessObjectManager<ISAPIPurchaseOrder, PurchaseOrder>, IPurchaseOrderManager
    {
        /// <summary>
        /// Stored Type of the purchase order lines. Each value is the _TypeId of the class its case
        /// in CreateDynamicOrderLineTypes builds (the names do not follow the classes).
        /// </summary>
        private enum Lines
        {
            Rounding = 2,
            Subtotal = 3,
            Financial = 4,
            Item = 5,
            Header = 6,
            Freight = 7,
            StandardRounding = 8,
            Misc = 10,
            Job = 11
        }

        public PurchaseOrderManager(IUnitOfWork dc) : base(dc)
        {
        }

        /// <summary>
        /// Reads through the unit of work's PurchaseOrder table rather than the Dapper path below,
        /// and returns null when no record has that RecordID.
        /// </summary>
        public override ISAPIPurchaseOrder GetItemById(int id)
        {
            return UnitOfWork.GetTable<PurchaseOrder>(false).FirstOrDefault(x => x.RecordID == id);
        }

        /// <summary>
        /// Returns null when the back-order query finds no row; otherwise returns one order, cached
        /// or freshly built.
        /// </summary>
        public ISAPIPurchaseOrder GetPurchaseOrdersByBackOrderPurchaseEventId(int purchaseEventId)
        {
            return
                ExecuteAndCreateSingleObjectFromSql(SqlQueries.Init(UnitOfWork.Connection).PurchaseOrder_SelectByBackOrderId, purchaseEventId);
        }

        /// <summary>
        /// The cache is checked with the passed id, not po.RecordID, together with the row's
        /// ChangeCtr bytes converted to a ulong. On a hit, no lines, terms or properties are
        /// queried.
        /// </summary>
        private ISAPIPurchaseOrder ExecuteAndCreateSingleObjectFromSql(string poSql, int id)
        {
            var dbConnection = UnitOfWork.Connection;

            dynamic po = dbConnection.Query(poSql, new {Id = id}).FirstOrDefault();

            if (po == null) return null;

            var ctr = ((byte[]) po.ChangeCtr).ToUlong();
            var foundOrder = UnitOfWork.GetFromCache<PurchaseOrder>(id, ctr);

            if (foundOrder != null) return foundOrder;

            NotifyingHashSet<PurchaseOrderLineBase> lines = new NotifyingHashSet<PurchaseOrderLineBase>();
            // Because po.RecordID is dynamic, this call is bound at run time and returns dynamic.
            // The assignment back to a NotifyingHashSet works because the method returns the same
            // set it was given.
            lines = CreatePurchaseOrderLines(po.RecordID, dbConnection, lines);

            // We need to join to a different DTO to save on the handling in 
            // Dapper to get at the Rowversion field on Terms
            dynamic term = dbConnection.Query(SqlQueries.Init(dbConnection).Term_Select, new { id = (int) po.TermsId }).FirstOrDefault();
            var loadedTemr = Term.CreateFromDynamic(term);

            // Lines and terms must exist before the order is built, because CreateFromDynamic
            // takes them as arguments.
            PurchaseOrder order = PurchaseOrder.CreateFromDynamic(po, lines, loadedTemr);

            // Properties are loaded with the passed id, the same key used for the cache lookup.
            CreateOrderPropertiesForObject(order, id, dbConnection);
            TryAttachToContext(order, true);

            // Runs only after the order exists, so each line can be given the order as its parent.
            foreach (var line in lines)
            {
                line.UpdateParent(order);
            }

            // Caching happens last, so only a fully assembled order with parented lines is stored.
            UnitOfWork.InsertIntoCache(order);
            return order;
        }

        /// <summary>
        /// Adds one typed line per row returned for the order to the given collection and hands
        /// back that same collection. If no rows are found, the collection is returned unchanged.
        /// </summary>
        private ICollection<PurchaseOrderLineBase> CreatePurchaseOrderLines(
            int id, System.Data.Common.DbConnection connection,
            ICollection<PurchaseOrderLineBase> OrderLineBases)
        {
            IEnumerable<dynamic> dbLines = connection.Query(
                SqlQueries.Init(connection).PurchaseOrderLines_Select, new {Id = id});

            foreach (dynamic dynamicOrderLine in dbLines)
            {
                PurchaseOrderLineBase dynamicOrderLineType = CreateDynamicOrderLineTypes(dynamicOrderLine);
                TryAttachToContext(dynamicOrderLineType, false);

                // Need to eager load the TaxTransactionComponents
                var taxLine = dynamicOrderLineType as PurchaseOrderFinancialLine;
                if (taxLine != null)
                {
                    var ttc = taxLine.TaxTransaction;
                    if (taxLine.TaxTransaction != null)
                    {
                        var tc = taxLine.TaxTransaction.TaxTransactionComponent.ToList();
                    }
                }
                OrderLineBases.Add(dynamicOrderLineType);
            }

            return OrderLineBases;
        }

        /// <summary>
        /// The mapping follows the Lines enum values. For example, a row with Type 7 casts to
        /// Lines.Freight and builds a PurchaseOrderItemLine. Type 8 throws, and any value outside
        /// the enum, such as 1 or 9, reaches the default case and throws.
        /// </summary>
        private PurchaseOrderLineBase CreateDynamicOrderLineTypes(dynamic dynamicOrderLine)
        {
            switch ((Lines) dynamicOrderLine.Type)
            {
                case Lines.Item:
                    return PurchaseOrderLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Freight:
                    return PurchaseOrderItemLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Misc:
                    return PurchaseOrderMiscellaneousLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Job:
                    return PurchaseOrderProfessionalLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Header:
                    return PurchaseOrderFreightLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Rounding:
                    return PurchaseOrderHeaderLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.StandardRounding:
                    throw new HuxleyApplicationException("PurchaseOrder rounding lines shouldn't exist...");

                case Lines.Subtotal:
                    return PurchaseOrderSubTotalLine.CreateFromDynamic(dynamicOrderLine);

                case Lines.Financial:
                    return PurchaseOrderFinancialLine.CreateFromDynamic(dynamicOrderLine);

                default:
                    throw new HuxleyApplicationException("Incorrect type found from search");
            }
        }

        /// <summary>
        /// Builds a new property set from the query and assigns it to the order, replacing any set
        /// the order already held. Rows for which no property class is chosen are skipped.
        /// </summary>
        protected void CreateOrderPropertiesForObject(PurchaseOrder order, int id, System.Data.Common.DbConnection connection)
        {
            IEnumerable<dynamic> properties = connection.Query(SqlQueries.Init(connection).PurchaseOrderProperty_Select, new {Id = id});

            NotifyingHashSet<PurchaseOrderProperty> eventProperties = new NotifyingHashSet<PurchaseOrderProperty>();

            foreach (var property in properties)
            {
                PurchaseOrderProperty correctTypeObject = GetEventPropertyCorrectType(property, order);
                if (correctTypeObject == null)
                    continue;

                // The order is injected before the property is added to the set and attached to
                // the unit of work.
                correctTypeObject.InjectPurchaseOrder(order);

                eventProperties.Add(correctTypeObject);

                TryAttachToContext(correctTypeObject, false);
            }
            order.PurchaseOrderProperty = eventProperties;
        }

        /// <summary>
        /// Each check overwrites the previous result, so when several value columns are non-null
        /// the last one wins: DateTime over Float over Bool over Int over String. If every column
        /// is null, null is returned and nothing is attached.
        /// </summary>
        private PurchaseOrderProperty GetEventPropertyCorrectType(dynamic eventProperty, PurchaseOrder order)
        {
            PurchaseOrderProperty eventPropertyReturnType = null;
            
            if (eventProperty.ValueString != null)
                eventPropertyReturnType = PurchaseOrderPropertyString.CreateFromDynamic(eventProperty, order);

            if (eventProperty.ValueInt != null)
                eventPropertyReturnType = PurchaseOrderPropertyInt.CreateFromDynamic(eventProperty, order);

            if (eventProperty.ValueBool != null)
                eventPropertyReturnType = PurchaseOrderPropertyBool.CreateFromDynamic(eventProperty, order);

            if (eventProperty.ValueFloat != null)
                eventPropertyReturnType = PurchaseOrderPropertyFloat.CreateFromDynamic(eventProperty, order);

            if (eventProperty.ValueDateTime != null)
                eventPropertyReturnType = PurchaseOrderPropertyDateTime.CreateFromDynamic(eventProperty, order);

            if (eventPropertyReturnType != null)
                TryAttachToContext(eventPropertyReturnType, false);

            return eventPropertyReturnType;
        }
    }
}
