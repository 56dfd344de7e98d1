/*
 * Event line template holding an optional account, an optional tax code and a get-only amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IPurchaseEventFinancialLineTemplate : IBusinessEventLineTemplate
    {
        int? AccountId { get; set; }
        int? TaxCodeId { get; set; }
        IMutableAmount Amount { get; }
    }
}
