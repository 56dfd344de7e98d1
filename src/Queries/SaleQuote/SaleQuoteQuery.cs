/*
 * Query type over sale quotes that ties the entity to ISAPISaleQuote and to sale quote criteria,
 * with a single parameterless constructor.
 */
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries.SaleQuote;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.SaleQuote
{
    public class SaleQuoteQuery : Query<Entities.SaleQuote, Services.API.OrderQuotes.ISAPISaleQuote, ISaleQuoteCriterion>, ISaleQuoteQuery
    {
        public SaleQuoteQuery ()
            : base ()
        { }
    }
}
