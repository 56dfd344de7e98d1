/*
 * Adds a lookup of one tag by its name.
 */
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Managers
{
    public interface ITagManager : IBusinessObjectManager<ISAPITag>
    {
        ISAPITag GetTagByName(string name);
    }
}
