/*
 * Stores named company properties of several value types: lookup by name, a read of all
 * properties, and one typed factory per value type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Core;
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    public interface ICompanyPropertyRepository : IRepository<ISAPICompanyProperty>
    {
        ICompanyProperty GetPropertyByName(IUnitOfWork uow, string name);
        IEnumerable<ICompanyProperty> GetAllProperties(IUnitOfWork uow);

        /// <summary>
        /// Each factory takes the unit of work, a name and a value of its own type: int, string,
        /// bool, DateTime or float.
        /// </summary>
        ICompanyPropertyInt GetNewCompanyPropertyInt(IUnitOfWork uow, string name, int value);
        ICompanyPropertyString GetNewCompanyPropertyString(IUnitOfWork uow, string name, string value);
        ICompanyPropertyBool GetNewCompanyPropertyBool(IUnitOfWork uow, string name, bool value);
        ICompanyPropertyDateTime GetNewCompanyPropertyDateTime(IUnitOfWork uow, string name, DateTime value);
        ICompanyPropertyFloat GetNewCompanyPropertyFloat(IUnitOfWork uow, string name, float value);
    }
}
