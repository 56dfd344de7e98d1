namespace VALNEVIK.Huxley.API.ValueObjects
{
    /// <summary>
    /// How the due date of a credit term is worked out (see TermVO.GetTermsDate). Stored as a short
    /// in Term.PaymentType, which only accepts 0 to 5.
    /// </summary>
    public enum TermsPaymentType
    {
        DueInGivenNumberOfDays,
        DueBeginningOfFollowingMonth,
        DueBeginningOfFollowingMonthNextDate,
        DueOnDayIndicated,
        DueAfterEndOfCurrentMonth,
        DueAfterEndOfFollowingMonth
    }
}
