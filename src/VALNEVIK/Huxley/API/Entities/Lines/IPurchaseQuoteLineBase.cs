/*
 * Fields shared by purchase quote lines: an integer type code, a description, the id of the owning
 * quote and a line number.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteLineBase : IBusinessObject
    {
        int Type { get; set; }
        string Description { get; set; }
        int ParentPurchaseQuoteId { get; set; }
        int LineNumber { get; set; }
    }
}
