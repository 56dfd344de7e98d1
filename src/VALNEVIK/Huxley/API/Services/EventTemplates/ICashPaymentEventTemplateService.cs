namespace VALNEVIK.Huxley.API.Services.EventTemplates
{
    /// <summary>
    /// The host's service for the spend money (cash payment) templates of a company file.
    /// </summary>
    public interface ICashPaymentEventTemplateService
    {
    }
}
