/*
 * Sold item made clonable to its own type and loadable; no members.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities.Context;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ISAPISoldItem : ISoldItem, ICloneable<ISAPISoldItem>, ILoadable
    {
    }
}
