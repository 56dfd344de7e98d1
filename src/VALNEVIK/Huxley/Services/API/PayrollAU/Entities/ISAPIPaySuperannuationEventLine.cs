/*
 * Line of a superannuation payment event: a business event line that clones as its own type and
 * can be reversed.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Attributes;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.PayrollAU.Entities
{
    public interface ISAPIPaySuperannuationEventLine : ISAPIBusinessEventLine, IPaySuperannuationEventLine, ICloneable<ISAPIPaySuperannuationEventLine>
    {
        void Reverse();
    }
}
