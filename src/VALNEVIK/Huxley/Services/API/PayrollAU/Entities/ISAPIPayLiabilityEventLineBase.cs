/*
 * Common base for pay liability event lines: a business event line that clones as this base type.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPayLiabilityEventLineBase : ISAPIBusinessEventLine, ICloneable<ISAPIPayLiabilityEventLineBase>, IPayLiabilityEventLineBase
    {
    }
}
