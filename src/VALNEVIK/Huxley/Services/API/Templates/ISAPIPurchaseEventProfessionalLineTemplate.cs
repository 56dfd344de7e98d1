/*
 * Purchase professional line template: the purchase financial line template plus the API
 * professional line contract.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseEventProfessionalLineTemplate : ISAPIPurchaseEventFinancialLineTemplate, IPurchaseEventProfessionalLineTemplate
    {
    }
}
