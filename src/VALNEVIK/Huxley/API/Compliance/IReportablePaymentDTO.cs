namespace VALNEVIK.Huxley.API.Compliance
{
    /// <summary>
    /// A transaction and whether it is to be reported as a taxable payment.
    /// </summary>
    public interface IReportablePaymentDTO
    {
        int Id { get; }
        bool TaxablePaymentsReporting { get; }
    }
}
