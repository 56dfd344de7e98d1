using System.Collections.Generic;

namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// Reads business objects of one type for a company file, as the host application serves them.
    /// </summary>
    public interface IBusinessObjectService<T>
        where T : class
    {
        IEnumerable<T> GetMultipleItemsById(IEnumerable<int> ids);
        T GetItemById(int id);
    }
}
