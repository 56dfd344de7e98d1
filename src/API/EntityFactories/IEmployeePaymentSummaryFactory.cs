namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.ValueObjects;
    using Services.API.PayrollAU.Entities;

    /// <summary>
    /// Entity Factory for ISAPIEmployeePaymentSummary
    /// </summary>
    public interface IEmployeePaymentSummaryFactory : IAggregateFactory<ISAPIEmployeePaymentSummary>
    {
        /// <summary>
        /// Gets the new etp information.
        /// </summary>
        /// <returns>A new instance of an implementation of this interface.</returns>
        IEtpDetails GetNewEtpInformation();
    }
}
