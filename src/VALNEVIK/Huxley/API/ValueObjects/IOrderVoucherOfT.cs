/*
 * Declares the generic IOrderVoucher<T> with no members and no constraint on T.
 */
namespace VALNEVIK.Huxley.API.ValueObjects
{
    public interface IOrderVoucher<T>
    {
    }
}
