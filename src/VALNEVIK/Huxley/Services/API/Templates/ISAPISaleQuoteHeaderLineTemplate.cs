/*
 * Sale quote header line; extends the line base directly, not the financial template.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPISaleQuoteHeaderLineTemplate : ISAPISaleQuoteLineTemplateBase, ISaleQuoteLineTemplateBase
    {
    }
}
