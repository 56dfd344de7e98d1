using System.Collections;

namespace VALNEVIK.Huxley.BusinessLayer.API
{
    /// <summary>
    /// The lines of a line collection, whatever their type; changes to them are tracked.
    /// </summary>
    public interface IEntityTrackingCollection : IEnumerable
    {
    }
}
