/*
 * Builds electronic reporting specification entities for the business layer. It registers the
 * specification's interface once in the static constructor and overrides item creation to call the
 * entity's parameterless constructor directly.
 */
using VALNEVIK.Huxley.BusinessLayer.API.EntityFactories;
using VALNEVIK.Huxley.Services.API.PayrollAU.Entities;
using VALNEVIK.Huxley.BusinessLayer.Entities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.BusinessLayer.EntityFactories
{
    internal class ElectronicReportingSpecificationFactory : AggregateFactory<ISAPIElectronicReportingSpecification, ElectronicReportingSpecification>, IElectronicReportingSpecificationFactory
    {
        /// <summary>
        /// Runs once per process, before first use, and pairs the specification interface with its
        /// concrete entity class.
        /// </summary>
        static ElectronicReportingSpecificationFactory()
        {
            RegisterType(typeof(IElectronicReportingSpecification), typeof(ElectronicReportingSpecification));
        }

        public ElectronicReportingSpecificationFactory(IProductProfile profile) : base(profile)
        {
        }

        /// <summary>
        /// Each call returns a new, independent specification, with no profile-based setup applied
        /// here.
        /// </summary>
        public override ISAPIElectronicReportingSpecification GetNewItem()
        {
            return new ElectronicReportingSpecification();
        }

        public override ISAPIElectronicReportingSpecification DuplicateItem(ISAPIElectronicReportingSpecification original)
        {
            throw new System.NotImplementedException("static ElectronicReportingSpecification.DuplicateItem not implemented");
        }
    }
}
