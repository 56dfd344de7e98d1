/*
 * Looks up custom forms by name, nullable type, nullable category or a set of categories, or
 * returns all of them.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICustomFormRepository : IRepository<ISAPICustomForm>
    {
        /// <summary>
        /// Name plus type yields a single form, while name plus category further down yields a
        /// sequence.
        /// </summary>
        ICustomForm GetCustomFormByNameAndType(IUnitOfWork uow, string formName, int? formType);
        IEnumerable<ICustomForm> GetCustomFormsByType(IUnitOfWork uow, int? formType);
        /// <summary>
        /// Two overloads: one category, or a sequence of categories whose elements may themselves
        /// be null.
        /// </summary>
        IEnumerable<ICustomForm> GetCustomFormsByCategory(IUnitOfWork uow, int? formCategory);
        IEnumerable<ICustomForm> GetCustomFormsByCategory(IUnitOfWork uow, IEnumerable<int?> formCategories);
        IEnumerable<ICustomForm> GetAllCustomForms(IUnitOfWork uow);

        /// <summary>
        /// Will receive a certain custom form name and form category to retrieve all applicable custom forms
        /// </summary>
        IEnumerable<ICustomForm> GetCustomFormsByNameAndCategory(IUnitOfWork uow, string formName, int? formCategory);
    }
}
