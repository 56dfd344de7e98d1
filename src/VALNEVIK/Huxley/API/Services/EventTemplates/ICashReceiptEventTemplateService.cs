namespace VALNEVIK.Huxley.API.Services.EventTemplates
{
    /// <summary>
    /// The host's service for the receive money (cash receipt) templates of a company file.
    /// </summary>
    public interface ICashReceiptEventTemplateService
    {
    }
}
