/*
 * Sale line template with an optional account, an optional tax code and a get-only amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISaleEventFinancialLineTemplate : ISaleEventLineTemplateBase
    {
        int? AccountId { get; set; }
        IMutableAmount Amount { get; }
        int? TaxCodeId { get; set; }
    }
}
