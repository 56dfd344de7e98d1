/*
 * Switches the context's caching on or off and empties its cache.
 */
namespace VALNEVIK.Huxley.DataAccessLayer.Data
{
    public interface ICacheableContext
    {
        bool CachingEnabled { get; set; }

        void ClearCache();
    }
}
