/*
 * Cash receipt line template that adds nothing to its cash receipt line base.
 */
namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPICashReceiptEventLineTemplate : ISAPICashReceiptEventLineTemplateBase
    {
    }
}
