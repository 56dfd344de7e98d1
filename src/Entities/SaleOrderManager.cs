/*
 * Loads sale orders from the database with Dapper queries on the unit of work's connection and
 * rebuilds them as business objects. GetItemById reads the header row and asks a cache keyed by id
 * and change counter for the order. On a miss it builds the lines, terms and properties, attaches
 * each object to the context, links the lines back to the order and caches the result. Two smaller
 * lookups ask whether another order on a card already uses a reference, and whether an order with
 * a given event id exists.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.ValidationFramework;

using VALNEVIK.Huxley.Utilities.Collections;
using Dapper;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Helpers;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleOrderManager : BusinessObjectManager<ISAPISaleOrder, SaleOrder>, ISaleOrderManager
    {
        public SaleOrderManager(IUnitOfWork dc)
            : base(dc)
        {

        }

        /// <summary>
        /// The header row is read before the cache is checked, because the cache lookup needs the
        /// row's change counter as well as the id.
        /// </summary>
        public override ISAPISaleOrder GetItemById(int id)
        {
            var connection = ((IDataContext)UnitOfWork).Connection;

            var record = connection.Query<dynamic>(SqlQueries.Init(connection).SaleOrder_Select, new { id }).FirstOrDefault();
            if (record == null)
            {
                // A missing row returns null before the cache is touched.
                return null;
            }
           
            // The change counter is stored as a byte array and is turned into a ulong so it can go
            // to the cache lookup.
            var ctr = ((byte[])record.ChangeCtr).ToUlong();

            var result = ((ICacheableBusinessObjectContext)UnitOfWork).GetFromCache<SaleOrder>(id, ctr);
            if (result != null)
            {
                return result;
            }
            
            var orderLines = new List<SaleOrderLineBase>();
            // CreateSaleOrderLines appends to the list it is given and returns that same list, so
            // the empty list created above is the one that gets filled.
            orderLines = CreateSaleOrderLines(id, connection, orderLines);

            int termsId = record.TermsId;
            // The terms row is found through the header's TermsId, and FirstOrDefault gives null
            // when no row matches.
            dynamic terms = connection.Query<dynamic>(SqlQueries.Init(connection).Term_Select, new { id = termsId }).FirstOrDefault();
            
            var orderTerms = Term.CreateFromDynamic(terms);

            result = SaleOrder.CreateFromDynamic(record, new NotifyingHashSet<SaleOrderLineBase>(orderLines), orderTerms);

            CreateOrderPropertiesForObject(result, id, connection);
            
            // Attaching, setting each line's parent and inserting into the cache all happen after
            // the order is fully built, so the cached object already has its lines, terms and
            // properties.
            TryAttachToContext(result);

            foreach (var line in orderLines)
            {
                // Lines are created before their order exists, so their back-reference can only be
                // set here, once the order has been built.
                line.UpdateParent(result);
            }

            ((ICacheableBusinessObjectContext)UnitOfWork).InsertIntoCache(result);
            return result;
        }

        private List<SaleOrderLineBase> CreateSaleOrderLines(int id, DbConnection connection, List<SaleOrderLineBase> orderLineBases)
        {
            var dynamicOrderLines = connection.Query<dynamic>(SqlQueries.Init(connection).SaleOrderLines_Select, new { id });
            foreach (var orderLine in dynamicOrderLines)
            {
                // The row's Type column decides which concrete line class is built; see
                // CreateDynamicOrderLineTypes.
                var line = (SaleOrderLineBase)CreateDynamicOrderLineTypes(orderLine);
                
                TryAttachToContext(line);
                var finLine = line as SaleOrderFinancialLine;

                if (finLine != null)
                {
                    if (finLine.TaxTransaction != null)
                    {
                        // The list is thrown away; the call only forces the tax components of
                        // financial lines to be enumerated while the order is loading.
                        finLine.TaxTransaction.TaxTransactionComponent.ToList();
                    }
                }

                orderLineBases.Add(line);
            }

            return orderLineBases;
        }

        private SaleOrderLineBase CreateDynamicOrderLineTypes(dynamic dynamicOrderLine)
        {
            // Type is read as an int and cast to DtoType. Rounding lines and values not listed
            // below throw instead of giving a line.
            int type = dynamicOrderLine.Type;

            switch ((DtoType)type)
            {
                case DtoType.OrderHeaderLine: return SaleOrderLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderItemLine: return SaleOrderItemLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderMiscLine: return SaleOrderMiscellaneousLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderProfessionalLine: return SaleOrderProfessionalLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderTimeBillingLine: return SaleOrderTimeBillingLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderAdjustmentLine: return SaleOrderAdjustmentLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderFinancialLine: return SaleOrderFinancialLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderFreightLine: return SaleOrderFreightLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderHeaderOnlyLine: return SaleOrderHeaderLine.CreateFromDynamic(dynamicOrderLine);
                case DtoType.OrderRoundingLine: throw new HuxleyApplicationException("SaleOrder rounding lines shouldn't exist...");
                case DtoType.OrderSubTotalLine: return SaleOrderSubTotalLine.CreateFromDynamic(dynamicOrderLine);
                default:
                    throw new HuxleyApplicationException("Incorrect type found from search");
            }
        }

        /// <summary>
        /// Replaces the order's property set with a new one holding every stored property that has
        /// a value, each given a back-reference to the order.
        /// </summary>
        protected void CreateOrderPropertiesForObject(SaleOrder order, int id, DbConnection connection)
        {
            // Each property row becomes a typed property. Rows with no value column set come back
            // as null and are skipped, so they never reach the new set.
            var events = connection.Query<dynamic>(SqlQueries.Init(connection).SaleOrderProperty_Select, new { id });
            var collectionEvents = new NotifyingHashSet<SaleOrderProperty>();
            foreach (var eventProperty in events)
            {
                var createdEvent = (SaleOrderProperty) GetEventPropertyCorrectType(eventProperty, order);
                if (createdEvent == null)
                {
                    continue;
                }
                createdEvent.InjectSaleOrder(order);

                collectionEvents.Add(createdEvent);

                TryAttachToContext(createdEvent);
            }

            order.SaleOrderProperty = collectionEvents;
        }

        private SaleOrderProperty GetEventPropertyCorrectType(dynamic eventProperty, SaleOrder order)
        {
            SaleOrderProperty soe = null;
            // These checks are not exclusive: when a row has more than one value column set, the
            // last matching type wins, in the order string, int, bool, float, date-time. When none
            // is set, null is returned unattached and the caller skips the row.
            if (eventProperty.ValueString != null)
            {
                soe = SaleOrderPropertyString.CreateFromDynamic(eventProperty, order);
            }

            if (eventProperty.ValueInt != null)
            {
                soe = SaleOrderPropertyInt.CreateFromDynamic(eventProperty, order);
            }

            if (eventProperty.ValueBool != null)
            {
                soe = SaleOrderPropertyBool.CreateFromDynamic(eventProperty, order);
            }

            if (eventProperty.ValueFloat != null)
            {
                soe = SaleOrderPropertyFloat.CreateFromDynamic(eventProperty, order);
            }

            if (eventProperty.ValueDateTime != null)
            {
                soe = SaleOrderPropertyDateTime.CreateFromDynamic(eventProperty, order);
            }
            
            if (soe != null)
            {
                TryAttachToContext(soe);
            }
            return soe;
        }

        /// <summary>
        /// Passes the reference, card id and the record id to exclude to the duplicate-reference
        /// query. It returns the first string the query yields, or null when it yields no rows.
        /// </summary>
        public string GetDuplicateEventIdByCustomerPO(string referenceForCard, int cardId, int excludeRecordId)
        {
            var connection = ((IDataContext)UnitOfWork).Connection;

            return connection.Query<string>(
                    SqlQueries.Init(connection).SaleOrder_SelectDuplicateReferenceForCard,
                        new { referenceForCard, cardId, excludeRecordId }).FirstOrDefault();
        }

        public bool DoesOrderExist(string eventId)
        {
            var connection = ((IDataContext)UnitOfWork).Connection;
            var isSaleOrderPresent = connection.Query<Int32>(
                    SqlQueries.Init(connection).SaleOrder_DoesOrderExist, new {eventId}
                ).FirstOrDefault();

            // Any nonzero result counts as true, so 3 gives true. When the query yields no rows,
            // FirstOrDefault gives 0 and the method returns false.
            return Convert.ToBoolean(isSaleOrderPresent);
        }
    }
}
