namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Budget amount of one month that is added to the budget records of an account.
    /// </summary>
    public interface IBudgetSummary
    {
        decimal Amount { get; }
        int Month { get; }
        int Year { get; }
    }
}
