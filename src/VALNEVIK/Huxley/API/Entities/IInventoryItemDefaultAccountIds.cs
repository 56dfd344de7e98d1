/*
 * Exposes read-only, nullable asset, expense, income and cost-of-sales account ids.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IInventoryItemDefaultAccountIds
    {
        int? AssetAccountId { get; }
        int? ExpenseAccountId { get; }
        int? IncomeAccountId { get; }
        int? CostOfSalesAccountId { get; }
    }
}
