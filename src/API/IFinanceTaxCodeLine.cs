/*
 * Extends the finance line with an optional tax code id.
 */
namespace VALNEVIK.Huxley.BusinessLayer.API
{
    public interface IFinanceTaxCodeLine : IFinanceLine
    {
        int? TaxCodeId { get; set; }
    }
}
