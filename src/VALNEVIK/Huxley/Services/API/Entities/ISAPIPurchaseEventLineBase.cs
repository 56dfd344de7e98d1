/*
 * Common base of the service purchase lines, which gives them cloning typed as
 * ISAPIPurchaseEventLineBase.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIPurchaseEventLineBase : ICloneable<ISAPIPurchaseEventLineBase>, IPurchaseEventLineBase
    {
    }
}
