/*
 * An event line contract with a mutable Amount, a settable TaxTransaction and an optional
 * AccountId.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface IGeneralAccountingEventLine : IBusinessEventLine
    {
        IMutableAmount Amount { get; }
        ITaxTransaction TaxTransaction { get; set; }
        int? AccountId { get; set; }
    }
}
