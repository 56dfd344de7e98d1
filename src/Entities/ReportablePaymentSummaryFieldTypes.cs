namespace VALNEVIK.Huxley.BusinessLayer.Entities
{
    /// <summary>
    /// Stored Type of reportable payment summary fields (see ReportablePaymentSummaryField_TypeIds).
    /// </summary>
    public enum ReportablePaymentSummaryFieldTypes
    {
        ExemptFringeBenefit = 5
    }
}
