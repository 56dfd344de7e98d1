/*
 * None is 0, Sale 1 and Unknown 2; None is the default.
 */
namespace VALNEVIK.Huxley.API.Entities
{
    public enum TransactionSourceOption
    {
        None,
        Sale,
        Unknown
    }
}
