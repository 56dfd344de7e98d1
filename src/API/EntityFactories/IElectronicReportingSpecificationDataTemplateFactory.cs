namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    using Huxley.API.Entities.PayrollAU;
    using Huxley.API.ValueObjects;
    using Services.API.PayrollAU.Entities;

    /// <summary>
    /// Entity Factory for ISAPIElectronicReportingSpecificationDataTemplate
    /// </summary>
    public interface IElectronicReportingSpecificationDataTemplateFactory : IAggregateFactory<ISAPIElectronicReportingSpecificationDataTemplate>
    {
        /// <summary>
        /// Gets the new superannuation payment summary field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="generatedDescription">The generated description.</param>
        /// <returns>A new instance of an implementation of this interface.</returns>
        ISuperannuationPaymentSummaryField GetNewSuperannuationPaymentSummaryField(string name, string generatedDescription);

        /// <summary>
        /// Gets the new standard payment summary field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="generatedDescription">The generated description.</param>
        /// <returns>A new instance of an implementation of this interface.</returns>
        IStandardPaymentSummaryField GetNewStandardPaymentSummaryField(string name, string generatedDescription);

        /// <summary>
        /// Gets the new nameable payment summary field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="generatedDescription">The generated description.</param>
        /// <returns>A new instance of an implementation of this interface.</returns>
        INameablePaymentSummaryField GetNewNameablePaymentSummaryField(string name, string generatedDescription);

        /// <summary>
        /// Gets the new fringe benefit payment summary field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="generatedDescription">The generated description.</param>
        /// <returns>A new instance of an implementation of this interface.</returns>
        IFringeBenefitPaymentSummaryField GetNewFringeBenefitPaymentSummaryField(string name, string generatedDescription);

        /// <summary>
        /// Gets the new exempt fringe benefit payment summary field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="generatedDescription">The generated description.</param>
        /// <returns>A new instance of an implementation of this interface.</returns>
        IExemptFringeBenefitPaymentSummaryField GetNewExemptFringeBenefitPaymentSummaryField(string name, string generatedDescription);

        /// <summary>
        /// Gets the new standard payment summary field payroll category ref.
        /// </summary>
        /// <returns>A new instance of an implementation of this interface.</returns>
        IStandardPaymentSummaryFieldPayrollCategoryRef GetNewStandardPaymentSummaryFieldPayrollCategoryRef();

        /// <summary>
        /// Gets the new superannuation payment summary field payroll category ref.
        /// </summary>
        /// <returns>A new instance of an implementation of this interface.</returns>
        ISuperannuationPaymentSummaryFieldPayrollCategoryRef GetNewSuperannuationPaymentSummaryFieldPayrollCategoryRef();
    }
}
