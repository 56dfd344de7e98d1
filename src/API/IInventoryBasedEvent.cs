/*
 * Declares an inventory event that exposes its lines. The generic form re-declares
 * InventoryEventLines with new to return the specific line type, while the base property still
 * returns them as IInventoryBasedEventLine.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IInventoryBasedEvent : IBaseInventoryBasedEvent
    {
        IEnumerable<IInventoryBasedEventLine> InventoryEventLines { get; }
    }

    public interface IInventoryBasedEvent<TEventLine> : IInventoryBasedEvent, IBaseInventoryBasedEvent
        where TEventLine : IInventoryBasedEventLine
    {
        new IEnumerable<TEventLine> InventoryEventLines { get; }
    }
}
