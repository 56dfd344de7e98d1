/*
 * Template form of IPurchaseQuoteLineBase with the same fields, except that the parent id points
 * at a quote template.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseQuoteLineTemplateBase : IBusinessObject
    {
        int Type { get; set; }
        string Description { get; set; }
        int ParentPurchaseQuoteTemplateId { get; set; }
        int LineNumber { get; set; }
    }
}
