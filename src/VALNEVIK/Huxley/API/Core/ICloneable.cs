/*
 * A typed clone contract: Clone returns a T rather than an object.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
