namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// How a tax code's collected and paid tax moves money, and the business event type an
    /// employee payment is stored with.
    /// </summary>
    public enum TransactionType
    {
        None,
        Deposit,
        Withdrawal,
        Transfer,
        Expense,
        NotApplicable,
        /// <summary>
        /// The one number of BusinessEvent_TypeIds (1 to 20) that no other business event takes.
        /// </summary>
        TXTYPE_PAYROLL_EMPLOYEEPAYMENTEVENT = 17
    }
}
