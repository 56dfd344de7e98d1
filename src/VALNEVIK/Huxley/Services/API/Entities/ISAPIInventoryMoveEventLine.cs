/*
 * Service-layer inventory move event line that joins the shared line contract with cloning typed
 * as this interface, adding nothing else.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPIInventoryMoveEventLine : ICloneable<ISAPIInventoryMoveEventLine>, IInventoryMoveEventLine
    {
    }
}
