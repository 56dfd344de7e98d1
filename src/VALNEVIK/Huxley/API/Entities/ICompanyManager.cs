/*
 * Declares a company manager that adds a parameterless GetItem returning a single company.
 */
using VALNEVIK.Huxley.BusinessLayer.API.Managers;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.API.Entities
{
    public interface ICompanyManager : IBusinessObjectManager<ISAPICompany>
    {
        ISAPICompany GetItem();
    }
}
