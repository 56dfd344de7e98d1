/*
 * Common base of the service sale lines, which gives them cloning typed as ISAPISaleEventLineBase.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPISaleEventLineBase : ICloneable<ISAPISaleEventLineBase>, ISaleEventLineBase
    {
    }
}
