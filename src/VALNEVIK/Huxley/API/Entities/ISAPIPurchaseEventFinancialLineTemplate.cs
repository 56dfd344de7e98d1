/*
 * Purchase financial line template joined with the ISAPI line template base; no members.
 */
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIPurchaseEventFinancialLineTemplate : ISAPIPurchaseEventLineTemplateBase, IPurchaseEventFinancialLineTemplate
    {
    }
}
