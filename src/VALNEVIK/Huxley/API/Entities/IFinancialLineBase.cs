/*
 * A line contract exposing only a settable ITaxTransaction.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public interface IFinancialLineBase
    {
        ITaxTransaction TaxTransaction { get; set; }
    }
}
