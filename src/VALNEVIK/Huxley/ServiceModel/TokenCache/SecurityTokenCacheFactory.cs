using System;
using System.Collections.Concurrent;

namespace VALNEVIK.Huxley.ServiceModel.TokenCache
{
    /// <summary>
    /// Keeps one cache of security tokens per company file, for the service calls made on that
    /// file's behalf.
    /// </summary>
    public static class SecurityTokenCacheFactory
    {
        private static readonly ConcurrentDictionary<Guid, ConcurrentDictionary<string, object>> Caches =
            new ConcurrentDictionary<Guid, ConcurrentDictionary<string, object>>();

        /// <summary>
        /// The token cache of the company file, created empty on first use.
        /// </summary>
        public static ConcurrentDictionary<string, object> GetTokenCacheByCompanyFileId(Guid companyFileId)
        {
            return Caches.GetOrAdd(companyFileId, id => new ConcurrentDictionary<string, object>());
        }

        /// <summary>
        /// Forgets every token cached for the company file.
        /// </summary>
        public static void RemoveTokenCacheByCompanyFileId(Guid companyFileId)
        {
            ConcurrentDictionary<string, object> removed;
            Caches.TryRemove(companyFileId, out removed);
        }
    }
}
