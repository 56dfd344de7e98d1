/*
 * Loads sale quotes from the database into business objects and answers two lookup queries about
 * quotes. GetItemById reads the quote row first and returns a cached copy if one matches its
 * change counter. Otherwise it builds the lines, terms and properties from separate queries,
 * assembles the quote, links each line back to it, and caches the result. Every object built is
 * attached to the unit of work's context. All queries run through the unit of work's connection,
 * using SQL text from SqlQueries.Init for that connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using Dapper;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.BusinessLayer.Resources;
using VALNEVIK.Huxley.Services.API.OrderQuotes;
using VALNEVIK.Huxley.Utilities.Collections;
using VALNEVIK.Huxley.Utilities.General;

namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    public class SaleQuoteManager : BusinessObjectManager<ISAPISaleQuote, SaleQuote>, ISaleQuoteManager
    {
        public SaleQuoteManager(IUnitOfWork dc)
            : base(dc)
        {
        }

        public override ISAPISaleQuote GetItemById(int id)
        {
            // Returns null when no quote row has this id; nothing is built or cached in that case.
            var connection = UnitOfWork.Connection;

            dynamic quote = connection.Query(SqlQueries.Init(connection).SaleQuote_Select, new { SaleQuoteId = id }).FirstOrDefault();
            if (quote == null) return null;
            // The row's ChangeCtr bytes become a ulong version stamp, so a cached quote is reused
            // only while the stored row is unchanged.
            ulong timeStamp = ((byte[])quote.ChangeCtr).ToUlong();
            var existingQuote = UnitOfWork.GetFromCache<SaleQuote>(id, timeStamp);
            if (existingQuote != null) return existingQuote;

            List<SaleQuoteLineBase> lines = new List<SaleQuoteLineBase>();
            // CreateSaleQuoteLines appends to the list it is given and returns that same list.
            lines = CreateSaleQuoteLines(id, connection, lines);

            int termsId = quote.TermsId;
            dynamic terms = connection.Query(SqlQueries.Init(connection).Term_Select, new { id = termsId }).FirstOrDefault();

            // The lines exist before their parent quote, so their parent link is set further down,
            // once the quote has been created.
            existingQuote = SaleQuote.CreateFromDynamic(quote, new NotifyingHashSet<SaleQuoteLineBase>(lines), Term.CreateFromDynamic(terms));

            CreateQuotePropertiesForObject(existingQuote, id, connection);

            TryAttachToContext<SaleQuote>(existingQuote, false);

            foreach (var saleQuoteLineBase in lines)
            {
                // Each line is pointed back at the quote that now holds it.
                saleQuoteLineBase.UpdateParent(existingQuote);
            }

            // The quote is cached only after its lines, terms and properties are all in place, so
            // a later cache hit returns a complete object.
            UnitOfWork.InsertIntoCache(existingQuote);

            return existingQuote;
        }

        private List<SaleQuoteLineBase> CreateSaleQuoteLines(int id, System.Data.Common.DbConnection connection, List<SaleQuoteLineBase> quoteLineBases)
        {
            // Each row is turned into the concrete line class that matches its Type column,
            // attached to the context, then added in query order.
            var query = connection.Query(SqlQueries.Init(connection).SaleQuoteLines_Select, new { SaleQuoteId = id });
            foreach (var dynamicQuoteLine in query)
            {

                SaleQuoteLineBase saleQuote = CreateDynamicQuoteLineTypes(dynamicQuoteLine);
                TryAttachToContext<SaleQuoteLineBase>(saleQuote, false);
                if (saleQuote is SaleQuoteFinancialLine financialLine && financialLine.TaxTransaction != null)
                {
                    var taxTransactionComponent = financialLine.TaxTransaction.TaxTransactionComponent;
                    var taxTransactionComponents = taxTransactionComponent.ToList();
                }
                quoteLineBases.Add(saleQuote);
            }
            return quoteLineBases;
        }

        private SaleQuoteLineBase CreateDynamicQuoteLineTypes(dynamic dynamicQuoteLine)
        {
            // The numeric Type column selects the factory. Financial builds SaleQuoteLine and
            // DetailLine builds SaleQuoteFinancialLine.
            switch ((int)dynamicQuoteLine.Type)
            {
                case (int)SaleQuoteLineType.Financial:
                    return SaleQuoteLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Inventory:
                    return SaleQuoteItemLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Miscellaneous:
                    return SaleQuoteMiscellaneousLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Professional:
                    return SaleQuoteProfessionalLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.TimeBilling:
                    return SaleQuoteTimeBillingLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Adjustment:
                    return SaleQuoteAdjustmentLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.DetailLine:
                    return SaleQuoteFinancialLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Freight:
                    return SaleQuoteFreightLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Header:
                    return SaleQuoteHeaderLine.CreateFromDynamic(dynamicQuoteLine);
                case (int)SaleQuoteLineType.Rounding:
                    // A Rounding row is not loaded; it raises an application exception, as does
                    // any Type value not listed.
                    throw new HuxleyApplicationException("SaleQuote rounding lines shouldn't exist...");
                case (int)SaleQuoteLineType.SubTotal:
                    return SaleQuoteSubTotalLine.CreateFromDynamic(dynamicQuoteLine);
                default:
                    throw new HuxleyApplicationException("Incorrect type found from search");
            }
        }

        protected void CreateQuotePropertiesForObject(SaleQuote quote, int id, System.Data.Common.DbConnection connection)
        {
            // Property rows with no value column set produce null and are skipped. The quote's
            // SaleQuoteProperty set is then replaced with a new set holding only these rows.
            var queryCustomerProperties = connection.Query(SqlQueries.Init(connection).SaleQuoteProperty_Select, new { SaleQuoteId = id });
            NotifyingHashSet<SaleQuoteProperty> newProperties = new NotifyingHashSet<SaleQuoteProperty>();
            foreach (var item in queryCustomerProperties)
            {
                SaleQuoteProperty prop = GetEventPropertyCorrectType(item);
                if (prop == null) continue;
                // Each property is linked to its quote before it is added to the new set.
                prop.InjectSaleQuote(quote);
                newProperties.Add(prop);
                TryAttachToContext<SaleQuoteProperty>(prop, false);
            }
            quote.SaleQuoteProperty = newProperties;
        }

        /// <summary>
        /// Each non-null value column replaces the previous pick, so if several are set the last
        /// checked wins (DateTime over Float over Bool over Int over String); if none is set, null
        /// is returned unattached.
        /// </summary>
        private SaleQuoteProperty GetEventPropertyCorrectType(dynamic eventProperty)
        {
            SaleQuoteProperty prop = null;
            if (eventProperty.ValueString != null)
                prop = SaleQuotePropertyString.CreateFromDynamic(eventProperty);

            if (eventProperty.ValueInt != null)
                prop = SaleQuotePropertyInt.CreateFromDynamic(eventProperty);

            if (eventProperty.ValueBool != null)
                prop = SaleQuotePropertyBool.CreateFromDynamic(eventProperty);

            if (eventProperty.ValueFloat != null)
                prop = SaleQuotePropertyFloat.CreateFromDynamic(eventProperty);

            if (eventProperty.ValueDateTime != null)
                prop = SaleQuotePropertyDateTime.CreateFromDynamic(eventProperty);

            if (prop != null)
                TryAttachToContext<SaleQuoteProperty>(prop, false);

            return prop;
        }

        public string GetDuplicateEventIdByCustomerPO(string referenceForCard, int cardId, int excludeRecordId)
        {
            var connection = UnitOfWork.Connection;
            // The excluded id stops the record being checked from matching itself. The result is
            // the first matching string, or null when no other quote for this card has the
            // reference.
            var duplicate = connection.Query<string>(SqlQueries.Init(connection).SaleQuote_SelectDuplicateReferenceForCard
                    , new { ReferenceNumber = referenceForCard, CardId = cardId, ExcludedRecordId = excludeRecordId })
                .FirstOrDefault();

            return duplicate;
        }

        public bool DoesQuoteExist(string eventId)
        {
            var connection = UnitOfWork.Connection;
            // FirstOrDefault yields 0 when the query returns no row, and ToBoolean maps 0 to false
            // and any other count to true.
            var doesQuoteExist =
                connection.Query<int>(SqlQueries.Init(connection).SaleQuote_DoesQuoteExist, new { EventId = eventId }).FirstOrDefault();

            return System.Convert.ToBoolean(doesQuoteExist);
        }
    }
}
