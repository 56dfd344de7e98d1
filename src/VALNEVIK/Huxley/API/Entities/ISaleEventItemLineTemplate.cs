/*
 * Sale item line template with a get-only unit amount, a unit count and an optional account.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventItemLineTemplate : ISaleEventLineTemplateBase
    {
        IMutableAmount UnitAmount { get; }
        decimal UnitCount { get; set; }
        int? AccountId { get; set; }
    }
}
