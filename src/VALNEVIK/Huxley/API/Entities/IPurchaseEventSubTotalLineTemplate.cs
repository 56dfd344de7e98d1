/*
 * Sub total line template that exposes a read-only sub total amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventSubTotalLineTemplate : IPurchaseEventLineTemplateBase
    {
        IAmount SubTotal { get; }
    }
}
