/*
 * One row of a tax table, found by TaxTableId, holding the LowEnd-to-HighEnd band with its tax
 * amount and rate.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API
{
    public interface ITaxTableLine : IBusinessObject
    {
        int TaxTableId { get; set; }
        decimal LowEnd { get; set; }
        decimal HighEnd { get; set; }
        decimal TaxAmount { get; set; }
        decimal TaxRate { get; set; }
    }
}
