using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.BusinessLayer.API.Repositories;
using VALNEVIK.Huxley.BusinessLayer.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.DataAccessLayer.Data;
using VALNEVIK.Huxley.Services.API.Entities;

namespace VALNEVIK.Huxley.BusinessLayer.Repositories
{
    public class CompanyPropertyRepository : Repository<ISAPICompanyProperty>, ICompanyPropertyRepository
    {
        public CompanyPropertyRepository(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Queues the property for insert on the next submit; nothing is written until then.
        /// </summary>
        public override void Insert(IUnitOfWork uow, ISAPICompanyProperty aggregate)
        {
            ((IEFCoreTable)uow.GetTable<CompanyProperty>()).InsertOnSubmit(aggregate);
        }

        /// <summary>
        /// Returns null when no property has the name. CompareTo uses culture-sensitive ordinal
        /// rules in memory, but once translated to SQL the match follows the database collation, so
        /// case handling may differ between the two.
        /// </summary>
        public ICompanyProperty GetPropertyByName(IUnitOfWork uow, string name)
        {
            return uow.GetTable<CompanyProperty>().FirstOrDefault(cp => cp.Name.CompareTo(name) == 0);
        }

        /// <summary>
        /// Returns the table itself, so each enumeration queries the database again.
        /// </summary>
        public IEnumerable<ICompanyProperty> GetAllProperties(IUnitOfWork uow)
        {
            return uow.GetTable<CompanyProperty>();
        }

        /// <summary>
        /// Create a new company property int instance.
        /// </summary>
        /// <param name="uow">the unit of work.</param>
        /// <param name="name">a string.</param>
        /// <param name="value">an int.</param>
        public ICompanyPropertyInt GetNewCompanyPropertyInt(IUnitOfWork uow, string name, int value)
        {
            // The unit of work is not used; the property is only created, not inserted, and must
            // be passed to Insert to be stored.
            return ((ICompanyPropertyFactory) GetFactory()).GetNewCompanyPropertyInt(name, value);
        }

        /// <summary>
        /// Create a new company property string instance.
        /// </summary>
        /// <param name="uow">the unit of work.</param>
        /// <param name="name">a string.</param>
        /// <param name="value">a string.</param>
        public ICompanyPropertyString GetNewCompanyPropertyString(IUnitOfWork uow, string name, string value)
        {
            // Like the int variant, this creates but does not store the property.
            return ((ICompanyPropertyFactory)GetFactory()).GetNewCompanyPropertyString(name, value);
        }

        /// <summary>
        /// Create a new company property bool instance.
        /// </summary>
        /// <param name="uow">the unit of work.</param>
        /// <param name="name">a string.</param>
        /// <param name="value">a boolean.</param>
        public ICompanyPropertyBool GetNewCompanyPropertyBool(IUnitOfWork uow, string name, bool value)
        {
            // Like the int variant, this creates but does not store the property.
            return ((ICompanyPropertyFactory)GetFactory()).GetNewCompanyPropertyBool(name, value);
        }

        /// <summary>
        /// Create a new company property datetime instance.
        /// </summary>
        /// <param name="uow">the unit of work.</param>
        /// <param name="name">a string.</param>
        /// <param name="value">a datetime.</param>
        public ICompanyPropertyDateTime GetNewCompanyPropertyDateTime(IUnitOfWork uow, string name, DateTime value)
        {
            // Like the int variant, this creates but does not store the property.
            return ((ICompanyPropertyFactory)GetFactory()).GetNewCompanyPropertyDateTime(name, value);
        }

        /// <summary>
        /// Create a new company property float instance.
        /// </summary>
        /// <param name="uow">the unit of work.</param>
        /// <param name="name">a string.</param>
        /// <param name="value">a float.</param>
        public ICompanyPropertyFloat GetNewCompanyPropertyFloat(IUnitOfWork uow, string name, float value)
        {
            // Like the int variant, this creates but does not store the property.
            return ((ICompanyPropertyFactory)GetFactory()).GetNewCompanyPropertyFloat(name, value);
        }
    }
}
