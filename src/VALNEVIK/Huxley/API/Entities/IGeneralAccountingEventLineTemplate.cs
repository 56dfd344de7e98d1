/*
 * A line template contract with a mutable Amount, optional account and tax code ids, and a
 * settable effective tax amount.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGeneralAccountingEventLineTemplate : IBusinessEventLineTemplate
    {
        IMutableAmount Amount { get; }
        int? AccountId { get; set; }
        int? TaxCodeId { get; set; }
        IAmount EffectiveTaxAmount { get; set; }
    }
}
