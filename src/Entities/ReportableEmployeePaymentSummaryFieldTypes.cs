namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of an employee's reportable payment summary fields (see ReportableEmployeePaymentSummaryField_TypeIds).
    /// </summary>
    public enum ReportableEmployeePaymentSummaryFieldTypes
    {
        ExemptFringeBenefit = 5
    }
}
