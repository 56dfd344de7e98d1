/*
 * Declares a category manager that adds a lookup of one category by its number string.
 */
using VALNEVIK.Huxley.API.Entities.Lines;
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICategoryManager : IBusinessObjectManager<ISAPICategory>
    {
        ISAPICategory GetCategoryByNumber(string categoryNumber);
    }
}
