/*
 * Exposes a getter-only list of IInventoryMoveEventLine entries, whose contents stay changeable.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities.Lines;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoryMoveEvent
    {
        IList<IInventoryMoveEventLine> Lines { get; }
    }
}
