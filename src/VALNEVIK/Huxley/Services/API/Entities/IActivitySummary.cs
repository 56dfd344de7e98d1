namespace VALNEVIK.Huxley.Services.API.Entities
{
    /// <summary>
    /// Amounts of one month that are added to the account registers of an account hierarchy.
    /// </summary>
    public interface IActivitySummary
    {
        decimal Activity { get; }
        decimal Activity13Period { get; }
        decimal Adjustment { get; }
        decimal Adjustment13Period { get; }
        int Month { get; }
        decimal? UnitCount { get; }
        int Year { get; }
    }
}
