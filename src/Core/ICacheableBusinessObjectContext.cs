/*
 * Declares a cache of business objects, with a typed lookup by id and change counter and an
 * insert.
 */
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Core
{
    public interface ICacheableBusinessObjectContext
    {
        T GetFromCache<T>(int id, ulong changeCtr)
            where T : IBusinessObject;

        void InsertIntoCache(IBusinessObject obj);
    }
}
