/*
 * Declares an aggregate root that also carries inventory data: an optional category, an occurrence
 * date, a memo, an event id, a read-only reversal event id, and Reverse.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities.Lines;
using System;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IBaseInventoryBasedEvent : IAggregateRoot
    {
        int? InventoryCategoryId { get; set; }
        DateTime InventoryDateOccurred { get; set; }
        string InventoryMemo { get; set; }
        string InventoryEventId { get; set; }
        int? InventoryReversalBusinessEventId { get; }
        void Reverse();
    }
}
