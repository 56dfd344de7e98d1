/*
 * Receive item event line that is a business object and clonable to itself.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPIReceiveItemEventLine : IReceiveItemEventLine, IBusinessObject, ICloneable<ISAPIReceiveItemEventLine>
    {
    }
}
