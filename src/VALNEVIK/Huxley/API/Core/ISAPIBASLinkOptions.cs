/*
 * BAS settings that are stored as an aggregate root and can be cloned as their own type.
 */
namespace VALNEVIK.Huxley.API.Core
{
    public interface ISAPIBASLinkOptions : IAggregateRoot, IBASLinkOptions, ICloneable<ISAPIBASLinkOptions>
    {
    }
}
