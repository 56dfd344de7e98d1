/*
 * Fields shared by sale order lines: an integer type code, a description, the id of the owning
 * sale order and a line number.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ISaleOrderLineBase : IBusinessObject
    {
        int Type { get; set; }
        string Description { get; set; }
        int ParentSaleOrderId { get; set; }
        int LineNumber { get; set; }
    }
}
