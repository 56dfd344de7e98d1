using System;
using System.Collections.Concurrent;

namespace VALNEVIK.Huxley.Utilities.Caching
{
    /// <summary>
    /// Values kept for the life of one data context: one value per type set with
    /// <see cref="SetProperty{T}"/>, and values computed once per key with <see cref="GetOrAdd{T}"/>.
    /// </summary>
    public class Memoizer
    {
        private readonly ConcurrentDictionary<Type, object> _properties = new ConcurrentDictionary<Type, object>();
        private readonly ConcurrentDictionary<string, Lazy<object>> _values = new ConcurrentDictionary<string, Lazy<object>>();

        public void SetProperty<T>(T value)
        {
            _properties[typeof(T)] = value;
        }

        /// <summary>
        /// The value set for <typeparamref name="T"/>, or its default when none was set.
        /// </summary>
        public T GetProperty<T>()
        {
            return _properties.TryGetValue(typeof(T), out var value) ? (T)value : default(T);
        }

        /// <summary>
        /// Computes the value of <paramref name="key"/> on first request and returns the same value
        /// afterwards.
        /// </summary>
        public T GetOrAdd<T>(string key, Func<T> factory)
        {
            return (T)_values.GetOrAdd(key, _ => new Lazy<object>(() => factory())).Value;
        }
    }
}
