/*
 * Aggregate factory interface for ISAPIBASLinkOptions items, with no members of its own.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API.EntityFactories
{
    public interface IBASLinkOptionsFactory : IAggregateFactory<ISAPIBASLinkOptions>
    {
    }
}
