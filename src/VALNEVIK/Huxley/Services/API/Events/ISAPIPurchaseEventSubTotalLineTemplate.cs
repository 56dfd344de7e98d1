/*
 * Purchase subtotal line template on the plain line template base that also takes the subtotal
 * line contract from the business layer.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API;
using VALNEVIK.Huxley.Services.API.Templates;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPIPurchaseEventSubTotalLineTemplate : ISAPIPurchaseEventLineTemplateBase, IPurchaseEventSubTotalLineTemplate, ISubTotalLine
    {
    }
}
