/*
 * Accumulates amounts and quantities under an int period index and exposes read-only totals and an
 * IPeriodIndexer.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IItemActivity
    {
        void AddToActivityAmount(int period, decimal amount);
        void AddToActivityQuantity(int period, decimal quantity);
        decimal TotalAmount { get; }
        decimal TotalQuantity { get; }
        IPeriodIndexer Period { get; }
    }
}
