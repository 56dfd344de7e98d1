/*
 * Service-layer non-financial inventory event. It is a plain record rather than an aggregate root.
 * It holds identifier, memo, date, optional category and int Type header fields, plus a parallel
 * set of Inventory-prefixed fields and an optional reversal business event id.
 */
using System;
using VALNEVIK.Huxley.API;

namespace VALNEVIK.Huxley.Services.API.Entities
{
    public interface ISAPINonFinancialInventoryEvent
    {
        string TransactionIdentifier { get; set; }
        string Memo { get; set; }
        DateTime TransactionDate { get; set; }
        int? CategoryId { get; set; }
        int Type { get; set; }
        int? InventoryCategoryId { get; set; }
        DateTime InventoryDateOccurred { get; set; }
        string InventoryMemo { get; set; }
        string InventoryEventId { get; set; }
        int? InventoryReversalBusinessEventId { get; set; }
    }
}
