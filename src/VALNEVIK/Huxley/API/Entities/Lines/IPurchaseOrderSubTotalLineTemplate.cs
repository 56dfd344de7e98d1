/*
 * Purchase order subtotal template that exposes its subtotal as a read-only IAmount, unlike the
 * mutable amounts on the other templates.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface IPurchaseOrderSubTotalLineTemplate : IPurchaseOrderLineTemplateBase
    {
        IAmount SubTotal { get; }
    }
}
