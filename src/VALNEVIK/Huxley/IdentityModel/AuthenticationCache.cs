/*
 * Keeps one process-wide set of (key, user name) pairs, reached through Instance. Add records a
 * pair, Contains checks for that exact pair, and ClearCompanyFileCache empties the whole set. Each
 * call locks the set first, so calls from several threads take turns.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Security.Authorisation;

namespace VALNEVIK.Huxley.IdentityModel
{
    /// <summary>
    /// The process-wide cache of successful company file sign-ins.
    /// </summary>
    public class AuthenticationCache : IAuthenticationCache
    {
        private static readonly AuthenticationCache _instance = new AuthenticationCache();

        /// <summary>
        /// A pair matches only when both strings are equal under default, case-sensitive string
        /// comparison. Adding the same pair twice keeps one copy.
        /// </summary>
        private readonly HashSet<KeyValuePair<string, string>> _entries = new HashSet<KeyValuePair<string, string>>();

        public static AuthenticationCache Instance
        {
            get { return _instance; }
        }

        public void Add(string key, string userName)
        {
            lock (_entries)
            {
                _entries.Add(new KeyValuePair<string, string>(key, userName));
            }
        }

        public bool Contains(string key, string userName)
        {
            lock (_entries)
            {
                return _entries.Contains(new KeyValuePair<string, string>(key, userName));
            }
        }

        public void ClearCompanyFileCache()
        {
            lock (_entries)
            {
                _entries.Clear();
            }
        }
    }
}
