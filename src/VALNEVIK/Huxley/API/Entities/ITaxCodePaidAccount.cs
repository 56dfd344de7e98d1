/*
 * A paid-account record linking a nullable account to a tax code, held both as an object and as an
 * id; each is settable separately.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface ITaxCodePaidAccount
    {
        int? AccountId { get; set; }
        ITaxCode TaxCode { get; set; }
        int TaxCodeId { get; set; }
    }
}
