/*
 * Declares a stateless, two-way mapping contract between a domain object and its data entity,
 * leaving all four operations to subclasses.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.BusinessLayer.EntityMappers
{
    public abstract class DomainObjectDataEntityMapper<TDomainObject, TDataEntity> where TDomainObject : class, IDomainObject
                                                                                   where TDataEntity : class
    {
        #region Constructor

        protected DomainObjectDataEntityMapper()
        {
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// These two methods write into a target instance the caller already holds and owns, rather
        /// than returning a new one.
        /// </summary>
        public abstract void DomainObjectToDataEntity(TDomainObject domainObject, TDataEntity dataEntity);
        public abstract void DataEntityToDomainObject(TDataEntity entity, TDomainObject domainObject);

        /// <summary>
        /// These two methods instead build and return a fresh instance from the source object.
        /// </summary>
        public abstract TDataEntity CreateDataEntity(TDomainObject domainObject);
        public abstract TDomainObject CreateDomainObject(TDataEntity entity);

        #endregion
    }
}
