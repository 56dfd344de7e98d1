namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of an employee's payment summary fields (2 nameable, 3 superannuation, 4 fringe benefit, 5 exempt fringe benefit).
    /// </summary>
    public enum SAPIEmployeePaymentSummaryFieldType
    {
        Standard = 1
    }
}
