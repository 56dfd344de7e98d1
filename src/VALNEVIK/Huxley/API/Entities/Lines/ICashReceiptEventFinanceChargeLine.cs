/*
 * Marker over ICashReceiptEventLineBase; implementers need only the base members, since none are
 * added here.
 */
namespace VALNEVIK.Huxley.API.Entities.Lines
{
    public interface ICashReceiptEventFinanceChargeLine : ICashReceiptEventLineBase
    {
    }
}
