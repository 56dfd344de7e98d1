/*
 * Adds to income, cost and expense through separate plain and 13Period adders, and exposes a
 * read-only net profit or loss that includes the 13Period figures.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IJobCache
    {
        void AddToIncome(decimal value);
        void AddToCost(decimal value);
        void AddToExpense(decimal value);
        void AddToIncome13Period(decimal value);
        void AddToCost13Period(decimal value);
        void AddToExpense13Period(decimal value);
        decimal NetProfitLossIncluding13Period { get; }
    }
}
