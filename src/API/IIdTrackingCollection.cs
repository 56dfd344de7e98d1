using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    /// <summary>
    /// A tracked list of record ids (for example the roles of a user, the child codes of a tax
    /// code): what was added and removed since it was loaded.
    /// </summary>
    public interface IIdTrackingCollection : IList<int>, ICloneable<IIdTrackingCollection>
    {
        IEnumerable<int> Added { get; }

        IEnumerable<int> Removed { get; }
    }
}
