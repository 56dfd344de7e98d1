/*
 * Purchase item line template with a unit count, a get-only unit amount and an optional account.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventItemLineTemplate : IPurchaseEventLineTemplateBase
    {
        decimal UnitCount { get; set; }
        IMutableAmount UnitAmount { get; }
        int? AccountId { get; set; }
    }
}
