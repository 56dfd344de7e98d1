namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of payment summary fields (1 standard, 2 nameable, 4 fringe benefit, 5 exempt fringe benefit, 6 the reportable base).
    /// </summary>
    public enum PaymentSummaryType
    {
        Superannuation = 3
    }
}
