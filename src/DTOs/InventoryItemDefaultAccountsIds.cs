using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.DTOs
{
    /// <summary>
    /// The accounts a new inventory item starts with; null where none could be found.
    /// </summary>
    public class InventoryItemDefaultAccountsIds : IInventoryItemDefaultAccountIds
    {
        public int? AssetAccountId { get; set; }
        public int? ExpenseAccountId { get; set; }
        public int? IncomeAccountId { get; set; }
        public int? CostOfSalesAccountId { get; set; }
    }
}
