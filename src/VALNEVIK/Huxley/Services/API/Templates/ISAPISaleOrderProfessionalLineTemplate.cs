/*
 * Sale order professional line: the financial line template plus
 * ISaleOrderProfessionalLineTemplate, nothing else.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderProfessionalLineTemplate : ISAPISaleOrderFinancialLineTemplate, ISaleOrderProfessionalLineTemplate
    {
    }
}
