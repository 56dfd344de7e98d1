/*
 * Finance charge line template type; it adds nothing to the shared cash receipt line template
 * base.
 */
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashReceiptEventFinanceChargeLineTemplate : ISAPICashReceiptEventLineTemplateBase
    {
    }
}
