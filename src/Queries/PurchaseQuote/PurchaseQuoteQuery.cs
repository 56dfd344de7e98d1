/*
 * Provides the purchase quote query type by binding the generic Query base to the quote entity,
 * its ISAPIPurchaseQuote API shape and the quote criterion interface.
 */
using VALNEVIK.Huxley.BusinessLayer.Queries.SaleOrder;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote;
using IPurchaseQuoteCriterion = VALNEVIK.Huxley.Services.API.Queries.PurchaseQuote.IPurchaseQuoteCriterion;
using PurchaseQuoteEntity = VALNEVIK.Huxley.BusinessLayer.Entities.PurchaseQuote;
using ISAPIPurchaseQuote = VALNEVIK.Huxley.Services.API.OrderQuotes.ISAPIPurchaseQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.PurchaseQuote
{
    /// <summary>
    /// The class adds no members, so all of its behaviour is inherited from Query.
    /// </summary>
    public class PurchaseQuoteQuery : Query<PurchaseQuoteEntity, ISAPIPurchaseQuote, IPurchaseQuoteCriterion>,
        IPurchaseQuoteQuery
    {
    }
}
