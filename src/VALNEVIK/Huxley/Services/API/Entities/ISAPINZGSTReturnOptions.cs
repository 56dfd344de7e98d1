/*
 * Service-layer INZGSTReturnOptions: an aggregate root that clones itself as this interface.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPINZGSTReturnOptions : INZGSTReturnOptions, IAggregateRoot, ICloneable<ISAPINZGSTReturnOptions>
    {
    }
}
