/*
 * A generic interface with no members; it does not use T.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface IPurchaseQuoteLineBaseManager<T>
    {
    }
}
