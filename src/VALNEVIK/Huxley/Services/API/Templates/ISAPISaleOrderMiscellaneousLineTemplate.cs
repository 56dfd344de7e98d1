/*
 * Sale order miscellaneous line: the financial line template plus
 * ISaleOrderMiscellaneousLineTemplate, nothing else.
 */
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleOrderMiscellaneousLineTemplate : ISAPISaleOrderFinancialLineTemplate, ISaleOrderMiscellaneousLineTemplate
    {
    }
}
