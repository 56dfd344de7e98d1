using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    /// <summary>
    /// A tracked list of entities that can be cloned together with its items.
    /// </summary>
    public interface IEntityTrackingCollection<T> : IEntityTrackingCollection, IList<T>, ICloneable<IEntityTrackingCollection<T>>
    {
        IEnumerable<T> Added { get; }

        IEnumerable<T> Removed { get; }
    }
}
