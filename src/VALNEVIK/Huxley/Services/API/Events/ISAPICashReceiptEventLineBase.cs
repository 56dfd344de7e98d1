/*
 * Common base for the four cash receipt line interfaces here, combining a business event line, the
 * public line base contract and ICloneable typed to this interface.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.Services.API.Events
{
    public interface ISAPICashReceiptEventLineBase : ISAPIBusinessEventLine, ICloneable<ISAPICashReceiptEventLineBase>, ICashReceiptEventLineBase
    {
    }
}
