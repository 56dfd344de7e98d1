/*
 * Activity transaction line with settable nullable sales, bill-unit and cost amounts, and a
 * read-only activity id.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IActivityTransactionLine
    {
        decimal? SalesAmount { get; set; }
        decimal? BillUnits { get; set; }
        decimal? CostOfSaleAmount { get; set; }
        int? ActivityId { get; }
    }
}
