namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to determine whether the SaleReturn is credit. 
    /// Eg, an invoice that has sales returned for the difference value, maintains a nett credit on the invoice..
    /// </summary>
    public class SaleReturnCreditCriterion : InvocationCriterion<SaleEvent>, ISaleEventCriterion
    {
        public SaleReturnCreditCriterion()
            : this(isCredit: true)
        {
        }

        /// <summary>
        /// Neither branch matches equal amounts, so closed sales are excluded whichever way
        /// isCredit is set.
        /// </summary>
        public SaleReturnCreditCriterion(bool isCredit)
        {
            if (isCredit)
            {
                _expression = s => s.CachedAmount < s.AppliedAmount;    // eg. 500 (cachedAmount) < 800 (appliedAmount)
            }
            else
            {
                _expression = s => s.CachedAmount > s.AppliedAmount;    // eg. 800 (cachedAmount) > 500 (appliedAmount)
            }
        }
    }
}
