using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A dictionary of an entity's child values that records the entries added and removed since
    /// it was loaded, so that only those are written back.
    /// </summary>
    public interface IEntityTrackingDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICloneable<IEntityTrackingDictionary<TKey, TValue>>
    {
        IDictionary<TKey, TValue> AddedDictionary { get; }
        IDictionary<TKey, TValue> RemovedDictionary { get; }
    }
}
