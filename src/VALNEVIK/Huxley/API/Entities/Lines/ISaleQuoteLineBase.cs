/*
 * Fields shared by sale quote lines: an integer type code, a description, the id of the owning
 * sale quote and a line number.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleQuoteLineBase : IBusinessObject
    {
        int Type { get; set; }
        string Description { get; set; }
        int ParentSaleQuoteId { get; set; }
        int LineNumber { get; set; }
    }
}
