/*
 * Shared purchase quote line base: the API quote line base contract plus ICloneable over its own
 * type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Templates
{
    public interface ISAPIPurchaseQuoteLineTemplateBase : ICloneable<ISAPIPurchaseQuoteLineTemplateBase>, IPurchaseQuoteLineTemplateBase
    {
    }
}
