namespace VALNEVIK.Huxley.BusinessLayer.Queries.BusinessEvent
{
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.BusinessLayer.Entities;
    using VALNEVIK.Huxley.Services.API.Queries.BusinessEvent;

    /// <summary>
    /// Criterion to determine whether the PurchaseReturn is debit. 
    /// Eg, an purchase that has purchase returned for the difference value, maintains a nett debit on the purchase..
    /// </summary>
    public class PurchaseReturnDebitCriterion : InvocationCriterion<PurchaseEvent>, IPurchaseEventCriterion
    {
        public PurchaseReturnDebitCriterion()
            : this(isDebit: true)
        {
        }

        /// <summary>
        /// Neither branch returns equal amounts, so closed purchases match with isDebit true or
        /// false alike.
        /// </summary>
        public PurchaseReturnDebitCriterion(bool isDebit)
        {
            if (isDebit)
            {
                // Debit case: for example 500 cached < 800 applied.
                _expression = s => s.CachedAmount < s.AppliedAmount;
            }
            else
            {
                // Opposite case: for example 800 cached > 500 applied.
                _expression = s => s.CachedAmount > s.AppliedAmount;
            }
        }
    }
}
