namespace VALNEVIK.Huxley.BusinessLayer.API.Repositories
{
    using System;
    using VALNEVIK.Huxley.API.Entities.PayrollAU;
    using VALNEVIK.Huxley.BusinessLayer.Core;
    using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;

    /// <summary>
    /// This is a special kind of entity repository that doesn't use the entity_EntityCode naming convention
    /// </summary>
    public interface IElectronicReportingSpecificationRepository : IRepository<ISAPIElectronicReportingSpecification>
    {
        /// <summary>
        /// Picks the reporting specification by date, so the same call can return a different
        /// specification for dates in different years.
        /// </summary>
        IElectronicReportingSpecification GetElectronicReportingSpecification(IUnitOfWork uow, DateTime date);
    }
}
