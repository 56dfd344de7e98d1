using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Services.API.Queries;
using VALNEVIK.Huxley.Services.API.Queries.Card;

namespace VALNEVIK.Huxley.BusinessLayer.Queries.Card
{
    /// <summary>
    /// Foreign Currency Criterion. It is used for filtering <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>s based on the associated <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.ForeignCurrency"/>s.
    /// </summary>
    public class ForeignCurrencyCriterion : InvocationCriterion<Entities.Card>, ICardCriterion
    {
        /// <summary>
        /// Default criterion <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>s filtering via associated <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.ForeignCurrency"/>.
        /// </summary>
        public ForeignCurrencyCriterion()
        {            
            // A ForeignCurrencyId of zero is treated like a null one. Only cards with a nonzero
            // currency id are returned by this default filter.
            _expression = c => c.ForeignCurrencyId != null && c.ForeignCurrencyId != 0;
        }

        /// <summary>
        /// <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.Card"/>s filtering via associated <see cref="VALNEVIK.Huxley.BusinessLayer.Entities.ForeignCurrency"/>.
        /// </summary>
        public ForeignCurrencyCriterion(int? currencyId)
        {
            // Matches on equality with the given id only. The zero-as-none rule of the default
            // constructor does not apply here, so passing 0 matches only rows storing 0.
            _expression = c => c.ForeignCurrencyId == currencyId;
        }
    }
}
